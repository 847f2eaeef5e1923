// Stand-in for the Unity engine: the UI components the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }

    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class CanvasScaler : Component
    {
        /// <summary>
        /// Starts at zero here; Unity's CanvasScaler starts at 800 by 600.
        /// </summary>
        public Vector2 referenceResolution { get; set; }
    }
}
