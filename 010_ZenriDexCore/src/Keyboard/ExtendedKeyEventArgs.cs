/*
 * Carries one keyboard event's Keystate to handlers and lets a handler set Handled. ToString
 * renders the state as plus-joined text, with held modifiers always in the order Windows, Control,
 * Alt, Shift before the key name.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace ZenriDex.Core.Keyboard
{
    public class ExtendedKeyEventArgs : EventArgs
    {
        public ExtendedKeyEventArgs(Keystate state)
        {
            State = state;
        }

        public Keystate State { get; }

        /// <summary>
        /// Handlers set this to ask whoever raised the event to consume the key; the args only
        /// store the flag.
        /// </summary>
        public bool Handled { get; set; }

        public override string ToString()
        {
            var builder = new StringBuilder();

            if (State.Windows)
            {
                builder.Append("Windows+");
            }

            if (State.Control)
            {
                builder.Append("Control+");
            }

            if (State.Alt)
            {
                builder.Append("Alt+");
            }

            if (State.Shift)
            {
                builder.Append("Shift+");
            }

            // With Control held on Keys.A the result is "Control+A".
            builder.Append(Enum.GetName(typeof(Keys), State.Key));
            return builder.ToString();
        }
    }
}
