// Stand-in for Unity's UnityEngine.UI.Button (engine runtime replacement, not the real engine).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [System.NonSerialized] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return _onClick; }
            set { _onClick = value; }
        }
    }
}
