/*
 * Sets up application-level error handling for the WPF app. Startup subscribes to AppDomain
 * unhandled exceptions, which are only logged. The dispatcher handler logs each exception and, for
 * the first five, may show a message box and marks the exception handled. After that, exceptions
 * are left unhandled.
 */
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using System;
using System.Reflection;
using System.Runtime;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Threading;

namespace ELVIRIA.Windows.Client.UI
{
    [SecurityPermission(SecurityAction.Demand, ControlAppDomain = true)]
    public partial class App : Application
    {
        /// <summary>
        /// Counts dispatcher exceptions over the app's lifetime. It is never reset, so the limit of
        /// five is a total, not a rate.
        /// </summary>
        private int m_numErrors;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += NetClient_UnhandledException;
        }

        private void DispatcherUnhandledExceptionEventHandler(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            ILoggerFactory.GetLogger().LogError(e.Exception.ToString());

            ++m_numErrors;
            // For example, the sixth exception makes m_numErrors 6, so only the count is logged
            // and Handled stays false.
            if (m_numErrors <= 5)
            {
                if (AppUtils.CanDisplayDevelopmentMessage(Assembly.GetExecutingAssembly()))
                    System.Windows.MessageBox.Show("Hey open a QA problem!\r\nException: " + e.Exception.ToString(), "Open QA Problem", MessageBoxButton.OK, MessageBoxImage.Hand);
                ILoggerFactory.GetLogger().LogError("Exception: " + e.Exception.ToString());
                // Setting Handled stops the dispatcher from treating the exception as unhandled,
                // so the application keeps running.
                e.Handled = true;
            }
            else
            {
                ILoggerFactory.GetLogger().LogError("Num of errors in dispatch thread = " + m_numErrors.ToString());
            }
        }

        /// <summary>
        /// This event handler is for logging Unhandled Exceptions
        /// </summary>
        private static void NetClient_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Only the message is logged, at info level, without the stack trace.
            Exception ex = (Exception)e.ExceptionObject;
            ILoggerFactory.GetLogger().LogInfo(ex.Message);
        }

        private void ELVIRIAMainWin_SessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
        }

        private void ELVIRIAMainWin_Exit(object sender, ExitEventArgs e)
        {
        }
    }
}
