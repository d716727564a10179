using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// Sends window messages to other running programs.
    /// </summary>
    public static class Window_Message_Class
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends the message to every top-level window, hidden ones included, of every other
        /// process with this name, and returns once each window has handled it.
        /// </summary>
        public static void Send_to_Process(string Process_Name, uint Msg, int wParam, int lParam)
        {
            int Self_ID = Process.GetCurrentProcess().Id;
            foreach (Process Target in Process.GetProcessesByName(Process_Name))
            {
                if (Target.Id == Self_ID)
                {
                    continue;
                }
                uint Target_ID = (uint)Target.Id;
                EnumWindows(delegate (IntPtr hWnd, IntPtr Param)
                {
                    uint Window_Process_ID;
                    GetWindowThreadProcessId(hWnd, out Window_Process_ID);
                    if (Window_Process_ID == Target_ID)
                    {
                        SendMessage(hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
                    }
                    return true;
                }, IntPtr.Zero);
            }
        }
    }
}
