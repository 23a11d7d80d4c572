/*
 * Shows the state of an existing connection as a status icon and message, restyled for high
 * contrast. UpdateDetails redraws when nothing is cached, when updateall is set, or when the
 * media-disconnected or VPN mobility flag differs from the cached snapshot. It then caches the new
 * object. ColorSchemeChange clears the cache and replays it, so a contrast switch redraws with the
 * matching styles. The panel follows ColorSchemeChanged on the main window from Loaded until
 * Unloaded.
 */
#region Using declarations

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

using ELVIRIA.Windows.Client.Model;

using ELVIRIAWindowsClientCOMAdapterServerLib;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for ExistingDetailsPanel.xaml
    /// </summary>
    public partial class ExistingDetailsPanel : UserControl, IConnectedDetailsInfo
    {
        #region Private fields

        /// <summary>
        /// The last connection drawn, typed as an Ethernet connection; null forces a full redraw on
        /// the next update.
        /// </summary>
        private IEthernetConnection CurrentExistingData;
        /// <summary>
        /// Holds the high-contrast state read by ColorSchemeChange, which picks the HC or normal
        /// message style.
        /// </summary>
        private bool HighContrast;

        #endregion

        #region Constructors

        public ExistingDetailsPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        private void ExistingDetailsPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is added per load and removed per unload; the direct call applies the
            // current scheme right away.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            ColorSchemeChange(false);
        }

        private void ExistingDetailsPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
        }

        #endregion

        #region IConnectedDetailsInfo Interface

        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                // In normal mode the border is reset only when Changed is true, so the initial
                // load leaves it untouched.
                ExistingDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
            }
            else if (Changed)
            {
                ExistingDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
            }

            HighContrast = SystemParameters.HighContrast;

            // With the snapshot cleared, the replay counts as a first draw; a null snapshot makes
            // UpdateDetails return without drawing.
            var data = CurrentExistingData;
            CurrentExistingData = null;
            UpdateDetails(data);
        }

        public void UpdateDetails(IConnection connectionData, bool updateall = false)
        {
            var changed = false;

            var ethernetData = connectionData as IEthernetConnection;

            // Input that is null or not an Ethernet connection is ignored, and the cached snapshot
            // stays as it was.
            if (ethernetData == null)
            {
                return;
            }

            if (CurrentExistingData == null)
            {
                updateall = true;
            }

            // Only two flags are compared here. For example, a change in Ethernet preference alone
            // with both compared flags equal leaves the display and the cache unchanged.
            if (updateall ||
                (!updateall && (ethernetData.MediaDisconnected != CurrentExistingData.MediaDisconnected)) ||
                (!updateall && (ethernetData.OperatingInVPNMobilityMode != CurrentExistingData.OperatingInVPNMobilityMode)))
            {
                // VPN mobility mode is checked before media disconnection, so when both are set
                // the VPN message wins.
                if (ethernetData.OperatingInVPNMobilityMode)
                {
                    StatusIcon.Source = ELVIRIAImageCache.GetImage("NotConnectedExclaim.png");

                    StatusText.Text = Globals.MainWindow.GetString("ContactVPNServerMessage");

                    if (HighContrast)
                    {
                        StatusText.Style = (Style)FindResource("NotConnectedMessageStyleHC");
                    }
                    else
                    {
                        StatusText.Style = (Style)FindResource("NotConnectedMessageStyle");
                    }
                }
                else if (ethernetData.MediaDisconnected)
                {
                    StatusIcon.Source = ELVIRIAImageCache.GetImage("NotConnectedExclaim.png");

                    StatusText.Text = Globals.MainWindow.GetString("NetworkNotAvailable");

                    if (HighContrast)
                    {
                        StatusText.Style = (Style)FindResource("NotConnectedMessageStyleHC");
                    }
                    else
                    {
                        StatusText.Style = (Style)FindResource("NotConnectedMessageStyle");
                    }
                }
                else
                {
                    StatusIcon.Source = ELVIRIAImageCache.GetImage("ConnectedCheck.png");

                    StatusText.Text = Globals.MainWindow.GetString("ExistingPanelStatus");
                    if (HighContrast)
                    {
                        StatusText.Style = (Style)FindResource("ConnectedMessageStyleHC");
                    }
                    else
                    {
                        StatusText.Style = (Style)FindResource("ConnectedMessageStyle");
                    }
                }

                changed = true;
            }

            if (changed)
            {
                // Caching only after a redraw keeps the comparison baseline equal to what is on
                // screen.
                CurrentExistingData = ethernetData;
            }
        }

        public void UpdateUI()
        {
            // Redraws from the cache; with nothing cached yet, this call has no effect.
            UpdateDetails(CurrentExistingData, true);
        }

        #endregion
    }
}
