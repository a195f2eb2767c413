// The scene "level selection": the level map and its popups.
using UnityEngine;

public static partial class Scenes
{
    static void LevelSelectionScene()
    {
    }
}
