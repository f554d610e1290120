using UnityEngine;

public static partial class Scenes
{
    static void MNMainMenu() { }
    static void SampleScene() { }
}
