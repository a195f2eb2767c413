// Stand-in for the Unity engine: the host side. Scenes, the frame loop, the messages Unity sends,
// Invoke and coroutines, mouse and key input, the physics step and object cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Where every log line goes.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>The mouse as the host sets it before a frame.</summary>
        public static Vector3 mousePosition;
        public static bool mouseDown;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<InvokeRec> invokes = new List<InvokeRec>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> resourceBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int building;
        static string pendingScene;
        static GameObject mouseTarget;
        internal static bool prevMouse;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        internal class InvokeRec { public MonoBehaviour owner; public string method; public float at, rate; }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static void RegisterResource(string name, Func<GameObject> build) => resourceBuilders[name] = build;

        /// <summary>Makes a built object a prefab template: not in the scene, never woken, found or updated, until instantiated.</summary>
        public static GameObject MakeTemplate(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.template = true;
                objects.Remove(t.gameObject);
            }
            go.transform.parent?.children.Remove(go.transform);
            go.transform.parentT = null;
            return go;
        }

        internal static Object LoadResource(string name)
        {
            if (resources.TryGetValue(name, out GameObject g)) return g;
            if (!resourceBuilders.TryGetValue(name, out var build)) return null;
            building++;
            try { g = MakeTemplate(build()); } finally { building--; }
            return resources[name] = g;
        }

        /// <summary>Keys pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>Destroys every object and clears time and queues: a fresh start for the next run.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); touching.Clear();
            resources.Clear();
            pendingScene = null; mouseTarget = null; prevMouse = mouseDown = false; pressed.Clear(); keysDown.Clear();
            Time.Reset();
        }

        // ---------------------------------------------------------------- scenes
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not in the build");
                return;
            }
            foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keep) Kill(go);
            destroys.RemoveAll(d => !d.obj);
            int first = objects.Count;
            building++;
            try { build(); } finally { building--; }
            Application.loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            Debug.Log("scene: " + name + " loaded");
            foreach (GameObject go in objects.Skip(first).ToArray()) Wake(go);
            // Unity passes the loaded level's index to OnLevelWasLoaded; here every receiver gets
            // 0.
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray()) Call(mb, "OnLevelWasLoaded", 0, out _);
        }

        internal static void RequestScene(string name) => pendingScene = name;

        // ---------------------------------------------------------------- objects and life cycle
        internal static void Register(GameObject go) => objects.Add(go);

        internal static void Added(Component c)
        {
            if (building > 0 || !(c is MonoBehaviour mb) || !c.gameObject.activeInHierarchy) return;
            WakeBehaviour(mb);
        }

        static void WakeBehaviour(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null, out _);
            }
            if (mb.isEnabled && !mb.enableSent && mb.gameObject && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Call(mb, "OnEnable", null, out _);
            }
        }

        static void Wake(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                if (go.activeInHierarchy) WakeBehaviour(mb);
        }

        static void Sleep(GameObject go)
        {
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
            {
                coroutines.RemoveAll(c => c.owner == mb);
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Call(mb, "OnDisable", null, out _);
                }
            }
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.active == value) return;
            bool was = go.activeInHierarchy;
            go.active = value;
            ActiveChanged(go, was);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building > 0 || go.template || was == go.activeInHierarchy) return;
            var subtree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
            if (go.activeInHierarchy) foreach (GameObject g in subtree) Wake(g);
            else foreach (GameObject g in subtree) if (!g.activeInHierarchy) Sleep(g);
        }

        internal static void SetEnabled(Behaviour b, bool value)
        {
            if (b.isEnabled == value) return;
            b.isEnabled = value;
            if (b is MonoBehaviour mb && building == 0 && mb.gameObject && mb.gameObject.activeInHierarchy)
            {
                if (value) WakeBehaviour(mb);
                else if (mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, out _); }
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (!obj) return;
            destroys.Add((obj, Time.time + delay));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform t in go.transform.children.ToArray()) Kill(t.gameObject);
                if (go.activeInHierarchy) Sleep(go);
                foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                    if (mb.awoken) Call(mb, "OnDestroy", null, out _);
                go.transform.parentT?.children.Remove(go.transform);
                foreach (Component c in go.comps) c.destroyed = true;
                objects.Remove(go);
                if (mouseTarget == go) mouseTarget = null;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb && mb.enableSent) { mb.enableSent = false; Call(mb, "OnDisable", null, out _); }
                if (c is MonoBehaviour m2 && m2.awoken) Call(m2, "OnDestroy", null, out _);
                c.gameObject.comps.Remove(c);
            }
            obj.destroyed = true;
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(r => r.owner.destroyed);
        }

        // ---------------------------------------------------------------- cloning
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] CopiedFields(Type t)
        {
            if (fieldCache.TryGetValue(t, out var f)) return f;
            var list = new List<FieldInfo>();
            for (Type b = t; b != null && b != typeof(Object); b = b.BaseType)
                foreach (FieldInfo fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (fi.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
                    bool engine = b.Assembly == typeof(Object).Assembly;
                    if (engine || fi.IsPublic || fi.IsDefined(typeof(SerializeField))) list.Add(fi);
                }
            return fieldCache[t] = list.ToArray();
        }

        internal static Object Clone(Object original, Action<Transform> place)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            building++;
            GameObject copy;
            try
            {
                copy = CloneTree(src.transform, null, map);
                copy.transform.localPosition = src.transform.position;
                copy.transform.localRotation = src.transform.rotation;
                copy.name = src.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform))
                        foreach (FieldInfo fi in CopiedFields(from.GetType()))
                            fi.SetValue(pair.Value, Remap(fi.GetValue(from), map));
                place?.Invoke(copy.transform);
            }
            finally { building--; }
            if (building == 0) foreach (Transform t in copy.GetComponentsInChildren<Transform>(true)) Wake(t.gameObject);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(Transform from, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(from.name, from is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.active = from.gameObject.active;
            g.tag = from.gameObject.tag;
            map[from.gameObject] = g;
            map[from] = g.transform;
            if (parent != null) { g.transform.parentT = parent; parent.children.Add(g.transform); }
            g.transform.localPosition = from.localPosition;
            g.transform.localRotation = from.localRotation;
            g.transform.localScale = from.localScale;
            foreach (Component c in from.gameObject.comps)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (Transform child in from.children) CloneTree(child, g.transform, map);
            return g;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Remap(e, map));
                return n;
            }
            // Any other value, such as a Dictionary or an instance of a plain class, is returned
            // as is, so the clone shares it with the original; Unity's Instantiate gives the clone
            // its own copy of serializable class fields and leaves fields of types it cannot
            // serialize at their initial values.
            return v;
        }

        // ---------------------------------------------------------------- messages
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(t, name)] = m;
        }

        /// <summary>Calls a message as Unity does: by name, private or public; an exception is logged and the game goes on.</summary>
        internal static object Call(MonoBehaviour mb, string name, object arg, out bool found)
        {
            MethodInfo m = Find(mb.GetType(), name);
            found = m != null;
            if (m == null) return null;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(" in ") || l.Contains(" at "))?.Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at != null ? " " + at : ""));
        }

        internal static void Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            if (go.activeInHierarchy)
                foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                {
                    Call(mb, name, value, out bool found);
                    any |= found;
                }
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver on " + go.name);
        }

        static void SendAll(GameObject go, string name, object value)
        {
            // A disabled behaviour gets only OnMouse messages here, whereas Unity also sends
            // collision and trigger messages to disabled behaviours.
            foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                if (mb.isActiveAndEnabled || name.StartsWith("OnMouse")) Call(mb, name, value, out _);
        }

        // ---------------------------------------------------------------- Invoke and coroutines
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
            => invokes.Add(new InvokeRec { owner = mb, method = method, at = Time.time + time, rate = rate });

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                bool more;
                try { more = co.stack.Peek().MoveNext(); }
                catch (Exception e) { LogException(e); more = false; co.stack.Clear(); }
                if (!more) { if (co.stack.Count > 0) co.stack.Pop(); continue; }
                object y = co.stack.Peek().Current;
                co.frame = Time.frameCount;
                co.until = 0; co.wait = null;
                // Any other yielded value waits for the next frame's coroutine pass, so a
                // WaitForEndOfFrame, which Unity resumes at the end of the same frame, waits a
                // whole frame here.
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                else if (y is IEnumerator e) { co.stack.Push(e); continue; }
                else if (y is Coroutine c) co.wait = c;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        // ---------------------------------------------------------------- the frame
        /// <summary>Runs one frame of dt seconds: Start, the physics step, mouse messages, Update, due invokes and coroutines, pending destroys and scene loads.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            Input.mouseDownNow = mouseDown && !prevMouse;
            Input.mouseUpNow = !mouseDown && prevMouse;
            Input.mouseHeld = mouseDown;
            Input.mousePositionNow = mousePosition;
            prevMouse = mouseDown;
            keysDown = new HashSet<KeyCode>(pressed);
            pressed.Clear();

            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Call(mb, "Start", null, out _) is IEnumerator e) StartCoroutine(mb, e);
                }

            // One physics step per frame, as long as the frame itself, where Unity steps at a
            // fixed interval, zero or several times a frame.
            Physics.StepBodies(Time.deltaTime, touching);
            MouseMessages();

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update", null, out _);

            foreach (InvokeRec i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || i.at > Time.time) continue;
                if (i.rate >= 0) i.at += Math.Max(i.rate, 0.0001f); else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method, null, out _);
            }

            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co) || co.frame == Time.frameCount) continue;
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.until > Time.time || (co.wait != null && !co.wait.done)) continue;
                Advance(co);
            }

            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled) Call(mb, "LateUpdate", null, out _);

            foreach (var d in destroys.ToArray())
                if (d.at <= Time.time) { destroys.Remove(d); if (d.obj) Kill(d.obj); }

            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) list.AddRange(go.comps.OfType<MonoBehaviour>());
            return list;
        }

        /// <summary>
        /// Only press, drag and release are sent; Unity also sends OnMouseEnter, OnMouseOver and
        /// OnMouseExit.
        /// </summary>
        static void MouseMessages()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(ray, out RaycastHit hit, float.PositiveInfinity);
            GameObject under = hit.collider ? hit.collider.gameObject : null;
            if (Input.mouseDownNow && under)
            {
                mouseTarget = under;
                SendAll(under, "OnMouseDown", null);
            }
            else if (Input.mouseHeld && mouseTarget) SendAll(mouseTarget, "OnMouseDrag", null);
            if (Input.mouseUpNow && mouseTarget)
            {
                GameObject t = mouseTarget;
                mouseTarget = null;
                SendAll(t, "OnMouseUp", null);
                if (t == under) SendAll(t, "OnMouseUpAsButton", null);
            }
        }

        internal static void SendTouch(GameObject go, string name, object arg) => SendAll(go, name, arg);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float until;
        internal int frame;
        internal Coroutine wait;
        internal bool done;
    }
}
