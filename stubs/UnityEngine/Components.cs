// Stand-in for Unity's built-in components and settings that keep state with no output (audio prints a
// line for each play, pause and stop; a clip sends its events), and for the immediate-mode GUI, which
// the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        bool playing;
        bool paused;

        /// <summary>
        /// Stays true after the clip's length has passed, since nothing here plays the clip out; in
        /// Unity a clip that does not loop stops at its end and isPlaying turns false.
        /// </summary>
        public bool isPlaying
        {
            get { return playing; }
        }

        void Print(string what)
        {
            Console.WriteLine("Audio " + name + " " + what + " (volume " + volume.ToString("0.##") + ")");
        }

        public void Play()
        {
            playing = true;
            paused = false;
            Print("plays");
        }

        public void Pause()
        {
            paused = paused || playing;
            playing = false;
            Print("pauses");
        }

        public void UnPause()
        {
            if (paused)
                playing = true;
            paused = false;
            Print("unpauses");
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            Print("stops");
        }
    }

    [Serializable]
    public class AnimationState
    {
        public float speed = 1f;
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        /// <summary>In order of time.</summary>
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    /// <summary>Plays no motion; its default clip's events reach its object once the clip has played that long.</summary>
    public class Animation : Behaviour
    {
        /// <summary>The default clip, which plays by itself when the object is enabled.</summary>
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;
        AnimationClip current;
        float clipTime;
        int nextEvent;

        public bool isPlaying
        {
            get { return playing != null; }
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        public bool Play()
        {
            return Play(clip != null ? clip.name : "");
        }

        /// <summary>
        /// Gives true for any name, with or without a clip of that name; Unity's Play gives false
        /// when there is no such clip to play.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            current = clip != null && clip.name == animation ? clip : null;
            clipTime = 0f;
            nextEvent = 0;
            return true;
        }

        void OnEnable()
        {
            if (clip != null)
                Play();
        }

        void Update()
        {
            if (current == null || playing == null)
                return;
            // Time runs at speed 1 whatever this clip's AnimationState says, and the clip never
            // ends, so isPlaying stays true until Stop; in Unity the state's speed scales playback
            // and a clip that does not loop stops at its end.
            clipTime += Time.deltaTime;
            while (nextEvent < current.events.Length && current.events[nextEvent].time <= clipTime)
                SendMessage(current.events[nextEvent++].functionName, null);
        }

        public void Stop()
        {
            playing = null;
        }

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState();
                return state;
            }
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        /// <summary>
        /// Only the depth is used and x and y are ignored, where Unity maps them through the
        /// camera's projection from a point on screen.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.forward * position.z;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientLight;
    }

    public static class QualitySettings
    {
        static int level = 5;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            level = index;
        }

        public static int GetQualityLevel()
        {
            return level;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Keeps the labels and buttons of the frame's OnGUI for the host to read and click.</summary>
    public static class GUI
    {
        static List<KeyValuePair<string, GUIStyle>> drawing = new List<KeyValuePair<string, GUIStyle>>();
        static string pendingClick;
        internal static string click;

        public static List<KeyValuePair<string, GUIStyle>> shown { get; private set; } = new List<KeyValuePair<string, GUIStyle>>();

        /// <summary>The host clicks the button with this text in the next frame.</summary>
        public static void Click(string text)
        {
            pendingClick = text;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawing.Add(new KeyValuePair<string, GUIStyle>(text, style));
        }

        internal static void Draw(string text)
        {
            drawing.Add(new KeyValuePair<string, GUIStyle>(text, null));
        }

        internal static void BeginFrame()
        {
            drawing = new List<KeyValuePair<string, GUIStyle>>();
            click = pendingClick;
            pendingClick = null;
        }

        internal static void EndFrame()
        {
            shown = drawing;
            click = null;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUI.Draw(text);
        }

        public static bool Button(string text)
        {
            GUI.Draw(text);
            return text == GUI.click;
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Only named by a using of the scripts; the namespace needs a type to exist.</summary>
    internal static class NavMesh
    {
    }
}
