/*
 * Creates the game objects the scene builders need: a named object under an optional parent, a
 * component on a fresh object, and on top of that buttons, texts, sliders, silent sounds, animated
 * objects and placed spots. Every maker goes through Make, so parenting and the active flag are
 * handled in one place. PathOf gives back the slash-separated path that GameObject.Find accepts,
 * which Host uses to aim shots.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small makers for the scene builders: objects, buttons, texts and blank placeholders for art and sound.
/// </summary>
public static class Build
{
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        // Without a parent the object stays at the scene root.
        GameObject go = new GameObject(name);
        // Parenting with worldPositionStays false keeps the zero local position, so the new object
        // sits at its parent's origin.
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        // The component is added after SetActive, so on an inactive object its Awake waits until
        // the object is first activated.
        return Make(name, parent, active).AddComponent<T>();
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, string tag = "Untagged", bool active = true)
    {
        Button button = Add<Button>(name, parent, active);
        button.tag = tag;
        button.gameObject.AddComponent<Image>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button that hands itself to its handler, as the inspector wires a Button argument.</summary>
    public static Button Button(string name, Transform parent, UnityAction<Button> onClick, string tag)
    {
        // The cast picks the UnityAction overload, since a bare null would match both delegate
        // types.
        Button button = Button(name, parent, (UnityAction)null, tag);
        button.onClick.AddPersistentListener(onClick, button);
        return button;
    }

    public static Text Text(string name, Transform parent)
    {
        return Add<Text>(name, parent);
    }

    public static Slider Slider(string name, Transform parent, UnityAction onChange)
    {
        Slider slider = Add<Slider>(name, parent);
        // The new value is discarded and the parameterless handler is called on each change.
        slider.onValueChanged.AddListener(v => onChange());
        return slider;
    }

    public static AudioSource Sound(string name, Transform parent, float seconds = 1f)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        // One mono channel at 44100 Hz, so seconds * 44100 samples: the default 1 s is 44100
        // samples and 60 s is 2646000. No sample data is written.
        source.clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    public static Animation Animated(string name, Transform parent, bool active = true)
    {
        return Add<Animation>(name, parent, active);
    }

    /// <summary>Gives the object a clip that plays when it is enabled and sends it each event's message at its time.</summary>
    public static GameObject Clip(GameObject go, params (string message, float time)[] events)
    {
        // Each (message, time) pair becomes one event, so ("PlayScratchSound", 0f),
        // ("StopScratchSound", 1f) gives two events, at 0 s and at 1 s.
        go.AddComponent<Animation>().clip = new AnimationClip
        {
            name = go.name,
            events = Array.ConvertAll(events, e => new AnimationEvent { functionName = e.message, time = e.time })
        };
        return go;
    }

    public static Transform Spot(string name, Vector3 position, Transform parent = null)
    {
        Transform t = Make(name, parent).transform;
        // The position is set after parenting, so it is in world space whatever the parent.
        t.position = position;
        return t;
    }

    public static T[] Each<T>(int count, Func<int, T> make)
    {
        // A count of zero gives an empty array without calling make.
        T[] items = new T[count];
        for (int i = 0; i < count; i++)
            items[i] = make(i);
        return items;
    }

    public static string PathOf(Transform t)
    {
        // Recurses up to the root, so Enemy 1 under Level 1 under World gives World/Level 1/Enemy
        // 1.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
