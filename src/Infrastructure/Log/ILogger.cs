namespace ELVIRIA.Windows.Client.Infrastructure.Log
{
    public interface ILogger
    {
        void LogInfo(string message);
        void LogError(string message);
        void LogDebug(string message);

        /// <summary>
        /// Writes text centred in a row of stars, between two full rows of stars, width characters wide.
        /// </summary>
        void LogInfoBanner(int width, string text);
    }
}
