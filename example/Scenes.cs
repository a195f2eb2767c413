// The scenes, built in code the way the Unity scenes and prefabs hold them: each object, component,
// child and inspector value that the scripts look up or are wired to. Art and sound are blank
// placeholders with a name.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Register()
    {
        Host.RegisterScene("menu", Menu);
        Host.RegisterScene("level selection", LevelSelectionScene);
        Host.RegisterScene("InGame", InGame);
        RegisterPrototypes();
        Host.RegisterResource("Canvas_Loading", () =>
        {
            GameObject canvas = Obj("Canvas_Loading");
            Add<LoadingHelps>(canvas).helps = new[] { Obj("help1", canvas.transform), Obj("help2", canvas.transform) };
            return canvas;
        });
    }

    // ------------------------------------------------------------ building blocks
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    public static Material Mat(string name) => new Material(name) { mainTexture = new Texture2D(64, 64) { name = name } };

    public static Material[] Mats(params string[] names) => Array.ConvertAll(names, Mat);

    public static Sprite Sprite(string name) => UnityEngine.Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

    public static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    public static AudioClip[] Clips(string prefix, int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Clip(prefix + i);
        return clips;
    }

    /// <summary>An object with a sprite renderer, the plainest visible thing.</summary>
    public static GameObject SpriteObj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent, x, y, z);
        Add<SpriteRenderer>(go).sharedMaterial = Mat(name);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>A clickable world-space button: a sprite and a box collider.</summary>
    public static GameObject ClickButton(string name, Transform parent, float x, float y, float z = 0)
    {
        GameObject go = SpriteObj(name, parent, x, y, z);
        Add<BoxCollider>(go).size = new Vector3(1.5f, 1, 1);
        return go;
    }

    public static Camera MainCamera(Vector3 position, Vector3 euler, float size)
    {
        GameObject go = Obj("Main Camera");
        go.tag = "MainCamera";
        go.transform.position = position;
        go.transform.eulerAngles = euler;
        Camera cam = Add<Camera>(go);
        cam.orthographicSize = size;
        return cam;
    }

    public static AudioSource Source(string name, Transform parent)
    {
        return Add<AudioSource>(Obj(name, parent));
    }

    /// <summary>The game's SoundManager with its four effect sources and two music sources.</summary>
    public static SoundManager Sounds(Transform parent = null)
    {
        GameObject go = Obj("SoundManager", parent);
        SoundManager sm = Add<SoundManager>(go);
        sm.MUSICSOURCE = new[] { Source("music1", go.transform), Source("music2", go.transform) };
        sm.SORUCE1 = Source("source1", go.transform);
        sm.SOURCE2 = Source("source2", go.transform);
        sm.SOURCE3 = Source("source3", go.transform);
        sm.SOURCE4 = Source("source4", go.transform);
        sm.bg_music_clip = new[] { Clip("bg music", 60), Clip("bg ambience", 60) };
        sm.source1clips = Clips("bird", 9);
        sm.source2clips = Clips("ingame", 11);
        sm.source3clips = Clips("menu3-", 1);
        sm.source4clips = Clips("button", 2);
        return sm;
    }

    /// <summary>Back navigation with its dim tint, hidden until a popup opens.</summary>
    public static void BackNav()
    {
        GameObject nav = Obj("BackNavController");
        Add<BackNavController>(nav).tintImage = Obj("tint", nav.transform);
        nav.GetComponent<BackNavController>().tintImage.SetActive(false);
    }

    /// <summary>The dim image the popups show behind them.</summary>
    public static GameObject Dim(Transform parent = null)
    {
        GameObject dim = Add<Image>(Obj("Showblackbg", parent)).gameObject;
        Add<Showblackbg>(dim);
        return dim;
    }

    /// <summary>A popup page: its background position, direction and buttons with their jelly loop.</summary>
    public static T Page<T>(string name, Transform parent, params string[] buttons) where T : PageAnimationBase
    {
        GameObject go = SpriteObj(name, parent);
        T page = Add<T>(go);
        page.direction = PageAnimationBase.AnimDirection.top;
        page.btns = new GameObject[buttons.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            page.btns[i] = ClickButton(buttons[i], go.transform, -2 + i * 1.5f, -2);
            Add<JellyScaleLoop>(page.btns[i]);
        }
        return page;
    }

}
