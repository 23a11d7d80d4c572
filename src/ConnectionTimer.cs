/*
 * Shows how long the connection has lasted, or how much of a session window is left, in a WPF
 * TextBlock. A System.Timers.Timer ticks every second on a pool thread and adds one second to
 * ConnectTime under ConnectTimeLock. It then queues UpdateDisplay onto the TextBlock's dispatcher,
 * which writes text only while the main window reports Connected. Start seeds the count and starts
 * ticking; Stop only pauses ticking and Reset only zeroes the count, so callers combine them.
 */
using System;
using System.Timers;
using System.Windows.Controls;

namespace ELVIRIA.Windows.Client.UI
{
    public class ConnectionTimer : IDisposable
    {
        private delegate void UpdateDisplayDelegate();
        private readonly TextBlock DisplayField;
        /// <summary>
        /// Step added on each tick, matching the timer's 1000 ms Interval.
        /// </summary>
        private TimeSpan OneSecond = new TimeSpan(0, 0, 1);
        private TimeSpan ConnectTime;
        private readonly Timer OneSecTimer;
        /// <summary>
        /// Session length in seconds; zero or less means elapsed time is shown instead of remaining
        /// time.
        /// </summary>
        private long sessionTimeout;
        // The tick adds to ConnectTime on a pool thread while Start and Reset set it on the UI thread.
        private readonly object ConnectTimeLock = new object();

        private readonly UpdateDisplayDelegate UpdateDisplayCB;

        public ConnectionTimer(TextBlock DisplayField)
        {
            this.DisplayField = DisplayField;
            ConnectTime = TimeSpan.Zero;
            // Created disabled; AutoReset keeps it firing every 1000 ms from Start until Stop.
            OneSecTimer = new Timer
                              {
                                  Interval = 1000,
                                  Enabled = false,
                                  AutoReset = true
                              };

            OneSecTimer.Elapsed += TimerElapsed;

            UpdateDisplayCB = UpdateDisplay;
        }

        public void SessionTimeout(long timeout)
        {
            sessionTimeout = timeout;
        }

        public void Start(int ActiveSecondsConnected)
        {
            //We can't always start the timer at zero
            //because the app could potentially be closed
            //and then reopened while the client is still connected.
            lock (ConnectTimeLock)
                ConnectTime = new TimeSpan(
                    hours: ActiveSecondsConnected / 3600, // Active hours
                    minutes: (ActiveSecondsConnected % 3600) / 60, // Active minutes
                    seconds: ActiveSecondsConnected % 60); // Active seconds

            OneSecTimer.Start();
        }

        public void Stop()
        {
            // Leaves ConnectTime as it is; Reset is what clears it.
            OneSecTimer.Stop();

        }

        public void Reset()
        {
            lock (ConnectTimeLock)
                ConnectTime = TimeSpan.Zero;

        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            lock (ConnectTimeLock)
                ConnectTime += OneSecond;

            // This runs on a pool thread, so the TextBlock is reached through its dispatcher
            // rather than directly.
            DisplayField.Dispatcher.BeginInvoke(UpdateDisplayCB, System.Array.Empty<object>());
        }

        private void UpdateDisplay()
        {
            if (Globals.MainWindow.CurrentConnectionState == ELVIRIAMainWin.ConnectionStates.Connected)
            {
                string newtext;
                if (sessionTimeout > 0)
                {
                    TimeSpan sessionWindow = TimeSpan.FromSeconds(sessionTimeout);
                    // Not clamped: once ConnectTime passes the window the result is negative, e.g.
                    // a 60 s window after 65 ticks shows -00:00:05.
                    TimeSpan remaining = sessionWindow - ConnectTime;
                    newtext = ELVIRIA.Windows.Client.UI.Properties.Resources.RemainingTime + " " + remaining.ToString();
                }
                else
                    newtext = ELVIRIA.Windows.Client.UI.Properties.Resources.ConnectedTime + " " + ConnectTime.ToString();
                    
                DisplayField.Text = newtext;
            }
        }

        public void Dispose()
        {
            OneSecTimer?.Dispose();
        }
    }
}
