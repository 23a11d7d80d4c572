using System.Text;
using System.Windows;
using System.Windows.Controls;


namespace ELVIRIA.Windows.Client.UI
{
	/// <summary>
	/// ConnectedPanel - Panel for connected to shell 
	/// </summary>
	public partial class ConnectedPanel : UserControl
	{
		public ThroughputData ActiveThroughputData { get; private set;  }

		// Public variable refers correct button depends on ColorScheme
		public Button DisconnectButton { get; set; }

		// Default constructor
		public ConnectedPanel()
		{
			this.InitializeComponent();
				// Insert code required on object creation below this point.

			DisconnectButton = DisconnectButtonN;
			// UpdateUI writes to DisconnectButton, so that property has to be assigned before this
			// call or it would throw.
			UpdateUI();
			
			ELVIRIAStartup.uicustom.ApplyUICustomization(this);

			// The chart and the three byte-count text blocks are handed to ThroughputData, which
			// owns their updates from here on.
			ActiveThroughputData = new ThroughputData(ThroughputChart, BytesRecvdLastSecond, BytesSendLastSecond, TotalBytesTransferred);

		}// Default constructor


		//---------------------
		// UpdateUi

		public void UpdateUI()
		{
			DisconnectButton.Content = Globals.MainWindow.GetString("ConnectedPanelDisconnect");
		}

		// Set event handler when Panel loaded
		private void ConnectedPanel_Loaded(object sender, RoutedEventArgs e)
		{
			Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
			// Passing false means a normal scheme keeps the styles already set in XAML; on load,
			// only high contrast needs to be applied.
			ColorSchemeChange(false);
		}

		// Cancel event handler when Panel Unloaded
		private void ConnectedPanel_Unloaded(object sender, RoutedEventArgs e)
		{
			// A new delegate for the same method and instance compares equal, so this removes the
			// handler added on load and the main window stops holding this panel.
			Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
		}

		// Update UI depends on ColorScheme
		public void ColorSchemeChange(bool Changed)
		{
			if (SystemParameters.HighContrast == true)
			{
				ConnectedPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
				BytesSendLastSecond.Style = (Style)FindResource("ByteCountStyleHC");
				BytesRecvdLastSecond.Style = (Style)FindResource("ByteCountStyleHC");
				TotalBytesTransferred.Style = (Style)FindResource("ByteCountStyleHC");
				DisconnectButtonN.Visibility = Visibility.Collapsed;
				DisconnectButtonHC.Visibility = Visibility.Visible;
				DisconnectButton = DisconnectButtonHC;
			}
			else
			{
				// Normal styles are restored only on a real scheme change, because nothing needs
				// to be undone otherwise.
				if (Changed == true)
				{
					ConnectedPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
					BytesSendLastSecond.Style = (Style)FindResource("ByteCountStyle");
					BytesRecvdLastSecond.Style = (Style)FindResource("ByteCountStyle");
					TotalBytesTransferred.Style = (Style)FindResource("ByteCountStyle");
					DisconnectButtonHC.Visibility = Visibility.Collapsed;
					DisconnectButtonN.Visibility = Visibility.Visible;
					DisconnectButton = DisconnectButtonN;
				}
			}
			// Runs after the button swap so the label lands on whichever button is now visible.
			UpdateUI();
		}


		// Resets our counters so that the throughput is based on bytes since re-connection
		public void ResetThroughputData()
		{
			ActiveThroughputData.Reset();
		}

	}// Class - ConnectedPanel
}
