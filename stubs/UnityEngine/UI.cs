// Stand-in for the Unity engine's UI and events, not the engine itself: Text, Image, Button and
// InputField hold their values; a Button's onClick is invoked by the host, as a tap would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> mListeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            mListeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in mListeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }
}
