/*
 * Holds one key combination: an optional main key plus a list of modifier keys.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Views.Settings
{
    internal class KeyboardShortcutModel
    {   
        public Keys? KeyCode { get; set; }
        public List<Keys> RawModifierKeys { get; set; }
    }
}
