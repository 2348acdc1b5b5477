/*
 * Carries a chosen Color as the typed payload of an event.
 */
using BeltaFen.Desktop.EventArgs;
using System.Drawing;

namespace BeltaFen.Desktop.Views.Settings.EventArgs
{
    internal class ColorDialogEventArgs :  TypedEventArgs<Color>
    {
        public ColorDialogEventArgs(Color color) : base(color)
        {
        }
    }
}
