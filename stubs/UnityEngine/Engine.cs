// Stand-in for the engine's player loop: the host runs frames of a fixed time through RunFrames, and
// the loop sends the messages, resumes coroutines, runs invokes, destroys and loads scenes as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int suspended;

        class Invocation
        {
            public MonoBehaviour owner;
            public string methodName;
            public float next;
            public float rate;
        }

        /// <summary>Destroys every object, kept ones too, and sets time back, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroyQueue.Clear();
            Time.Reset();
            SceneManagement.SceneManager.Reset();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f));
        }

        /// <summary>
        /// Neither FixedUpdate nor LateUpdate is ever sent in this loop; Unity sends both.
        /// </summary>
        static void Frame()
        {
            Time.Advance();
            foreach (Behaviour b in LiveBehaviours())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (Behaviour b in LiveBehaviours())
                if (b.live && b.started)
                    Call(b, "Update", null);
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.yieldedFrame < Time.frameCount && Time.time >= co.resumeAt)
                    Step(co);
            coroutines.RemoveAll(co => co.done);
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner && inv.owner.gameObject.activeInHierarchy && Time.time >= inv.next)
                {
                    inv.next += inv.rate;
                    Call(inv.owner, inv.methodName, null);
                }
            }
            GUI.BeginFrame();
            foreach (Behaviour b in LiveBehaviours())
                if (b.live && b.started)
                    Call(b, "OnGUI", null);
            GUI.EndFrame();
            Input.EndFrame();
            foreach (KeyValuePair<Object, float> pair in destroyQueue.ToArray())
            {
                if (Time.time >= pair.Value)
                {
                    destroyQueue.Remove(pair);
                    DestroyNow(pair.Key);
                }
            }
            SceneManagement.SceneManager.EndOfFrame();
        }

        /// <summary>Sends OnApplicationQuit to every live object and saves PlayerPrefs.</summary>
        public static void Quit()
        {
            foreach (Behaviour b in LiveBehaviours())
                Call(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.loading = SceneManagement.SceneManager.building;
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed)
                    yield return go;
        }

        static List<Behaviour> LiveBehaviours()
        {
            List<Behaviour> found = new List<Behaviour>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components)
                    if (c is Behaviour b && b.live)
                        found.Add(b);
            return found;
        }

        /// <summary>Brings one behaviour's Awake, OnEnable and OnDisable up to date with its state.</summary>
        internal static void Refresh(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (suspended > 0 || go.loading)
                return;
            bool active = go.activeInHierarchy && !b.destroyed;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            bool live = active && b.enabled;
            if (live == b.live)
                return;
            b.live = live;
            if (!live && !go.activeInHierarchy)
                StopCoroutines((b as MonoBehaviour), null);
            Call(b, live ? "OnEnable" : "OnDisable", null);
        }

        internal static void RefreshHierarchy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && c.gameObject == go)
                    Refresh(b);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshHierarchy(child.gameObject);
        }

        /// <summary>Ends the deferral of a loaded scene's messages: Awake and OnEnable in the order the objects were made.</summary>
        internal static void Awaken(IEnumerable<GameObject> loaded)
        {
            foreach (GameObject go in loaded)
                go.loading = false;
            foreach (GameObject go in loaded)
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b)
                        Refresh(b);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed)
                return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Neither path sends OnDestroy, which Unity sends to a behaviour as it is destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                if (c is Behaviour b)
                    Refresh(b);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray())
                DestroyNow(child.gameObject);
            go.active = false;
            RefreshHierarchy(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            go.destroyed = true;
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            coroutines.RemoveAll(co => co.owner.gameObject == go);
            invocations.RemoveAll(inv => inv.owner.gameObject == go);
        }

        /// <summary>Destroys every root object that DontDestroyOnLoad does not keep.</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                    DestroyNow(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.done = true;
                return;
            }
            co.yieldedFrame = Time.frameCount;
            // Only WaitForSeconds gives a delay, in scaled time; any other yielded value, a nested
            // coroutine or WaitForEndOfFrame included, resumes in the next frame, where Unity
            // waits for the nested coroutine to finish or for the end of the same frame.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            if (owner == null)
                return;
            foreach (Coroutine co in coroutines)
                if (co.owner == owner && (methodName == null || co.methodName == methodName))
                    co.done = true;
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            invocations.Add(new Invocation { owner = owner, methodName = methodName, next = Time.time + time, rate = repeatRate });
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            string key = type.FullName + "." + name + "/" + parameterCount;
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameterCount)
                        found = m;
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message by name, public or private, with no argument or with one; false when there is none.</summary>
        internal static bool Call(Behaviour target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            object[] args = null;
            if (value != null || m == null)
            {
                MethodInfo withArg = FindMethod(target.GetType(), name, 1);
                if (withArg != null)
                {
                    m = withArg;
                    args = new[] { value };
                }
            }
            if (m == null)
                return false;
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>Copies an object with its children and components; references into the original point into the copy.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy = CloneObjects(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            copy.transform.localRotation = source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, c.GetType(), map);
            suspended--;
            RefreshHierarchy(copy);
            return map[original];
        }

        static GameObject CloneObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = copy;
            if (source.transform is RectTransform)
                copy.AddComponent<RectTransform>();
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                if (!(c is Transform))
                    map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneObjects(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object source, object target, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engineType = t.Assembly == typeof(Engine).Assembly;
                    // Private fields of script types are never copied, even those marked
                    // SerializeField, which Unity's Instantiate does copy; private fields of this
                    // assembly's own types are copied.
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType) || (!f.IsPublic && !engineType))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is UnityEventBase e)
                return e.Clone(v => CopyValue(v, map));
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value is IDictionary dictionary)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
                foreach (DictionaryEntry entry in dictionary)
                    copy[entry.Key] = CopyValue(entry.Value, map);
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType());
                CopyFields(value, copy, value.GetType(), map);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            // Every frame lasts exactly FrameTime scaled by timeScale, where Unity measures the
            // real time that has passed.
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            time = 0f;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        /// <summary>The host holds a key for the next frame.</summary>
        public static void HoldKey(KeyCode key)
        {
            held.Add(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        internal static void EndFrame()
        {
            held.Clear();
        }
    }
}
