// Stand-in for the game engine's UI (UnityEngine.UI): texts, images and buttons. Nothing is drawn;
// the host prints the texts and clicks the buttons by their object's name.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap: it reaches the listeners only while the button is active and interactable.</summary>
        public bool Click()
        {
            if (!gameObject.activeInHierarchy || !interactable || !enabled)
            {
                return false;
            }
            onClick.Invoke();
            return true;
        }

        public class ButtonClickedEvent
        {
            private readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
