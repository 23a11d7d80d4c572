/*
 * Wraps the connection engine behind INetClientDLL. Each engine event is re-raised as the
 * interface's event through Post, which queues it on the dispatcher given at creation, so
 * subscribers run on that dispatcher's thread after the engine's callback has returned. On the
 * way, raw throughput numbers become ThroughputData objects and update component names become
 * UpdateComponentType values, and the reverse conversion is used when an update starts. Connect,
 * ConnectWithOtherInstanceParams and Close first check that the engine has been initialized and
 * return NotInitialized otherwise; the other calls go straight to the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.UI;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.Infrastructure.NetClientDLL
{
    /// <summary>
    /// The facade over the connection engine; the engine's callbacks are passed on through the
    /// dispatcher given at creation.
    /// </summary>
    internal class NetClientDLL : INetClientDLL
    {
        private readonly ConnectionEngine m_engine = new ConnectionEngine();
        private readonly Dispatcher m_dispatcher;
        /// <summary>
        /// Null until AccessPointUpdater is first read, then kept for the life of the facade.
        /// </summary>
        private IAccessPointUpdater m_accessPointUpdater;

        public NetClientDLL(Dispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
            // Each handler reads the event field when the posted action runs, not when the engine
            // raises it, so a subscriber added in between still receives it.
            m_engine.ConnectionTypesChanged += types => Post(() => ConnectionTypesChanged?.Invoke(types));
            m_engine.ConnectingStatusChanged += status => Post(() => ConnectingStatusChanged?.Invoke(status));
            m_engine.Connected += (connection, elapsed, remaining) => Post(() => Connected?.Invoke(connection, elapsed, remaining));
            m_engine.Disconnected += () => Post(() => Disconnected?.Invoke());
            // Each sample becomes a new ThroughputData object.
            m_engine.ThroughputSampled += (received, sent, total) => Post(() => ThroughputUpdated?.Invoke(new ThroughputData
                {
                    BytesReceivedPerSecond = received,
                    BytesSentPerSecond = sent,
                    TotalBytesTransferred = total
                }));
            // A null name becomes None, meaning all components are done; any other name is parsed
            // as an enum name, and Enum.Parse throws when the action runs if UpdateComponentType
            // has no such name.
            m_engine.DatabaseUpdateProgress += (successful, next, complete) => Post(() => AccessPointDatabaseUpdateProgress?.Invoke(successful,
                next == null ? UpdateComponentType.None : (UpdateComponentType)Enum.Parse(typeof(UpdateComponentType), next), complete));
        }

        public event Action<IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType>> ConnectionTypesChanged;
        public event Action<COMADAPTER_CONNECTING_STATUS> ConnectingStatusChanged;
        public event Action<IConnection, int, long> Connected;
        public event Action Disconnected;
        public event Action<ThroughputData> ThroughputUpdated;
        public event Action<bool, UpdateComponentType, int> AccessPointDatabaseUpdateProgress;

        private void Post(Action action)
        {
            // BeginInvoke returns at once; actions queued at the same priority run in the order
            // they were posted.
            m_dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Starts the engine; it answers at once, so the timeout is not needed.
        /// </summary>
        public ReturnType InitializeComponent(int timeout, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                m_engine.Initialize();
                return ReturnType.Success;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                errorMsg = ex.Message;
                return ReturnType.Failure;
            }
        }

        public ReturnType Close()
        {
            // A Close before initialization reports NotInitialized and leaves the engine alone.
            if (!m_engine.IsInitialized)
            {
                return ReturnType.NotInitialized;
            }
            m_engine.Close();
            return ReturnType.Success;
        }

        public object GetProperty(COMADAPTER_PROPERTIES property)
        {
            return m_engine.GetProperty(property);
        }

        public void SetProperty(COMADAPTER_PROPERTIES property, object value)
        {
            m_engine.SetProperty(property, value);
        }

        /// <summary>
        /// Hands this process's command line to the engine for the copy that is already running.
        /// </summary>
        public void ProcessCmdLineParamsForOtherInstance()
        {
            // The whole command line is passed on; the running copy connects with it in
            // ConnectWithOtherInstanceParams.
            m_engine.SaveOtherInstanceParams(Environment.GetCommandLineArgs());
        }

        public ReturnType ConnectWithOtherInstanceParams()
        {
            if (!m_engine.IsInitialized)
            {
                return ReturnType.NotInitialized;
            }
            m_engine.ConnectWithOtherInstanceParams();
            return ReturnType.Success;
        }

        /// <summary>
        /// Asks the engine to write ConnectionHistory.xml into the event log folder, where the
        /// connection history window reads it.
        /// </summary>
        public void GenerateEventLog()
        {
            try
            {
                // Only IOException and UnauthorizedAccessException are logged; any other exception
                // reaches the caller.
                m_engine.GenerateEventLog(AGNUIUtils.GetEventLogPath);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                ILoggerFactory.GetLogger().LogError("The connection history could not be written: " + ex.Message);
            }
        }

        public bool IsGPSTrackingStarted()
        {
            return m_engine.GPSTracking;
        }

        public void StartGPSTracking()
        {
            // GPS tracking is a plain engine flag; starting and stopping only set it.
            m_engine.GPSTracking = true;
        }

        public void StopGPSTracking()
        {
            m_engine.GPSTracking = false;
        }

        public IAPFilterCriteria GetAccessPointFilterCriteria(COMADAPTER_ENUM_PROVIDER_TYPE providerType)
        {
            return m_engine.GetAccessPointFilterCriteria(providerType);
        }

        public IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> GetConnectionTypes()
        {
            return m_engine.GetConnectionTypes();
        }

        public ReturnType Connect(COMADAPTER_CONNECTION_TYPE connectionType, string ssid, AutoConnectEnum autoConnect)
        {
            if (!m_engine.IsInitialized)
            {
                return ReturnType.NotInitialized;
            }
            // NoChange becomes null, Enable true and Disable false.
            bool? auto = autoConnect == AutoConnectEnum.AutoConnectNoChange ? (bool?)null : autoConnect == AutoConnectEnum.AutoConnectEnable;
            // The engine's boolean answer becomes Success or Failure.
            return m_engine.Connect(connectionType, ssid, auto) ? ReturnType.Success : ReturnType.Failure;
        }

        /// <summary>
        /// No initialization check here or in Disconnect; both return Success whatever the engine
        /// does.
        /// </summary>
        public ReturnType CancelConnect()
        {
            m_engine.CancelConnect();
            return ReturnType.Success;
        }

        public ReturnType Disconnect()
        {
            m_engine.Disconnect();
            return ReturnType.Success;
        }

        public IAccessPointUpdater AccessPointUpdater
        {
            // Created on first read and passed this facade, so the updater works through the same
            // engine.
            get { return m_accessPointUpdater ?? (m_accessPointUpdater = new Model.DataAccess.AccessPoints.AccessPointUpdater(this)); }
        }

        public IList<UpdateComponentType> GetInstalledAccessPointDatabases()
        {
            // Names that are not UpdateComponentType members are parsed as None and dropped, as is
            // the name None itself.
            return m_engine.GetInstalledDatabases()
                           .Select(name => Enum.TryParse(name, out UpdateComponentType type) ? type : UpdateComponentType.None)
                           .Where(type => type != UpdateComponentType.None).ToList();
        }

        public ReturnType StartAccessPointDatabaseUpdate(IList<UpdateComponentType> components)
        {
            // Components go to the engine as their enum names, the form that
            // GetInstalledAccessPointDatabases and the progress event parse back.
            return m_engine.StartDatabaseUpdate(components.Select(component => component.ToString()).ToArray()) ? ReturnType.Success : ReturnType.Failure;
        }

        public void CancelAccessPointDatabaseUpdate()
        {
            m_engine.CancelDatabaseUpdate();
        }
    }
}
