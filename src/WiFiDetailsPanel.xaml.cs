/*
 * Shows the current Wi-Fi connection: the network name, a banner for attwifi, a signal-bar icon,
 * and a status line with its own icon and style. UpdateDetails compares incoming data with the
 * last stored snapshot and redraws only the parts that differ. It stores the new snapshot only
 * when something was redrawn. While the panel is loaded, ColorSchemeChange restyles the border and
 * forces a full redraw so icons and text styles follow the high-contrast setting.
 */
#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;

using ELVIRIAWindowsClientCOMAdapterServerLib;
#endregion

namespace ELVIRIA.Windows.Client.UI
{
	public partial class WiFiDetailsPanel : UserControl, IConnectedDetailsInfo
	{
		/// <summary>
		/// Last snapshot that caused a redraw; null means nothing has been drawn yet, which forces
		/// a full update.
		/// </summary>
		IWiFiConnection	CurrentWiFiData;
		/// <summary>
		/// Captured by ColorSchemeChange and read when choosing status text styles.
		/// </summary>
		bool			HighContrast;

		public WiFiDetailsPanel()
		{
			InitializeComponent();
		}

		void WiFiDetailsPanel_Loaded(object sender, RoutedEventArgs e)
		{
			// The same handler is removed on Unloaded; the removal matches because delegates
			// compare by target and method.
			Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
			ColorSchemeChange(false);
		}

		void WiFiDetailsPanel_Unloaded(object sender, RoutedEventArgs e)
		{
			Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
		}

		public void ColorSchemeChange(bool Changed)
		{
			if (SystemParameters.HighContrast)
			{
				WiFiDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
			}
			else if (Changed)
			{
				WiFiDetailsPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
			}

			// Recorded before the redraw below, because UpdateDetails picks status styles from
			// this field.
			HighContrast = SystemParameters.HighContrast;
			
			// Call UpdateDetails to refresh the display - specifically to update the icon images
			IWiFiConnection TempStore = CurrentWiFiData;
			// Clearing the snapshot makes UpdateDetails do a full update. If nothing was shown
			// yet, TempStore is null and UpdateDetails returns at its type check.
			CurrentWiFiData = null;
			UpdateDetails(TempStore, false);
		}

		public void UpdateDetails(IConnection connectionData, bool updateall = false)
		{
			bool	UpdateFlag = false;
			IWiFiConnection	WiFiData;
			// Null or non-Wi-Fi data is ignored, and the stored snapshot is kept.
			if ((WiFiData = connectionData as IWiFiConnection) == null)
				return;
			
			if (CurrentWiFiData == null)
				updateall = true;

			if (updateall || CurrentWiFiData.HotspotName != WiFiData.HotspotName)
			{
				WifiInfo.Text = String.Format("{0} {1}", Properties.Resources.ConnectedTo, WiFiData.HotspotName);

				// This is an exact, case-sensitive comparison, so only the lowercase name shows
				// the banner.
				if (WiFiData.HotspotName == "attwifi")
				{
					WifiBanner.Visibility = Visibility.Visible;
				}
				else
				{
					WifiBanner.Visibility = Visibility.Hidden;
				}

				UpdateFlag = true;
			}

			if (updateall || CurrentWiFiData.SignalStrengthPercentage != WiFiData.SignalStrengthPercentage)
			{
				uint NewSignalStrength = SignalStrengthConvert.ToBars(WiFiData.SignalStrengthPercentage);
				// ToBars never returns 999, so a full update always sets the icon. Otherwise the
				// icon changes only with the bar count: going from 41% to 45% gives 3 bars both
				// times, so nothing is redrawn and the older snapshot stays stored.
				uint CurrSignalStrength = updateall ? 999 : SignalStrengthConvert.ToBars(CurrentWiFiData.SignalStrengthPercentage);
				if (NewSignalStrength != CurrSignalStrength)
				{
					WifiSignalIcon.Source = ELVIRIAImageCache.GetImage("SignalStrength" + NewSignalStrength.ToString() + "Lrg.png");
					UpdateFlag = true;
				}
			}

			// Update status if the status information changes, or on updateall (critical for WiFi startup)
			if (updateall ||
					(!updateall && WiFiData.OperatingInVPNMobilityMode != CurrentWiFiData.OperatingInVPNMobilityMode) ||
					(!updateall && WiFiData.MediaDisconnected != CurrentWiFiData.MediaDisconnected))
			{
				// VPN mobility mode takes precedence over a disconnected medium, and both use the
				// not-connected icon and style.
				if (WiFiData.OperatingInVPNMobilityMode)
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
				else if (WiFiData.MediaDisconnected)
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
					StatusText.Text = Globals.MainWindow.GetString("WiFiPanelStatus");
					if (HighContrast)
					{
						StatusText.Style = (Style)FindResource("ConnectedMessageStyleHC");
					}
					else
					{
						StatusText.Style = (Style)FindResource("ConnectedMessageStyle");
					}
				}

				UpdateFlag = true;
			}

			if (UpdateFlag)
			{
				CurrentWiFiData = WiFiData;
			}
		}

		public void UpdateUI()
		{
			// Redraws everything from the stored snapshot; does nothing when none is stored.
			UpdateDetails(CurrentWiFiData, true /* force update */ );
		}
	}
}
