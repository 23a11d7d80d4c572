using System;
using System.Collections.Generic;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.UI;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.Infrastructure.NetClientDLL
{
    /// <summary>
    /// Result of a call into the connection engine; Success is 0.
    /// </summary>
    public enum ReturnType
    {
        Success = 0,
        Failure,
        NotInitialized
    }

    /// <summary>
    /// One throughput sample of the active connection.
    /// </summary>
    public class ThroughputData
    {
        public ulong BytesReceivedPerSecond { get; set; }
        public ulong BytesSentPerSecond { get; set; }
        public ulong TotalBytesTransferred { get; set; }
    }

    /// <summary>
    /// The program's facade over the connection engine. Its events are raised on the dispatcher
    /// handed to INetClientDLLFactory.InitFactory.
    /// </summary>
    public interface INetClientDLL
    {
        object GetProperty(COMADAPTER_PROPERTIES property);
        void SetProperty(COMADAPTER_PROPERTIES property, object value);
        ReturnType InitializeComponent(int timeout, out string errorMsg);
        ReturnType Close();
        void ProcessCmdLineParamsForOtherInstance();
        void GenerateEventLog();
        bool IsGPSTrackingStarted();
        void StartGPSTracking();
        void StopGPSTracking();
        IAPFilterCriteria GetAccessPointFilterCriteria(COMADAPTER_ENUM_PROVIDER_TYPE providerType);

        /// <summary>The connection types the engine offers now, by type.</summary>
        IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> GetConnectionTypes();
        ReturnType Connect(COMADAPTER_CONNECTION_TYPE connectionType, string ssid, AutoConnectEnum autoConnect);
        /// <summary>Connects with the parameters another copy of the program handed to the engine.</summary>
        ReturnType ConnectWithOtherInstanceParams();
        ReturnType CancelConnect();
        ReturnType Disconnect();

        event Action<IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType>> ConnectionTypesChanged;
        event Action<COMADAPTER_CONNECTING_STATUS> ConnectingStatusChanged;
        /// <summary>The connection, the seconds it has been up and the seconds left in its session (0: no limit).</summary>
        event Action<IConnection, int, long> Connected;
        event Action Disconnected;
        event Action<ThroughputData> ThroughputUpdated;

        /// <summary>The updater of the access-point databases, over this engine.</summary>
        IAccessPointUpdater AccessPointUpdater { get; }
        /// <summary>The access-point database components the engine has installed.</summary>
        IList<UpdateComponentType> GetInstalledAccessPointDatabases();
        /// <summary>Starts installing the given components (CoreDB first when it is not installed).</summary>
        ReturnType StartAccessPointDatabaseUpdate(IList<UpdateComponentType> components);
        void CancelAccessPointDatabaseUpdate();
        /// <summary>Success of the last step, the component now downloading (None when all are done), and the number complete.</summary>
        event Action<bool, UpdateComponentType, int> AccessPointDatabaseUpdateProgress;
    }
}
