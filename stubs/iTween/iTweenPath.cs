// Stand-in for iTween's iTweenPath: a named list of path nodes set up on a GameObject in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    // The nodes of the active iTweenPath called name (case ignored), or null when there is none.
    public static Vector3[] GetPath(string name)
    {
        foreach (var p in UnityEngine.Object.FindObjectsOfType<iTweenPath>())
            if (p != null && p.enabled && p.gameObject.activeInHierarchy && string.Equals(p.pathName, name, StringComparison.OrdinalIgnoreCase))
                return p.nodes.ToArray();
        return null;
    }
}
