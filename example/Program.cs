// The host's part: Unity is not rebuilt here, so this program builds each scene when the engine
// stand-in loads it (Scenes) and plays it from typed commands, one a line on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Install registers the handler that builds each scene on load, so it runs before any command
    /// can load one; input is read until it ends, and blank lines are skipped.
    /// </summary>
    public static void Main()
    {
        Scenes.Install();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim().Length > 0) Execute(line);
    }

    /// <summary>Runs one command: load, click, touch, stick, mouse, key, run or show.</summary>
    public static void Execute(string line)
    {
        Console.WriteLine("> " + line);
        List<string> words = Split(line);
        // The active scene's name is taken before the command runs, so the check at the end can
        // report any scene change the command caused.
        string scene = SceneManager.GetActiveScene().name;
        switch (words[0])
        {
            case "load":
                SceneManager.LoadScene(words[1]);
                // Load, click, touch and key each advance one Engine.Frame after acting, while
                // stick and mouse only set input state, which holds until the next such command.
                Engine.Frame();
                break;
            case "click":
                // words[2] names the message and an optional words[3] goes as its string argument,
                // so "click Canvas StartGame" calls StartGame on the object named Canvas; a
                // missing object only prints Named's notice.
                Named(words[1])?.SendMessage(words[2], words.Count > 3 ? words[3] : null);
                Engine.Frame();
                break;
            case "touch":
                Touch(words[1], words[2], words.Count > 3 ? words[3] : "enter");
                Engine.Frame();
                break;
            case "stick":
                float h = float.Parse(words[1]), v = float.Parse(words[2]);
                // Every Joystick gets the same direction, and mouse button 0 is held while either
                // value is non-zero, so "stick 0 0" releases it.
                foreach (var stick in Object.FindObjectsOfType<Joystick>()) stick.Direction = new Vector2(h, v);
                Input.SetMouseButton(0, h != 0 || v != 0);
                Input.SetAxis("Horizontal", h);
                Input.SetAxis("Vertical", v);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
                break;
            case "key":
                Input.PressKey(words[1]);
                Engine.Frame();
                break;
            case "run":
                Engine.Run(float.Parse(words[1]));
                break;
            case "show":
                foreach (var text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.name + ": " + text.text);
                // Names with no active object print Named's notice and are then skipped by the if.
                foreach (GameObject go in words.Skip(1).Select(Named))
                    if (go) Console.WriteLine(go.name + " at " + go.transform.position);
                break;
            default:
                Console.WriteLine("unknown command");
                break;
        }
        if (SceneManager.GetActiveScene().name != scene) Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so an inactive one is reported as missing too.
    /// </summary>
    static GameObject Named(string name)
    {
        GameObject go = GameObject.Find(name);
        if (!go) Console.WriteLine("no active object " + name);
        return go;
    }

    /// <summary>Reports that one object meets another's collider, as the physics engine would: nothing where either has no enabled collider or is inactive.</summary>
    static void Touch(string name, string otherName, string phase)
    {
        GameObject go = Named(name), other = Named(otherName);
        Collider own = go ? go.GetComponents<Collider>().FirstOrDefault(c => c.enabled) : null;
        Collider theirs = other ? other.GetComponents<Collider>().FirstOrDefault(c => c.enabled) : null;
        if (!own || !theirs)
        {
            Console.WriteLine("no contact");
            return;
        }
        // "stay" and "exit" pick those phases; any other word means Enter.
        string suffix = phase == "stay" ? "Stay" : phase == "exit" ? "Exit" : "Enter";
        // Only go gets the message: on a trigger it receives the other's first enabled collider,
        // otherwise an empty Collision.
        if (own.isTrigger || theirs.isTrigger) go.SendMessage("OnTrigger" + suffix, theirs);
        else go.SendMessage("OnCollision" + suffix, new Collision());
    }

    /// <summary>
    /// Splits on spaces, with double quotes keeping spaces inside one word: click "Fixed Joystick"
    /// X gives three words, the second being Fixed Joystick without quotes; runs of spaces give no
    /// empty words, and an unclosed quote runs to the end of the line.
    /// </summary>
    static List<string> Split(string line)
    {
        var words = new List<string>();
        for (int i = 0; i < line.Length;)
        {
            if (line[i] == ' ') { i++; continue; }
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOf(' ', i);
            if (end < 0) end = line.Length;
            words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
            i = end + 1;
        }
        return words;
    }
}
