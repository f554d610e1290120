// The scenes, built by the host when the engine stand-in loads one, with the fewest objects and
// inspector values that their scripts look up; art is blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        ["MNMainMenu"] = MNMainMenu,
        ["SampleScene"] = SampleScene,
        ["GiveTheName"] = GiveTheName,
        ["Tutorial"] = Tutorial,
        ["SampleScene3"] = SampleScene3,
        ["Field"] = Field,
        ["Samples"] = Samples,
        ["GameStart1"] = GameStart,
        ["GameStart2"] = GameStart,
        ["FKCC"] = FKCC,
        ["LXZZ"] = LXZZ,
        ["InGame"] = InGame,
    };
    static bool installed;

    public static void Install()
    {
        if (installed) return;
        installed = true;
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (builders.TryGetValue(scene.name, out var build)) build();
        };
    }

    /// <summary>A new object under parent (none: a root), with a tag when given.</summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform, false);
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>A prefab: kept out of the scene, only copied by Instantiate.</summary>
    static GameObject Prefab(string name, string tag = null)
    {
        var go = Engine.MakePrefab(new GameObject(name));
        if (tag != null) go.tag = tag;
        return go;
    }

    /// <summary>The scene's "Main Camera", tagged MainCamera, with its Camera.</summary>
    static GameObject MainCamera(Vector3 position = default)
    {
        var camera = Obj("Main Camera", null, "MainCamera");
        camera.transform.position = position;
        camera.AddComponent<Camera>();
        return camera;
    }

    static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();
}
