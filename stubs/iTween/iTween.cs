// Stand-in for iTween: each running tween is an iTween component on its GameObject, advanced in Update on scaled time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Fewer ease types than iTween has; an easetype string naming none of these gives
    /// easeInOutSine here.
    /// </summary>
    public enum EaseType { linear, easeInQuart, easeOutExpo, easeInOutExpo, easeInOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutBounce }
    public enum LoopType { none, loop, pingPong }

    enum Kind { Move, Scale, Color, Punch }
    enum Mode { To, From, By }

    Kind kind;
    Mode mode;
    Hashtable args;
    float time = 1, delay, t;
    EaseType ease = EaseType.easeOutExpo;
    LoopType loop;
    bool local, captured, dead;
    Vector3 v0, v1;
    Vector3[] path;
    Renderer[] rends;
    Color[] c0, c1;

    /// <summary>
    /// An odd trailing argument is dropped silently here, where iTween logs an error and returns
    /// null.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, Mode.To); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, Mode.From); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, Mode.By); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, Mode.To); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, Mode.From); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, Mode.By); }
    public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, Mode.To); }
    public static void FadeFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, Mode.From); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, Mode.To); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.Punch, Mode.By); }

    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (var c in target.GetComponents<iTween>()) c.Kill();
    }

    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        if (target != null && path != null && path.Length > 0) target.transform.position = PointOnPath(path, percent);
    }

    // Catmull-Rom curve through every node, each segment an equal share of percent; 1 is the last node.
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path == null || path.Length == 0) return Vector3.zero;
        int n = path.Length - 1;
        if (n == 0) return path[0];
        float u = Mathf.Clamp01(percent) * n;
        int s = Math.Min((int)u, n - 1);
        float f = u - s;
        Vector3 p0 = s > 0 ? path[s - 1] : 2 * path[0] - path[1], p1 = path[s], p2 = path[s + 1];
        Vector3 p3 = s + 2 <= n ? path[s + 2] : 2 * path[n] - path[n - 1];
        return 0.5f * (2 * p1 + (p2 - p0) * f + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (f * f) + (3 * p1 - p0 - 3 * p2 + p3) * (f * f * f));
    }

    static void Launch(GameObject go, Hashtable raw, Kind kind, Mode mode)
    {
        if (go == null) return;
        var a = new Hashtable();
        foreach (DictionaryEntry e in raw) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        foreach (var c in go.GetComponents<iTween>()) if (c.kind == kind) c.Kill();
        var it = go.AddComponent<iTween>();
        it.kind = kind; it.mode = mode; it.args = a;
        if (a.Contains("time")) it.time = Convert.ToSingle(a["time"]);
        if (a.Contains("delay")) it.delay = Convert.ToSingle(a["delay"]);
        if (a.Contains("islocal")) it.local = Convert.ToBoolean(a["islocal"]);
        if (a["looptype"] is LoopType lt) it.loop = lt;
        object ease = a["easetype"];
        if (ease is EaseType et) it.ease = et;
        else if (ease != null && Enum.TryParse(ease.ToString(), true, out EaseType parsed)) it.ease = parsed;
        else if (ease != null) it.ease = EaseType.easeInOutSine;
        if (mode == Mode.From) it.Capture();
    }

    void Kill()
    {
        if (dead) return;
        dead = true;
        Destroy(this);
    }

    Vector3 Get() { return kind == Kind.Move ? (local ? transform.localPosition : transform.position) : transform.localScale; }

    void Set(Vector3 v)
    {
        if (kind != Kind.Move) transform.localScale = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }

    float Arg(string key, float fallback) { return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback; }

    Vector3 Axes(Vector3 v) { return new Vector3(Arg("x", v.x), Arg("y", v.y), Arg("z", v.z)); }

    // The absolute value named by "position"/"scale" and x/y/z, over the current one.
    Vector3 Absolute(Vector3 cur)
    {
        object o = args[kind == Kind.Move ? "position" : "scale"];
        if (o is Transform tr) cur = local ? tr.localPosition : tr.position;
        else if (o is Vector3 v) cur = v;
        return Axes(cur);
    }

    void Capture()
    {
        captured = true;
        if (kind == Kind.Color)
        {
            rends = GetComponentsInChildren<Renderer>();
            c0 = new Color[rends.Length]; c1 = new Color[rends.Length];
            for (int i = 0; i < rends.Length; i++)
            {
                Color c = rends[i].material.color;
                c0[i] = c;
                if (args["color"] is Color col) c1[i] = col; else { c.a = Arg("a", c.a); c1[i] = c; }
            }
            if (mode == Mode.From) { var s = c0; c0 = c1; c1 = s; Apply(0); }
            return;
        }
        Vector3 cur = Get();
        if (kind == Kind.Punch) { v0 = cur; v1 = Axes(Vector3.zero); return; }
        if (mode == Mode.By) { v0 = cur; v1 = kind == Kind.Move ? cur + Axes(Vector3.zero) : Vector3.Scale(cur, Axes(Vector3.one)); return; }
        if (mode == Mode.To && args["path"] is Vector3[] nodes && nodes.Length > 0)
        {
            bool atStart = (nodes[0] - cur).sqrMagnitude < 1e-10f;
            path = new Vector3[nodes.Length + (atStart ? 0 : 1)];
            path[0] = cur;
            Array.Copy(nodes, 0, path, atStart ? 0 : 1, nodes.Length);
            return;
        }
        if (mode == Mode.To) { v0 = cur; v1 = Absolute(cur); return; }
        v1 = cur; v0 = Absolute(cur); Set(v0);
    }

    void Apply(float p)
    {
        if (kind == Kind.Color)
        {
            for (int i = 0; i < rends.Length; i++)
            {
                if (rends[i] == null) continue;
                Color a = c0[i], b = c1[i];
                rends[i].material.color = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
            }
        }
        else if (kind == Kind.Punch) Set(v0 + v1 * ((float)Math.Sin(p * Math.PI * 4) * (1 - p)));
        else if (path != null) Set(PointOnPath(path, p));
        else Set(Vector3.LerpUnclamped(v0, v1, p));
    }

    void Update()
    {
        if (dead) return;
        // Always scaled time: an ignoretimescale argument has no effect here, unlike iTween.
        float dt = Time.deltaTime;
        if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
        if (!captured) Capture();
        t += time > 0 ? dt / time : 1;
        float q = t;
        if (loop == LoopType.loop) q = t - (float)Math.Floor(t);
        else if (loop == LoopType.pingPong) { q = t % 2; if (q > 1) q = 2 - q; }
        else if (q > 1) q = 1;
        Apply(kind == Kind.Punch ? q : Eval(ease, q));
        if (loop != LoopType.none || t < 1) return;
        Kill();
        // Only oncomplete and oncompletetarget are read here, and null is sent in place of
        // oncompleteparams, which iTween passes to the handler; onstart and onupdate are never
        // called.
        if (args["oncomplete"] is string msg)
        {
            var to = args["oncompletetarget"] as GameObject;
            (to != null ? to : gameObject).SendMessage(msg, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    static float Eval(EaseType e, float p)
    {
        const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1;
        switch (e)
        {
            case EaseType.linear: return p;
            case EaseType.easeInQuart: return p * p * p * p;
            case EaseType.easeOutExpo: return p >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * p);
            case EaseType.easeInOutExpo:
                if (p <= 0 || p >= 1) return p;
                return p < 0.5f ? (float)Math.Pow(2, 20 * p - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * p)) / 2;
            case EaseType.easeInBack: return c3 * p * p * p - c1 * p * p;
            case EaseType.easeOutBack: { float x = p - 1; return 1 + c3 * x * x * x + c1 * x * x; }
            case EaseType.easeInOutBack:
                return p < 0.5f ? (2 * p) * (2 * p) * ((c2 + 1) * 2 * p - c2) / 2
                                : ((2 * p - 2) * (2 * p - 2) * ((c2 + 1) * (2 * p - 2) + c2) + 2) / 2;
            case EaseType.easeOutBounce:
                if (p < 1 / 2.75f) return 7.5625f * p * p;
                if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
                if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
                p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
            default: return -((float)Math.Cos(Math.PI * p) - 1) / 2;
        }
    }
}
