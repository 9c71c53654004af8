// Stand-in for the Unity engine: UnityEngine.UI's Text, Image, Button and Toggle, and UnityEngine.Events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        // A listener that throws is printed, and the others still run, as in Unity.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) {
                try {
                    call();
                } catch (Exception e) {
                    Engine.LogException(e);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>For the host: a click reaches the button only while it is active and interactable.</summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !enabled || !interactable) {
                return false;
            }
            onClick.Invoke();
            return true;
        }
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }
}
