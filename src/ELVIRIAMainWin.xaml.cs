/*
 * Runs the main window through four connection states: an initializing panel until the engine has
 * started, then the not-connected view with its tiles and connect bar, the connecting bar, or the
 * connected view. Once the window first renders, it creates the engine facade on this window's
 * dispatcher and subscribes to its events. Those events update the tiles and call SetState, which
 * switches the visible views and asks the commands to re-evaluate. Commands, tile clicks and menu
 * items call the facade to connect, cancel or disconnect, and record ConnectingType, which later
 * picks the details panel. A window hook takes messages posted by another copy of the program and
 * queues show, disconnect, exit or connect actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for ELVIRIAMainWin.xaml
    /// </summary>
    public partial class ELVIRIAMainWin : Window
    {
        public delegate void ColorSchemeChangedHandler(bool Changed);

        /// <summary>
        /// Raised with true when the system switches high contrast on or off.
        /// </summary>
        public event ColorSchemeChangedHandler ColorSchemeChanged;

        /// <summary>
        /// SetState only ever sets NotConnected, Connecting or Connected, so Initializing lasts
        /// from construction until the first of those.
        /// </summary>
        public enum ConnectionStates
        {
            Initializing,
            NotConnected,
            Connecting,
            Connected
        }

        /// <summary>
        /// Nothing assigns this before SetState, so it starts as Initializing, the enum's zero
        /// value; ContentRendered tests for that value to see whether an engine event has already
        /// moved the window on.
        /// </summary>
        public ConnectionStates CurrentConnectionState { get; private set; }

        /// <summary>
        /// Messages posted by a second copy of the program (ELVIRIAStartup uses the same numbers).
        /// </summary>
        private const int WM_ELVIRIA_COMMANDLINE_SHOWMAINWINDOW = 1144;
        private const int WM_ELVIRIA_COMMANDLINE_DISCONNECTNOW = 1145;
        private const int WM_ELVIRIA_COMMANDLINE_DISCONNECT = 1146;
        private const int WM_ELVIRIA_COMMANDLINE_EXITNOW = 1147;
        private const int WM_ELVIRIA_COMMANDLINE_EXIT = 1148;
        private const int WM_ELVIRIA_COMMANDLINE_CONNECT = 1149;

        /// <summary>
        /// Writes into ConnectionTimeText; it is started on each new connection, stopped and reset
        /// in ShowNotConnected, and disposed in OnClosed.
        /// </summary>
        private readonly ConnectionTimer ConnTimer;
        /// <summary>
        /// Null until the first connection; chosen on each transition into Connected and reused for
        /// every later Connected event of that session.
        /// </summary>
        private IConnectedDetailsInfo DetailsPanel;
        /// <summary>
        /// The type last asked for; tells an existing connection from an Ethernet one, since the
        /// engine reports both as wired.
        /// </summary>
        private ClientConnectionTypes ConnectingType;
        /// <summary>
        /// Cleared on each new connection and set when the dialog opens, so the low-signal dialog
        /// opens at most once per connection.
        /// </summary>
        private bool LowSignalShown;

        public ELVIRIAMainWin()
        {
            // The panels created by InitializeComponent use Globals.MainWindow in their constructors.
            Globals.MainWindow = this;
            InitializeComponent();
            CustomIcon.LoadCustomIcon(this);

            // The same title ELVIRIAStartup looks for when it searches for this window.
            ELVIRIAStartup.uicustom.ProcessUICustomization();
            // Takes the customized title first, then the installed package type from the registry,
            // and the default message box title when both are empty.
            string title = ELVIRIAStartup.uicustom.LoadResourceString("title");
            if (string.IsNullOrEmpty(title))
                title = RegUtils.GetString("CurrentInstall", "PackageType");
            Title = string.IsNullOrEmpty(title) ? GetString("DefaultMessageBoxTitle") : title;

            // Runs after Title is set, so a string keyed by the window's own Name, if there is
            // one, replaces that title.
            UpdateWindowText(this);
            ConnTimer = new ConnectionTimer(ConnectionTimeText);
            // A static event holds a reference to this window, so OnClosed removes the handler
            // again.
            SystemParameters.StaticPropertyChanged += SystemParameters_StaticPropertyChanged;
        }

        public string GetString(string key)
        {
            return ELVIRIAResUtils.GetResString(key);
        }

        /// <summary>
        /// Sets the text of each named element of the window whose name is a string key. User
        /// controls set their own texts, so their insides are skipped.
        /// </summary>
        public void UpdateWindowText(Window window)
        {
            UpdateElementText(window);
        }

        private void UpdateElementText(DependencyObject element)
        {
            FrameworkElement named = element as FrameworkElement;
            // An unnamed element, or one whose name has no string, keeps its text, but its
            // children are still visited.
            string text = (named == null || string.IsNullOrEmpty(named.Name)) ? null : GetString(named.Name);
            if (!string.IsNullOrEmpty(text))
            {
                // Order matters: Window and HeaderedContentControl both derive from
                // ContentControl, so they must be matched first to get Title or Header instead of
                // Content.
                switch (element)
                {
                    case Window window: window.Title = text; break;
                    case HeaderedItemsControl headered: headered.Header = text; break;
                    case HeaderedContentControl headered: headered.Header = text; break;
                    case TextBlock textBlock: textBlock.Text = text; break;
                    case ContentControl content: content.Content = text; break;
                }
            }

            // Logical children can be plain objects such as strings, hence the DependencyObject
            // test before recursing.
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject && !(child is UserControl))
                    UpdateElementText((DependencyObject)child);
            }
        }

        /// <summary>
        /// The HwndSource exists only from this point on, so the render mode and the message hook
        /// are set here.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            var hwndSource = PresentationSource.FromVisual(this) as HwndSource;

            if (hwndSource != null)
            {
                if (Globals.BypassHardwareRendering)
                    hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
                // Hooks WndProc so that messages from another copy of the program reach this
                // window.
                hwndSource.AddHook(WndProc);
            }

            base.OnSourceInitialized(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            SystemParameters.StaticPropertyChanged -= SystemParameters_StaticPropertyChanged;
            // Timer and engine are released here; ContentRendered is where the engine is started.
            ConnTimer.Dispose();
            // GetDll is still null when the window closes before ContentRendered created the
            // facade, so Close is skipped then.
            INetClientDLLFactory.GetDll?.Close();
            base.OnClosed(e);
        }

        private void SystemParameters_StaticPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every other system parameter change is ignored; subscribers always receive true.
            if (e.PropertyName == "HighContrast")
                ColorSchemeChanged?.Invoke(true);
        }

        /// <summary>
        /// The initializing panel is on screen by now; the engine is started, and with -loadonly the
        /// window closes once that is done.
        /// </summary>
        private void ELVIRIAMainWin_ContentRendered(object sender, EventArgs e)
        {
            Globals.CloseQuickSplash();
            InitPanel.StartSpinner();

            // The facade raises its events on this window's dispatcher, so the handlers below can
            // touch the controls directly.
            INetClientDLLFactory.InitFactory(Dispatcher);
            INetClientDLL dll = INetClientDLLFactory.GetDll;
            // The facade posts its events through the dispatcher, so the handlers are queued
            // rather than run inside the engine's start.
            dll.ConnectionTypesChanged += UpdateConnectionTypes;
            dll.ConnectingStatusChanged += Dll_ConnectingStatusChanged;
            dll.Connected += Dll_Connected;
            dll.Disconnected += ShowNotConnected;
            dll.ThroughputUpdated += data => ThroughputPanel.ActiveThroughputData.UpdateThroughput(data);

            // The facade ignores the timeout of -1. On failure the error is logged and shown, and
            // the window closes.
            if (dll.InitializeComponent(-1, out string errorMsg) != ReturnType.Success)
            {
                ILoggerFactory.GetLogger().LogError("Initialization failed: " + errorMsg);
                new ELVIRIAMessageBox(this, errorMsg, Title, MessageBoxButton.OK, MessageBoxImage.Error).ShowDialog();
                Close();
                return;
            }

            // Fills the tiles from a direct query instead of waiting for a ConnectionTypesChanged
            // event.
            InitPanel.StopSpinner();
            UpdateConnectionTypes(dll.GetConnectionTypes());
            // Moves to NotConnected only while still Initializing; a state already set by an
            // engine event is kept.
            if (CurrentConnectionState == ConnectionStates.Initializing)
                ShowNotConnected();

            // With -loadonly the engine is started and the window closes straight away.
            if (Globals.IsLoadOnlyCommandLineParam)
                Close();
        }

        private void SetState(ConnectionStates state)
        {
            CurrentConnectionState = state;
            // Every state set here hides the initializing panel; NotConnectedView stays visible
            // for both NotConnected and Connecting, with ConnectBar swapped for ConnectingBar.
            InitPanel.Visibility = Visibility.Collapsed;
            NotConnectedView.Visibility = state != ConnectionStates.Connected ? Visibility.Visible : Visibility.Collapsed;
            ConnectBar.Visibility = state == ConnectionStates.NotConnected ? Visibility.Visible : Visibility.Collapsed;
            ConnectingBar.Visibility = state == ConnectionStates.Connecting ? Visibility.Visible : Visibility.Collapsed;
            ConnectedView.Visibility = state == ConnectionStates.Connected ? Visibility.Visible : Visibility.Collapsed;
            // The engine's events are not input, so the menu's commands are asked again here.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// One tile per type the engine reports; the engine's unknown type is the existing connection.
        /// </summary>
        private void UpdateConnectionTypes(IDictionary<COMADAPTER_CONNECTION_TYPE, IConnectionType> types)
        {
            // Counts the types seen so far and is passed as the insertion position of a new tile;
            // a tile that already exists is left where it is.
            int index = 0;
            // Works as mark and sweep: flags are cleared, each reported type marks its tile, and
            // RemoveUnreferencedTiles drops tiles of types the engine no longer reports.
            TilesPanel.ResetReferencedFlags();
            foreach (KeyValuePair<COMADAPTER_CONNECTION_TYPE, IConnectionType> pair in types)
            {
                ClientConnectionTypes type = EnumConvert.ConnectionType(pair.Key);
                if (type == ClientConnectionTypes.Unknown)
                    type = ClientConnectionTypes.Existing;

                ConnectionTile tile = TilesPanel.FindConnectionTile(type);
                if (tile == null)
                {
                    tile = new ConnectionTile(type);
                    // ClickEvent bubbles from any button inside the tile, so Tile_Click filters by
                    // its source.
                    tile.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(Tile_Click));
                    TilesPanel.InsertConnectionTile(tile, index);
                }
                index++;

                tile.ReferencedInLastConnSeq = true;
                tile.ConnectionInfo = pair.Value;
                bool ready = pair.Value.Status;
                // Availability changes only while NotConnected; during Connecting or Connected a
                // tile keeps the value it had.
                if (CurrentConnectionState == ConnectionStates.NotConnected)
                    tile.IsAvailable = ready;
                tile.SetReadyStatus(ready, GetString(ready ? "ConnectionStatusReady" : "ConnectionStatusNotReady"));
                tile.SetConnectReady(ready, pair.Value.ToolTipText);

                if (type == ClientConnectionTypes.Wifi)
                {
                    // The tile shows the strongest hotspot in range.
                    uint strongest = 0;
                    // Takes the maximum over every subtype's hotspots, 0 when there are none;
                    // hotspots at 40 and 75 percent pass 75 to ToBars.
                    foreach (IWiFiConnectionSubtype subtype in pair.Value.ConnectionSubtypeList)
                        foreach (IWiFiAvailableHotspots hotspot in subtype.AvailableHotspots)
                            strongest = Math.Max(strongest, hotspot.SignalStrengthPercentage);
                    tile.SetSignalStrength(SignalStrengthConvert.ToBars(strongest));
                }
            }
            TilesPanel.RemoveUnreferencedTiles();
        }

        private void Dll_ConnectingStatusChanged(COMADAPTER_CONNECTING_STATUS status)
        {
            // Acts only while the window shows Connecting; in any other state this status leaves
            // the view unchanged.
            if (status == COMADAPTER_CONNECTING_STATUS.COMADAPTER_CONNECTING_NOT_CONNECTING)
            {
                // Cancelled or failed.
                if (CurrentConnectionState == ConnectionStates.Connecting)
                    ShowNotConnected();
                return;
            }

            // ConnectingType wins only when it is Existing. Otherwise the type comes from the
            // status, which also covers connects started by another copy, where ConnectingType is
            // Unknown.
            ClientConnectionTypes type = ConnectingType == ClientConnectionTypes.Existing ? ConnectingType : EnumConvert.ConnectionType(status);
            ConnectingBar.SetConnectingType(type);
            TilesPanel.SetConnectingType(type);
            SetState(ConnectionStates.Connecting);
        }

        /// <summary>
        /// Raised on connecting and again when the connection's data changes.
        /// </summary>
        private void Dll_Connected(IConnection connection, int secondsConnected, long secondsRemaining)
        {
            // Only the transition into Connected builds the details panel and starts the timer;
            // later events with the same connection only refresh the details.
            if (CurrentConnectionState != ConnectionStates.Connected)
            {
                if (connection is IWiFiConnection)
                    DetailsPanel = new WiFiDetailsPanel();
                else if (ConnectingType == ClientConnectionTypes.Existing)
                    DetailsPanel = new ExistingDetailsPanel();
                else
                    DetailsPanel = new EthernetDetailsPanel();
                DetailsHost.Content = DetailsPanel;

                ThroughputPanel.ResetThroughputData();
                // The timeout is the full session length: 600 seconds connected with 3000
                // remaining gives 3600. A remaining value of 0, or a negative one, gives 0.
                ConnTimer.SessionTimeout(secondsRemaining > 0 ? secondsConnected + secondsRemaining : 0);
                // Starts counting from the seconds already connected, so a connection found
                // already up shows its true age.
                ConnTimer.Start(secondsConnected);
                LowSignalShown = false;
                SetState(ConnectionStates.Connected);
            }
            // Runs on every Connected event, including those that only report changed data.
            DetailsPanel.UpdateDetails(connection);

            // Once per connection, and never again after "do not display again" (a user setting).
            if (connection is IWiFiConnection wifi && !LowSignalShown && !Properties.Settings.Default.LowSignalNeverAgain &&
                SignalStrengthConvert.ToBars(wifi.SignalStrengthPercentage) <= 1)
            {
                // Set before the dialog is shown, so a second event during this connection does
                // not open another one.
                LowSignalShown = true;
                // Owned, so that it closes with this window and does not keep the program running.
                LowSignalStrengthNotificationDialog dialog = new LowSignalStrengthNotificationDialog { Owner = this };
                // The setting becomes true only when OK was pressed with the box ticked; any other
                // close writes false, the value it already had.
                dialog.Closed += (s, e) => Properties.Settings.Default.LowSignalNeverAgain = dialog.WasOKButtonPressed && dialog.DoNotDisplayAgainSelected;
                dialog.Show();
            }
        }

        /// <summary>
        /// Also the handler for the engine's Disconnected event.
        /// </summary>
        private void ShowNotConnected()
        {
            ConnTimer.Stop();
            ConnTimer.Reset();
            TilesPanel.ResetConnectionTiles();
            SetState(ConnectionStates.NotConnected);
        }

        #region Commands and buttons

        /// <summary>
        /// The parameter is the SSID from the Wi-Fi list, a ClientConnectionTypes from a tile, or
        /// nothing (the connect panel and the menu).
        /// </summary>
        private void ConnectCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string ssid = e.Parameter as string;
            // A string means a Wi-Fi SSID; otherwise the parameter is unboxed as a type, and
            // anything else gives null.
            ClientConnectionTypes? type = ssid != null ? ClientConnectionTypes.Wifi : e.Parameter as ClientConnectionTypes?;
            if (type == null)
            {
                // The first available type in the engine's order of preference; the Wi-Fi tile asks
                // for the network and connects with it.
                ConnectionTile tile = new[] { ClientConnectionTypes.Ethernet, ClientConnectionTypes.Wifi, ClientConnectionTypes.Existing }
                    .Select(TilesPanel.FindConnectionTile).FirstOrDefault(t => t != null && t.IsAvailable);
                // If no tile is available, a message is shown. Wi-Fi opens the network list, which
                // picks the SSID. Any other type runs Connect again with that type, which
                // re-enters this method on the typed path.
                if (tile == null)
                    new ELVIRIAMessageBox(this, GetString("ConnectNotAvailable"), Title).ShowDialog();
                else if (tile.ConnectionType == ClientConnectionTypes.Wifi)
                    tile.ShowWiFiDetails();
                else
                    CommonCommands.Connect.Execute(tile.ConnectionType, tile.ConnectButton);
                return;
            }

            // Recorded before the call, so the events the engine raises afterwards can read it.
            ConnectingType = type.Value;
            // The SSID is null for every type except Wi-Fi from the list; the Auto Login check box
            // decides whether the engine enables or disables auto-connect.
            INetClientDLLFactory.GetDll.Connect(EnumConvert.ConnectionType(ConnectingType), ssid,
                ConnectBar.AutoLoginCheckBox.IsChecked == true ? AutoConnectEnum.AutoConnectEnable : AutoConnectEnum.AutoConnectDisable);
        }

        private void ConnectCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // SetState's InvalidateRequerySuggested makes WPF ask this again after each state
            // change.
            e.CanExecute = CurrentConnectionState == ConnectionStates.NotConnected;
        }

        private void DisconnectCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Disconnect(true);
        }

        private void DisconnectCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disconnect checks the state again, since it is also reached from the throughput
            // panel and from window messages.
            e.CanExecute = CurrentConnectionState == ConnectionStates.Connected;
        }

        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            AppUtils.LaunchHelp();
        }

        private void Tile_Click(object sender, RoutedEventArgs e)
        {
            // The Wi-Fi tile's button opens the network list itself, which connects with the SSID.
            ConnectionTile tile = (ConnectionTile)sender;
            // Every button inside a tile bubbles a click here; only the connect button of a
            // non-Wi-Fi tile starts a connection.
            if (e.OriginalSource == tile.ConnectButton && tile.ConnectionType != ClientConnectionTypes.Wifi)
                CommonCommands.Connect.Execute(tile.ConnectionType, tile.ConnectButton);
        }

        private void ConnectBar_Click(object sender, RoutedEventArgs e)
        {
            // The Auto Login check box clicks too.
            if (e.OriginalSource == ConnectBar.ConnectButton)
                CommonCommands.Connect.Execute(null, ConnectBar.ConnectButton);
        }

        private void ConnectingBar_Click(object sender, RoutedEventArgs e)
        {
            // This only asks the engine to cancel; the view changes once the engine reports its
            // status.
            INetClientDLLFactory.GetDll.CancelConnect();
        }

        private void ThroughputPanel_Click(object sender, RoutedEventArgs e)
        {
            Disconnect(true);
        }

        /// <summary>
        /// Does nothing unless connected. With ask false, as for the disconnect-now message, there
        /// is no prompt.
        /// </summary>
        private void Disconnect(bool ask)
        {
            if (CurrentConnectionState == ConnectionStates.Connected &&
                (!ask || Ask(GetString("DisconnectPrompt"), GetString("DisconnectPromptTitle"))))
                INetClientDLLFactory.GetDll.Disconnect();
        }

        private void Exit(bool ask)
        {
            // With ask false, as for the exit-now message, the window closes without a prompt.
            if (!ask || Ask(GetString("ExitPrompt"), Title))
                Close();
        }

        private bool Ask(string message, string caption)
        {
            // The prompt is modal and owned by this window; any answer other than Yes, including
            // closing it, counts as no.
            ELVIRIAMessageBox prompt = new ELVIRIAMessageBox(this, message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question);
            prompt.ShowDialog();
            return prompt.Result == MessageBoxResult.Yes;
        }

        #endregion

        #region Menu

        /// <summary>
        /// Writes the history file first, as the history window's own refresh does.
        /// </summary>
        private void MenuTasksReviewConnHistory_Click(object sender, RoutedEventArgs e)
        {
            // The file checked next is written by this call; when it does not exist there are no
            // events to show.
            INetClientDLLFactory.GetDll.GenerateEventLog();
            if (!File.Exists(Path.Combine(AGNUIUtils.GetEventLogPath, "ConnectionHistory.xml")))
            {
                new ELVIRIAMessageBox(this, GetString("ConnectionHistoryNoEvents"), GetString("DefaultMessageBoxTitle"),
                    MessageBoxButton.OK, MessageBoxImage.Information).ShowDialog();
                return;
            }
            // Modal and owned by this window, like the other dialogs opened from the menu.
            new ConnectionHistory.ConnectionHistory(ILoggerFactory.GetLogger(), Globals.RunningAsPLAP) { Owner = this }.ShowDialog();
        }

        private void MenuTasksAddAccessPointDB_Click(object sender, RoutedEventArgs e)
        {
            // The dialog works through the facade's updater, which the facade creates on first
            // use.
            new AccessPoints.AddAccessPointDatabases(ILoggerFactory.GetLogger(), INetClientDLLFactory.GetDll.AccessPointUpdater) { Owner = this }.ShowDialog();
        }

        private void MenuTasksExit_Click(object sender, RoutedEventArgs e)
        {
            Exit(true);
        }

        private void MenuHelpAbout_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is given the facade itself, so it can read from the engine.
            new AboutDialog(INetClientDLLFactory.GetDll) { Owner = this }.ShowDialog();
        }

        #endregion

        /// <summary>
        /// Each case only builds an action; nothing is done inside the hook itself.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            Action action = null;
            switch (msg)
            {
                case WM_ELVIRIA_COMMANDLINE_SHOWMAINWINDOW:
                    action = () =>
                    {
                        Show();
                        // Show alone does not restore a minimized window.
                        if (WindowState == WindowState.Minimized)
                            WindowState = WindowState.Normal;
                        Activate();
                    };
                    break;
                case WM_ELVIRIA_COMMANDLINE_DISCONNECTNOW:
                    action = () => Disconnect(false);
                    break;
                case WM_ELVIRIA_COMMANDLINE_DISCONNECT:
                    action = () => Disconnect(true);
                    break;
                case WM_ELVIRIA_COMMANDLINE_EXITNOW:
                    action = () => Exit(false);
                    break;
                case WM_ELVIRIA_COMMANDLINE_EXIT:
                    action = () => Exit(true);
                    break;
                case WM_ELVIRIA_COMMANDLINE_CONNECT:
                    // The other copy handed its command line to the engine before posting this.
                    action = () =>
                    {
                        // Ignored unless NotConnected, so a running connect or connection is not
                        // interrupted.
                        if (CurrentConnectionState == ConnectionStates.NotConnected)
                        {
                            // Unknown makes Dll_ConnectingStatusChanged take the type from the
                            // engine's status, and Dll_Connected pick Wi-Fi or Ethernet details.
                            ConnectingType = ClientConnectionTypes.Unknown;
                            INetClientDLLFactory.GetDll.ConnectWithOtherInstanceParams();
                        }
                    };
                    break;
            }

            // Acted on after the hook returns, since the prompts run their own message loops.
            if (action != null)
            {
                // Only this program's own messages are marked handled; every other message goes on
                // to WPF.
                handled = true;
                Dispatcher.BeginInvoke(action);
            }
            // Zero is returned for every message.
            return IntPtr.Zero;
        }
    }
}
