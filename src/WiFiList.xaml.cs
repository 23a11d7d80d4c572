/*
 * Dialog that lists the hotspots reported by the owning ConnectionTile so the user can pick one.
 * On load it fills an observable collection from the tile's connection subtypes, classifying each
 * hotspot with EnumConvert.ToHotSpotTypes and dropping Unknown ones. It then fixes its minimum
 * width, centers on its owner and focuses the list. Enter or a click ends the dialog with the
 * highlighted hotspot in SelectedHotspot, Escape cancels, and F5 reloads. The window follows the
 * main window's color scheme from construction until Closed.
 */
#region Using directives
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Diagnostics;
using System.Windows.Interop;
using System.Windows.Media;

using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIAWindowsClientCOMAdapterServerLib;


#endregion


namespace ELVIRIA.Windows.Client.UI
{
	public partial class WiFiList : Window
	{
		#region Private data members

		/// <summary>
		/// Backing list for HotspotList; its default collection view is sorted by HotspotSorter, so
		/// display order does not follow insertion order.
		/// </summary>
		readonly ObservableCollection<Hotspot>  Hotspots;
		readonly ListCollectionView             HotspotListView;
		/// <summary>
		/// Hotspot flagged as current during loading, also shown in CurrentHSItem.
		/// </summary>
		Hotspot                                 ConnectedHotspot;
		readonly ConnectionTile                 WiFiTile;

		#endregion

		#region Public properties

		public Hotspot SelectedHotspot
		{
			get;
			private set;
		}

		/// <summary>
		/// Holds the tile's tooltip text when the connection status is false, and the
		/// NoHotspotsMessage resource otherwise.
		/// </summary>
		public string	EmptyListMessage
		{
			get;
			private set;
		}
		#endregion

		//
		//	Initizlize will the passed object
		//
		public WiFiList(ConnectionTile Parent)
		{
			InitializeComponent();
			Owner = Window.GetWindow(Parent);
			WiFiTile = Parent;
			CustomIcon.LoadCustomIcon(this);

			Hotspots = new ObservableCollection<Hotspot>();
			// Binding ItemsSource to the collection makes the list use this same default view, so
			// the CustomSort set here applies to what is displayed.
			HotspotListView = (ListCollectionView)CollectionViewSource.GetDefaultView(Hotspots);
			HotspotListView.CustomSort = new HotspotSorter();
			HotspotList.ItemsSource = Hotspots;
			// Bindings in the list resolve against this window, which exposes EmptyListMessage.
			HotspotList.DataContext = this;
			SetListMessage(null);

			Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
			ColorSchemeChange(false);

			Globals.MainWindow.UpdateWindowText(this);
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			// The HwndSource exists only from this point, so the switch to software rendering is
			// made here rather than in the constructor.
			if (Globals.BypassHardwareRendering)
			{
				var hwndSource = PresentationSource.FromVisual(this) as HwndSource;

				if (hwndSource != null)
				{
					hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
				}
			}

			base.OnSourceInitialized(e);
		}

		#region Event Handler routines

		void WiFiList_Loaded(object sender, RoutedEventArgs e)
		{
			// Filling the list before reading ActualWidth makes the content-sized width the
			// minimum, so the window cannot shrink below its first layout.
			LoadWiFiList();
			// Load for auto-resizing
            MinWidth = ActualWidth;
			UpdateWifiListAfterLoaded();
		}

		void WiFiList_Closed(object sender, EventArgs e)
		{
			Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
		}

		void LoadWiFiList()
		{
			HotspotTypes			HStype;

			// Clearing first lets F5 reload without duplicating entries.
			Hotspots.Clear();

			if (WiFiTile.ConnectionInfo.Status)
			{
				foreach (IWiFiConnectionSubtype CST in WiFiTile.ConnectionInfo.ConnectionSubtypeList)
				{
					foreach (IWiFiAvailableHotspots HS in CST.AvailableHotspots)
					{
						HStype = EnumConvert.ToHotSpotTypes(CST.SubtypeId, HS);

						if (HStype != HotspotTypes.Unknown)
						{
							AddHotspot(HS.HotspotName, HStype, HS.SignalStrengthPercentage, HS.IsConnected);
						}
					}
				}
			}
			else
			{
				// When the connection status is false, nothing is listed, and the tile's tooltip
				// text becomes the empty-list message.
				SetListMessage(WiFiTile.ConnectionInfo.ToolTipText);
			}
		}

		public void ColorSchemeChange(bool Changed)
		{
			// High-contrast colors are set as resource references to system color keys, so they
			// follow later system color changes. Normal colors are restored only when the scheme
			// actually changed.
			if (SystemParameters.HighContrast)
			{
				// Main Background not using Styles
				this.SetResourceReference(Window.BackgroundProperty, SystemColors.WindowBrushKey);
				NoPreferredHotspotsMessage.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
				CurrentHSLabel.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
				WiFiListHeader.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
				WiFiLegendBorder.SetResourceReference(Border.BackgroundProperty, SystemColors.WindowBrushKey);

				HotspotList.ItemTemplate = (DataTemplate)FindResource("HotspotItemHC");
			}
			else
			{
				if (Changed)
				{
					// Main Background not using Styles
					this.Background = (Brush)FindResource("WindowBackgroundBrush");
					NoPreferredHotspotsMessage.Foreground = Brushes.Orange;
					CurrentHSLabel.Foreground = Brushes.White;
					WiFiListHeader.Foreground = Brushes.White;
					WiFiLegendBorder.Background = Brushes.White;

					HotspotList.ItemTemplate = (DataTemplate)FindResource("HotspotItem");
				}
			}
		}

		void UpdateWifiListAfterLoaded()
		{
			WinUtils.CenterWindow(Owner, this);
			HotspotList.Focus();
		}

		//
		//	Called when the size of the window changes
		//
		void WiFiList_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			//
			//	Once the window reaches 500 pixels in height, stop sizing to content and keep it at that height
			//
			if (ActualHeight >= 500)
			{
				// Once the window reaches 500 pixels, the handler detaches itself and switches to
				// manual sizing, so the height stays at 500 as the content grows.
				SizeChanged -= new SizeChangedEventHandler(WiFiList_SizeChanged);

				SizeToContent = SizeToContent.Manual;
				Height = 500;
			}
		}
		#endregion

		#region Hotspot Related member functions

		/// <summary>
		/// A hotspot marked current also becomes ConnectedHotspot. Any ATT, Partner or Private
		/// entry hides NoPreferredHotspots, and nothing here shows it again.
		/// </summary>
		public void AddHotspot(string SSIDName, HotspotTypes HSType, uint SignalStrength, bool IsCurrent )
		{
			Trace.WriteLine("==== SSID: " + SSIDName + " Signal: " + SignalStrength.ToString());
			Hotspot HS = new Hotspot(SSIDName, HSType, SignalStrength, IsCurrent);

			if (IsCurrent)
			{
				ConnectedHotspot = HS;
				CurrentHSItem.Content = ConnectedHotspot;
			}

			if (HSType == HotspotTypes.ATT || HSType == HotspotTypes.Partner || HSType == HotspotTypes.Private)
			{
				NoPreferredHotspots.Visibility = Visibility.Hidden;
			}

			Hotspots.Add(HS);
		}

		public bool RemoveHotspot(string SSIDName)
		{
			bool		RetVal = false;
			int			index = 0;

			// Removes only the first entry with a matching SSID and returns whether one was found.
			// The break is needed because changing an ObservableCollection during foreach makes
			// the next iteration throw.
			foreach (Hotspot h in Hotspots)
			{
				if (h.SSIDName == SSIDName)
				{
					Hotspots.RemoveAt(index);
					RetVal = true;
					break;
				}

				index++;
			}

			return (RetVal);
		}

		public void SetListMessage(string message)
		{
			if (message != null)
			{
				EmptyListMessage = message;
			}
			else
			{
				EmptyListMessage = UI.Properties.Resources.NoHotspotsMessage;
			}
		}
		#endregion

		#region Private routines

		//
		//	Handle keyboard inout on the HotspotList
		//
		private void HotspotList_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				ItemSelected();
			}
			else if (e.Key == Key.Escape)
			{
				DialogResult = false;
				Close();
			}
			else if (e.Key == Key.F5)
			{
				// Reloads in place and keeps the window open.
				LoadWiFiList();
			}
		}

		//
		//	Handle a mouse click
		//
		private void HotspotList_MouseUp(object sender, MouseButtonEventArgs e)
		{
			ItemSelected();
		}

		//
		//	Called when an item has been "selected"
		//
		private void ItemSelected()
		{
			// Null when nothing is highlighted, which ends the dialog with DialogResult false.
			SelectedHotspot = (Hotspot)HotspotList.SelectedItem;

			if (SelectedHotspot != null)
			{
				DialogResult = true;
				Trace.WriteLine("Selected Hotspot is " + SelectedHotspot.SSIDName);
			}
			else
			{
				DialogResult = false;
			}

			Close();
		}

		#endregion
	}
}
