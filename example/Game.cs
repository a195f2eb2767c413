// The host's part of a Unity game: registers the scenes and resources, keeps the player prefs in a
// file, loads "menu" as the built game does, then runs frames and feeds input from commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Static driver for the host: Start builds a fresh launch state and loads the first scene, and Run
/// turns one text command into frame steps, simulated input or log lines.
/// </summary>
public static class Game
{
    /// <summary>
    /// Length of one simulated frame, 60 per second; Frames, Mouse and the key command each step
    /// the host by this amount.
    /// </summary>
    public const float Frame = 1f / 60f;
    /// <summary>
    /// Launch values of every reassignable static field, keyed by field, captured on the first
    /// ResetStatics call and reused on every later Start.
    /// </summary>
    static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

    /// <summary>A fresh start, as a new run of the built game: no objects, statics as at launch, prefs from the file.</summary>
    public static void Start(string prefsPath)
    {
        // Objects are cleared before statics are restored. The prefs path is set before the scenes
        // register and "menu" loads, so any prefs read during that load come from this file.
        Host.Reset();
        ResetStatics();
        PlayerPrefs.FilePath = prefsPath;
        Scenes.Register();
        Host.LoadScene("menu");
    }

    /// <summary>
    /// The game scripts' assembly plus the host assembly's types, minus those whose namespace
    /// starts with "UnityEngine"; types with no namespace are kept.
    /// </summary>
    static IEnumerable<Type> GameTypes() => typeof(MenuControl).Assembly.GetTypes()
        .Concat(typeof(Host).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")));

    static void ResetStatics()
    {
        // The snapshot is taken once. Later calls must restore from it, because by then the live
        // values have already been changed by play.
        if (initialStatics.Count == 0)
            foreach (Type t in GameTypes().Where(t => !t.ContainsGenericParameters))
            {
                // Forces each type's static initializer to run, so the values recorded are the
                // launch values and not the field defaults.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                // DeclaredOnly keeps a base class's statics from being recorded again through each
                // subclass. Const and readonly fields are not recorded.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = f.GetValue(null);
            }
        // A non-array list is replaced with a new instance from its parameterless constructor, so
        // a List<int> holding 3 items at launch comes back empty. An array gets a shallow clone,
        // so play never writes into the snapshot. Any other value, null included, is set back as
        // captured.
        foreach (var pair in initialStatics)
            pair.Key.SetValue(null, pair.Value is IList && !(pair.Value is Array) ? Activator.CreateInstance(pair.Value.GetType())
                : pair.Value is Array a ? a.Clone() : pair.Value);
    }

    public static void Frames(float seconds)
    {
        // Rounds to whole frames with at least one: 0.5 s gives 30 steps, 0.01 s rounds 0.6 to 1,
        // and 0 still steps once.
        int n = Math.Max(1, (int)Math.Round(seconds / Frame));
        for (int i = 0; i < n; i++) Host.Step(Frame);
    }

    /// <summary>Any scene object of that name, active or not; the active one first.</summary>
    public static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects. The fallback scans every Transform that
        // FindObjectsOfTypeAll returns and takes the first whose name matches, so inactive objects
        // are found too.
        return GameObject.Find(name) ?? Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    static Vector3 ScreenPoint(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>
    /// Each mouse state is held for exactly one frame step.
    /// </summary>
    static void Mouse(Vector3 at, bool down)
    {
        Host.mousePosition = at;
        Host.mouseDown = down;
        Host.Step(Frame);
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        Debug.Log("> " + line);
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // rest is everything after the first space, so names with spaces work: "click canon base
        // left" targets "canon base left".
        string rest = w.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
        switch (w[0])
        {
            case "scene": Host.LoadScene(rest); break;
            // The argument is in seconds, for example "wait 1.5" steps 90 frames.
            case "wait": Frames(Num(w[1])); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(w[1])); break;
            case "key":
                // The name must match a KeyCode member. The key is pressed and then held for one
                // frame.
                if (Enum.TryParse(w[1], out KeyCode key)) { Host.PressKey(key); Host.Step(Frame); }
                else Debug.Log("no key " + w[1]);
                break;
            case "click":
                {
                    // Only active objects can be clicked, unlike show, which also finds inactive
                    // ones.
                    GameObject go = GameObject.Find(rest);
                    if (go == null) { Debug.Log("no active object " + rest); break; }
                    Click(ScreenPoint(go));
                    break;
                }
            // Takes screen coordinates directly, with no object lookup.
            case "clickat": Click(new Vector3(Num(w[1]), Num(w[2]), 0)); break;
            case "drag":
                {
                    Vector3 a = new Vector3(Num(w[1]), Num(w[2]), 0), b = new Vector3(Num(w[3]), Num(w[4]), 0);
                    Mouse(a, true);
                    // Twelve frames in all: a press at a, ten moves ending at b, and a release at
                    // b. Dragging from 0 0 to 100 0 moves 10 pixels per frame.
                    for (int i = 1; i <= 10; i++) Mouse(Vector3.Lerp(a, b, i / 10f), true);
                    Mouse(b, false);
                    break;
                }
            case "button": Button(w); break;
            case "show": Show(rest); break;
            case "count":
                {
                    // The type is matched by simple name among Component types. Objects are
                    // counted only when they are active in the hierarchy.
                    Type t = AllTypes().FirstOrDefault(x => x.Name == rest && typeof(Component).IsAssignableFrom(x));
                    if (t == null) { Debug.Log("no type " + rest); break; }
                    int n = Resources.FindObjectsOfTypeAll<Transform>().Count(x => x.gameObject.activeInHierarchy && x.GetComponent(t) != null);
                    Debug.Log("count " + rest + " = " + n);
                    break;
                }
            case "prefs":
                foreach (var p in PlayerPrefs.All) Debug.Log("pref " + p.Key + " = " + p.Value);
                break;
            default: Debug.Log("unknown command: " + w[0]); break;
        }
    }

    public static void RunScript(IEnumerable<string> lines)
    {
        foreach (string l in lines) Run(l);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on every machine locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// A click is a press and a release at one point, two frames.
    /// </summary>
    static void Click(Vector3 at)
    {
        Mouse(at, true);
        Mouse(at, false);
    }

    static void Button(string[] w)
    {
        if (w.Length < 3) { Debug.Log("button needs NAME METHOD [ARG]"); return; }
        GameObject go = GameObject.Find(w[1]);
        if (go == null) { Debug.Log("no active object " + w[1]); return; }
        UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
        // Objects without a UI Button are still sent the message; only a Button that reports not
        // interactable is refused.
        if (button != null && !button.IsInteractable()) { Debug.Log("button " + w[1] + " is not interactable"); return; }
        object arg = null;
        if (w.Length > 3)
        {
            // An int is tried first, then a bool, then the remaining words are joined with single
            // spaces: "button X Go 3" sends 3, and "button X Say hi there" sends "hi there". With
            // no argument, null is sent.
            if (int.TryParse(w[3], out int i)) arg = i;
            else if (bool.TryParse(w[3], out bool b)) arg = b;
            else arg = string.Join(" ", w.Skip(3));
        }
        go.SendMessage(w[2], arg);
    }

    /// <summary>
    /// Unlike GameTypes, this list includes the UnityEngine types, so count can name engine
    /// components such as Camera.
    /// </summary>
    static IEnumerable<Type> AllTypes() => typeof(MenuControl).Assembly.GetTypes().Concat(typeof(Host).Assembly.GetTypes());

    static void Show(string name)
    {
        GameObject go = Find(name);
        if (go == null) { Debug.Log("no object " + name); return; }
        Debug.Log(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position);
        var text = go.GetComponent<UnityEngine.UI.Text>();
        var mesh = go.GetComponent<TextMesh>();
        if (text != null) Debug.Log("  text: " + text.text);
        if (mesh != null) Debug.Log("  text: " + mesh.text);
        foreach (Component c in go.GetComponents<Component>())
        {
            // Lists only public instance fields of primitive, enum, string or Vector3 type, each
            // printed as name=value.
            var fields = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
                .Select(f => f.Name + "=" + f.GetValue(c));
            Debug.Log("  " + c.GetType().Name + " " + string.Join(" ", fields));
        }
    }
}
