// The scene "InGame": a level of the bird chain.
using UnityEngine;

public static partial class Scenes
{
    static void InGame()
    {
    }
}
