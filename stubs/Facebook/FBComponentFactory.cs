// Stand-in for the Facebook SDK's component factory: adds a component on a new kept-alive GameObject.
using UnityEngine;

namespace Facebook
{
    public static class FBComponentFactory
    {
        public static T GetComponent<T>() where T : MonoBehaviour
        {
            GameObject go = new GameObject(typeof(T).Name);
            Object.DontDestroyOnLoad(go);
            return go.AddComponent<T>();
        }
    }
}
