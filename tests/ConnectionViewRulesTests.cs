/*
 * Checks the pure conversions behind the connection views. These cover how a Wi-Fi subtype and
 * hotspot map to a hotspot category, how the engine's connecting status maps to a client
 * connection type and back, and how a signal percentage becomes a bar count. Each test calls the
 * static converters directly with fixed inputs.
 */
using ELVIRIA.Windows.Client.UI;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using Xunit;

/// <summary>
/// The rules the tiles, the Wi-Fi list and the connecting view rest on.
/// </summary>
public class ConnectionViewRulesTests
{
    /// <summary>
    /// A minimal hotspot whose name and encryption are set for each case; signal and connected
    /// state are fixed at 50 and false.
    /// </summary>
    private class Hotspot : IWiFiAvailableHotspots
    {
        public Hotspot(string name, bool encrypted) { HotspotName = name; IsEncrypted = encrypted; }
        public string HotspotName { get; }
        public uint SignalStrengthPercentage => 50;
        public bool IsConnected => false;
        public bool IsEncrypted { get; }
    }

    [Fact]
    public void HotspotCategoriesFollowSubtypeNameAndEncryption()
    {
        Assert.Equal(HotspotTypes.ATT, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_ATT_HOTSPOT, new Hotspot("ATTWIFI", false)));
        // ATTWIFI gives ATT, while attwifi-2 under the same ATT subtype gives Partner.
        Assert.Equal(HotspotTypes.Partner, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_ATT_HOTSPOT, new Hotspot("attwifi-2", false)));
        // Encryption turns an open hotspot into Encrypted, but a private one stays Private.
        Assert.Equal(HotspotTypes.Private, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_PRIVATE_HOTSPOT, new Hotspot("home", true)));
        Assert.Equal(HotspotTypes.Encrypted, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_OPEN_HOTSPOT, new Hotspot("cafe", true)));
        Assert.Equal(HotspotTypes.ThirdParty, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_UNKNOWN, new Hotspot("cafe", false)));
        Assert.Equal(HotspotTypes.ATT, EnumConvert.ToHotSpotTypes(COMADAPTER_WIFI_SUBTYPE_ID.COMADAPTER_WIFI_SUBTYPE_ID_TOWER_WIFI_ZONE, new Hotspot("zone", false)));
    }

    [Fact]
    public void ConnectingStatusNamesTheMediaOnlyOnceKnown()
    {
        Assert.Equal(ClientConnectionTypes.Unknown, EnumConvert.ConnectionType(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_INITIALIZING));
        Assert.Equal(ClientConnectionTypes.Ethernet, EnumConvert.ConnectionType(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIRE));
        Assert.Equal(ClientConnectionTypes.Wifi, EnumConvert.ConnectionType(COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_WITH_WIFI));
        Assert.Equal(COMADAPTER_CONNECTION_TYPE.COMADAPTER_CONNECTION_TYPE_UNKNOWN, EnumConvert.ConnectionType(ClientConnectionTypes.Existing));
    }

    [Fact]
    public void SignalBarsRoundUpAndStopAtFive()
    {
        // Bars are the percentage divided by 20, rounded up and capped at 5. For example, 21 gives
        // 1.05, which rounds up to 2, and 250 gives 5.
        Assert.Equal(0u, SignalStrengthConvert.ToBars(0));
        Assert.Equal(1u, SignalStrengthConvert.ToBars(1));
        Assert.Equal(1u, SignalStrengthConvert.ToBars(20));
        Assert.Equal(2u, SignalStrengthConvert.ToBars(21));
        Assert.Equal(5u, SignalStrengthConvert.ToBars(100));
        Assert.Equal(5u, SignalStrengthConvert.ToBars(250));
    }
}
