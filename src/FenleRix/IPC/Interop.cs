/*
 * Declares P/Invoke entry points into user32.dll for finding a top-level window by class or
 * caption, checking that a handle still names a window, and posting a message to a window's queue.
 */
using System;
using System.Runtime.InteropServices;

namespace FenleRix.IPC
{
    public static class Interop
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(
            string lpClassName,  // class name
            string lpWindowName  // window name(caption)
            );

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// Returns once the message is queued, without waiting for it to be handled; with
        /// SetLastError, a failure code is left for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr PostMessage(
            IntPtr hWnd,   // window handle.
            UInt32 Msg,    // message.
            IntPtr wParam, // first message parameter.
            IntPtr lParam  // second message parameter.
            );
    }
}
