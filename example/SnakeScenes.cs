using UnityEngine;

public static partial class Scenes
{
    static void GiveTheName() { }
    static void Tutorial() { }
    static void SampleScene3() { }
}
