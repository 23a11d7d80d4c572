using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    public static class AppUtils
    {
        private const int UOI_NAME = 2;

        [DllImport("user32.dll")]
        private static extern IntPtr GetThreadDesktop(uint dwThreadId);
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetUserObjectInformation(IntPtr hObj, int nIndex, StringBuilder pvInfo, int nLength, out int lpnLengthNeeded);

        /// <summary>
        /// True when this thread runs on the secure (sign-in) desktop, whose name is "Winlogon".
        /// </summary>
        public static bool IsWinLogonDesktop()
        {
            StringBuilder name = new StringBuilder(256);
            GetUserObjectInformation(GetThreadDesktop(GetCurrentThreadId()), UOI_NAME, name, name.Capacity * 2, out int needed);
            return string.Equals(name.ToString(), "Winlogon", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Opens the help page installed beside the executable with the shell, if there is one.
        /// </summary>
        public static void LaunchHelp()
        {
            string helpFile = Paths.ApplicationPath + "NetClient.htm";
            if (File.Exists(helpFile))
                Process.Start(helpFile);
        }

        /// <summary>
        /// The product key's DWORD BypassHardwareRendering = 1 turns on software rendering.
        /// </summary>
        public static bool BypassHardwareRenderingEnabled()
        {
            return RegUtils.GetDWORD(null, "BypassHardwareRendering", 0) == 1;
        }

        /// <summary>
        /// Development messages are shown only by Debug builds.
        /// </summary>
        public static bool CanDisplayDevelopmentMessage(Assembly assembly)
        {
            AssemblyConfigurationAttribute configuration = assembly.GetCustomAttribute<AssemblyConfigurationAttribute>();
            return configuration != null && configuration.Configuration == "Debug";
        }

        /// <summary>
        /// A per-user install places the program inside the user's profile.
        /// </summary>
        public static bool PerUserConfiguration()
        {
            string profile = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return profile.Length > 0 && Paths.ApplicationPath.StartsWith(profile, StringComparison.OrdinalIgnoreCase);
        }
    }
}
