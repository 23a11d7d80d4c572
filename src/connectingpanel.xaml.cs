using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.UI
{
	/// <summary>
	/// ConnectingPanel - Panel for currently connecting UI element
	/// </summary>
	public partial class ConnectingPanel : UserControl
	{
		// Public Variable point correct button depends on ColorScheme
		public Button CancelButton { get; set; }

		// Default constructor
		public ConnectingPanel()
		{
			this.InitializeComponent();
			// Insert code required on object creation below this point.

			CancelButton = CancelButtonN;
			// UpdateUI writes to CancelButton, so that property has to be set first.
			UpdateUI();

		}//--Default constructor


		// Update UI
		public void UpdateUI()
		{
			CancelButton.Content = Globals.MainWindow.GetString("ConnectingPanelCancel");
		}


		// Set event handler when Panel Loaded
		private void ConnectingPanel_Loaded(object sender, RoutedEventArgs e)
		{
			Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
			// With false, a normal scheme leaves the XAML styles in place; only high contrast is
			// applied when the panel loads.
			ColorSchemeChange(false);
		}

		// Cancel event handler when Panel Unloaded
		private void ConnectingPanel_Unloaded(object sender, RoutedEventArgs e)
		{
			// An equal delegate for the same method and instance removes the handler added on
			// load.
			Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
		}

		// Called when Color Scheme change
		public void ColorSchemeChange(bool Changed)
		{
			if (SystemParameters.HighContrast == true)
			{
				ConnectingPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");
				CancelButtonN.Visibility = Visibility.Collapsed;
				CancelButtonHC.Visibility = Visibility.Visible;
				CancelButton = CancelButtonHC;
			}
			else
			{
				if (Changed == true)
				{
					ConnectingPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");
					CancelButtonHC.Visibility = Visibility.Collapsed;
					CancelButtonN.Visibility = Visibility.Visible;
					CancelButton = CancelButtonN;
				}
			}
			// Relabels after the swap so the visible button carries the text.
			UpdateUI();
		}

		//---------------------
		// SetConnectingType

		public void SetConnectingType(ClientConnectionTypes connType)
		{
			// Hide progress bar if we don't know
			if (connType == ClientConnectionTypes.Existing)
			{
				// For an existing connection, both the progress bar and the link icon stay hidden,
				// so no link type is shown.
				ConnectProgressBar.Visibility = Visibility.Collapsed;
				ConnectProgressImage.Visibility = Visibility.Collapsed;
			}
			else
			{
				// Visibility is only written when it differs from the current value.
				if ((ConnectProgressBar.Visibility != Visibility.Visible))
					ConnectProgressBar.Visibility = Visibility.Visible;


				if ((ConnectProgressImage.Visibility != Visibility.Visible))
					ConnectProgressImage.Visibility = Visibility.Visible;


				string strImageName;
				switch (connType)
				{
					case ClientConnectionTypes.Ethernet:
						strImageName = "Ethernet.png";
						break;

					case ClientConnectionTypes.Wifi:
						strImageName = "WiFi.png";
						break;

					case ClientConnectionTypes.Existing:
					default:
						strImageName = "UnknownConn.png";
						break;
				}

				// The icon is looked up by file name through the shared image cache each time the
				// type is set.
				ConnectProgressImage.Source = ELVIRIAImageCache.GetImage(strImageName);
			}

		}// --- SetConnectingType

	}// Class -  ConnectingPanel
}
