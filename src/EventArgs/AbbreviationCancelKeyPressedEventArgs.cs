/*
 * Carries a key code string and a key-up flag to event handlers.
 */
using System;

namespace BeltaFen.Desktop.EventArgs 
{
    public class AbbreviationCancelKeyPressedEventArgs : System.EventArgs
    {
        public string KeyboardCode { get; set; }
        
        public bool IsKeyUp { get; set; }
    }
}
