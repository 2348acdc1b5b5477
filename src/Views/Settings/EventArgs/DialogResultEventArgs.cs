/*
 * Carries typed event data together with a separate Color, which is exposed as a read-only field.
 */
using BeltaFen.Desktop.EventArgs;
using System.Drawing;

namespace BeltaFen.Desktop.Views.Settings.EventArgs
{
    internal class DialogResultEventArgs<T> : TypedEventArgs<T>
    {
        internal readonly Color Color;

        public DialogResultEventArgs(Color color, T data) : base(data)
        {
            this.Color = color;
        }
    }
}
