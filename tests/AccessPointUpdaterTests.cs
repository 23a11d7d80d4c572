/*
 * Checks AccessPointUpdater against a fake engine interface. The fake reports a chosen list of
 * installed databases, records the list passed to StartAccessPointDatabaseUpdate and returns a
 * chosen result. Each test fills the fake's Installed list and builds an updater on it. It then
 * reads the component collection, the all-installed flag or the count that StartUpdate returns.
 * The fake reads Installed again on every call, so a test can change it between calls and expect
 * the updater to follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.UI;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using Xunit;

public class AccessPointUpdaterTests
{
    private class FakeNetClientDLL : INetClientDLL
    {
        /// <summary>
        /// A public mutable list filled through a collection initializer.
        /// GetInstalledAccessPointDatabases hands out a copy, so the updater cannot change what the
        /// test put here.
        /// </summary>
        public List<UpdateComponentType> Installed = new List<UpdateComponentType>();
        /// <summary>
        /// Stays null until StartAccessPointDatabaseUpdate is called, which lets a test show that
        /// no request was made.
        /// </summary>
        public IList<UpdateComponentType> Requested;
        public ReturnType StartResult = ReturnType.Success;

        public IList<UpdateComponentType> GetInstalledAccessPointDatabases() { return Installed.ToList(); }
        public ReturnType StartAccessPointDatabaseUpdate(IList<UpdateComponentType> components) { Requested = components; return StartResult; }
        /// <summary>
        /// Members the updater is not expected to reach throw NotImplementedException, so any call
        /// to them fails the test. The events accept handlers and drop them.
        /// </summary>
        public void CancelAccessPointDatabaseUpdate() { throw new NotImplementedException(); }
        public event Action<bool, UpdateComponentType, int> AccessPointDatabaseUpdateProgress { add { } remove { } }

        public object GetProperty(COMADAPTER_PROPERTIES property) { throw new NotImplementedException(); }
        public void SetProperty(COMADAPTER_PROPERTIES property, object value) { throw new NotImplementedException(); }
        public ReturnType InitializeComponent(int timeout, out string errorMsg) { throw new NotImplementedException(); }
        public ReturnType Close() { throw new NotImplementedException(); }
        public void ProcessCmdLineParamsForOtherInstance() { throw new NotImplementedException(); }
        public void GenerateEventLog() { throw new NotImplementedException(); }
        public bool IsGPSTrackingStarted() { throw new NotImplementedException(); }
        public void StartGPSTracking() { throw new NotImplementedException(); }
        public void StopGPSTracking() { throw new NotImplementedException(); }
        public IAPFilterCriteria GetAccessPointFilterCriteria(COMADAPTER_ENUM_PROVIDER_TYPE providerType) { throw new NotImplementedException(); }
        public IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> GetConnectionTypes() { throw new NotImplementedException(); }
        public ReturnType Connect(COMADAPTER_CONNECTION_TYPE connectionType, string ssid, AutoConnectEnum autoConnect) { throw new NotImplementedException(); }
        public ReturnType ConnectWithOtherInstanceParams() { throw new NotImplementedException(); }
        public ReturnType CancelConnect() { throw new NotImplementedException(); }
        public ReturnType Disconnect() { throw new NotImplementedException(); }
        public event Action<IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType>> ConnectionTypesChanged { add { } remove { } }
        public event Action<COMADAPTER_CONNECTING_STATUS> ConnectingStatusChanged { add { } remove { } }
        public event Action<IConnection, int, long> Connected { add { } remove { } }
        public event Action Disconnected { add { } remove { } }
        public event Action<ELVIRIA.Windows.Client.Infrastructure.NetClientDLL.ThroughputData> ThroughputUpdated { add { } remove { } }
        public IAccessPointUpdater AccessPointUpdater { get { throw new NotImplementedException(); } }
    }

    [Fact]
    public void InstalledComponentsAreMarkedAndTicked()
    {
        var dll = new FakeNetClientDLL { Installed = { UpdateComponentType.CoreDB, UpdateComponentType.EMEA } };
        UpdatableComponentCollection components = new AccessPointUpdater(dll).GetInstalledComponents();

        // CoreDB is installed but not listed: the collection is expected to hold just the five
        // regional databases, in this fixed order.
        Assert.Equal(new[] { UpdateComponentType.NA, UpdateComponentType.SA, UpdateComponentType.EMEA, UpdateComponentType.AP, UpdateComponentType.PRC },
                     components.Select(c => c.Type));
        Assert.True(components.EMEA.IsInstalled && components.EMEA.IsSelected);
        Assert.False(components.NA.IsInstalled || components.NA.IsSelected);
    }

    [Fact]
    public void AllDatabasesInstalledNeedsAllFiveRegions()
    {
        // Of the five regions only PRC is missing here, so the flag stays false until PRC is added
        // to the live list.
        var dll = new FakeNetClientDLL { Installed = { UpdateComponentType.CoreDB, UpdateComponentType.NA, UpdateComponentType.SA, UpdateComponentType.EMEA, UpdateComponentType.AP } };
        var updater = new AccessPointUpdater(dll);
        Assert.False(updater.AreAllDatabasesInstalled);
        dll.Installed.Add(UpdateComponentType.PRC);
        Assert.True(updater.AreAllDatabasesInstalled);
    }

    [Fact]
    public void RequestCoversTickedComponentsNotInstalledAndCountsCoreDB()
    {
        var dll = new FakeNetClientDLL { Installed = { UpdateComponentType.SA } };
        var updater = new AccessPointUpdater(dll);
        UpdatableComponentCollection components = updater.GetInstalledComponents();
        components.PRC.IsSelected = true;
        components.NA.IsSelected = true;

        // SA is installed and so ticked, but it is not requested. NA and PRC are ticked and
        // missing, which gives 2, and CoreDB, not installed, makes 3. CoreDB is counted but left
        // out of the list sent to the engine. That list follows collection order, NA before PRC,
        // not the order in which they were ticked.
        Assert.Equal(3, updater.StartUpdate(components));
        Assert.Equal(new[] { UpdateComponentType.NA, UpdateComponentType.PRC }, dll.Requested);

        dll.Installed.Add(UpdateComponentType.CoreDB);
        // With CoreDB now installed only NA and PRC remain, so the count drops to 2.
        Assert.Equal(2, updater.StartUpdate(components));
    }

    [Fact]
    public void NothingToInstallOrRefusedStartsNothing()
    {
        var dll = new FakeNetClientDLL { Installed = { UpdateComponentType.CoreDB, UpdateComponentType.NA } };
        var updater = new AccessPointUpdater(dll);
        UpdatableComponentCollection components = updater.GetInstalledComponents();
        // The only ticked database, NA, is installed, so the count is 0 and the engine is never
        // asked to start.
        Assert.Equal(0, updater.StartUpdate(components));
        Assert.Null(dll.Requested);

        components.AP.IsSelected = true;
        dll.StartResult = ReturnType.Failure;
        // AP is now ticked and missing, but the engine answers Failure, so StartUpdate reports 0
        // rather than a count.
        Assert.Equal(0, updater.StartUpdate(components));
    }
}
