// Stand-in for the Unity engine: the UI components whose values the scripts read and set.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Scrollbar : Behaviour
    {
        public float value;
    }

    public class Slider : Behaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> call) => listeners.Add(call);

            internal void Invoke(float value) => listeners.ForEach(l => l(value));
        }

        float current;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>The listeners run when the value changes.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
