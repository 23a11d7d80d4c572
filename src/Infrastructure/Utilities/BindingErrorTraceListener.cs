/*
 * Collects WPF data-binding trace output into whole messages and hands each one to the Msg
 * subscribers. SetTrace attaches one shared listener to the binding trace source and limits that
 * source to errors; CloseTrace removes the same instance. Write calls gather fragments, and
 * WriteLine ends the message, raises it and clears the buffer.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    /// <summary>
    /// Passes each WPF data-binding error message to the Msg handlers while tracing is set.
    /// </summary>
    public static class BindingErrorTraceListener
    {
        private static readonly Listener listener = new Listener();

        public static event Action<string> Msg;

        public static void SetTrace()
        {
            PresentationTraceSources.Refresh();
            PresentationTraceSources.DataBindingSource.Listeners.Add(listener);
            PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Error;
        }

        public static void CloseTrace()
        {
            PresentationTraceSources.DataBindingSource.Listeners.Remove(listener);
        }

        private class Listener : TraceListener
        {
            private readonly StringBuilder message = new StringBuilder();

            public override void Write(string text)
            {
                message.Append(text);
            }

            public override void WriteLine(string text)
            {
                message.Append(text);
                // The buffer is cleared even when no handler is subscribed, so a later message
                // never carries this one's text.
                Msg?.Invoke(message.ToString());
                message.Clear();
            }
        }
    }
}
