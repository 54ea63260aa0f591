// Stand-in for Unity's UI (Text, Image, Button), its events and the EventSystem: a Text prints its
// changes, a Button runs its onClick when the host clicks it.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction action) { _listeners.Add(action); }
        public void Invoke() { foreach (UnityAction a in _listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>
        /// The pointer id is ignored and the answer is the shared Input.OverUI flag, unlike Unity,
        /// which checks the given pointer against the UI that is under it.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) { return Input.OverUI; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string _text = string.Empty;
        public Color color = new Color(1f, 1f, 1f, 1f);

        public string text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (value == _text) return;
                _text = value;
                if (!Engine.Building) Engine.Print("text " + name + ": " + value.Replace("\r", "").Replace("\n", "\\n"));
            }
        }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        [System.NonSerialized] public UnityEvent onClick = new UnityEvent();

        internal static Button Find(string path)
        {
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                Button button = go.GetComponent<Button>();
                if (button == null) continue;
                string full = go.name;
                for (Transform t = go.transform.parent; t != null; t = t.parent) full = t.name + "/" + full;
                if (full == path || full.EndsWith("/" + path)) return button;
            }
            return null;
        }
    }
}
