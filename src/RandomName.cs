using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the player names of Resources/OurListOfNames, one a line, for the random name buttons.
/// </summary>
public class RandomName : MonoBehaviour
{
    public static RandomName instance;
    public List<string> nameLists = new List<string>();

    void Awake()
    {
        instance = this;
        TextAsset textAsset = (TextAsset)Resources.Load("OurListOfNames");
        foreach (string line in textAsset.text.Split('\n'))
        {
            string name = line.TrimEnd('\r');
            if (name != string.Empty)
                nameLists.Add(name);
        }
    }
}
