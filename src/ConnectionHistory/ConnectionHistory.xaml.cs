/*
 * Shows the connection history window. Two grids are filled from an XML event log through
 * ConnectionHistoryDataAccess: the detail grid is grouped by ConnectionId, and the summary grid
 * holds totals under a date-range header. Each group header is drawn by the converters below. Each
 * converter builds a fresh data access object, reloads the Summary entries from the file, and
 * picks the one whose ConnectionId matches the group's first row. The refresh command asks the net
 * client DLL to regenerate the log, and reloads both grids only if the file exists afterwards. The
 * expand and collapse menus walk the grid's visual tree to toggle each Expander.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Model;
using UIResources = ELVIRIA.Windows.Client.UI.Properties.Resources;

namespace ELVIRIA.Windows.Client.UI.ConnectionHistory
{
    /// <summary>
    /// Interaction logic for ConnectionHistory.xaml
    /// </summary>
    public partial class ConnectionHistory
    {
        /// <summary>
        /// Keeps the most recently loaded XML document between calls. GetConnectionsDateRange reads
        /// that document without loading it, so the order of calls in LoadConnectionHistoryGrid
        /// depends on this single instance.
        /// </summary>
        readonly IConnectionHistoryData m_dataAccess = new ConnectionHistoryDataAccess();
        readonly bool m_runningAsPLAP;
        /// <summary>
        /// Taken from the factory once. In this window only the refresh command uses it, calling it
        /// to rewrite the event log before the grids are reloaded.
        /// </summary>
        readonly INetClientDLL m_netClientDll;
        readonly ILogger m_logger;

        /// <summary>
        /// InitializeComponent has to come first, because it creates the grids and column fields
        /// used afterwards. Loading the grids here reads the XML file without checking that it
        /// exists, and XDocument.Load throws when the file is absent, so that exception reaches
        /// whoever opens the window.
        /// </summary>
        public ConnectionHistory(ILogger logger, bool runningAsPLAP)
        {
            InitializeComponent();
            m_logger = logger;
            m_logger.LogInfo("Connection History opened");
            m_netClientDll = INetClientDLLFactory.GetDll;
            m_runningAsPLAP = runningAsPLAP;

            Title = UIResources.ConnectionHistoryTitle;
            // The handler only logs; it never cancels the close.
            Closing += (sender, e) =>
                {
                    m_logger.LogInfo("Connection History closing");
                };

            LoadConnectionHistoryGrid();

            // update UI
            Globals.MainWindow.UpdateWindowText(this);
            // Headers come from the main window's string lookup after the grids are loaded. The
            // summary grid reuses the HistoryDuration and HistoryTraffic keys of the detail grid.
            m_dateTimeColumn.Header = Globals.MainWindow.GetString("HistoryDateTime");
            m_durationColumn.Header = Globals.MainWindow.GetString("HistoryDuration");
            m_typeColumn.Header = Globals.MainWindow.GetString("HistoryType");
            m_trafficColumn.Header = Globals.MainWindow.GetString("HistoryTraffic");
            m_descriptionColumn.Header = Globals.MainWindow.GetString("HistoryDescription");
            m_resultsColumn.Header = Globals.MainWindow.GetString("HistoryResults");
            m_summaryDurationColumn.Header = Globals.MainWindow.GetString("HistoryDuration");
            m_summaryTrafficColumn.Header = Globals.MainWindow.GetString("HistoryTraffic");
        }

        /// <summary>
        /// Fills both grids and the summary date-range header. Each Get call reloads the file into
        /// the shared data access document, and GetConnectionsDateRange reads whatever was loaded
        /// last, so it must stay after the Get calls. First inside it throws if the file has no
        /// ConnectionsSummaryDateRange element.
        /// </summary>
        private void LoadConnectionHistoryGrid()
        {
            m_connectionHistory.ItemsSource = m_dataAccess.GetConnectionEventsData();
            // Grouping by ConnectionId puts rows that share a value into one group. For example,
            // rows with ids 1, 1 and 2 give two groups, the first holding two rows. The converters
            // below fill each group's header.
            ICollectionView view = CollectionViewSource.GetDefaultView(m_connectionHistory.ItemsSource);

            if (view != null && view.CanGroup)
            {
                // Clearing first keeps a single grouping level even if the view already carried
                // one.
                view.GroupDescriptions.Clear();
                view.GroupDescriptions.Add(new PropertyGroupDescription("ConnectionId"));
            }

            m_connectionHistorySummary.ItemsSource = m_dataAccess.GetConnectionEventsSummaryData();
            // The first summary column shows the date-range text as its header, trimmed of
            // surrounding whitespace.
            m_connectionHistorySummary.Columns[0].Header = m_dataAccess.GetConnectionsDateRange().Trim();
        }

        private void MenuFileExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Shows the disclaimer text in a modal information box with this window as its parent.
        /// </summary>
        private void MenuHelpDisclaimer_Click(object sender, RoutedEventArgs e)
        {
            ELVIRIAMessageBox confirm = new ELVIRIAMessageBox(this, UIResources.ConnectionHistoryDisclaimer,
                UIResources.DefaultMessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            confirm.ShowDialog();
        }

        /// <summary>
        /// Declaring this nested class hides System.Windows.Media.VisualTreeHelper by name inside
        /// ConnectionHistory. That is why the recursive walk below spells out the full name to
        /// reach the framework's type.
        /// </summary>
        public static class VisualTreeHelper
        {
            /// <summary>
            /// Returns null for a null root. Otherwise it returns the matches in depth-first order,
            /// parents before their children, and includes the root itself when it matches.
            /// </summary>
            public static Collection<T> GetVisualChildren<T>(DependencyObject current)
                where T : DependencyObject
            {
                if (current == null)
                    return null;

                var children = new Collection<T>();
                GetVisualChildren(current, children);

                return children;
            }

            private static void GetVisualChildren<T>(DependencyObject current, Collection<T> children)
                where T : DependencyObject
            {
                if (current == null)
                    return;

                // Only the exact type T is collected. An instance of a class derived from T fails
                // this comparison and is skipped, though its children are still searched.
                if (current.GetType() == typeof(T))
                    children.Add((T)current);

                // Every child is visited, so the search goes through the whole subtree whether or
                // not the current element matched.
                for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    GetVisualChildren(System.Windows.Media.VisualTreeHelper.GetChild(current, i), children);
                }
            }
        }

        /// <summary>
        /// Collapses every Expander currently present in the detail grid's visual tree. Elements
        /// not yet created in that tree are not reached.
        /// </summary>
        private void MenuViewCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            Collection<Expander> collection =
                VisualTreeHelper.GetVisualChildren<Expander>(m_connectionHistory);
            foreach (Expander ex in collection)
            {
                ex.IsExpanded = false;
            }
        }

        /// <summary>
        /// Uses the same walk as collapse, opening each Expander it finds.
        /// </summary>
        private void MenuViewExpandAll_Click(object sender, RoutedEventArgs e)
        {
            Collection<Expander> collection =
                VisualTreeHelper.GetVisualChildren<Expander>(m_connectionHistory);
            foreach (Expander ex in collection)
            {
                ex.IsExpanded = true;
            }
        }

        /// <summary>
        /// Runs for the refresh command. The log is regenerated first so the reload below sees new
        /// data. If the file is still missing, an information box is shown and the method returns,
        /// leaving the grids with what they had.
        /// </summary>
        private void ExecuteRefreshConHistory(object sender, ExecutedRoutedEventArgs e)
        {
            m_netClientDll.GenerateEventLog();

            // The engine writes the log to the event log path, and the data access reads it from there.
            if (!File.Exists(Path.Combine(AGNUIUtils.GetEventLogPath,
                    "ConnectionHistory.xml")))
            {
                ELVIRIAMessageBox confirm = new ELVIRIAMessageBox(this,
                    UIResources.ConnectionHistoryNoEvents,
                    UIResources.DefaultMessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information)
                {
                    Owner = this
                };
                confirm.ShowDialog();
                return;
            }

            // Reloading assigns new item sources. Items.Refresh then makes both grids rebuild
            // their rows, and InvalidateVisual asks for a fresh render.
            LoadConnectionHistoryGrid();
            m_connectionHistory.Items.Refresh();
            m_connectionHistorySummary.Items.Refresh();
            InvalidateVisual();
        }

        /// <summary>
        /// Always allows the refresh command, so it is never disabled.
        /// </summary>
        private void CanExecuteRefreshConHistory(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used so I can add the group summary to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderConverter : IValueConverter
    {
        /// <summary>
        /// Expects value to be a GroupItem whose Content is a CollectionViewGroup; any other input
        /// makes the casts yield null, and the next member access throws. The group's first row
        /// supplies the key, which is enough because every row in a group shares its ConnectionId.
        /// The Summary entries are read from the file again on each call, and the first one whose
        /// ConnectionId matches wins. With no match the result is an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            string summaryString = string.Empty;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    // Each of the four fields is left-aligned and padded with spaces to 50
                    // characters. For example, a duration of 00:05 becomes those five characters
                    // plus 45 spaces, and a longer value is not cut. The date is formatted with
                    // the current culture because no provider is passed to string.Format.
                    summaryString = string.Format("{0,-50} {1, -50} {2, -50} {3, -50} ", dataRow.ConDateTime, dataRow.Duration, dataRow.Traffic, dataRow.Comment);
                    break;
                }
            }

            return summaryString;
        }

        /// <summary>
        /// The conversion is one way; returning UnsetValue means nothing is written back to the
        /// source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get a date to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderDateConverter : IValueConverter
    {
        /// <summary>
        /// Uses the same lookup as GroupToHeaderConverter and returns the matching summary's date.
        /// When no Summary entry matches, the header gets today's date rather than an empty value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            DateTime DateValue = DateTime.Today;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    DateValue = dataRow.ConDateTime;
                    break;
                }
            }

            return DateValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get the duration to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderDurationConverter : IValueConverter
    {
        /// <summary>
        /// Same lookup, returning the matching summary's Duration text, or an empty string when no
        /// entry matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            string DurationValue = string.Empty;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    DurationValue = dataRow.Duration;
                    break;
                }
            }

            return DurationValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get the traffic to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderTrafficConverter : IValueConverter
    {
        /// <summary>
        /// Same lookup, returning the matching summary's Traffic text, or an empty string when
        /// nothing matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            string TrafficValue = string.Empty;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    TrafficValue = dataRow.Traffic;
                    break;
                }
            }

            return TrafficValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get the description to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// Same lookup, returning Comment, which the data access fills from the Summary entry's
        /// Description attribute; the result is empty when nothing matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            string DescriptionValue = string.Empty;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    DescriptionValue = dataRow.Comment;
                    break;
                }
            }

            return DescriptionValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get the type image to the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderImageConverter : IValueConverter
    {
        /// <summary>
        /// Same lookup, then picks an image file from the matching summary's EventType. Ethernet
        /// and Broadband share one image. None, Info, Start and Stop match no case and leave the
        /// name empty, as does a group with no matching summary, and that empty name is still
        /// passed to the image cache.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            List<ConnectionHistoryData> eventList = dataAccess.GetConnectionEventGroupSummaryData();
            string connectionTypeString = string.Empty;

            foreach (ConnectionHistoryData dataRow in eventList)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    switch (dataRow.EventType)
                    {
                        case ConnectionType.WiFi:
                            connectionTypeString = "APDirWi-Fi.png";
                            break;
                        case ConnectionType.Ethernet:
                        case ConnectionType.Broadband:
                            connectionTypeString = "APDirEthernet.png";
                            break;
                        case ConnectionType.Dial:
                            connectionTypeString = "APDirDial.png";
                            break;
                        case ConnectionType.Mobile:
                            connectionTypeString = "network.png";
                            break;
                        case ConnectionType.VPN:
                            connectionTypeString = "vpn.png";
                            break;
                        case ConnectionType.Error:
                            connectionTypeString = "error.png";
                            break;
                        case ConnectionType.SMSAlert:
                            connectionTypeString = "warn.png";
                            break;
                        case ConnectionType.NewInstall:
                            connectionTypeString = "new-install.png";
                            break;
                    }
                    // This break leaves the foreach after the first match; the breaks inside the
                    // switch only leave the switch.
                    break;
                }
            }

            return ELVIRIAImageCache.GetImage("../Images/", connectionTypeString);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    /// <summary>
    /// This custom StringFormat Converter is used to get the event name onto the GroupPanel row in my DataGrid.
    /// </summary>
    public class GroupToHeaderEventNameConverter : IValueConverter
    {
        /// <summary>
        /// Same lookup, returning the raw EventCode text from the Summary's EventName attribute
        /// rather than the mapped ConnectionType; the result is empty when nothing matches.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IConnectionHistoryData dataAccess = new ConnectionHistoryDataAccess();
            GroupItem item = value as GroupItem;

            CollectionViewGroup group = item.Content as CollectionViewGroup;
            ConnectionHistoryData eventData = group.Items[0] as ConnectionHistoryData;

            string summaryString = string.Empty;

            List<ConnectionHistoryData> result = dataAccess.GetConnectionEventGroupSummaryData();

            foreach (ConnectionHistoryData dataRow in result)
            {
                if (dataRow.ConnectionId.Equals(eventData.ConnectionId))
                {
                    summaryString = dataRow.EventCode;
                    break;
                }
            }

            return summaryString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
