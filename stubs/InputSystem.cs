// Stand-in for Unity's Input System (not Unity's code): actions bound to one key each, whose
// performed event fires when Host.Press presses that key while the action is enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> activas = new List<InputAction>();

        public string name { get; }
        public string binding { get; }

        public event Action<CallbackContext> performed;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            this.binding = binding;
        }

        public void Enable()
        {
            if (!activas.Contains(this)) activas.Add(this);
        }

        public void Disable() => activas.Remove(this);

        internal void Realizar() => performed?.Invoke(new CallbackContext(true));

        public struct CallbackContext
        {
            public bool performed { get; }
            internal CallbackContext(bool performed) => this.performed = performed;
        }
    }
}
