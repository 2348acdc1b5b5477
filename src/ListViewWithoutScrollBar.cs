/*
 * Keeps a ListView free of scroll bars. Each time its non-client size is calculated, it clears the
 * vertical and horizontal scroll style bits before the base handler runs.
 */
using System;
using BeltaFen.Desktop.External;
using System.Windows.Forms;

namespace BeltaFen.Desktop
{
    public class ListViewWithoutScrollBar : ListView
    {
        const int GWL_STYLE = -16;
        const int WS_VSCROLL = 0x200000;
        const int WS_HSCROLL = 0x100000;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0083) // WM_NCCALCSIZE 
            {
                int style = GetWindowLong(Handle, GWL_STYLE);
                // The compound assignment writes the cleared value back into the local, so the
                // horizontal update below also keeps the vertical bit off.
                if ((style & WS_VSCROLL) == WS_VSCROLL) SetWindowLong(Handle, GWL_STYLE, style &= ~WS_VSCROLL);
                if ((style & WS_HSCROLL) == WS_HSCROLL) SetWindowLong(Handle, GWL_STYLE, style & ~WS_HSCROLL);
                base.WndProc(ref m);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Uses the 32-bit call when pointers are four bytes. Otherwise the pointer result is cut
        /// to its low 32 bits, where these style flags lie.
        /// </summary>
        public static int GetWindowLong(IntPtr hWnd, int nIndex)
        {
            if (IntPtr.Size == 4)
                return (int)User32.GetWindowLong32(hWnd, nIndex);
            else
                return (int)(long)User32.GetWindowLongPtr64(hWnd, nIndex);
        }

        public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
        {
            if (IntPtr.Size == 4)
                return (int)User32.SetWindowLongPtr32(hWnd, nIndex, dwNewLong);
            else
                return (int)(long)User32.SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
        }

    }
}
