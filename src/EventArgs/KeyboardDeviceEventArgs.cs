/*
 * Carries one key event from a given keyboard device: the character, shortcut, binding mode and
 * key-up state. Its IsHandled flag can be set by a handler.
 */
using System;
using BeltaFen.Desktop.Models;
using BeltaFen.Desktop.Enums;

namespace BeltaFen.Desktop.EventArgs
{
    class KeyboardDeviceEventArgs : System.EventArgs
    {
        public KeyboardDevice KeyboardDevice { get; set; }
        public char KeyChar { get; set; }
        public KeyboardShortcut KeyboardShortcut { get; set; }
        public KeyBindingModeType KeyboardModeType { get; set; }
        public bool IsKeyUp { get; set; }
        public bool IsHandled { get; set; }

        public override string ToString()
        {
            // Builds three lines: device name and code, the character and its number, then the key
            // code and modifiers. A '\0' character prints as NONE. KeyboardDevice and
            // KeyboardShortcut must be set, or this throws.
            return KeyboardDevice.Name + " (" + KeyboardDevice.Code + ")" + Environment.NewLine +
                    String.Format("'{0}' ({1})", KeyChar == '\0' ? "NONE" : KeyChar.ToString(), (int)KeyChar ) + Environment.NewLine +
                    String.Format("'{0}' ({1})", this.KeyboardShortcut.KeyCode, String.Join(",", this.KeyboardShortcut.RawModifierKeys));
        }
    }
}
