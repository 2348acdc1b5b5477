using System.Drawing;

namespace BeltaFen.Desktop.Components
{
    static class ExtenssionMethods
    {
        /// <summary>
        /// Accepts HTML colour forms such as "#FF0000" as well as named colours like "Red".
        /// </summary>
        public static Color FromHex(this string hex) => System.Drawing.ColorTranslator.FromHtml(hex);
    }
}
