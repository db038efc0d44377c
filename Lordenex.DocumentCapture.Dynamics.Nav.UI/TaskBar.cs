/*
 * Sends one ABM_GETSTATE message to the shell and returns the taskbar's auto-hide and
 * always-on-top settings as flags. Only the structure's size has to be filled in for this message.
 */
using System;
using System.Runtime.InteropServices;

namespace Lordenex.DocumentCapture.Dynamics.Nav
{
    /// <summary>
    /// Reads the state of the Windows taskbar from the shell.
    /// </summary>
    internal static class TaskBar
    {
        [Flags]
        public enum TaskBarState
        {
            AutoHide = 1,
            AlwaysOnTop = 2
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct APPBARDATA
        {
            public int cbSize;
            public IntPtr hWnd;
            public uint uCallbackMessage;
            public uint uEdge;
            public int left, top, right, bottom;
            public IntPtr lParam;
        }

        private const uint ABM_GETSTATE = 4;

        [DllImport("shell32.dll")]
        private static extern IntPtr SHAppBarMessage(uint dwMessage, ref APPBARDATA pData);

        public static TaskBarState GetTaskBarState()
        {
            APPBARDATA data = new APPBARDATA();
            // The shell reads cbSize to tell which layout of the structure it was given, so it
            // must be set before the call.
            data.cbSize = Marshal.SizeOf(data);
            // The result holds the state bits, ABS_AUTOHIDE (1) and ABS_ALWAYSONTOP (2), which the
            // enum's values match; 0 means neither is set.
            return (TaskBarState)SHAppBarMessage(ABM_GETSTATE, ref data).ToInt32();
        }
    }
}
