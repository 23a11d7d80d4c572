using System.Windows.Threading;

namespace ELVIRIA.Windows.Client.Infrastructure.NetClientDLL
{
    /// <summary>
    /// Holds the one facade of this process.
    /// </summary>
    public static class INetClientDLLFactory
    {
        /// <summary>
        /// Creates the facade on the first call; its events are raised on the given dispatcher.
        /// </summary>
        public static void InitFactory(Dispatcher dispatcher)
        {
            if (GetDll == null)
            {
                GetDll = new NetClientDLL(dispatcher);
            }
        }

        public static INetClientDLL GetDll { get; private set; }
    }
}
