namespace ELVIRIA.Windows.Client.Infrastructure.Log
{
    /// <summary>
    /// Which role this copy of the program runs in; every log line names it.
    /// </summary>
    public enum LogSource
    {
        NetClient,
        NetGM
    }
}
