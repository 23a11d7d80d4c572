// Stand-in for the interop library of the connection engine (ELVIRIAWindowsClientCOMAdapterServerLib),
// a Windows service that drives the network adapters. It holds only the enums and interfaces the
// client uses, with the members it uses.
using System;

namespace ELVIRIAWindowsClientCOMAdapterServerLib
{
    public enum COMADAPTER_CONNECTION_TYPE
    {
        COMADAPTER_CONNECTION_TYPE_UNKNOWN,
        COMADAPTER_CONNECTION_TYPE_ETHERNET,
        COMADAPTER_CONNECTION_TYPE_WIFI
    }

    public enum COMADAPTER_CONNECTING_STATUS
    {
        COMADAPTER_CONNECTING_NOT_CONNECTING,
        COMADAPTER_CONNECTING_INITIALIZING,
        COMADAPTER_CONNECTING_WITH_WIRE,
        COMADAPTER_CONNECTING_WITH_WIFI
    }

    public enum COMADAPTER_WIFI_SUBTYPE_ID
    {
        COMADAPTER_WIFI_SUBTYPE_ID_UNKNOWN,
        COMADAPTER_WIFI_SUBTYPE_ID_ATT_HOTSPOT,
        COMADAPTER_WIFI_SUBTYPE_ID_PRIVATE_HOTSPOT,
        COMADAPTER_WIFI_SUBTYPE_ID_OPEN_HOTSPOT,
        COMADAPTER_WIFI_SUBTYPE_ID_OPENSPOTAUTH_HOTSPOT,
        COMADAPTER_WIFI_SUBTYPE_ID_PERSONAL_HOTSPOT,
        COMADAPTER_WIFI_SUBTYPE_ID_TOWER_WIFI_ZONE
    }

    public enum COMADAPTER_ENUM_SEARCH_TYPE
    {
        COMADAPTER_ENUM_SEARCH_TYPE_NUMBER,
        COMADAPTER_ENUM_SEARCH_TYPE_LOCATION
    }

    public enum COMADAPTER_ENUM_PROVIDER_TYPE
    {
        COMADAPTER_ENUM_PROVIDER_TYPE_WIRELESS_WAN
    }

    public enum COMADAPTER_PROPERTIES
    {
        PACKAGE_ID,
        SQLITE_VERSION,
        WINDOWS_EDITION,
        WINDOWS_VERSION,
        VIRTUAL_MACHINE_NAME,
        CAP_PROP_RIG_OVERRIDE
    }

    public interface IConnection
    {
        bool OperatingInVPNMobilityMode { get; }
        bool MediaDisconnected { get; }
    }

    public interface IEthernetConnection : IConnection
    {
        bool PreferredWiredEthernet { get; }
    }

    public interface IWiFiConnection : IConnection
    {
        string HotspotName { get; }
        uint SignalStrengthPercentage { get; }
    }

    public interface IDialConnection : IConnection
    {
        string SubscriberNumber { get; }
    }

    public interface IConnectionType
    {
        bool Status { get; }
        string ToolTipText { get; }
        /// <summary>For Wi-Fi, IWiFiConnectionSubtype items; empty for the other types.</summary>
        Array ConnectionSubtypeList { get; }
    }

    public interface IEthernetConnectionType : IConnectionType
    {
        string AdapterName { get; }
        string Speed { get; }
    }

    public interface IWiFiConnectionSubtype
    {
        COMADAPTER_WIFI_SUBTYPE_ID SubtypeId { get; }
        IWiFiAvailableHotspots[] AvailableHotspots { get; }
    }

    public interface IWiFiAvailableHotspots
    {
        string HotspotName { get; }
        uint SignalStrengthPercentage { get; }
        bool IsConnected { get; }
        bool IsEncrypted { get; }
    }

    public interface IAPFilterCriteria
    {
        string SearchCountry { get; }
        string SearchRegion { get; }
        string SearchCity { get; }
        string SearchAreaCode { get; }
        string SearchExchange { get; }
        COMADAPTER_ENUM_SEARCH_TYPE SearchType { get; }
        string DialPrefix { get; }
        string[] DialModemNameList { get; }
        string DefaultModemName { get; }
        string PreviouslySelectedDialNumbers { get; }
        string InternationalDialHomeCountry { get; }
        int Properties { get; }
        bool UseYahooMaps { get; }
    }

    public interface IGPSInfo
    {
        bool IsGPSInfoValid { get; }
        double Latitude { get; }
        double Longitude { get; }
        double Altitude { get; }
        double Velocity { get; }
        double Heading { get; }
        int NumSatellites { get; }
        string NMEACOMPort { get; }
    }
}
