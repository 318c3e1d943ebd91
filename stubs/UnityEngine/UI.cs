// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): Text, Image, Button, Slider,
// InputField and ScrollRect with only the members the game's scripts, the example and the tests call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(l => l());
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Slider : Selectable
    {
        public float value, maxValue = 1;
    }

    /// <summary>
    /// Typed text is shown in its textComponent.
    /// </summary>
    public class InputField : Selectable
    {
        public Text textComponent;
        string typed = string.Empty;

        public string text
        {
            get => typed;
            set { typed = value; textComponent.text = value; }
        }
    }

    public class ScrollRect : MonoBehaviour
    {
        public bool horizontal = true;
        public bool inertia = true;
        public float horizontalNormalizedPosition;
    }
}
