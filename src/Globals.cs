/*
 * Holds process-wide settings and the main window reference in static properties shared by all
 * panels, and manages a quick splash screen. The splash is a named event opened at most once by
 * IsQuickSplashActive. CloseQuickSplash sets that event and then releases it, after which the
 * splash is reported as inactive.
 */
#region Using declarations

using System;
using System.Threading;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    public static class Globals
    {
        #region Properties

        /// <summary>
        /// Panels read this in their constructors and Loaded handlers, so it must be set before any
        /// of them is created.
        /// </summary>
        public static ELVIRIAMainWin MainWindow { get; set; }

        public static bool BypassHardwareRendering { get; set; }

        public static bool RunningAsPLAP { get; set; }

        public static bool RunningWithPLAP { get; set; }

        public static bool AllowFastUserSwitch { get; set; }

        public static bool IsLoadOnlyCommandLineParam { get; set; }

        public static string ErrorMessage { get; set; }

        #endregion

        #region QuickSplash

        // Handling of the QuickSplash

        private static EventWaitHandle QuickSplash;
        private static bool QuickSplashChecked;

        public static bool IsQuickSplashActive()
        {
            // The lookup runs only once. If opening fails, the exception is swallowed but the flag
            // is still set, so a splash that appears later is never detected.
            if (!QuickSplashChecked)
            {
                try
                {
                    QuickSplash = EventWaitHandle.OpenExisting("NetClientLauncherCloseSplashScreenEvent");
                }
                catch (Exception)
                {
                }
                finally
                {
                    QuickSplashChecked = true;
                }
            }

            return (QuickSplash != null);
        }

        public static void CloseQuickSplash()
        {
            if (QuickSplash != null)
            {
                // Setting the event before releasing the handle ensures the signal is sent while
                // the handle is still open.
                QuickSplash.Set();
                QuickSplash.Close();
                QuickSplash.Dispose();

                // Clearing the field makes further close calls no-ops and makes
                // IsQuickSplashActive return false, because the checked flag stays set.
                QuickSplash = null;
            }
        }

        #endregion
    }
}
