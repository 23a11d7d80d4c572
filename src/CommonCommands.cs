/*
 * Declares the routed commands that the main window and its controls refer to. Each is a shared
 * static instance whose string name matches its field name and whose owner type is ELVIRIAMainWin.
 */
using System.Windows.Input;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// These are the commands the main window binds to. ELVIRIAMainWin is recorded as their owner
    /// type.
    /// </summary>
    public class CommonCommands
    {
       /// <summary>
       /// A RoutedCommand holds no logic of its own. Executing it raises routed events from the
       /// command target upward, and the first CommandBinding on that path runs the action. Where
       /// no binding handles the command, nothing happens.
       /// </summary>
       public static RoutedCommand DisplayInformation = new RoutedCommand("DisplayInformation", typeof(ELVIRIAMainWin));
       public static RoutedCommand Connect = new RoutedCommand("Connect", typeof(ELVIRIAMainWin));
       public static RoutedCommand Disconnect = new RoutedCommand("Disconnect", typeof(ELVIRIAMainWin));
       public static RoutedCommand ShowLoginProperties = new RoutedCommand("ShowLoginProperties", typeof(ELVIRIAMainWin));
       public static RoutedCommand ShowDetailedMessages = new RoutedCommand("ShowDetailedMessages", typeof(ELVIRIAMainWin));
       public static RoutedCommand ShowHelp = new RoutedCommand("ShowHelp", typeof(ELVIRIAMainWin));
       public static RoutedCommand EnableDisableMobileMonitoring = new RoutedCommand("EnableDisableMobileMonitoring", typeof(ELVIRIAMainWin));
       public static RoutedCommand VPNDetailInfo = new RoutedCommand("VPNDetailInfo", typeof(ELVIRIAMainWin));
       public static RoutedCommand EnableDisableMobileAutoConnect = new RoutedCommand("EnableDisableMobileAutoConnect", typeof(ELVIRIAMainWin));
       public static RoutedCommand NetworkawarenessConnect = new RoutedCommand("NetworkawarenessConnect", typeof(ELVIRIAMainWin));
      public static RoutedCommand BrowseWiFiEthernetDir = new RoutedCommand("BrowseWiFiEthernetDir", typeof(ELVIRIAMainWin));
   }
}
