namespace ELVIRIA.Windows.Client.Infrastructure.Log
{
    /// <summary>
    /// Hands out the program's one logger, which writes to FileLogger.FilePath.
    /// </summary>
    public static class ILoggerFactory
    {
        private static readonly FileLogger logger = new FileLogger();

        public static void InitLogger()
        {
            logger.Open();
        }

        public static ILogger GetLogger()
        {
            return logger;
        }

        /// <summary>
        /// Flushes and closes the file. A line logged afterwards opens it again.
        /// </summary>
        public static void StopLogger()
        {
            logger.Close();
        }

        public static void SetDefaultLoggingSource(LogSource source)
        {
            logger.Source = source;
        }
    }
}
