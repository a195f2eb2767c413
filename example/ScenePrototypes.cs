// The prototype scenes, each named after the class that drives it.
using UnityEngine;

public static partial class Scenes
{
    static void RegisterPrototypes()
    {
    }
}
