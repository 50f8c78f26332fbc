/*
 * Drives the game from typed lines. Start registers the three scene builders under their enum
 * names and loads the loading scene, and each line then goes through Execute. Execute splits a
 * line into a verb and the rest, runs the matching action and advances one frame. The exceptions
 * are wait, which runs its own seconds, and show, which only prints. Click, Slide and Shoot look
 * objects up by name, and Show lists texts with the same paths Shoot accepts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SingleSceneTemplate;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: registers the scene builders, loads the first scene, and turns typed
/// commands into clicks, slides, keys, shots and frames.
/// </summary>
public static class Host
{
    public const string Usage = "commands: click NAME | slide NAME VALUE | key NAME | shoot [NAME] | wait SECONDS | show";

    public static void RegisterScenes()
    {
        // The names come from the scene enum, so they match what the game passes when it loads a
        // scene.
        SceneManager.RegisterScene(Constants.SceneNameEnum.LoadingScene.ToString(), MenuScenes.LoadingScene);
        SceneManager.RegisterScene(Constants.SceneNameEnum.GameScene.ToString(), MenuScenes.GameScene);
        SceneManager.RegisterScene(Constants.SceneNameEnum.GamePlayScene.ToString(), GamePlayScene.Build);
    }

    public static void Start()
    {
        RegisterScenes();
        SceneManager.LoadScene(Constants.SceneNameEnum.LoadingScene.ToString());
        Engine.RunFrames(2);
    }

    /// <summary>Runs one command and then one frame; false for a line that is no command.</summary>
    public static bool Execute(string line)
    {
        // Splits at the first space only, so "slide Music 0.5" gives the verb slide and the rest
        // "Music 0.5".
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        bool done;
        switch (words[0])
        {
            case "click":
                Click(argument);
                done = true;
                break;
            case "slide":
                // The last space separates the name from the value, so names may hold spaces.
                // "Music 0.5" gives space 5, name Music and value 0.5, while no space or a leading
                // space fails.
                int space = argument.LastIndexOf(' ');
                float value = 0f;
                // Uses the invariant culture, so the decimal mark is a dot.
                done = space > 0 && float.TryParse(argument.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                if (done)
                    Slide(argument.Substring(0, space), value);
                break;
            case "key":
                // Takes case-sensitive enum names such as Space, and a numeric string also parses.
                done = Enum.TryParse(argument, out KeyCode key);
                if (done)
                    Input.HoldKey(key);
                break;
            case "shoot":
                // No argument means a null target, which Shoot fires as a miss.
                Shoot(argument == "" ? null : argument);
                done = true;
                break;
            case "wait":
                done = float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                if (done)
                    Engine.RunSeconds(seconds);
                // Returns here, with no extra frame after the seconds have run.
                return done;
            case "show":
                foreach (string shown in Show())
                    Console.WriteLine(shown);
                return true;
            default:
                // Unknown verbs run no frame.
                return false;
        }
        // click, slide, key and shoot advance one frame even when they failed.
        Engine.RunFrames(1);
        return done;
    }

    /// <summary>Clicks the active, interactable button of that name, else the OnGUI button with that text.</summary>
    public static bool Click(string name)
    {
        // The first match in the returned order wins, and a matching but non-interactable button
        // is passed over for a later one.
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            if (button.name == name && button.interactable)
            {
                button.onClick.Invoke();
                return true;
            }
        }
        // Falls back to the labels recorded by the last OnGUI.
        foreach (KeyValuePair<string, GUIStyle> shown in GUI.shown)
        {
            if (shown.Key == name)
            {
                GUI.Click(name);
                return true;
            }
        }
        Console.WriteLine("No active button named " + name);
        return false;
    }

    public static bool Slide(string name, float value)
    {
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            if (slider.name == name)
            {
                // Setting value clamps it to the slider's range and raises onValueChanged, so the
                // handler wired in Build.Slider runs.
                slider.value = value;
                return true;
            }
        }
        Console.WriteLine("No active slider named " + name);
        return false;
    }

    /// <summary>The current weapon fires at the named active object; with no name it misses.</summary>
    public static bool Shoot(string path)
    {
        FPSPlayer player = UnityEngine.Object.FindObjectOfType<FPSPlayer>();
        // A default hit has no collider, which is what makes the shot a miss.
        RaycastHit hit = new RaycastHit();
        if (path != null)
        {
            // GameObject.Find takes a slash path such as World/Level 1/Enemy 1 and finds active
            // objects only.
            GameObject target = GameObject.Find(path);
            // The target is checked before the weapon, so a missing target is reported first.
            if (target == null || target.GetComponent<Collider>() == null)
            {
                Console.WriteLine("Nothing to shoot named " + path);
                return false;
            }
            hit.collider = target.GetComponent<Collider>();
            hit.point = target.transform.position;
        }
        if (player == null || player.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent == null)
        {
            Console.WriteLine("No weapon to fire");
            return false;
        }
        player.PlayerWeaponsComponent.CurrentWeaponBehaviorComponent.Fire(hit);
        return true;
    }

    /// <summary>Every active text with its object's path, and the labels of the last OnGUI.</summary>
    public static List<string> Show()
    {
        List<string> lines = new List<string>();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            lines.Add(Build.PathOf(text.transform) + ": " + text.text);
        foreach (KeyValuePair<string, GUIStyle> shown in GUI.shown)
            lines.Add("GUI: " + shown.Key);
        return lines;
    }
}
