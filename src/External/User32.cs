/*
 * Declares P/Invoke entry points into user32.dll. They read and write scroll-bar state through the
 * SCROLLINFO struct nested in CustomScroll, send window messages, and get and set window long
 * values. The window-long functions come in pairs because GetWindowLongPtr and SetWindowLongPtr
 * are exported only by 64-bit user32. Callers must therefore pick the 32- or 64-bit variant by
 * process bitness.
 */
using System;
using System.Runtime.InteropServices;
using BeltaFen.Desktop.Components;

namespace BeltaFen.Desktop.External
{
    /// <summary>
    /// P/Invoke wrappers over user32.dll for scroll bars and window styles.
    /// </summary>
    internal static class User32
    {
        /// <summary>
        /// Win32 requires SCROLLINFO's size and mask fields to be set before the call; the function
        /// then fills only the fields the mask asks for.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern bool GetScrollInfo(IntPtr hwnd, int fnBar, ref CustomScroll.SCROLLINFO lpsi);

        [DllImport("user32.dll")]
        internal static extern int SetScrollInfo(IntPtr hwnd, int fnBar, ref CustomScroll.SCROLLINFO lpsi, bool fRedraw);

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        internal static extern int GetWindowLong32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        internal static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        internal static extern int SetWindowLongPtr32(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// dwNewLong is a long, so in a 64-bit process it carries a full pointer-sized value.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr")]
        internal static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, long dwNewLong);
    }
}
