/*
 * Appends text in a given colour. It puts an empty selection at the end, colours it, appends, and
 * then restores the box's ForeColor so later text is not tinted.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Extensions
{
    public static class RichTextBoxExtensions
    {
        public static void AppendText(this RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }
    }
}
