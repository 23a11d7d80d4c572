/*
 * Shows a dial-up connection's subscriber number and a status icon and message in a bordered
 * panel, with styles that follow high contrast mode. UpdateDetails compares the incoming
 * connection with the last one it drew, held in CurrentDialData, and redraws only the sections
 * whose values differ. ColorSchemeChange is called once on Loaded and then on each color scheme
 * event from the main window; it clears the stored connection so the next UpdateDetails redraws
 * everything with the current styles. UpdateUI replays the stored connection with a forced full
 * redraw.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.UI.Properties;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for DialUpDetailsPanel.xaml
    /// </summary>
    public partial class DialUpDetailsPanel : UserControl, IConnectedDetailsInfo
    {
        /// <summary>
        /// Last connection drawn. Null means nothing has been drawn yet, so the next UpdateDetails
        /// treats its input as a first call and fills in every section.
        /// </summary>
        private IDialConnection CurrentDialData = null;


        /// <summary>
        /// Status text as defined in the XAML. It is put back when the connection returns to the
        /// normal state after a warning message replaced it.
        /// </summary>
        private string OrgStatusMessage = null;
        /// <summary>
        /// Copy of SystemParameters.HighContrast from the last ColorSchemeChange. UpdateDetails
        /// uses it to choose between the HC and normal message styles.
        /// </summary>
        private bool HighContrast = false;

        public DialUpDetailsPanel()
        {
            // Has to run before StatusText is read below, because the named elements only exist
            // once the XAML is loaded.
            InitializeComponent();
            // capture the XAML defined values for speedy retrieval when we need to update.
            OrgStatusMessage = this.StatusText.Text;
        }

        /// <summary>
        /// Subscribes on each load and removes the handler on unload, so a panel taken out of the
        /// tree stops receiving color scheme events from the main window.
        /// </summary>
        private void DialUpDetailsPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Register for color scheme switches.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            // do initial color scheme setup
            ColorSchemeChange(false);
        }

        private void DialUpDetailsPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unregister from color scheme switches.
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
        }

        /// <summary>
        /// Changed is false only for the initial call from Loaded. Outside high contrast the border
        /// then keeps its XAML style, and it is reset to MainWinBorderStyle only when a real scheme
        /// switch passes true.
        /// </summary>
        public void ColorSchemeChange(Boolean Changed)
        {
            // Change styles depending on whether in high contrast mode.
            if (SystemParameters.HighContrast)
            {
                DialUpDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
            }
            else if(Changed)
            {
                DialUpDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
            }
            // Stored before the forced update below, so the status text styles chosen there match
            // the new mode.
            HighContrast = SystemParameters.HighContrast;

            // force an update. Save the current value and call Update with a null value will always trigger update.

            var connectionData = CurrentDialData;
            CurrentDialData = null;
            // If nothing has been drawn yet, the saved value is null and UpdateDetails returns
            // without drawing.
            UpdateDetails(connectionData);
        }

        /// <summary>
        /// Returns without changing anything when connectionData is null or is not an
        /// IDialConnection, so CurrentDialData keeps its old value.
        /// </summary>
        public void UpdateDetails(IConnection connectionData, bool updateall = false)
        {
            // updateall redraws every field, as on the first call.
            Boolean first = updateall;
            // Set whenever a section is redrawn. It decides whether this connection becomes the
            // new baseline for later comparisons.
            Boolean changed = false;

            IDialConnection wanData = connectionData as IDialConnection;
            if (wanData == null)
            {
                return;
            }

            // first time through
            if (CurrentDialData == null)
            {
                first = true;
            }

            // Subscriber Number.
            if (first || wanData.SubscriberNumber != CurrentDialData.SubscriberNumber)
            {
                // An empty subscriber number collapses the line instead of showing the ConnectedTo
                // prefix on its own.
                if (wanData.SubscriberNumber.Length > 0)
                {
                    this.DialInfo.Text = Properties.Resources.ConnectedTo + " " + wanData.SubscriberNumber;
                    this.DialInfo.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    this.DialInfo.Visibility = System.Windows.Visibility.Collapsed;
                }
                changed = true;
            }

            // Redraws the status when either VPN mobility mode or the media state differs from the
            // stored connection. Mobility mode takes precedence, so when both flags are true the
            // panel shows ContactVPNServerMessage.
            if (first || (!first && wanData.OperatingInVPNMobilityMode != CurrentDialData.OperatingInVPNMobilityMode ||
                         !first && wanData.MediaDisconnected != CurrentDialData.MediaDisconnected))
            {
                if (wanData.OperatingInVPNMobilityMode)
                {
                    this.StatusIcon.Source = ELVIRIAImageCache.GetImage("NotConnectedExclaim.png");
                    this.StatusText.Text = Properties.Resources.ContactVPNServerMessage;
                    if (HighContrast)
                    {
                        this.StatusText.Style = (Style)FindResource("NotConnectedMessageStyleHC");
                    }
                    else
                    {
                        this.StatusText.Style = (Style)FindResource("NotConnectedMessageStyle");
                    }
                }
                else if (wanData.MediaDisconnected)
                {
                    this.StatusIcon.Source = ELVIRIAImageCache.GetImage("NotConnectedExclaim.png");
                    this.StatusText.Text = Properties.Resources.NetworkNotAvailable;
                    if (HighContrast)
                    {
                        this.StatusText.Style = (Style)FindResource("NotConnectedMessageStyleHC");
                    }
                    else
                    {
                        this.StatusText.Style = (Style)FindResource("NotConnectedMessageStyle");
                    }
                }
                else
                {
                    this.StatusIcon.Source = ELVIRIAImageCache.GetImage("ConnectedCheck.png");
                    // Restores the XAML text saved in the constructor.
                    this.StatusText.Text = OrgStatusMessage;
                    if (HighContrast)
                    {
                        this.StatusText.Style = (Style)FindResource("ConnectedMessageStyleHC");
                    }
                    else
                    {
                        this.StatusText.Style = (Style)FindResource("ConnectedMessageStyle");
                    }
                }
                changed = true;
            }

            if (changed)
            {
                // Only a redraw replaces the baseline, so an unchanged connection leaves the
                // earlier object stored.
                CurrentDialData = wanData;
            }
        }

        public void UpdateUI()
        {
            // updateall forces every section to redraw from the stored connection. When no
            // connection is stored, UpdateDetails does nothing.
            UpdateDetails(CurrentDialData, true);
        }
    }
}
