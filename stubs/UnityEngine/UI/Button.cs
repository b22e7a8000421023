// Stand-in for UnityEngine.UI (the engine's UI system), not the UI system itself: Button and its onClick event.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        /// <summary>Stand-in only: the player clicks the button. A disabled or inactive button ignores it, as in the engine.</summary>
        public void Press()
        {
            if (isActiveAndEnabled)
            {
                onClick.Invoke();
            }
        }
    }
}
