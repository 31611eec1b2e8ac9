// Stand-in for the Unity engine: the UI components that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
        public int fontSize = 14;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// The calls set up for a click, in the order they were added.
        /// </summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call)
            {
                calls.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in calls)
                    call();
            }
        }
    }
}
