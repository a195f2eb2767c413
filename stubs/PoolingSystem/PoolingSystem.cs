// Stand-in for the PoolingSystem asset: a scene pool handing out reusable copies of prefabs by prefab name.
using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
    public static PoolingSystem Instance;

    // Set in the scene, as in the inspector; each prefab is pooled under its name.
    public GameObject[] prefabs = new GameObject[0];

    readonly Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
    readonly HashSet<GameObject> handedOut = new HashSet<GameObject>();

    void Awake() { Instance = this; }

    public GameObject InstantiateAPS(string name) { return Get(name, null, Quaternion.identity); }

    public GameObject InstantiateAPS(string name, Vector3 position, Quaternion rotation) { return Get(name, position, rotation); }

    GameObject Get(string name, Vector3? position, Quaternion rotation)
    {
        GameObject prefab = null;
        if (prefabs != null) foreach (var p in prefabs) if (p != null && p.name == name) { prefab = p; break; }
        if (prefab == null) { Debug.LogError("PoolingSystem: no prefab named " + name); return null; }
        if (!pools.TryGetValue(name, out var list)) pools[name] = list = new List<GameObject>();
        list.RemoveAll(o => o == null);
        GameObject go = list.Find(o => !o.activeSelf);
        if (go == null)
        {
            go = position.HasValue ? (GameObject)Instantiate(prefab, position.Value, rotation) : (GameObject)Instantiate(prefab);
            list.Add(go);
            handedOut.Add(go);
        }
        if (position.HasValue) { go.transform.position = position.Value; go.transform.rotation = rotation; }
        go.SetActive(true);
        return go;
    }

    // Back to its pool, inactive; an object that came from no pool is destroyed.
    public static void DestroyAPS(GameObject obj)
    {
        if (obj == null) return;
        if (Instance != null && Instance.handedOut.Contains(obj)) obj.SetActive(false);
        else Destroy(obj);
    }

    public static void PlayEffect(GameObject particleEffect, int particlesAmount)
    {
        if (particleEffect == null) return;
        foreach (var ps in particleEffect.GetComponentsInChildren<ParticleSystem>()) ps.Play();
    }

    public static void PlaySound(GameObject soundSource)
    {
        if (soundSource == null) return;
        var source = soundSource.GetComponent<AudioSource>();
        if (source != null) source.Play();
    }
}
