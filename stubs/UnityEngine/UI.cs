// Stand-in for Unity's events and UI components: buttons, texts, images and sliders keep their state,
// and the host clicks and slides them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners are kept as the scene would serialise them, so Instantiate points a copy's listeners
    /// at the copy's own components.
    /// </summary>
    public abstract class UnityEventBase
    {
        protected class Call
        {
            public Delegate method;
            public object argument;
            public bool hasArgument;
        }

        protected List<Call> calls = new List<Call>();

        /// <summary>A listener with a fixed argument, as the inspector wires one.</summary>
        public void AddPersistentListener<T>(UnityAction<T> method, T argument)
        {
            calls.Add(new Call { method = method, argument = argument, hasArgument = true });
        }

        protected void Add(Delegate method)
        {
            calls.Add(new Call { method = method });
        }

        protected void Remove(Delegate method)
        {
            calls.RemoveAll(c => c.method.Equals(method));
        }

        protected void Invoke(object[] args)
        {
            foreach (Call c in calls.ToArray())
            {
                try
                {
                    c.method.DynamicInvoke(c.hasArgument ? new[] { c.argument } : args);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }

        internal UnityEventBase Clone(Func<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
            foreach (Call c in calls)
            {
                Delegate method = c.method;
                object target = map(method.Target);
                if (!ReferenceEquals(target, method.Target))
                    method = Delegate.CreateDelegate(method.GetType(), target, method.Method);
                copy.calls.Add(new Call { method = method, argument = map(c.argument), hasArgument = c.hasArgument });
            }
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            Remove(call);
        }

        public void Invoke()
        {
            Invoke(new object[0]);
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            Remove(call);
        }

        public void Invoke(T0 arg0)
        {
            Invoke(new object[] { arg0 });
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        float fadeFrom;
        float fadeTo;
        float fadeDuration;
        float fadeElapsed = -1f;
        bool fadeIgnoresTimeScale;

        /// <summary>Moves the alpha to the target over the duration.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Fades color.a itself here, unlike Unity, which fades the CanvasRenderer's alpha and
            // leaves color unchanged.
            fadeFrom = color.a;
            fadeTo = alpha;
            fadeDuration = duration;
            fadeElapsed = 0f;
            fadeIgnoresTimeScale = ignoreTimeScale;
            if (duration <= 0f)
                Update();
        }

        void Update()
        {
            if (fadeElapsed < 0f)
                return;
            fadeElapsed += fadeIgnoresTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = fadeDuration <= 0f ? 1f : Mathf.Clamp01(fadeElapsed / fadeDuration);
            color.a = fadeFrom + (fadeTo - fadeFrom) * t;
            if (t >= 1f)
                fadeElapsed = -1f;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        /// <summary>
        /// Does nothing here, while Unity's Image resizes its RectTransform to the sprite's pixel
        /// size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;
        public float minValue = 0f;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>A change of value, clamped to the slider's range, raises onValueChanged.</summary>
        public float value
        {
            get { return current; }
            set
            {
                float v = value < minValue ? minValue : value > maxValue ? maxValue : value;
                if (v == current)
                    return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
