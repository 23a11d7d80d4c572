using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    public static class WinUtils
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        private const uint GW_OWNER = 4;

        /// <summary>
        /// Finds a top-level window on this desktop that belongs to another process running the
        /// module moduleName (an exe file name), has the title windowTitle and no owner window, as a
        /// main window has. A null or empty title stands for the main window's default title, which the
        /// owned message boxes share. Returns IntPtr.Zero when there is none.
        /// </summary>
        public static IntPtr FindWindow(string moduleName, string windowTitle)
        {
            string title = string.IsNullOrEmpty(windowTitle) ? UI.ELVIRIAResUtils.GetResString("DefaultMessageBoxTitle") : windowTitle;
            HashSet<uint> processIds = new HashSet<uint>();
            int currentId = Process.GetCurrentProcess().Id;
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(moduleName)))
            {
                if (process.Id != currentId)
                    processIds.Add((uint)process.Id);
            }

            IntPtr found = IntPtr.Zero;
            EnumWindows(delegate (IntPtr hWnd, IntPtr lParam)
            {
                GetWindowThreadProcessId(hWnd, out uint processId);
                if (processIds.Contains(processId) && GetTitle(hWnd) == title && GetWindow(hWnd, GW_OWNER) == IntPtr.Zero)
                {
                    found = hWnd;
                    return false;
                }
                return true;
            }, IntPtr.Zero);
            return found;
        }

        /// <summary>
        /// Centres window over owner, or over the work area when there is no owner.
        /// </summary>
        public static void CenterWindow(Window owner, Window window)
        {
            Rect area = owner != null ? new Rect(owner.Left, owner.Top, owner.ActualWidth, owner.ActualHeight) : SystemParameters.WorkArea;
            window.Left = area.Left + (area.Width - window.ActualWidth) / 2;
            window.Top = area.Top + (area.Height - window.ActualHeight) / 2;
        }

        private static string GetTitle(IntPtr hWnd)
        {
            StringBuilder title = new StringBuilder(GetWindowTextLength(hWnd) + 1);
            GetWindowText(hWnd, title, title.Capacity);
            return title.ToString();
        }
    }
}
