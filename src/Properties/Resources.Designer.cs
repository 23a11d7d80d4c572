namespace ELVIRIA.Windows.Client.UI.Properties {
    using System;
    
    
    /// <summary>
    ///   Wrapper class for accessing the string resources in the .resx files.
    ///   Resources files are xml files that contain localizable data.
    ///   Call the Culture to select a specific resource file.
    ///     
    ///   Do not delete or modify anything in this file.
    ///   If you wish to add additional resources, use the resx editor 
    ///   found when you open a particular .resx file in the Solution 
    ///   Explorer.  It will automatically add an accessor property 
    ///   to this class.  
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELVIRIA.Windows.Client.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AboutDialogAbout {
            get {
                return ResourceManager.GetString("AboutDialogAbout", resourceCulture);
            }
        }
        
        public static string AboutDialogVersion {
            get {
                return ResourceManager.GetString("AboutDialogVersion", resourceCulture);
            }
        }
        
        public static string AboutTitle {
            get {
                return ResourceManager.GetString("AboutTitle", resourceCulture);
            }
        }
        
        public static string AccesspointDirectory {
            get {
                return ResourceManager.GetString("AccesspointDirectory", resourceCulture);
            }
        }
        
        public static string Account {
            get {
                return ResourceManager.GetString("Account", resourceCulture);
            }
        }
        
        public static string AddAccessPointDatabaseTitle {
            get {
                return ResourceManager.GetString("AddAccessPointDatabaseTitle", resourceCulture);
            }
        }
        
        public static string AddAPButton {
            get {
                return ResourceManager.GetString("AddAPButton", resourceCulture);
            }
        }
        
        public static string AddAPHeader {
            get {
                return ResourceManager.GetString("AddAPHeader", resourceCulture);
            }
        }
        
        public static string AddAPMessage {
            get {
                return ResourceManager.GetString("AddAPMessage", resourceCulture);
            }
        }
        
        public static System.Drawing.Icon ELVIRIAClient {
            get {
                object obj = ResourceManager.GetObject("ELVIRIAClient", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        public static string AllAPDatabasesDownloaded {
            get {
                return ResourceManager.GetString("AllAPDatabasesDownloaded", resourceCulture);
            }
        }
        
        public static string AP {
            get {
                return ResourceManager.GetString("AP", resourceCulture);
            }
        }
        
        public static string APDatabaseDownloadingTitle {
            get {
                return ResourceManager.GetString("APDatabaseDownloadingTitle", resourceCulture);
            }
        }
        
        public static string ATTHotspots {
            get {
                return ResourceManager.GetString("ATTHotspots", resourceCulture);
            }
        }
        
        public static string AutoLoginCheckBox {
            get {
                return ResourceManager.GetString("AutoLoginCheckBox", resourceCulture);
            }
        }
        
        public static string BadUserAccountMessage {
            get {
                return ResourceManager.GetString("BadUserAccountMessage", resourceCulture);
            }
        }
        
        public static string BrowseAccessPointDatabaseHeader {
            get {
                return ResourceManager.GetString("BrowseAccessPointDatabaseHeader", resourceCulture);
            }
        }
        
        public static string BrowseAccessPointDatabaseTitle {
            get {
                return ResourceManager.GetString("BrowseAccessPointDatabaseTitle", resourceCulture);
            }
        }
        
        public static string BrowseCityLabel {
            get {
                return ResourceManager.GetString("BrowseCityLabel", resourceCulture);
            }
        }
        
        public static string BrowseCountry {
            get {
                return ResourceManager.GetString("BrowseCountry", resourceCulture);
            }
        }
        
        public static string BrowseCountryLabel {
            get {
                return ResourceManager.GetString("BrowseCountryLabel", resourceCulture);
            }
        }
        
        public static string BrowseGroupInclude {
            get {
                return ResourceManager.GetString("BrowseGroupInclude", resourceCulture);
            }
        }
        
        public static string BrowseHeaderAddress {
            get {
                return ResourceManager.GetString("BrowseHeaderAddress", resourceCulture);
            }
        }
        
        public static string BrowseHeaderCity {
            get {
                return ResourceManager.GetString("BrowseHeaderCity", resourceCulture);
            }
        }
        
        public static string BrowseHeaderComment {
            get {
                return ResourceManager.GetString("BrowseHeaderComment", resourceCulture);
            }
        }
        
        public static string BrowseHeaderRegion {
            get {
                return ResourceManager.GetString("BrowseHeaderRegion", resourceCulture);
            }
        }
        
        public static string BrowseHeaderSSID {
            get {
                return ResourceManager.GetString("BrowseHeaderSSID", resourceCulture);
            }
        }
        
        public static string BrowseHeaderVenue {
            get {
                return ResourceManager.GetString("BrowseHeaderVenue", resourceCulture);
            }
        }
        
        public static string BrowseHeaderVenueType {
            get {
                return ResourceManager.GetString("BrowseHeaderVenueType", resourceCulture);
            }
        }
        
        public static string BrowseRegionLabel {
            get {
                return ResourceManager.GetString("BrowseRegionLabel", resourceCulture);
            }
        }
        
        public static string BrowseSearch {
            get {
                return ResourceManager.GetString("BrowseSearch", resourceCulture);
            }
        }
        
        public static string BrowseSearchBy {
            get {
                return ResourceManager.GetString("BrowseSearchBy", resourceCulture);
            }
        }
        
        public static string BytesReceivedLastSecond {
            get {
                return ResourceManager.GetString("BytesReceivedLastSecond", resourceCulture);
            }
        }
        
        public static string BytesSentLastSecond {
            get {
                return ResourceManager.GetString("BytesSentLastSecond", resourceCulture);
            }
        }
        
        public static string CallType {
            get {
                return ResourceManager.GetString("CallType", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string CanceledDBDownload {
            get {
                return ResourceManager.GetString("CanceledDBDownload", resourceCulture);
            }
        }
        
        public static string CannotAccessDBServer {
            get {
                return ResourceManager.GetString("CannotAccessDBServer", resourceCulture);
            }
        }
        
        public static string City {
            get {
                return ResourceManager.GetString("City", resourceCulture);
            }
        }
        
        public static string ComAdapter_LPEState_Error {
            get {
                return ResourceManager.GetString("ComAdapter_LPEState_Error", resourceCulture);
            }
        }
        
        public static string ComAdapter_LPEState_NotReady {
            get {
                return ResourceManager.GetString("ComAdapter_LPEState_NotReady", resourceCulture);
            }
        }
        
        public static string ComAdapter_LPEState_Ready {
            get {
                return ResourceManager.GetString("ComAdapter_LPEState_Ready", resourceCulture);
            }
        }
        
        public static string ComAdapter_LPEState_Unknown {
            get {
                return ResourceManager.GetString("ComAdapter_LPEState_Unknown", resourceCulture);
            }
        }
        
        public static string ComAdapter_RTPState_Disabled {
            get {
                return ResourceManager.GetString("ComAdapter_RTPState_Disabled", resourceCulture);
            }
        }
        
        public static string ComAdapter_RTPState_Error {
            get {
                return ResourceManager.GetString("ComAdapter_RTPState_Error", resourceCulture);
            }
        }
        
        public static string ComAdapter_RTPState_Off {
            get {
                return ResourceManager.GetString("ComAdapter_RTPState_Off", resourceCulture);
            }
        }
        
        public static string ComAdapter_RTPState_On {
            get {
                return ResourceManager.GetString("ComAdapter_RTPState_On", resourceCulture);
            }
        }
        
        public static string ComAdapter_RTPState_Unknown {
            get {
                return ResourceManager.GetString("ComAdapter_RTPState_Unknown", resourceCulture);
            }
        }
        
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        public static string ConnectButton {
            get {
                return ResourceManager.GetString("ConnectButton", resourceCulture);
            }
        }
        
        public static string ConnectedPanelDisconnect {
            get {
                return ResourceManager.GetString("ConnectedPanelDisconnect", resourceCulture);
            }
        }
        
        public static string ConnectedTime {
            get {
                return ResourceManager.GetString("ConnectedTime", resourceCulture);
            }
        }
        
        public static string ConnectedTo {
            get {
                return ResourceManager.GetString("ConnectedTo", resourceCulture);
            }
        }
        
        public static string ConnectingPanelCancel {
            get {
                return ResourceManager.GetString("ConnectingPanelCancel", resourceCulture);
            }
        }
        
        public static string ConnectionAvailable {
            get {
                return ResourceManager.GetString("ConnectionAvailable", resourceCulture);
            }
        }
        
        public static string ConnectionHistory {
            get {
                return ResourceManager.GetString("ConnectionHistory", resourceCulture);
            }
        }
        
        public static string ConnectionHistoryDisclaimer {
            get {
                return ResourceManager.GetString("ConnectionHistoryDisclaimer", resourceCulture);
            }
        }
        
        public static string ConnectionHistoryNoEvents {
            get {
                return ResourceManager.GetString("ConnectionHistoryNoEvents", resourceCulture);
            }
        }
        
        public static string ConnectionHistoryTitle {
            get {
                return ResourceManager.GetString("ConnectionHistoryTitle", resourceCulture);
            }
        }
        
        public static string ConnectionNotAvailable {
            get {
                return ResourceManager.GetString("ConnectionNotAvailable", resourceCulture);
            }
        }
        
        public static string ConnectionStatusCheck {
            get {
                return ResourceManager.GetString("ConnectionStatusCheck", resourceCulture);
            }
        }
        
        public static string ConnectionStatusNotDetected {
            get {
                return ResourceManager.GetString("ConnectionStatusNotDetected", resourceCulture);
            }
        }
        
        public static string ConnectionStatusNotReady {
            get {
                return ResourceManager.GetString("ConnectionStatusNotReady", resourceCulture);
            }
        }
        
        public static string ConnectionStatusReady {
            get {
                return ResourceManager.GetString("ConnectionStatusReady", resourceCulture);
            }
        }
        
        public static string ConnectionTypeEthernet {
            get {
                return ResourceManager.GetString("ConnectionTypeEthernet", resourceCulture);
            }
        }
        
        public static string ConnectionTypeExisting {
            get {
                return ResourceManager.GetString("ConnectionTypeExisting", resourceCulture);
            }
        }
        
        public static string ConnectionTypeUnknown {
            get {
                return ResourceManager.GetString("ConnectionTypeUnknown", resourceCulture);
            }
        }
        
        public static string ConnectionTypeWifi {
            get {
                return ResourceManager.GetString("ConnectionTypeWifi", resourceCulture);
            }
        }
        
        public static string ConnectNotAvailable {
            get {
                return ResourceManager.GetString("ConnectNotAvailable", resourceCulture);
            }
        }
        
        public static string ConnectPanelConnect {
            get {
                return ResourceManager.GetString("ConnectPanelConnect", resourceCulture);
            }
        }
        
        public static string ContactVPNServerMessage {
            get {
                return ResourceManager.GetString("ContactVPNServerMessage", resourceCulture);
            }
        }
        
        public static string CoreDB {
            get {
                return ResourceManager.GetString("CoreDB", resourceCulture);
            }
        }
        
        public static string Country {
            get {
                return ResourceManager.GetString("Country", resourceCulture);
            }
        }
        
        public static string CurrentHotspot {
            get {
                return ResourceManager.GetString("CurrentHotspot", resourceCulture);
            }
        }
        
        public static string DatabaseErrorMessage {
            get {
                return ResourceManager.GetString("DatabaseErrorMessage", resourceCulture);
            }
        }
        
        public static string DataCompressionTitle {
            get {
                return ResourceManager.GetString("DataCompressionTitle", resourceCulture);
            }
        }
        
        public static string DataSecurityTitle {
            get {
                return ResourceManager.GetString("DataSecurityTitle", resourceCulture);
            }
        }
        
        public static string DBChangesApplied {
            get {
                return ResourceManager.GetString("DBChangesApplied", resourceCulture);
            }
        }
        
        public static string DBChangesNotApplied {
            get {
                return ResourceManager.GetString("DBChangesNotApplied", resourceCulture);
            }
        }
        
        public static string DefaultMessageBoxTitle {
            get {
                return ResourceManager.GetString("DefaultMessageBoxTitle", resourceCulture);
            }
        }
        
        public static string DefaultTrayIconTitle {
            get {
                return ResourceManager.GetString("DefaultTrayIconTitle", resourceCulture);
            }
        }
        
        public static string DefinitionTimeStamp {
            get {
                return ResourceManager.GetString("DefinitionTimeStamp", resourceCulture);
            }
        }
        
        public static string DefinitionVersion {
            get {
                return ResourceManager.GetString("DefinitionVersion", resourceCulture);
            }
        }
        
        public static string DestinationPortTitle {
            get {
                return ResourceManager.GetString("DestinationPortTitle", resourceCulture);
            }
        }
        
        public static string Device {
            get {
                return ResourceManager.GetString("Device", resourceCulture);
            }
        }
        
        public static string DeviceModel {
            get {
                return ResourceManager.GetString("DeviceModel", resourceCulture);
            }
        }
        
        public static string DialAPBrowserTitle {
            get {
                return ResourceManager.GetString("DialAPBrowserTitle", resourceCulture);
            }
        }
        
        public static string DialAreaCodeLabel {
            get {
                return ResourceManager.GetString("DialAreaCodeLabel", resourceCulture);
            }
        }
        
        public static string DialCityCodeLabel {
            get {
                return ResourceManager.GetString("DialCityCodeLabel", resourceCulture);
            }
        }
        
        public static string DialPhoneNumber {
            get {
                return ResourceManager.GetString("DialPhoneNumber", resourceCulture);
            }
        }
        
        public static string DialPrefix {
            get {
                return ResourceManager.GetString("DialPrefix", resourceCulture);
            }
        }
        
        public static string DialSelectionHeader {
            get {
                return ResourceManager.GetString("DialSelectionHeader", resourceCulture);
            }
        }
        
        public static string DialSelectionModemLabel {
            get {
                return ResourceManager.GetString("DialSelectionModemLabel", resourceCulture);
            }
        }
        
        public static string DialSelectionRememberCheckBox {
            get {
                return ResourceManager.GetString("DialSelectionRememberCheckBox", resourceCulture);
            }
        }
        
        public static string DialSelectionTitle {
            get {
                return ResourceManager.GetString("DialSelectionTitle", resourceCulture);
            }
        }
        
        public static string DisconnectPrompt {
            get {
                return ResourceManager.GetString("DisconnectPrompt", resourceCulture);
            }
        }
        
        public static string DisconnectPromptTitle {
            get {
                return ResourceManager.GetString("DisconnectPromptTitle", resourceCulture);
            }
        }
        
        public static string DownloadComplete {
            get {
                return ResourceManager.GetString("DownloadComplete", resourceCulture);
            }
        }
        
        public static string DownloadingDatabase {
            get {
                return ResourceManager.GetString("DownloadingDatabase", resourceCulture);
            }
        }
        
        public static string Edition {
            get {
                return ResourceManager.GetString("Edition", resourceCulture);
            }
        }
        
        public static string EMEA {
            get {
                return ResourceManager.GetString("EMEA", resourceCulture);
            }
        }
        
        public static string EncryptedHotspots {
            get {
                return ResourceManager.GetString("EncryptedHotspots", resourceCulture);
            }
        }
        
        public static string EndpointSecurity {
            get {
                return ResourceManager.GetString("EndpointSecurity", resourceCulture);
            }
        }
        
        public static string EthernetAvailableMessage {
            get {
                return ResourceManager.GetString("EthernetAvailableMessage", resourceCulture);
            }
        }
        
        public static string EthernetConnectionNotAvailable {
            get {
                return ResourceManager.GetString("EthernetConnectionNotAvailable", resourceCulture);
            }
        }
        
        public static string EthernetPanelStatus {
            get {
                return ResourceManager.GetString("EthernetPanelStatus", resourceCulture);
            }
        }
        
        public static string ExistingAvailableMessage {
            get {
                return ResourceManager.GetString("ExistingAvailableMessage", resourceCulture);
            }
        }
        
        public static string ExistingConnectionDetailsTitle {
            get {
                return ResourceManager.GetString("ExistingConnectionDetailsTitle", resourceCulture);
            }
        }
        
        public static string ExistingPanelStatus {
            get {
                return ResourceManager.GetString("ExistingPanelStatus", resourceCulture);
            }
        }
        
        public static string Exiting {
            get {
                return ResourceManager.GetString("Exiting", resourceCulture);
            }
        }
        
        public static string ExitPrompt {
            get {
                return ResourceManager.GetString("ExitPrompt", resourceCulture);
            }
        }
        
        public static string ExportingDatabase {
            get {
                return ResourceManager.GetString("ExportingDatabase", resourceCulture);
            }
        }
        
        public static string FirewallStatus {
            get {
                return ResourceManager.GetString("FirewallStatus", resourceCulture);
            }
        }
        
        public static string GeoRegionEmpty1 {
            get {
                return ResourceManager.GetString("GeoRegionEmpty1", resourceCulture);
            }
        }
        
        public static string GeoRegionEmpty2 {
            get {
                return ResourceManager.GetString("GeoRegionEmpty2", resourceCulture);
            }
        }
        
        public static string GeoRegionNotDownloaded1 {
            get {
                return ResourceManager.GetString("GeoRegionNotDownloaded1", resourceCulture);
            }
        }
        
        public static string GeoRegionNotDownloaded2 {
            get {
                return ResourceManager.GetString("GeoRegionNotDownloaded2", resourceCulture);
            }
        }
        
        public static string GPSCurrentPosition {
            get {
                return ResourceManager.GetString("GPSCurrentPosition", resourceCulture);
            }
        }
        
        public static string GPSNoSatFound {
            get {
                return ResourceManager.GetString("GPSNoSatFound", resourceCulture);
            }
        }
        
        public static string GPSSearchforSat {
            get {
                return ResourceManager.GetString("GPSSearchforSat", resourceCulture);
            }
        }
        
        public static string GPSStatusIdle {
            get {
                return ResourceManager.GetString("GPSStatusIdle", resourceCulture);
            }
        }
        
        public static string GPSWarningMessage {
            get {
                return ResourceManager.GetString("GPSWarningMessage", resourceCulture);
            }
        }
        
        public static string HistoryDateRange {
            get {
                return ResourceManager.GetString("HistoryDateRange", resourceCulture);
            }
        }
        
        public static string HistoryDateTime {
            get {
                return ResourceManager.GetString("HistoryDateTime", resourceCulture);
            }
        }
        
        public static string HistoryDescription {
            get {
                return ResourceManager.GetString("HistoryDescription", resourceCulture);
            }
        }
        
        public static string HistoryDuration {
            get {
                return ResourceManager.GetString("HistoryDuration", resourceCulture);
            }
        }
        
        public static string HistoryResults {
            get {
                return ResourceManager.GetString("HistoryResults", resourceCulture);
            }
        }
        
        public static string HistorySummary {
            get {
                return ResourceManager.GetString("HistorySummary", resourceCulture);
            }
        }
        
        public static string HistoryTraffic {
            get {
                return ResourceManager.GetString("HistoryTraffic", resourceCulture);
            }
        }
        
        public static string HistoryType {
            get {
                return ResourceManager.GetString("HistoryType", resourceCulture);
            }
        }
        
        public static string IKESecurityTitle {
            get {
                return ResourceManager.GetString("IKESecurityTitle", resourceCulture);
            }
        }
        
        public static string Imperial {
            get {
                return ResourceManager.GetString("Imperial", resourceCulture);
            }
        }
        
        public static string InitializationMessage {
            get {
                return ResourceManager.GetString("InitializationMessage", resourceCulture);
            }
        }
        
        public static string IPv4AddressTitle {
            get {
                return ResourceManager.GetString("IPv4AddressTitle", resourceCulture);
            }
        }
        
        public static string IPv4DNSTitle {
            get {
                return ResourceManager.GetString("IPv4DNSTitle", resourceCulture);
            }
        }
        
        public static string IPV6AddressTitle {
            get {
                return ResourceManager.GetString("IPV6AddressTitle", resourceCulture);
            }
        }
        
        public static string IPv6DNSTitle {
            get {
                return ResourceManager.GetString("IPv6DNSTitle", resourceCulture);
            }
        }
        
        public static string LicenseText1 {
            get {
                return ResourceManager.GetString("LicenseText1", resourceCulture);
            }
        }
        
        public static string LicenseText2 {
            get {
                return ResourceManager.GetString("LicenseText2", resourceCulture);
            }
        }
        
        public static string LowSignalCheckBoxText {
            get {
                return ResourceManager.GetString("LowSignalCheckBoxText", resourceCulture);
            }
        }
        
        public static string LowSignalStrengthMessage {
            get {
                return ResourceManager.GetString("LowSignalStrengthMessage", resourceCulture);
            }
        }
        
        public static string LPETypeAntiMalware {
            get {
                return ResourceManager.GetString("LPETypeAntiMalware", resourceCulture);
            }
        }
        
        public static string LPETypeDataLossPrevention {
            get {
                return ResourceManager.GetString("LPETypeDataLossPrevention", resourceCulture);
            }
        }
        
        public static string LPETypeEncryption {
            get {
                return ResourceManager.GetString("LPETypeEncryption", resourceCulture);
            }
        }
        
        public static string LPETypeFireWall {
            get {
                return ResourceManager.GetString("LPETypeFireWall", resourceCulture);
            }
        }
        
        public static string LPETypePatchManagement {
            get {
                return ResourceManager.GetString("LPETypePatchManagement", resourceCulture);
            }
        }
        
        public static string MalwareProtectionStatus {
            get {
                return ResourceManager.GetString("MalwareProtectionStatus", resourceCulture);
            }
        }
        
        public static string ManagedEndpointSecurity {
            get {
                return ResourceManager.GetString("ManagedEndpointSecurity", resourceCulture);
            }
        }
        
        public static string MenuFile {
            get {
                return ResourceManager.GetString("MenuFile", resourceCulture);
            }
        }
        
        public static string MenuFileExit {
            get {
                return ResourceManager.GetString("MenuFileExit", resourceCulture);
            }
        }
        
        public static string MenuHelp {
            get {
                return ResourceManager.GetString("MenuHelp", resourceCulture);
            }
        }
        
        public static string MenuHelpAbout {
            get {
                return ResourceManager.GetString("MenuHelpAbout", resourceCulture);
            }
        }
        
        public static string MenuHelpCheckUpdates {
            get {
                return ResourceManager.GetString("MenuHelpCheckUpdates", resourceCulture);
            }
        }
        
        public static string MenuHelpCustomerSupport {
            get {
                return ResourceManager.GetString("MenuHelpCustomerSupport", resourceCulture);
            }
        }
        
        public static string MenuHelpDisclaimer {
            get {
                return ResourceManager.GetString("MenuHelpDisclaimer", resourceCulture);
            }
        }
        
        public static string MenuHelpHelp {
            get {
                return ResourceManager.GetString("MenuHelpHelp", resourceCulture);
            }
        }
        
        public static string MenuHelpShowLog {
            get {
                return ResourceManager.GetString("MenuHelpShowLog", resourceCulture);
            }
        }
        
        public static string MenuHelpSupportLog {
            get {
                return ResourceManager.GetString("MenuHelpSupportLog", resourceCulture);
            }
        }
        
        public static string MenuProfiles {
            get {
                return ResourceManager.GetString("MenuProfiles", resourceCulture);
            }
        }
        
        public static string MenuProfilesCreateNewProfile {
            get {
                return ResourceManager.GetString("MenuProfilesCreateNewProfile", resourceCulture);
            }
        }
        
        public static string MenuSettings {
            get {
                return ResourceManager.GetString("MenuSettings", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguage {
            get {
                return ResourceManager.GetString("MenuSettingsLanguage", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguageEnglish {
            get {
                return ResourceManager.GetString("MenuSettingsLanguageEnglish", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguageFrench {
            get {
                return ResourceManager.GetString("MenuSettingsLanguageFrench", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguageGerman {
            get {
                return ResourceManager.GetString("MenuSettingsLanguageGerman", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguageJapanese {
            get {
                return ResourceManager.GetString("MenuSettingsLanguageJapanese", resourceCulture);
            }
        }
        
        public static string MenuSettingsLanguageSpanish {
            get {
                return ResourceManager.GetString("MenuSettingsLanguageSpanish", resourceCulture);
            }
        }
        
        public static string MenuSettingsLoginProperties {
            get {
                return ResourceManager.GetString("MenuSettingsLoginProperties", resourceCulture);
            }
        }
        
        public static string MenuSettingsProxy {
            get {
                return ResourceManager.GetString("MenuSettingsProxy", resourceCulture);
            }
        }
        
        public static string MenuSettingsSortProfiles {
            get {
                return ResourceManager.GetString("MenuSettingsSortProfiles", resourceCulture);
            }
        }
        
        public static string MenuTasks {
            get {
                return ResourceManager.GetString("MenuTasks", resourceCulture);
            }
        }
        
        public static string MenuTasksAccessPoints {
            get {
                return ResourceManager.GetString("MenuTasksAccessPoints", resourceCulture);
            }
        }
        
        public static string MenuTasksAddAccessPointDB {
            get {
                return ResourceManager.GetString("MenuTasksAddAccessPointDB", resourceCulture);
            }
        }
        
        public static string MenuTasksBrowseWiFiEthernetDir {
            get {
                return ResourceManager.GetString("MenuTasksBrowseWiFiEthernetDir", resourceCulture);
            }
        }
        
        public static string MenuTasksConnect {
            get {
                return ResourceManager.GetString("MenuTasksConnect", resourceCulture);
            }
        }
        
        public static string MenuTasksDisconnect {
            get {
                return ResourceManager.GetString("MenuTasksDisconnect", resourceCulture);
            }
        }
        
        public static string MenuTasksExit {
            get {
                return ResourceManager.GetString("MenuTasksExit", resourceCulture);
            }
        }
        
        public static string MenuTasksExportAccessPointDB {
            get {
                return ResourceManager.GetString("MenuTasksExportAccessPointDB", resourceCulture);
            }
        }
        
        public static string MenuTasksReviewConnHistory {
            get {
                return ResourceManager.GetString("MenuTasksReviewConnHistory", resourceCulture);
            }
        }
        
        public static string MenuView {
            get {
                return ResourceManager.GetString("MenuView", resourceCulture);
            }
        }
        
        public static string MenuViewCollapseAll {
            get {
                return ResourceManager.GetString("MenuViewCollapseAll", resourceCulture);
            }
        }
        
        public static string MenuViewExpandAll {
            get {
                return ResourceManager.GetString("MenuViewExpandAll", resourceCulture);
            }
        }
        
        public static string MenuViewRefresh {
            get {
                return ResourceManager.GetString("MenuViewRefresh", resourceCulture);
            }
        }
        
        public static string MenuViewSecStatus {
            get {
                return ResourceManager.GetString("MenuViewSecStatus", resourceCulture);
            }
        }
        
        public static string MenuViewSecStatusAntiMalware {
            get {
                return ResourceManager.GetString("MenuViewSecStatusAntiMalware", resourceCulture);
            }
        }
        
        public static string MenuViewSecStatusFirewall {
            get {
                return ResourceManager.GetString("MenuViewSecStatusFirewall", resourceCulture);
            }
        }
        
        public static string MenuViewVPNStatus {
            get {
                return ResourceManager.GetString("MenuViewVPNStatus", resourceCulture);
            }
        }
        
        public static string Metric {
            get {
                return ResourceManager.GetString("Metric", resourceCulture);
            }
        }
        
        public static string Modem {
            get {
                return ResourceManager.GetString("Modem", resourceCulture);
            }
        }
        
        public static string NA {
            get {
                return ResourceManager.GetString("NA", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NetGMCloseMessage {
            get {
                return ResourceManager.GetString("NetGMCloseMessage", resourceCulture);
            }
        }
        
        public static string NetGMDisconnectMessage {
            get {
                return ResourceManager.GetString("NetGMDisconnectMessage", resourceCulture);
            }
        }
        
        public static string NetGMNotConnectedMessage {
            get {
                return ResourceManager.GetString("NetGMNotConnectedMessage", resourceCulture);
            }
        }
        
        public static string NetworkNotAvailable {
            get {
                return ResourceManager.GetString("NetworkNotAvailable", resourceCulture);
            }
        }
        
        public static string NetworkSpeed {
            get {
                return ResourceManager.GetString("NetworkSpeed", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoAccessPoints {
            get {
                return ResourceManager.GetString("NoAccessPoints", resourceCulture);
            }
        }
        
        public static string NoFirewallFound {
            get {
                return ResourceManager.GetString("NoFirewallFound", resourceCulture);
            }
        }
        
        public static string NoFirewallInfoFound {
            get {
                return ResourceManager.GetString("NoFirewallInfoFound", resourceCulture);
            }
        }
        
        public static string NoHotspotsMessage {
            get {
                return ResourceManager.GetString("NoHotspotsMessage", resourceCulture);
            }
        }
        
        public static string NoMalwareFound {
            get {
                return ResourceManager.GetString("NoMalwareFound", resourceCulture);
            }
        }
        
        public static string NoMalwareInfoFound {
            get {
                return ResourceManager.GetString("NoMalwareInfoFound", resourceCulture);
            }
        }
        
        public static string NoPhoneNumberSelected {
            get {
                return ResourceManager.GetString("NoPhoneNumberSelected", resourceCulture);
            }
        }
        
        public static string NoPreferredHotspotsMessage {
            get {
                return ResourceManager.GetString("NoPreferredHotspotsMessage", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string NumberToDial {
            get {
                return ResourceManager.GetString("NumberToDial", resourceCulture);
            }
        }
        
        public static string NYNumberText1 {
            get {
                return ResourceManager.GetString("NYNumberText1", resourceCulture);
            }
        }
        
        public static string NYNumberText2 {
            get {
                return ResourceManager.GetString("NYNumberText2", resourceCulture);
            }
        }
        
        public static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        public static string PackageId {
            get {
                return ResourceManager.GetString("PackageId", resourceCulture);
            }
        }
        
        public static string PartnerHotspots {
            get {
                return ResourceManager.GetString("PartnerHotspots", resourceCulture);
            }
        }
        
        public static string PortTitle {
            get {
                return ResourceManager.GetString("PortTitle", resourceCulture);
            }
        }
        
        public static string PRC {
            get {
                return ResourceManager.GetString("PRC", resourceCulture);
            }
        }
        
        public static string PreReleaseMessage {
            get {
                return ResourceManager.GetString("PreReleaseMessage", resourceCulture);
            }
        }
        
        public static string PreReleaseTitle {
            get {
                return ResourceManager.GetString("PreReleaseTitle", resourceCulture);
            }
        }
        
        public static string PrivateHotspots {
            get {
                return ResourceManager.GetString("PrivateHotspots", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string PublicLicenseLinkText {
            get {
                return ResourceManager.GetString("PublicLicenseLinkText", resourceCulture);
            }
        }
        
        public static string Region {
            get {
                return ResourceManager.GetString("Region", resourceCulture);
            }
        }
        
        public static string RemainingTime {
            get {
                return ResourceManager.GetString("RemainingTime", resourceCulture);
            }
        }
        
        public static string SA {
            get {
                return ResourceManager.GetString("SA", resourceCulture);
            }
        }
        
        public static string SaveExportAccessPointAs {
            get {
                return ResourceManager.GetString("SaveExportAccessPointAs", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SearchBy {
            get {
                return ResourceManager.GetString("SearchBy", resourceCulture);
            }
        }
        
        public static string ShowOnMap {
            get {
                return ResourceManager.GetString("ShowOnMap", resourceCulture);
            }
        }
        
        public static string SignalStrength {
            get {
                return ResourceManager.GetString("SignalStrength", resourceCulture);
            }
        }
        
        public static string SourcePortTitle {
            get {
                return ResourceManager.GetString("SourcePortTitle", resourceCulture);
            }
        }
        
        public static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        public static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        public static string ThirdpartyHotspots {
            get {
                return ResourceManager.GetString("ThirdpartyHotspots", resourceCulture);
            }
        }
        
        public static string TotalBytesTransferred {
            get {
                return ResourceManager.GetString("TotalBytesTransferred", resourceCulture);
            }
        }
        
        public static string TryAgainLater {
            get {
                return ResourceManager.GetString("TryAgainLater", resourceCulture);
            }
        }
        
        public static string Unit {
            get {
                return ResourceManager.GetString("Unit", resourceCulture);
            }
        }
        
        public static string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string VPNConnectionInfo {
            get {
                return ResourceManager.GetString("VPNConnectionInfo", resourceCulture);
            }
        }
        
        public static string VPNDialogTitle {
            get {
                return ResourceManager.GetString("VPNDialogTitle", resourceCulture);
            }
        }
        
        public static string VPNReconnectMessage {
            get {
                return ResourceManager.GetString("VPNReconnectMessage", resourceCulture);
            }
        }
        
        public static string VPNReconnectTitle {
            get {
                return ResourceManager.GetString("VPNReconnectTitle", resourceCulture);
            }
        }
        
        public static string VPNServerIPAddress {
            get {
                return ResourceManager.GetString("VPNServerIPAddress", resourceCulture);
            }
        }
        
        public static string VPNType {
            get {
                return ResourceManager.GetString("VPNType", resourceCulture);
            }
        }
        
        public static string WiFiConnectionNotAvailable {
            get {
                return ResourceManager.GetString("WiFiConnectionNotAvailable", resourceCulture);
            }
        }
        
        public static string WiFiListHeader {
            get {
                return ResourceManager.GetString("WiFiListHeader", resourceCulture);
            }
        }
        
        public static string WiFiPanelStatus {
            get {
                return ResourceManager.GetString("WiFiPanelStatus", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
