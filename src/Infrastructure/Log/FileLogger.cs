using System;
using System.IO;

namespace ELVIRIA.Windows.Client.Infrastructure.Log
{
    /// <summary>
    /// Appends lines of the form "time level [source] message" to NetClient.log in the
    /// machine-wide log folder (the folder of AGNUIUtils.GetLogPath). Logging never throws: when
    /// the file cannot be written, the line is dropped.
    /// </summary>
    internal class FileLogger : ILogger
    {
        private readonly object sync = new object();
        private StreamWriter writer;

        internal LogSource Source { get; set; }

        internal static string FilePath
        {
            get
            {
                return Path.Combine(UI.AGNUIUtils.GetLogPath, "NetClient.log");
            }
        }

        public void LogInfo(string message)
        {
            Write("INFO", message);
        }

        public void LogError(string message)
        {
            Write("ERROR", message);
        }

        public void LogDebug(string message)
        {
            Write("DEBUG", message);
        }

        public void LogInfoBanner(int width, string text)
        {
            string stars = new string('*', width);
            LogInfo(stars);
            LogInfo(text.PadLeft((width + text.Length) / 2, '*').PadRight(width, '*'));
            LogInfo(stars);
        }

        internal void Open()
        {
            lock (sync)
            {
                if (writer != null)
                    return;
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    writer = new StreamWriter(new FileStream(FilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite)) { AutoFlush = true };
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        internal void Close()
        {
            lock (sync)
            {
                writer?.Dispose();
                writer = null;
            }
        }

        private void Write(string level, string message)
        {
            lock (sync)
            {
                Open();
                if (writer == null)
                    return;
                try
                {
                    // A NetGM copy and the sign-in-screen copy can share the file, so each line
                    // goes after whatever the other one has appended.
                    writer.BaseStream.Seek(0, SeekOrigin.End);
                    writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-5} [{2}] {3}", DateTime.Now, level, Source, message);
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
