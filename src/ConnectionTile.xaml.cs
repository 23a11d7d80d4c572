/*
 * Shows one connection type (Ethernet, WiFi or an existing connection) as a tile with an icon, a
 * name link, a status line, an optional signal-strength image and a pair of connect buttons, one
 * per colour scheme. SetConnectionType fills the name, icon, tab order and Uids, while
 * SetReadyStatus, SetConnectReady and SetSignalStrength update the status parts. IsAvailable and
 * IsSelected raise bubbling routed events on real changes, and both write the enabled state of the
 * connect buttons. While the tile is loaded, ColorSchemeChange swaps styles and brushes and
 * records the scheme in HighContrast, which SetReadyStatus then reads. Clicking the name opens a
 * details dialog for the type; for WiFi a hotspot is picked and the Connect command runs with its
 * SSID.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ELVIRIA.Windows.Client.UI;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for ConnectionTile.xaml
    /// </summary>
    public partial class ConnectionTile : UserControl
    {
        /// <summary>
        /// Set only by SetConnectionType; the parameterless constructor leaves the enum's default
        /// value.
        /// </summary>
        public ClientConnectionTypes ConnectionType { get; private set; }

        /// <summary>
        /// Bubbles, so any element up the tree, such as the tile container, can handle it.
        /// </summary>
        public static readonly RoutedEvent TypeAvailableEvent =
            EventManager.RegisterRoutedEvent("TypeAvailable", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ConnectionTile));

        public event RoutedEventHandler TypeAvailable
        {
            add { AddHandler(TypeAvailableEvent, value); }
            remove { RemoveHandler(TypeAvailableEvent, value); }
        }

        public static readonly RoutedEvent TypeNotAvailableEvent =
            EventManager.RegisterRoutedEvent("TypeNotAvailable", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ConnectionTile));

        public event RoutedEventHandler TypeNotAvailable
        {
            add { AddHandler(TypeNotAvailableEvent, value); }
            remove { RemoveHandler(TypeNotAvailableEvent, value); }
        }

        /// <summary>
        /// Starts true, so the first assignment of true raises no event and leaves the connect
        /// buttons untouched; only a real change raises TypeAvailable or TypeNotAvailable.
        /// </summary>
        private bool _IsAvailable = true;
        public bool IsAvailable
        {
            get { return _IsAvailable; }
            set
            {
                if (value == _IsAvailable)
                    return;

                _IsAvailable = value;
                RaiseTypeAvailableEvent(_IsAvailable);
                // Availability and selection both write IsEnabled on both connect buttons, so
                // whichever setter ran last wins, whatever scheme shows later; a selected tile
                // marked available still ends with the button enabled.
                ConnectButtonN.IsEnabled = ConnectButtonHC.IsEnabled = _IsAvailable;
            }
        }

        /// <summary>
        /// Starts false, so assigning false first raises no event and leaves the buttons alone.
        /// </summary>
        private bool _IsSelected = false;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value == _IsSelected)
                    return;

                _IsSelected = value;
                RaiseTypeSelectedEvent(value);
                // Selecting disables both connect buttons and deselecting enables them; the write
                // happens only when the value really changes.
                ConnectButtonN.IsEnabled = ConnectButtonHC.IsEnabled = !_IsSelected;
            }
        }

        public static readonly RoutedEvent TypeSelectedEvent =
            EventManager.RegisterRoutedEvent("TypeSelected", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ConnectionTile));

        public event RoutedEventHandler TypeSelected
        {
            add { AddHandler(TypeSelectedEvent, value); }
            remove { RemoveHandler(TypeSelectedEvent, value); }
        }

        public static readonly RoutedEvent TypeNotSelectedEvent =
            EventManager.RegisterRoutedEvent("TypeNotSelected", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(ConnectionTile));

        public event RoutedEventHandler TypeNotSelected
        {
            add { AddHandler(TypeNotSelectedEvent, value); }
            remove { RemoveHandler(TypeNotSelectedEvent, value); }
        }

        /// <summary>
        /// The file name used both for the tile icon and for the details dialog.
        /// </summary>
        private string IconImageName;
        private string ConnectionName;
        /// <summary>
        /// When true, ArrangeOverride centres the icon horizontally on the canvas.
        /// </summary>
        private bool CenterIconImage;
        /// <summary>
        /// The scheme seen by the last ColorSchemeChange; it stays false until the first Loaded
        /// handler runs.
        /// </summary>
        private bool HighContrast;
        /// <summary>
        /// The last value given to SetReadyStatus, so ColorSchemeChange can pick the matching
        /// status brush.
        /// </summary>
        private bool StatusReady;
        /// <summary>
        /// The last value given to SetConnectReady; ColorSchemeChange swaps button visibility only
        /// when it is true.
        /// </summary>
        private bool ConnectReady;

        public IConnectionType ConnectionInfo { get; set; }
        public Button ConnectButton { get; set; }

        /// <summary>
        /// ConnectionTilesPanel clears this flag with ResetReferencedFlags and removes tiles still
        /// false with RemoveUnreferencedTiles.
        /// </summary>
        public bool ReferencedInLastConnSeq { get; set; }

        private void RaiseTypeAvailableEvent(bool Available)
        {
            // One helper serves both events: true raises TypeAvailable and false raises
            // TypeNotAvailable.
            RoutedEventArgs newEventArgs = new RoutedEventArgs(Available ? TypeAvailableEvent : TypeNotAvailableEvent);
            RaiseEvent(newEventArgs);
        }

        private void RaiseTypeSelectedEvent(bool Selected)
        {
            RoutedEventArgs newEventArgs = new RoutedEventArgs(Selected ? TypeSelectedEvent : TypeNotSelectedEvent);
            RaiseEvent(newEventArgs);
        }

        public ConnectionTile()
        {
            InitializeComponent();
            ConnectButton = ConnectButtonN;
            // Makes the tile its own binding source, so bindings in the markup resolve against its
            // properties.
            this.DataContext = this;
        }

        public ConnectionTile(ClientConnectionTypes ConnectionType)
        {
            InitializeComponent();
            ConnectButton = ConnectButtonN;
            this.DataContext = this;
            // Must follow InitializeComponent, because it sets tab indexes and a Uid on the
            // connect buttons.
            SetConnectionType(ConnectionType);
        }

		/// <summary>
        /// Update the UI from the UI resources based on the current connection type state
        /// </summary>
        public void UpdatePannelUI()
        {
            switch (ConnectionType)
            {
                case ClientConnectionTypes.Ethernet:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeEthernet");
                    break;
                case ClientConnectionTypes.Wifi:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeWifi");
                    break;
                case ClientConnectionTypes.Existing:
                default:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeExisting");
                    break;
            }
            // The customization hook may replace the localized name, as in SetConnectionType;
            // icon, tab order and Uids are not touched here.
            ConnectionName = ELVIRIAStartup.uicustom.GetTileName(this, ConnectionName);
            ConnTileType.Content = ConnectionName;

            // Both buttons get the caption, since the colour scheme can swap which one shows.
            ConnectButtonN.Content = ConnectButtonHC.Content = Globals.MainWindow.GetString("ConnectButton");
        }

        private void ConnectionTile_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged += ColorSchemeChange;
            // Passing false means a tile loaded in the normal scheme keeps its markup look and
            // only records HighContrast.
            ColorSchemeChange(false);
        }

        private void ConnectionTile_Unloaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= ColorSchemeChange;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Runs on every arrange pass, so customization is applied again whenever layout runs.
            ELVIRIAStartup.uicustom.ApplyUICustomization(this);
            Size finalSize = base.ArrangeOverride(arrangeBounds);
            if (CenterIconImage)
            {
                // Center the image on the connection panel
                Canvas.SetLeft(ConnTypeImage, (ConnTileCanvas.ActualWidth - ConnTypeImage.DesiredSize.Width) / 2);
            }
            return (finalSize);
        }

        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                // High Contrast Version
                ConnTileType.Style = (Style)this.FindResource("LinkButtonHC");
                // The brush key follows StatusReady, so a ready or not-ready colour survives a
                // scheme switch.
                StatusText.SetResourceReference(TextBlock.ForegroundProperty, (StatusReady ? SystemColors.WindowTextBrushKey : SystemColors.GrayTextBrushKey));
                ConnectText.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
                BorderBackground.SetResourceReference(Border.BackgroundProperty, SystemColors.WindowBrushKey);

                // Only a connect-ready tile swaps visibility; a tile that is not ready keeps its
                // button collapsed by SetConnectReady. ConnectButton is still moved below, so the
                // next SetConnectReady acts on this scheme's button.
                if (ConnectReady)
                {
                    ConnectButtonN.Visibility = Visibility.Hidden;
                    ConnectButtonHC.Visibility = Visibility.Visible;
                }
                ConnectButton = ConnectButtonHC;
            }
            else if (Changed)
            {
                // Normal Version
                ConnTileType.Style = (Style)this.FindResource("LinkButton");
                StatusText.Foreground = (Brush)this.FindResource(StatusReady ? "StatusReadyColor" : "StatusNotReadyColor");
                ConnectText.Foreground = (Brush)this.FindResource("ConnectTextColor");
                // OuterTileStyle gives the white background again.
                BorderBackground.ClearValue(Border.BackgroundProperty);

                if (ConnectReady)
                {
                    ConnectButtonHC.Visibility = Visibility.Hidden;
                    ConnectButtonN.Visibility = Visibility.Visible;
                }
                ConnectButton = ConnectButtonN;
            }

            // Recorded after either branch, including a normal-scheme call with Changed false.
            HighContrast = SystemParameters.HighContrast;
        }

        public void SetConnectionType(ClientConnectionTypes Type)
        {
            ConnectionType = Type;
            switch (ConnectionType)
            {
                case ClientConnectionTypes.Ethernet:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeEthernet");
                    IconImageName = "Ethernet.png";
                    CenterIconImage = true;
                    // Tab order by type: Ethernet 2 and 3, WiFi 4 and 5, Existing 3 for both the
                    // link and the buttons.
                    ConnTileType.TabIndex = 2;
                    ConnectButtonN.TabIndex = ConnectButtonHC.TabIndex = 3;
                    ConnSignalStrength.Visibility = Visibility.Hidden;
                    break;
                case ClientConnectionTypes.Wifi:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeWifi");
                    IconImageName = "WiFi.png";
                    CenterIconImage = false;
                    ConnTileType.TabIndex = 4;
                    ConnectButtonN.TabIndex = ConnectButtonHC.TabIndex = 5;
                    // Only the WiFi tile shows the signal image; SetSignalStrength fills it.
                    ConnSignalStrength.Visibility = Visibility.Visible;
                    break;
                case ClientConnectionTypes.Existing:
                default:
                    ConnectionName = Globals.MainWindow.GetString("ConnectionTypeExisting");
                    IconImageName = "UnknownConn.png";
                    CenterIconImage = true;
                    ConnTileType.TabIndex = 3;
                    ConnectButtonN.TabIndex = ConnectButtonHC.TabIndex = 3;
                    ConnSignalStrength.Visibility = Visibility.Hidden;
                    break;
            }
            ConnectionName = ELVIRIAStartup.uicustom.GetTileName(this, ConnectionName);
            ConnTileType.Content = ConnectionName;
            ConnTypeImage.Source = ELVIRIAImageCache.GetImage(IconImageName);

            // Built from the enum name, for example Wifi gives "ConnectionTileWifi", which is also
            // used as the element Name.
            this.Uid = "ConnectionTile" + ConnectionType.ToString();
            this.Name = this.Uid;
            ConnTileType.Uid = "ConnectionLink" + ConnectionType.ToString();
            // Only the button of the scheme in force when the type was set gets a Uid; switching
            // scheme later does not rename either.
            if (SystemParameters.HighContrast)
                ConnectButtonHC.Uid = "ConnectButtonHC" + ConnectionType.ToString();
            else
                ConnectButtonN.Uid = "ConnectButtonN" + ConnectionType.ToString();

            // Forces a new arrange, so ArrangeOverride centres the icon or leaves it according to
            // the new CenterIconImage.
            this.InvalidateArrange();
        }

        public void SetSignalStrength(uint SignalStrength)
        {
            uint StrengthLevel = SignalStrength;
            if (StrengthLevel < 0)
                StrengthLevel = 0;
            else if (StrengthLevel > 5)
                StrengthLevel = 5;
            // Example: 3 loads "SignalStrength3Sml.png", while 9 is capped at 5 and loads
            // "SignalStrength5Sml.png".
            ConnSignalStrength.Source = ELVIRIAImageCache.GetImage("SignalStrength" + StrengthLevel.ToString() + "Sml.png");
        }

        public void SetReadyStatus(bool Ready, string MessageString)
        {
            StatusReady = Ready;
            if (Ready)
            {
                StatusIcon.Source = ELVIRIAImageCache.GetImage("ReadyCheckMark.png");
                // Uses the scheme recorded at the last ColorSchemeChange, not the live system
                // setting.
                if (HighContrast)
                    StatusText.Foreground = System.Windows.SystemColors.WindowTextBrush;
                else
                    StatusText.Foreground = (Brush)this.FindResource("StatusReadyColor");
            }
            else
            {
                StatusIcon.Source = ELVIRIAImageCache.GetImage("NotReadyExclaim.png");
                if (HighContrast)
                    StatusText.Foreground = System.Windows.SystemColors.GrayTextBrush;
                else
                    StatusText.Foreground = (Brush)this.FindResource("StatusNotReadyColor");
            }
            StatusText.Text = MessageString;
        }

        public void SetConnectReady(bool Ready, string ErrorMessage)
        {
            ConnectReady = Ready;
            // Text and button are exclusive: ready shows the button, not ready shows the error
            // text in its place.
            ConnectText.Visibility = Ready ? Visibility.Collapsed : Visibility.Visible;
            // Acts on ConnectButton, which ColorSchemeChange points at the current scheme's
            // button; the other button is left as it was.
            ConnectButton.Visibility = Ready ? Visibility.Visible : Visibility.Collapsed;
            if (!Ready)
                ConnectText.Text = ErrorMessage;
        }

        private void ConnectionTile_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void ConnectionTile_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void ConnectionTile_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void ConnTileType_Click(object sender, RoutedEventArgs e)
        {
            // The name link does nothing unless the main window reports NotConnected; marking the
            // event handled stops it from bubbling further.
            if (Globals.MainWindow.CurrentConnectionState != ELVIRIAMainWin.ConnectionStates.NotConnected)
            {
                // Connection already in progress
                e.Handled = true;
                return;
            }
            // Any other type, such as None, falls through without opening a dialog.
            switch (ConnectionType)
            {
                case ClientConnectionTypes.Ethernet:
                    ShowEthernetDetails();
                    break;
                case ClientConnectionTypes.Existing:
                    ShowExistingDetails();
                    break;
                case ClientConnectionTypes.Wifi:
                    ShowWiFiDetails();
                    break;
            }
        }

        private void ShowEthernetDetails()
        {
            ConnectionDetailDlg TileDetailsDlg = new ConnectionDetailDlg(
                    Window.GetWindow(this), ConnectionName, IconImageName);

            // ConnectionInfo must be set and implement IEthernetConnectionType; otherwise the cast
            // or the member access throws.
            IEthernetConnectionType EthernetConnection = (IEthernetConnectionType)ConnectionInfo;
            TileDetailsDlg.AddToMessage(FmtStr.Bold(EthernetConnection.ToolTipText));
            // Empty adapter name or speed lines are left out; the device line starts after a blank
            // line and the speed line directly below it.
            if (EthernetConnection.AdapterName.Length > 0)
                TileDetailsDlg.AddToMessage(String.Format("\n\n{0}: {1}", 
                        Globals.MainWindow.GetString("Device"), EthernetConnection.AdapterName));
            if (EthernetConnection.Speed.Length > 0)
                TileDetailsDlg.AddToMessage(String.Format("\n{0}: {1}",
                        Globals.MainWindow.GetString("Speed"), EthernetConnection.Speed));
            TileDetailsDlg.ShowDlg();
        }

        private void ShowExistingDetails()
        {
            ConnectionDetailDlg TileDetailsDlg = new ConnectionDetailDlg(
                    Window.GetWindow(this), Globals.MainWindow.GetString("ExistingConnectionDetailsTitle"), IconImageName);

            IEthernetConnectionType EthernetConnection = (IEthernetConnectionType)ConnectionInfo;
            TileDetailsDlg.AddToMessage(FmtStr.Bold(EthernetConnection.ToolTipText));
            if (EthernetConnection.AdapterName.Length > 0)
                TileDetailsDlg.AddToMessage(String.Format("\n\n{0}: {1}",
                        Globals.MainWindow.GetString("Device"), EthernetConnection.AdapterName));
            if (EthernetConnection.Speed.Length > 0)
                TileDetailsDlg.AddToMessage(String.Format("\n{0}: {1}",
                        Globals.MainWindow.GetString("Speed"), EthernetConnection.Speed));
            TileDetailsDlg.ShowDlg();
        }

        public void ShowWiFiDetails()
        {
            WiFiList NetworkDlg = new WiFiList(this);
            bool? Result = NetworkDlg.ShowDialog();
            // Only an explicit true result proceeds; a cancelled or closed dialog gives false or
            // null.
            if (Result != null && Result == true)
            {
                // The selected SSID is the command parameter and the current connect button is the
                // command target; Execute runs only if CanExecute agrees.
                if (CommonCommands.Connect.CanExecute(NetworkDlg.SelectedHotspot.SSIDName, ConnectButton))
                    CommonCommands.Connect.Execute(NetworkDlg.SelectedHotspot.SSIDName, ConnectButton);
            }
        }

        private void ConnTileConnect_Click(object sender, RoutedEventArgs e)
        {
            // For other types this handler does nothing.
            if (ConnectionType == ClientConnectionTypes.Wifi)
                ShowWiFiDetails();
        }
    }
}
