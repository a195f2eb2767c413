// Stand-in for DOTween (DG.Tweening): only the members the game's scripts call, driven by one runner MonoBehaviour.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }
    public enum AxisConstraint { None = 0 }
    /// <summary>
    /// Only these four eases exist here, while DOTween offers many more.
    /// </summary>
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, playing = true, started, complete, killed, relative;
        internal Sequence owner;
        internal Action init;          // captures start values (once, on first update or goto)
        internal Action<float> apply;  // sets the target to eased fraction 0..1

        internal float Full => loops < 0 ? float.PositiveInfinity : duration * loops;
        internal virtual bool Dead => (object)target != null && target == null;

        internal void Goto(float time)
        {
            if (!started) { started = true; init?.Invoke(); }
            if (loops < 0 && duration > 0 && time > 4 * duration) time -= 2 * duration * (float)Math.Floor(time / (2 * duration) - 1);
            elapsed = Mathf.Clamp(time, 0, Full);
            complete = elapsed >= Full;
            Render(Position());
        }

        // Eased fraction of the current loop, mirrored on odd Yoyo loops.
        float Position()
        {
            if (duration <= 0) return 1;
            int n = (int)(elapsed / duration);
            float lt = elapsed - n * duration;
            if (complete) { n = loops - 1; lt = duration; }
            if (loopType == LoopType.Yoyo && n % 2 == 1) lt = duration - lt;
            return Eval(ease, Mathf.Clamp01(lt / duration));
        }

        internal virtual void Render(float p) { apply?.Invoke(p); }

        internal void Step(float dt) { if (playing && !complete) Goto(elapsed + dt); }

        static float Eval(Ease e, float p)
        {
            switch (e)
            {
                case Ease.InQuad: return p * p;
                case Ease.OutQuad: return p * (2 - p);
                case Ease.InOutQuad: return p < 0.5f ? 2 * p * p : 1 - (2 - 2 * p) * (2 - 2 * p) / 2;
                default: return p;
            }
        }

        public void Restart()
        {
            playing = true;
            Goto(0);
            // A killed top-level tween is added back to the runner and plays again here, whereas
            // DOTween does not bring back a tween once it has been killed.
            if (killed && owner == null) { killed = false; DOTweenRunner.Add(this); }
        }
    }

    public class Tweener : Tween
    {
        internal Vector3 startV, endV;
        internal Func<Vector3> get;
        internal bool closePath;
        internal float lookAhead = -1;
        internal Vector3 up = Vector3.up;

        internal Tweener(UnityEngine.Object target, float duration) { this.target = target; this.duration = duration; DOTweenRunner.Add(this); }

        /// <summary>
        /// Only the end value and, when asked, the start value change here, and elapsed time is
        /// kept, so the tween goes on from its current fraction, while DOTween rewinds it. Tweens
        /// with no getter, such as DOMoveX, ignore snapStartValue. DORotate and DOColor never read
        /// endV, so on them this call changes nothing.
        /// </summary>
        public Tweener ChangeEndValue(Vector3 value, bool snapStartValue)
        {
            if (!started) { started = true; init?.Invoke(); }
            endV = value;
            if (snapStartValue && get != null) startV = get();
            return this;
        }
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() { ease = Ease.Linear; DOTweenRunner.Add(this); }

        internal override bool Dead => items.Exists(i => i.Value.Dead);

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.owner = this;
            DOTweenRunner.all.Remove(t);
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            float f = t.loops < 0 ? t.duration : t.Full;
            duration = Math.Max(duration, atPosition + f);
            return this;
        }

        internal override void Render(float p)
        {
            float time = p * duration;
            foreach (var i in items)
            {
                Tween t = i.Value;
                float local = time - i.Key;
                if (t.Dead || (local < 0 && !t.started)) continue;
                t.Goto(Mathf.Clamp(local, 0, t.loops < 0 ? t.duration : t.Full));
            }
        }
    }

    // Advances every live top-level tween on scaled time; lives on a lazily created "DOTween" object.
    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        internal static readonly List<Tween> all = new List<Tween>();

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                var go = new GameObject("DOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            if (!all.Contains(t)) all.Add(t);
        }

        void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in all.ToArray())
            {
                if (t.killed) continue;
                if (t.Dead) { t.killed = true; continue; }
                t.Step(dt);
                if (t.complete && t.autoKill) t.killed = true;
            }
            all.RemoveAll(t => t.killed);
        }

        internal static void ForTarget(Transform tr, Action<Tween> a)
        {
            foreach (var t in all.ToArray()) if (!t.killed && ReferenceEquals(t.target, tr)) a(t);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return new Sequence(); }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            var tw = new Tweener(t, duration) { endV = endValue };
            tw.get = () => t.position;
            tw.init = () => { tw.startV = t.position; if (tw.relative) tw.endV += tw.startV; };
            tw.apply = p => t.position = Vector3.LerpUnclamped(tw.startV, tw.endV, p);
            return tw;
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            var tw = new Tweener(t, duration) { endV = new Vector3(endValue, 0, 0) };
            tw.init = () => { tw.startV = t.position; if (tw.relative) tw.endV.x += tw.startV.x; };
            tw.apply = p => { Vector3 v = t.position; v.x = tw.startV.x + (tw.endV.x - tw.startV.x) * p; t.position = v; };
            return tw;
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            var tw = new Tweener(t, duration);
            Quaternion from = Quaternion.identity, to = Quaternion.identity;
            tw.init = () => { from = t.rotation; to = tw.relative ? from * Quaternion.Euler(endValue) : Quaternion.Euler(endValue); };
            tw.apply = p => t.rotation = Quaternion.Slerp(from, to, p);
            return tw;
        }

        public static Tweener DOColor(this Material m, Color endValue, float duration)
        {
            var tw = new Tweener(m, duration);
            Color from = default(Color);
            tw.init = () => from = m.color;
            tw.apply = p => m.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
                from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p);
            return tw;
        }

        // Local path from the transform's place (at tween start) through every waypoint, at constant speed.
        public static Tweener DOLocalPath(this Transform t, Vector3[] waypoints, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            var tw = new Tweener(t, duration);
            var pts = new List<Vector3>();
            float[] dist = null;
            int res = pathType == PathType.Linear ? 1 : Math.Max(1, resolution);
            Func<float, Vector3> point = u =>
            {
                int n = pts.Count - 1, s = Math.Min((int)u, n - 1);
                float f = u - s;
                if (pathType == PathType.Linear) return Vector3.LerpUnclamped(pts[s], pts[s + 1], f);
                Vector3 p0 = s > 0 ? pts[s - 1] : 2 * pts[0] - pts[1], p1 = pts[s], p2 = pts[s + 1];
                Vector3 p3 = s + 2 <= n ? pts[s + 2] : 2 * pts[n] - pts[n - 1];
                return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (f * f) + (3 * p1 - p0 - 3 * p2 + p3) * (f * f * f));
            };
            Func<float, Vector3> at = pct =>
            {
                if (pts.Count < 2) return pts[0];
                float d = Mathf.Clamp01(pct) * dist[dist.Length - 1];
                int k = 0;
                while (k < dist.Length - 2 && dist[k + 1] < d) k++;
                float seg = dist[k + 1] - dist[k];
                return point((k + (seg > 0 ? (d - dist[k]) / seg : 0)) / res);
            };
            tw.init = () =>
            {
                pts.Add(t.localPosition);
                foreach (var w in waypoints) if ((w - pts[pts.Count - 1]).sqrMagnitude > 1e-10f) pts.Add(w);
                if (tw.closePath && pts.Count > 1) pts.Add(pts[0]);
                int count = (pts.Count - 1) * res;
                dist = new float[count + 1];
                for (int i = 1; i <= count; i++) dist[i] = dist[i - 1] + Vector3.Distance(point((i - 1f) / res), point((float)i / res));
            };
            tw.apply = p =>
            {
                Vector3 pos = at(p);
                t.localPosition = pos;
                if (tw.lookAhead < 0 || pts.Count < 2) return;
                Vector3 dir = p + tw.lookAhead <= 1 ? at(p + tw.lookAhead) - pos : pos - at(p - tw.lookAhead);
                if (dir.sqrMagnitude > 1e-12f) t.localRotation = Quaternion.LookRotation(dir, tw.up);
            };
            return tw;
        }

        // Shortcuts acting on every tween whose target is this transform. DOGoto leaves them paused.
        public static void DOGoto(this Transform t, float time) { DOTweenRunner.ForTarget(t, tw => { tw.Goto(time); tw.playing = false; }); }
        public static void DOPause(this Transform t) { DOTweenRunner.ForTarget(t, tw => tw.playing = false); }
        public static void DOPlay(this Transform t) { DOTweenRunner.ForTarget(t, tw => tw.playing = true); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(1, loops); return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }

        // Only AxisConstraint.None exists here, so the locks are accepted and change nothing.
        public static Tweener SetOptions(this Tweener t, bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        { t.closePath = closePath; return t; }

        /// <summary>
        /// The forwardDirection argument is ignored here, so the transform's forward axis always
        /// faces along the path, unlike DOTween, which uses the given direction.
        /// </summary>
        public static Tweener SetLookAt(this Tweener t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
        { t.lookAhead = Mathf.Clamp(lookAhead, 0.0001f, 1f); t.up = up ?? Vector3.up; return t; }
    }
}
