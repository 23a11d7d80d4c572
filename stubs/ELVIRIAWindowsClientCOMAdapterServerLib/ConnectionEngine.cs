// Stand-in for the connection engine object of ELVIRIAWindowsClientCOMAdapterServerLib. The real engine
// is a Windows service that commands the network adapters; this plain stand-in watches the machine's
// interfaces instead and keeps what must outlive one process in the folder named by NETCLIENT_ENGINE_FOLDER
// (default: LocalApplicationData\SOLRIVO\NetClient\Engine):
//   Hotspots.txt              Wi-Fi hotspots it reports, one a line: SSID<TAB>signal %[<TAB>subtype[<TAB>encrypted]]
//   PendingParams.txt         the command line another copy handed over, one argument a line
//   History.txt               recorded events: group, time, seconds, bytes, event name, description (tab-separated)
//   AccessPointDatabases.txt  the installed access-point database components, one a line
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Win32;

namespace ELVIRIAWindowsClientCOMAdapterServerLib
{
    public sealed class ConnectionEngine
    {
        public const string FolderVariable = "NETCLIENT_ENGINE_FOLDER";
        const int FsmStateConnected = 1300, FsmStateNotConnected = 1000;
        static readonly TimeSpan StepTime = TimeSpan.FromSeconds(1);
        static readonly CultureInfo UsCulture = new CultureInfo("en-US");
        static readonly string[] ConnectionCodes = { "Ethernet", "Wi-Fi", "broadband" };

        readonly object m_lock = new object();
        readonly Dictionary<COMADAPTER_PROPERTIES, object> m_properties = new Dictionary<COMADAPTER_PROPERTIES, object>();
        Timer m_timer;
        int m_ticking;
        string m_typesSignature;
        int m_runGroup;
        DateTime m_runStart;
        CancellationTokenSource m_connecting, m_databaseUpdate;
        ActiveConnection m_active;

        public ConnectionEngine()
            : this(Environment.GetEnvironmentVariable(FolderVariable) ?? Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SOLRIVO", "NetClient", "Engine"))
        {
        }

        public ConnectionEngine(string folder)
        {
            Folder = folder;
        }

        public string Folder { get; }
        public bool IsInitialized => m_timer != null;
        public bool AutoConnect { get; private set; }
        public bool GPSTracking { get; set; }

        public event Action<IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType>> ConnectionTypesChanged;
        public event Action<COMADAPTER_CONNECTING_STATUS> ConnectingStatusChanged;
        /// <summary>Raised on connecting and whenever the connection's state changes: the connection, seconds up, seconds left (0: no limit).</summary>
        public event Action<IConnection, int, long> Connected;
        public event Action Disconnected;
        /// <summary>Bytes received and sent in the last second, and bytes transferred since connecting.</summary>
        public event Action<ulong, ulong, ulong> ThroughputSampled;
        /// <summary>Success of the last step, the component now installing (null when all are done), the number complete.</summary>
        public event Action<bool, string, int> DatabaseUpdateProgress;

        /// <summary>Records the start, then watches the interfaces and the connection each second.</summary>
        public void Initialize()
        {
            lock (m_lock)
            {
                if (IsInitialized)
                    return;
                Directory.CreateDirectory(Folder);
                File.Delete(FilePath("PendingParams.txt"));
                m_runStart = DateTime.Now;
                m_runGroup = NextGroup();
                Record(m_runGroup, m_runStart, TimeSpan.Zero, 0, "start", "Client started");
                SetFsmState(FsmStateNotConnected);
                m_timer = new Timer(_ => Watch(), null, TimeSpan.Zero, StepTime);
            }
        }

        /// <summary>Ends any connection and update, and records the stop.</summary>
        public void Close()
        {
            lock (m_lock)
            {
                if (!IsInitialized)
                    return;
                CancelConnect();
                Disconnect();
                CancelDatabaseUpdate();
                m_timer.Dispose();
                m_timer = null;
                DateTime now = DateTime.Now;
                Record(m_runGroup, now, now - m_runStart, 0, "stop", "Client stopped");
            }
        }

        public IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> GetConnectionTypes()
        {
            var types = new Dictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType>();
            NetworkInterface wired = UpInterfaces().FirstOrDefault(IsWired);
            types[COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET] = wired == null
                ? new ConnectionTypeInfo(false, "No Ethernet network is available", "", "", null)
                : new ConnectionTypeInfo(true, "Ethernet network available through " + wired.Name, wired.Description, FormatSpeed(wired), null);

            List<Hotspot> hotspots = ReadHotspots();
            ActiveConnection active = m_active;
            string ssid = active?.Type == COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI ? active.Name : null;
            Array subtypes = hotspots.GroupBy(h => h.Subtype).Select(g => new WiFiSubtype(g.Key,
                g.Select(h => new Hotspot(h.HotspotName, h.SignalStrengthPercentage, h.Subtype, h.IsEncrypted, h.HotspotName == ssid))
                 .ToArray<IWiFiAvailableHotspots>())).ToArray();
            types[COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI] = new ConnectionTypeInfo(hotspots.Count > 0,
                hotspots.Count > 0 ? hotspots.Count + " Wi-Fi networks available" : "No Wi-Fi networks are available", "", "", subtypes);

            NetworkInterface other = UpInterfaces().FirstOrDefault(n => !IsWired(n));
            if (other != null)
                types[COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_UNKNOWN] = new ConnectionTypeInfo(true,
                    "Existing connection through " + other.Name, other.Description, FormatSpeed(other), null);
            return types;
        }

        /// <summary>
        /// Starts connecting (Wi-Fi to the given SSID; UNKNOWN is the existing connection). Goes through
        /// INITIALIZING and WITH_WIRE/WITH_WIFI to Connected; NOT_CONNECTING when it ends without a connection.
        /// </summary>
        public bool Connect(COMADAPTER_CONNECTION_TYPE type, string ssid, bool? autoConnect)
        {
            lock (m_lock)
            {
                if (!IsInitialized || m_connecting != null || m_active != null)
                    return false;
                if (autoConnect.HasValue)
                    AutoConnect = autoConnect.Value;
                var cts = m_connecting = new CancellationTokenSource();
                Task.Run(() => RunConnect(type, ssid, cts));
                return true;
            }
        }

        public void CancelConnect()
        {
            lock (m_lock)
            {
                if (m_connecting == null)
                    return;
                m_connecting.Cancel();
                m_connecting = null;
            }
            ConnectingStatusChanged?.Invoke(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_NOT_CONNECTING);
        }

        public void Disconnect()
        {
            ActiveConnection active;
            lock (m_lock)
            {
                active = m_active;
                if (active == null)
                    return;
                m_active = null;
                DateTime now = DateTime.Now;
                Record(active.Group, now, now - active.Start, active.Total, active.Code, "Disconnected from " + active.Name);
                SetFsmState(FsmStateNotConnected);
            }
            Disconnected?.Invoke();
        }

        void RunConnect(COMADAPTER_CONNECTION_TYPE type, string ssid, CancellationTokenSource cts)
        {
            bool wifi = type == COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI;
            ConnectingStatusChanged?.Invoke(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_INITIALIZING);
            if (cts.Token.WaitHandle.WaitOne(StepTime))
                return;
            // Under the lock, so a cancel's NOT_CONNECTING is never followed by this status.
            lock (m_lock)
                if (!cts.IsCancellationRequested)
                    ConnectingStatusChanged?.Invoke(wifi ? COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIFI
                                                         : COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIRE);
            if (cts.Token.WaitHandle.WaitOne(StepTime))
                return;

            NetworkInterface nic = wifi
                ? UpInterfaces().FirstOrDefault(n => n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211) ?? UpInterfaces().FirstOrDefault()
                : UpInterfaces().FirstOrDefault(n => IsWired(n) == (type == COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET));
            bool found = wifi ? ReadHotspots().Any(h => h.HotspotName == ssid) : nic != null;
            string name = wifi ? ssid : nic?.Name ?? "Ethernet";
            ActiveConnection active;
            lock (m_lock)
            {
                if (cts.IsCancellationRequested)
                    return;
                m_connecting = null;
                if (!found)
                {
                    Record(NextGroup(), DateTime.Now, TimeSpan.Zero, 0, "error", "Could not connect to " + name);
                    active = null;
                }
                else
                {
                    active = new ActiveConnection(type, name, nic, NextGroup());
                    active.Snapshot = Snapshot(active);
                    m_active = active;
                    Record(active.Group, active.Start, TimeSpan.Zero, 0, active.Code, "Connected to " + name);
                    SetFsmState(FsmStateConnected);
                }
            }
            if (active == null)
                ConnectingStatusChanged?.Invoke(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_NOT_CONNECTING);
            else
                Connected?.Invoke(active.Snapshot, 0, 0);
        }

        /// <summary>One tick of the watch at a time; a file or interface that cannot be read now skips the tick.</summary>
        void Watch()
        {
            if (Interlocked.Exchange(ref m_ticking, 1) == 1)
                return;
            try
            {
                Tick();
            }
            catch (Exception ex) when (ex is IOException || ex is NetworkInformationException)
            {
            }
            finally
            {
                m_ticking = 0;
            }
        }

        void Tick()
        {
            IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> types = GetConnectionTypes();
            string signature = string.Join("|", types.Select(t => string.Join(",", t.Key, t.Value.Status, t.Value.ToolTipText,
                string.Join(",", t.Value.ConnectionSubtypeList.Cast<IWiFiConnectionSubtype>().SelectMany(s => s.AvailableHotspots)
                    .Select(h => h.HotspotName + h.SignalStrengthPercentage + h.IsConnected)))));
            if (signature != m_typesSignature)
            {
                m_typesSignature = signature;
                ConnectionTypesChanged?.Invoke(types);
            }

            ActiveConnection active = m_active;
            if (active == null)
                return;
            var stats = active.Interface?.GetIPStatistics();
            ulong received = (ulong)(stats?.BytesReceived ?? 0), sent = (ulong)(stats?.BytesSent ?? 0);
            ulong receivedPerSecond = received > active.Received ? received - active.Received : 0;
            ulong sentPerSecond = sent > active.Sent ? sent - active.Sent : 0;
            active.Received = received;
            active.Sent = sent;
            active.Total += receivedPerSecond + sentPerSecond;
            ThroughputSampled?.Invoke(receivedPerSecond, sentPerSecond, active.Total);

            Connection snapshot = Snapshot(active);
            // Under the lock, so a Disconnected is never followed by this connection's update.
            if (!snapshot.SameAs(active.Snapshot))
                lock (m_lock)
                    if (m_active == active)
                        Connected?.Invoke(active.Snapshot = snapshot, (int)(DateTime.Now - active.Start).TotalSeconds, 0);
        }

        Connection Snapshot(ActiveConnection active)
        {
            if (active.Type != COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI)
                return new Connection(!UpInterfaces().Any(n => n.Id == active.Interface.Id));
            Hotspot hotspot = ReadHotspots().FirstOrDefault(h => h.HotspotName == active.Name);
            return new WiFiConnection(hotspot == null, active.Name, hotspot?.SignalStrengthPercentage ?? 0);
        }

        /// <summary>Keeps another copy's command line for the running copy.</summary>
        public void SaveOtherInstanceParams(string[] args)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllLines(FilePath("PendingParams.tmp"), args);
            File.Delete(FilePath("PendingParams.txt"));
            File.Move(FilePath("PendingParams.tmp"), FilePath("PendingParams.txt"));
        }

        /// <summary>
        /// Waits a little for the parameters another copy hands over, then connects with them:
        /// -ssid=NAME connects to that Wi-Fi hotspot, else Ethernet, the strongest hotspot or the existing connection.
        /// </summary>
        public void ConnectWithOtherInstanceParams()
        {
            // The other copy writes its file just after posting; an older one is from a request this copy ignored.
            DateTime asked = DateTime.UtcNow.AddSeconds(-5);
            Task.Run(() =>
            {
                string path = FilePath("PendingParams.txt");
                for (int i = 0; i < 50 && File.GetLastWriteTimeUtc(path) < asked; i++)
                    Thread.Sleep(100);
                if (File.GetLastWriteTimeUtc(path) < asked)
                    return;
                string[] args = File.ReadAllLines(path);
                File.Delete(path);
                string ssid = args.Where(a => a.StartsWith("-ssid=", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(6)).LastOrDefault();
                IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> types = GetConnectionTypes();
                if (ssid == null && !types[COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET].Status)
                    ssid = ReadHotspots().OrderByDescending(h => h.SignalStrengthPercentage).FirstOrDefault()?.HotspotName;
                if (ssid != null)
                    Connect(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI, ssid, null);
                else if (types[COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET].Status || !types.ContainsKey(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_UNKNOWN))
                    Connect(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET, null, null);
                else
                    Connect(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_UNKNOWN, null, null);
            });
        }

        /// <summary>
        /// Writes ConnectionHistory.xml into the folder: every recorded event, one Summary per group,
        /// a ConnectionsSummary per connection type and the date range. Nothing is written without events.
        /// </summary>
        public void GenerateEventLog(string folder)
        {
            List<HistoryEvent> events;
            lock (m_lock)
                events = ReadHistory();
            if (events.Count == 0)
                return;
            var root = new XElement("ConnectionHistory");
            foreach (HistoryEvent e in events)
                root.Add(new XElement("Event", new XElement("EventGroupNum", e.Group), new XElement("DateTime", e.Time.ToString(UsCulture)),
                    new XElement("Duration", FormatDuration(e.Duration)), new XElement("Traffic", FormatTraffic(e.Traffic)),
                    new XElement("EventName", e.Name), new XElement("Description", e.Description)));
            var groups = events.GroupBy(e => e.Group).ToList();
            foreach (var g in groups)
                root.Add(new XElement("Summary", new XAttribute("GroupNum", g.Key), new XAttribute("DateTime", g.First().Time.ToString(UsCulture)),
                    new XAttribute("Duration", FormatDuration(Sum(g, e => e.Duration))), new XAttribute("Traffic", FormatTraffic(Sum(g, e => e.Traffic))),
                    new XAttribute("EventName", g.First().Name), new XAttribute("Description", g.First().Description)));
            foreach (var byType in groups.Where(g => ConnectionCodes.Contains(g.First().Name)).GroupBy(g => g.First().Name))
                root.Add(new XElement("ConnectionsSummary", new XAttribute("Description", byType.Key),
                    new XAttribute("Results", "Connections: " + byType.Count()),
                    new XAttribute("Duration", FormatDuration(Sum(byType.SelectMany(g => g), e => e.Duration))),
                    new XAttribute("Traffic", FormatTraffic(Sum(byType.SelectMany(g => g), e => e.Traffic)))));
            root.Add(new XElement("ConnectionsSummaryDateRange",
                events.Min(e => e.Time).ToString("d", UsCulture) + " - " + events.Max(e => e.Time).ToString("d", UsCulture)));
            Directory.CreateDirectory(folder);
            new XDocument(root).Save(Path.Combine(folder, "ConnectionHistory.xml"));
        }

        public object GetProperty(COMADAPTER_PROPERTIES property)
        {
            lock (m_lock)
            {
                if (m_properties.TryGetValue(property, out object value))
                    return value;
            }
            switch (property)
            {
                case COMADAPTER_PROPERTIES.WINDOWS_VERSION:
                    return Environment.OSVersion.Version.ToString();
                case COMADAPTER_PROPERTIES.WINDOWS_EDITION:
                    return CallRegistry(() => Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", null))
                           ?? RuntimeInformation.OSDescription;
                default:
                    return null;
            }
        }

        public void SetProperty(COMADAPTER_PROPERTIES property, object value)
        {
            lock (m_lock)
                m_properties[property] = value;
        }

        /// <summary>The criteria of the access-point search; this engine keeps none, so all are empty.</summary>
        public IAPFilterCriteria GetAccessPointFilterCriteria(COMADAPTER_ENUM_PROVIDER_TYPE providerType)
        {
            return new FilterCriteria();
        }

        public string[] GetInstalledDatabases()
        {
            string path = FilePath("AccessPointDatabases.txt");
            return File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Length > 0).ToArray() : new string[0];
        }

        /// <summary>Installs the components one by one, CoreDB first when it is not installed.</summary>
        public bool StartDatabaseUpdate(string[] components)
        {
            CancellationTokenSource cts;
            lock (m_lock)
            {
                if (m_databaseUpdate != null)
                    return false;
                cts = m_databaseUpdate = new CancellationTokenSource();
            }
            string[] installed = GetInstalledDatabases();
            List<string> steps = new[] { "CoreDB" }.Concat(components).Distinct().Where(c => !installed.Contains(c)).ToList();
            Task.Run(() =>
            {
                int done = 0;
                bool ok = true;
                for (; ok && done < steps.Count; done++)
                {
                    DatabaseUpdateProgress?.Invoke(true, steps[done], done);
                    if (cts.Token.WaitHandle.WaitOne(StepTime))
                        return;
                    try
                    {
                        Directory.CreateDirectory(Folder);
                        File.AppendAllLines(FilePath("AccessPointDatabases.txt"), new[] { steps[done] });
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        ok = false;
                    }
                }
                lock (m_lock)
                {
                    if (cts.IsCancellationRequested)
                        return;
                    m_databaseUpdate = null;
                }
                DatabaseUpdateProgress?.Invoke(ok, ok ? null : steps[done - 1], ok ? done : done - 1);
            });
            return true;
        }

        public void CancelDatabaseUpdate()
        {
            lock (m_lock)
            {
                m_databaseUpdate?.Cancel();
                m_databaseUpdate = null;
            }
        }

        string FilePath(string name) => Path.Combine(Folder, name);

        static IEnumerable<NetworkInterface> UpInterfaces()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up &&
                n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel);
        }

        static bool IsWired(NetworkInterface n)
        {
            switch (n.NetworkInterfaceType)
            {
                case NetworkInterfaceType.Ethernet:
                case NetworkInterfaceType.Ethernet3Megabit:
                case NetworkInterfaceType.FastEthernetT:
                case NetworkInterfaceType.FastEthernetFx:
                case NetworkInterfaceType.GigabitEthernet:
                    return true;
                default:
                    return false;
            }
        }

        static string FormatSpeed(NetworkInterface n)
        {
            long speed;
            try { speed = n.Speed; }
            catch (PlatformNotSupportedException) { speed = 0; }
            return speed <= 0 ? "" : speed >= 1000000000 ? (speed / 1e9).ToString("0.#", UsCulture) + " Gbps" : (speed / 1e6).ToString("0.#", UsCulture) + " Mbps";
        }

        static string FormatDuration(TimeSpan d) => string.Format(UsCulture, "{0}:{1:00}:{2:00}", (int)d.TotalHours, d.Minutes, d.Seconds);

        static string FormatTraffic(ulong bytes)
        {
            return bytes < 1024 ? bytes + " B" : bytes < 1048576 ? (bytes / 1024.0).ToString("0.0", UsCulture) + " KB"
                : (bytes / 1048576.0).ToString("0.0", UsCulture) + " MB";
        }

        static TimeSpan Sum(IEnumerable<HistoryEvent> events, Func<HistoryEvent, TimeSpan> of) => events.Aggregate(TimeSpan.Zero, (t, e) => t + of(e));
        static ulong Sum(IEnumerable<HistoryEvent> events, Func<HistoryEvent, ulong> of) => events.Aggregate(0UL, (t, e) => t + of(e));

        List<Hotspot> ReadHotspots()
        {
            string path = FilePath("Hotspots.txt");
            var hotspots = new List<Hotspot>();
            if (!File.Exists(path))
                return hotspots;
            foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length >= 2 && f[0].Length > 0))
            {
                uint.TryParse(f[1], out uint signal);
                var subtype = COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_OPEN_HOTSPOT;
                if (f.Length > 2 && f[2].Length > 0)
                    Enum.TryParse("COMADAPTER_WIFI_SUBTYPE_ID_" + f[2].Trim(), true, out subtype);
                hotspots.Add(new Hotspot(f[0], Math.Min(signal, 100), subtype,
                    f.Length > 3 && f[3].Trim().Equals("encrypted", StringComparison.OrdinalIgnoreCase), false));
            }
            return hotspots;
        }

        void Record(int group, DateTime time, TimeSpan duration, ulong traffic, string name, string description)
        {
            File.AppendAllLines(FilePath("History.txt"), new[] { string.Join("\t", group, time.ToString("o", CultureInfo.InvariantCulture),
                (long)duration.TotalSeconds, traffic, name, description.Replace('\t', ' ')) });
        }

        List<HistoryEvent> ReadHistory()
        {
            string path = FilePath("History.txt");
            if (!File.Exists(path))
                return new List<HistoryEvent>();
            return File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 6).Select(f => new HistoryEvent
            {
                Group = int.Parse(f[0], CultureInfo.InvariantCulture),
                Time = DateTime.Parse(f[1], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                Duration = TimeSpan.FromSeconds(long.Parse(f[2], CultureInfo.InvariantCulture)),
                Traffic = ulong.Parse(f[3], CultureInfo.InvariantCulture),
                Name = f[4],
                Description = f[5]
            }).ToList();
        }

        int NextGroup() => ReadHistory().Select(e => e.Group).DefaultIfEmpty(0).Max() + 1;

        static void SetFsmState(int state)
        {
            CallRegistry(() => { Registry.SetValue(@"HKEY_CURRENT_USER\Software\SOLRIVO\NetClient", "FSMState", state, RegistryValueKind.DWord); return null; });
        }

        /// <summary>Runs a registry call; where there is no registry (not Windows) it gives null.</summary>
        static object CallRegistry(Func<object> call)
        {
            try { return call(); }
            catch (Exception ex) when (ex is PlatformNotSupportedException || ex is TypeInitializationException || ex is UnauthorizedAccessException
                                       || ex is System.Security.SecurityException || ex is IOException) { return null; }
        }

        class HistoryEvent
        {
            public int Group;
            public DateTime Time;
            public TimeSpan Duration;
            public ulong Traffic;
            public string Name, Description;
        }

        class ActiveConnection
        {
            public ActiveConnection(COMADAPTER_CONNECTION_TYPE type, string name, NetworkInterface nic, int group)
            {
                Type = type;
                Name = name;
                Interface = nic;
                Group = group;
                Start = DateTime.Now;
                Code = type == COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_WIFI ? "Wi-Fi"
                     : type == COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_ETHERNET ? "Ethernet" : "broadband";
                var stats = nic?.GetIPStatistics();
                Received = (ulong)(stats?.BytesReceived ?? 0);
                Sent = (ulong)(stats?.BytesSent ?? 0);
            }

            public readonly COMADAPTER_CONNECTION_TYPE Type;
            public readonly string Name, Code;
            public readonly NetworkInterface Interface;
            public readonly int Group;
            public readonly DateTime Start;
            public ulong Received, Sent, Total;
            public Connection Snapshot;
        }

        class Connection : IEthernetConnection
        {
            public Connection(bool mediaDisconnected) { MediaDisconnected = mediaDisconnected; }
            public bool OperatingInVPNMobilityMode => false;
            public bool MediaDisconnected { get; }
            public bool PreferredWiredEthernet => false;
            public virtual bool SameAs(Connection other) => other != null && other.MediaDisconnected == MediaDisconnected;
        }

        class WiFiConnection : Connection, IWiFiConnection
        {
            public WiFiConnection(bool mediaDisconnected, string hotspotName, uint signal) : base(mediaDisconnected)
            {
                HotspotName = hotspotName;
                SignalStrengthPercentage = signal;
            }
            public string HotspotName { get; }
            public uint SignalStrengthPercentage { get; }
            public override bool SameAs(Connection other) => base.SameAs(other) && ((WiFiConnection)other).SignalStrengthPercentage == SignalStrengthPercentage;
        }

        class ConnectionTypeInfo : IEthernetConnectionType
        {
            public ConnectionTypeInfo(bool status, string toolTip, string adapter, string speed, Array subtypes)
            {
                Status = status;
                ToolTipText = toolTip;
                AdapterName = adapter;
                Speed = speed;
                ConnectionSubtypeList = subtypes ?? new IWiFiConnectionSubtype[0];
            }
            public bool Status { get; }
            public string ToolTipText { get; }
            public Array ConnectionSubtypeList { get; }
            public string AdapterName { get; }
            public string Speed { get; }
        }

        class WiFiSubtype : IWiFiConnectionSubtype
        {
            public WiFiSubtype(COMADAPTER_WIFI_SUBTYPE_ID id, IWiFiAvailableHotspots[] hotspots) { SubtypeId = id; AvailableHotspots = hotspots; }
            public COMADAPTER_WIFI_SUBTYPE_ID SubtypeId { get; }
            public IWiFiAvailableHotspots[] AvailableHotspots { get; }
        }

        class Hotspot : IWiFiAvailableHotspots
        {
            public Hotspot(string name, uint signal, COMADAPTER_WIFI_SUBTYPE_ID subtype, bool encrypted, bool connected)
            {
                HotspotName = name;
                SignalStrengthPercentage = signal;
                Subtype = subtype;
                IsEncrypted = encrypted;
                IsConnected = connected;
            }
            public string HotspotName { get; }
            public uint SignalStrengthPercentage { get; }
            public COMADAPTER_WIFI_SUBTYPE_ID Subtype { get; }
            public bool IsConnected { get; }
            public bool IsEncrypted { get; }
        }

        class FilterCriteria : IAPFilterCriteria
        {
            public string SearchCountry => "";
            public string SearchRegion => "";
            public string SearchCity => "";
            public string SearchAreaCode => "";
            public string SearchExchange => "";
            public COMADAPTER_ENUM_SEARCH_TYPE SearchType => COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_NUMBER;
            public string DialPrefix => "";
            public string[] DialModemNameList => new string[0];
            public string DefaultModemName => "";
            public string PreviouslySelectedDialNumbers => "";
            public string InternationalDialHomeCountry => "";
            public int Properties => 0;
            public bool UseYahooMaps => false;
        }
    }
}
