/*
 * Carries a key code, a key-up flag and the matching KeyboardShortcut to event handlers.
 */
using BeltaFen.Desktop.Models;
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class AbbreviationKeyPressedEventArgs : System.EventArgs
    {
        public string KeyboardCode { get; set; }

        public bool IsKeyUp { get; set; }
        public KeyboardShortcut KeyboardShortcut { get; set; }
    }
}
