/*
 * Shows the wired Ethernet connection state as a status icon, a message and a preferred logo,
 * restyled for high contrast. UpdateDetails redraws only when no snapshot is cached, when
 * updateall is set, or when one of three flags differs from the cached snapshot. It then keeps the
 * new object as that snapshot. ColorSchemeChange clears the snapshot and replays it, so a contrast
 * switch redraws everything with the matching styles. The panel listens to the main window's
 * ColorSchemeChanged event only between Loaded and Unloaded.
 */
#region Using declarations

using System.Windows;
using System.Windows.Controls;

using ELVIRIA.Windows.Client.Infrastructure;
using ELVIRIA.Windows.Client.Model;

using ELVIRIAWindowsClientCOMAdapterServerLib;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for EthernetDetailsPanel.xaml
    /// </summary>
    public partial class EthernetDetailsPanel : UserControl, IConnectedDetailsInfo
    {
        #region Private fields

        /// <summary>
        /// The last connection object drawn, used as the baseline for change detection. Null means
        /// nothing has been drawn yet, which forces a full redraw.
        /// </summary>
        private IEthernetConnection CurrentEthernetData;
        /// <summary>
        /// The system high-contrast setting as last read by ColorSchemeChange; UpdateDetails reads
        /// it to choose between HC and normal text styles.
        /// </summary>
        private bool HighContrast;

        #endregion

        #region Constructors

        public EthernetDetailsPanel()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        private void EthernetDetailsPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is added on every load and removed on unload, so a panel that is
            // reloaded has only one subscription at a time; the direct call then applies the
            // current scheme at once.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            ColorSchemeChange(false);
        }

        private void EthernetDetailsPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate with the same target and method matches the one added in Loaded, so
            // it is removed.
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
        }

        #endregion

        #region IConnectedDetailsInfo Interface

        public void ColorSchemeChange(bool Changed)
        {
            // The border is restyled in high contrast on every call, but back to the normal style
            // only when Changed is true, so the first load in normal mode keeps the border as it
            // is.
            if (SystemParameters.HighContrast)
            {
                EthernetDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
            }
            else if (Changed)
            {
                EthernetDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
            }

            HighContrast = SystemParameters.HighContrast;

            // Clearing the snapshot before replaying it makes UpdateDetails treat the call as a
            // first draw and reapply the text styles. With no snapshot, data is null and
            // UpdateDetails returns at once.
            var data = CurrentEthernetData;
            CurrentEthernetData = null;
            UpdateDetails(data);
        }

        public void UpdateDetails(IConnection connectionData, bool updateall = false)
        {
            var changed = false;

            var ethernetData = connectionData as IEthernetConnection;

            // Null or non-Ethernet input changes nothing, and the snapshot is kept.
            if (ethernetData == null)
            {
                return;
            }

            if (CurrentEthernetData == null)
            {
                updateall = true;
            }

            // For example, a cached snapshot with Preferred true and a new one with Preferred
            // false and both other flags false gives a difference, so the connected branch runs
            // and collapses the logo.
            if (updateall ||
                (!updateall &&
                 ((ethernetData.OperatingInVPNMobilityMode != CurrentEthernetData.OperatingInVPNMobilityMode) ||
                  (ethernetData.MediaDisconnected != CurrentEthernetData.MediaDisconnected) ||
                  (ethernetData.PreferredWiredEthernet != CurrentEthernetData.PreferredWiredEthernet))))
            {
                // VPN mobility mode takes priority over a disconnected cable, and either one hides
                // the preferred logo.
                if (ethernetData.OperatingInVPNMobilityMode)
                {
                    PreferredLogo.Visibility = Visibility.Collapsed;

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
                    PreferredLogo.Visibility = Visibility.Collapsed;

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
                    if (ethernetData.PreferredWiredEthernet)
                    {
                        PreferredLogo.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        PreferredLogo.Visibility = Visibility.Collapsed;
                    }

                    StatusIcon.Source = ELVIRIAImageCache.GetImage("ConnectedCheck.png");

                    StatusText.Text = Globals.MainWindow.GetString("EthernetPanelStatus");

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
                // The snapshot is replaced only after a redraw, so later calls are compared
                // against what is actually shown.
                CurrentEthernetData = ethernetData;
            }
        }

        public void UpdateUI()
        {
            // Forces a redraw from the cached snapshot; it does nothing if no snapshot has been
            // drawn yet.
            UpdateDetails(CurrentEthernetData, true);
        }

        #endregion
    }
}
