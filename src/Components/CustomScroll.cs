/*
 * Moves a window's vertical scroll bar so that a given pixel offset sits in the middle of the
 * visible page, using Win32 scroll calls through User32. ScrollToTheMiddle reads the range, page
 * and position, changes the position, writes it back, and then sends WM_VSCROLL so the control
 * redraws its content at the new place.
 */
using BeltaFen.Desktop.External;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BeltaFen.Desktop.Components
{
    static class CustomScroll
    {
        private const int WM_VSCROLL = 0x115;
        private const int SB_LINEUP = 0;
        private const int SB_LINEDOWN = 1;
        private const int SB_THUMBPOSITION = 4;
        private const int SB_THUMBTRACK = 5;
        private const int SB_TOP = 6;
        private const int SB_BOTTOM = 7;
        private const int SB_ENDSCROLL = 8;

        /// <summary>
        /// The field order and types match the Win32 SCROLLINFO layout, because the struct is
        /// passed by ref to native calls. Reordering the fields would corrupt the data that is read
        /// and written.
        /// </summary>
        internal struct SCROLLINFO
        {
            public uint cbSize;
            public uint fMask;
            public int nMin;
            public int nMax;
            public uint nPage;
            public int nPos;
            public int nTrackPos;
        }
        private enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1,
            SB_CTL = 2,
            SB_BOTH = 3
        }
        private enum ScrollInfoMask
        {
            SIF_RANGE = 0x1,
            SIF_PAGE = 0x2,
            SIF_POS = 0x4,
            SIF_DISABLENOSCROLL = 0x8,
            SIF_TRACKPOS = 0x10,
            SIF_ALL = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS),
        }

        internal static void ScrollToTheMiddle(IntPtr handle, int cursorPixels)
        {
            IntPtr lparam = new IntPtr(0);
            IntPtr wparam;
            SCROLLINFO scrollInfo = new SCROLLINFO();
            // cbSize must hold the struct size before GetScrollInfo, so the native side knows
            // which layout it is filling.
            scrollInfo.cbSize = (uint)Marshal.SizeOf(scrollInfo);
            scrollInfo.fMask = (int)ScrollInfoMask.SIF_ALL;
            User32.GetScrollInfo(handle, (int)ScrollBarDirection.SB_VERT, ref scrollInfo);
            // Half of the page height is the target row. For example, a page of 400 gives 200.
            int verticalMiddle = (int)scrollInfo.nPage / 2;
            if (cursorPixels >= verticalMiddle)
            {
                // The offset moves by the distance past the middle. For example, nPos 1000, cursor
                // 350 and middle 200 give 1150.
                scrollInfo.nPos = scrollInfo.nPos + cursorPixels - verticalMiddle;
                User32.SetScrollInfo(handle, (int)ScrollBarDirection.SB_VERT, ref scrollInfo, true);
                // WM_VSCROLL packs the request code into the low word and the position into the
                // high word. The position is therefore multiplied by 65536, which is 1 << 16.
                wparam = new IntPtr(SB_THUMBTRACK + 65536 * scrollInfo.nPos);
                User32.SendMessage(handle, WM_VSCROLL, wparam,
                    lparam);
            }
            else
            {
                // An offset above the middle cannot be centred, so the window scrolls to the top
                // instead. The scroll info is written back unchanged.
                wparam = new IntPtr(SB_TOP);
                User32.SetScrollInfo(handle, (int)ScrollBarDirection.SB_VERT, ref scrollInfo, true);
                User32.SendMessage(handle, WM_VSCROLL, wparam,
                    lparam);
            }
        }
    }
}
