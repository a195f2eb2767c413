// Stand-in for the Unity engine's UI: value holders, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        /// <summary>
        /// Unlike Unity, reading this never falls back to sprite.
        /// </summary>
        public Sprite overrideSprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public bool IsInteractable() => interactable && isActiveAndEnabled;
    }
}
