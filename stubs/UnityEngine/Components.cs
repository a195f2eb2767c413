// Stand-in for the Unity engine: the built-in components. They hold values; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's camera is perspective by default, but this stub starts orthographic, and its
        /// point conversions below always project orthographically whatever this flag says.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    // Unity returns null when no enabled camera is tagged MainCamera; this stub
                    // instead falls back to the first enabled camera it finds.
                    if (c.isEnabled && c.tag == "MainCamera") return c;
                    if (c.isEnabled && first == null) first = c;
                }
                return first;
            }
        }

        float HalfHeight => orthographicSize;
        float HalfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * HalfWidth, (p.y / Screen.height * 2 - 1) * HalfHeight, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((l.x / HalfWidth + 1) / 2 * Screen.width, (l.y / HalfHeight + 1) / 2 * Screen.height, l.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, name = texture?.name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        /// <summary>A blank named material, the placeholder for art.</summary>
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material shared;
        [System.NonSerialized] bool own;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
        /// <summary>As in Unity, the renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!own && shared != null) { shared = new Material(shared); own = true; }
                return shared;
            }
            set { shared = value; own = false; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        public bool isPlaying { get; private set; }
        public void Play() => Play(true);
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        /// <summary>
        /// isPlaying ignores pitch: a 2 s clip at pitch 2 counts as playing for 2 s here, while
        /// Unity finishes it in 1 s.
        /// </summary>
        public float pitch = 1, volume = 1;
        [System.NonSerialized] float startAt = -1;

        /// <summary>Playing from the call, after its delay, for the clip's length (always, when looping).</summary>
        public bool isPlaying => startAt >= 0 && clip != null && (loop || Time.realtimeSinceStartup < startAt + clip.length);

        public void Play() => PlayDelayed(0);
        /// <summary>The delay in samples at 44.1 kHz.</summary>
        public void Play(ulong delay) => PlayDelayed(delay / 44100f);
        public void PlayDelayed(float delay)
        {
            if (!isActiveAndEnabled || clip == null) return;
            startAt = Time.realtimeSinceStartup + delay;
            if (!mute) Debug.Log("sound: " + name + " plays " + clip.name + (delay > 0 ? " after " + delay.ToString("0.##") + " s" : ""));
        }
        public void Stop() { startAt = -1; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParentBody();
        Rigidbody GetComponentInParentBody()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                Rigidbody r = t.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// AddForce changes velocity at once, whereas Unity applies forces during the next physics
    /// step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>Default force mode: the change of velocity is force times the fixed step over the mass.</summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime / mass; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Unity's hit.transform is the attached rigidbody's transform when there is one; this stub
        /// always gives the collider's own transform.
        /// </summary>
        public Transform transform => collider ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }

    internal static class Lists
    {
        internal static List<Collider> Colliders()
        {
            var list = new List<Collider>();
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.comps)
                        if (c is Collider col && col.enabled) list.Add(col);
            return list;
        }
    }
}
