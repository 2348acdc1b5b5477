/*
 * Carries a font name and an optional weight. The constructor sets both to null, so each stays
 * null unless a sender sets it.
 */
using System;

namespace BeltaFen.Desktop.EventArgs
{
    class FontChangedEventArgs : System.EventArgs
    {
        public string FontName { get; set; }
        public int? FontWeight { get; set; }

        public FontChangedEventArgs()
        {
            this.FontName = null;
            this.FontWeight = null;
        }
    }
}
