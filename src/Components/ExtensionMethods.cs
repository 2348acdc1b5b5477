using System.Drawing;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Components
{
    static class ExtensionMethods
    {
        /// <summary>
        /// Accepts HTML colour forms such as "#FF0000" as well as named colours like "Red".
        /// </summary>
        public static Color FromHex(this string hex) => System.Drawing.ColorTranslator.FromHtml(hex);

        /// <summary>
        /// Holds back layout while a control is changed in many steps; Resume lays it out and
        /// repaints it once.
        /// </summary>
        public static void Suspend(this Control control) => control.SuspendLayout();

        public static void Resume(this Control control)
        {
            control.ResumeLayout();
            control.Invalidate();
        }
    }
}
