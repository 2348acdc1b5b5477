/*
 * Passes a KeyboardShortcut to event handlers as the command's data.
 */
using BeltaFen.Desktop.Models;
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class CommandEventArgs: System.EventArgs
    {
        public KeyboardShortcut KeyboardShortcut { get; set; }
    }
}
