/*
 * Code-behind for a WPF window that browses dial-up access points by country and either by phone
 * prefix or by region and city. The constructor copies preset search values from the filter
 * criteria into one-shot default fields, wires the controls, shows a busy pointer and waits for
 * the data layer's initialization callback, which fills the country list and selects a country.
 * The country step fills the region list, the region step asks for cities, and the city callback
 * ends in PerformLastSearchSelection, which restores the recorded radio choice, clears
 * m_duringCountrySelection and restores the pointer. Each preset is nulled once applied, so later
 * user changes are not overridden. A search fills the grid through DialAccessPointsCallback, which
 * sizes the columns and installs a default sort that column-header clicks replace.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using Application = System.Windows.Application;
using Clipboard = System.Windows.Clipboard;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using ELVIRIA.Windows.Client.UI.Properties;
namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    public partial class DialAPBrowser
    {
        /// <summary>
        /// Adapts a ComparatorDelegate to the non-generic IComparer that
        /// ListCollectionView.CustomSort needs. Both items are cast to DialAccessPoint, so any
        /// other item type throws InvalidCastException. Descending order negates the delegate's
        /// result: a result of 3 stays 3 when ascending and becomes -3 when descending.
        /// </summary>
        private class DialAccessPointComparer : System.Collections.IComparer
        {
            private readonly ListSortDirection m_direction;
            private readonly ComparatorDelegate m_comparator;

            public DialAccessPointComparer(ListSortDirection direction, ComparatorDelegate comparator)
            {
                m_direction = direction;
                m_comparator = comparator;
            }

            public int Compare(object x, object y)
            {
                var dialAccessPoint1 = (DialAccessPoint) x;
                var dialAccessPoint2 = (DialAccessPoint) y;

                int result = m_comparator(dialAccessPoint1, dialAccessPoint2);

                if (m_direction == ListSortDirection.Ascending)
                {
                    return result;
                }

                return result*-1;
            }
        }

        /// <summary>
        /// Returns negative, zero or positive, as IComparer.Compare does; DialAccessPointComparer
        /// turns it into a sort order.
        /// </summary>
        private delegate int ComparatorDelegate(DialAccessPoint x, DialAccessPoint y);

        /// <summary>
        /// Inserted at index 0 of both the region and city lists. Search and city-loading code
        /// compare selected values against it by value to decide whether to query the whole
        /// country, a whole region or one city.
        /// </summary>
        private const string s_allOption = "(All)";
        /// <summary>
        /// These values are switched on in SetColumnsWidth and SortByColumn and must equal the
        /// SortMemberPath of the matching grid columns. A column whose path matches none of them is
        /// neither auto-sized nor given a comparator.
        /// </summary>
        private const string s_phoneNumberColumnSortMemberPath = "PhoneNumber";
        private const string s_cityColumnSortMemberPath = "CityName";
        private const string s_regionColumnSortMemberPath = "RegionName";
        private const string s_callTypeColumnSortMemberPath = "CallType";
        private const string s_modemTypeColumnSortMemberPath = "ModemType";
        private const string s_commentColumnSortMemberPath = "Comment";

        // Not translatable
        private readonly string[] m_allCityOnlyArray = {
                                                           s_allOption
                                                       };

        /// <summary>
        /// Used outside any binding to get display text for call and modem types, which feeds
        /// column sizing, sorting and clipboard copying.
        /// </summary>
        private readonly DialCallTypeConverter m_dialCallTypeConverter = new DialCallTypeConverter();
        private readonly DialModemTypeConverter m_dialModemTypeConverter = new DialModemTypeConverter();
        /// <summary>
        /// Created once in the constructor. SelectPhoneRadioButton and SelectLocationRadioButton
        /// use them to select a radio button through the automation SelectionItem pattern.
        /// </summary>
        private readonly AutomationPeer m_phoneRadioButtonPeer;
        private readonly AutomationPeer m_locationRadioButtonPeer;
        /// <summary>
        /// Each is bound once as a combo box ItemsSource. Refills happen in place between
        /// StartDeferChangeNotification and EndDeferChangeNotification, so the combo follows the
        /// collection without being rebound.
        /// </summary>
        private readonly DeferrableObservableCollection<string> m_regionCollection = new DeferrableObservableCollection<string>();
        private readonly DeferrableObservableCollection<string> m_cityCollection = new DeferrableObservableCollection<string>();


        private readonly ILogger m_logger;
        private readonly IDialAPDataAccess m_dataAccess;

        /// <summary>
        /// Stays null until the first successful search result. HandleDataGridSorting returns early
        /// while it is null.
        /// </summary>
        private ListCollectionView m_listCollectionView;
        /// <summary>
        /// Filled by the initialization callback and keyed by country name.
        /// HandleCountrySelectionChanged indexes it directly, so a missing name throws
        /// KeyNotFoundException, and that handler's catch block absorbs it.
        /// </summary>
        private IDictionary<string, DialRegionsData> m_countryNameToRegionMap;

        /// <summary>
        /// The m_default* fields hold preset values from the filter criteria. Each one that is read
        /// is cleared right after its first use: country in the init callback, area code and
        /// exchange in the country step, region in the country step, and city in the city callback.
        /// </summary>
        private string m_defaultCountry;
        private string m_defaultRegion;
        private string m_defaultCity;
        /// <summary>
        /// Records which radio button to reselect after a country, region or city refresh. The
        /// radio handlers update it only while m_duringCountrySelection is false.
        /// </summary>
        private COMADAPTER_ENUM_SEARCH_TYPE m_lastSearchType;
        private string m_defaultAreaCode;
        private string m_defaultDialPrefix;
        private string m_defaultExchangeCode;

        /// <summary>
        /// Set at the start of HandleCountrySelectionChanged. It is cleared by
        /// PerformLastSearchSelection or by any error path in the chain. While it is true, radio
        /// buttons checked as a side effect of programmatic focus or selection do not overwrite
        /// m_lastSearchType.
        /// </summary>
        private bool m_duringCountrySelection;

        /// <summary>
        /// Makes SetBusyMousePointer and RestoreMousePointer idempotent, so overlapping busy phases
        /// in the country, region and city chain set the busy pointer once and restore it once.
        /// </summary>
        private bool m_isBusy;

        /// <summary>
        /// The filter criteria go to the data layer and the default fields are filled before
        /// InitializeComponent. Registering for initialization comes last, so the callback finds
        /// the controls, handlers and combo sources already in place.
        /// </summary>
        public DialAPBrowser(ILogger logger, IDialAPDataAccess dataAccess, IAPFilterCriteria apFilterCriteria)
        {
            m_logger = logger;

            m_dataAccess = dataAccess;
            m_dataAccess.SetAccessPointFilterCriteria(apFilterCriteria);

            m_defaultCountry = apFilterCriteria.SearchCountry;
            m_defaultRegion = apFilterCriteria.SearchRegion;
            m_defaultCity = apFilterCriteria.SearchCity;
            m_defaultAreaCode = apFilterCriteria.SearchAreaCode;
            m_lastSearchType = apFilterCriteria.SearchType;
            m_defaultDialPrefix = apFilterCriteria.DialPrefix;
            m_defaultExchangeCode = apFilterCriteria.SearchExchange;

            // Named controls such as m_headerTextBlock exist only after this call, so every
            // control access below must follow it.
            InitializeComponent();

            m_logger.LogInfo("AP dial browser opened");

            // Initialize UI texts
            Title = Properties.Resources.DialAPBrowserTitle;

            m_headerTextBlock.Inlines.Clear();
            m_headerTextBlock.Inlines.Add(Properties.Resources.DialAPBrowserTitle);

            m_searchGroupBox.Header = Properties.Resources.SearchBy;
            m_searchDialButton.Content = Properties.Resources.Search;
            m_countryLabel.Content = Properties.Resources.Country + ":";
            m_areaCodeLabel.Content = Properties.Resources.DialAreaCodeLabel + ":";
            m_cityCodeLabel.Content = Properties.Resources.DialCityCodeLabel + ":";
            m_regionLabel.Content = Properties.Resources.Region + ":";
            m_cityLabel.Content = Properties.Resources.City + ":";

            m_phonenumberColumn.Header = Properties.Resources.DialPhoneNumber;
            m_cityNameColumn.Header = Properties.Resources.City;
            m_regionNameColumn.Header = Properties.Resources.Region;
            m_callTypeColumn.Header = Properties.Resources.CallType;
            m_modemTypeColumn.Header = Properties.Resources.Modem;
            m_commentColumn.Header = Properties.Resources.Comment;

            // Routes header clicks to a handler that marks the event handled and sorts through
            // CustomSort in place of the DataGrid's own sorting.
            m_dataGrid.Sorting += HandleDataGridSorting;

            // Capture automation peers
            m_phoneRadioButtonPeer = UIElementAutomationPeer.CreatePeerForElement(m_phoneRadioButton);
            // Peers can only be created once the radio buttons exist, which is after
            // InitializeComponent.
            m_locationRadioButtonPeer = UIElementAutomationPeer.CreatePeerForElement(m_locationRadioButton);

            // Add text box focus listeners
            m_areaCodeTextBox.GotFocus += HandlePhoneSearchFocus;
            // Focusing any phone-prefix text box checks the phone radio button, and focusing a
            // region or city combo checks the location radio button, so the radio state follows
            // where the user is typing.
            m_exchangeTextBox.GotFocus += HandlePhoneSearchFocus;
            m_cityCodeTextBox.GotFocus += HandlePhoneSearchFocus;
            m_regionComboBox.GotFocus += HandleLocationSearchFocus;
            m_cityComboBox.GotFocus += HandleLocationSearchFocus;

            // Moves focus to the exchange box once three characters are in the area code box.
            m_areaCodeTextBox.TextChanged += HandleAreaCodeTextChanged;

            // Add radio button listeners
            m_phoneRadioButton.Checked += HandlePhoneRadioButtonChecked;
            m_locationRadioButton.Checked += HandleLocationRadioButtonChecked;

            //Callback when the color scheme changes
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            // Applies the high-contrast brush at startup if needed. With false, a normal scheme
            // leaves the grid's alternating background as it is.
            ColorSchemeChange(false);


            // Bind region and city boxes
            m_regionComboBox.ItemsSource = m_regionCollection;
            // Bound once; later refills of the collections update these combos in place.
            m_cityComboBox.ItemsSource = m_cityCollection;

            // Properly cleanup on window close
            Closing += HandleClosing;

            // Display busy pointer and wait for country list callback
            SetBusyMousePointer();

            // The callback, DataAccessInitializationComplete, restores the busy pointer set just
            // above.
            m_dataAccess.RegisterForInitializationComplete(DataAccessInitializationComplete);
        }

        /// <summary>
        /// Removing a new delegate built on the same target and method unsubscribes the earlier
        /// one, so the main window's event no longer holds a reference to this window. The pointer
        /// is restored through UIUtils directly, bypassing the m_isBusy guard.
        /// </summary>
        private void HandleClosing(object sender, CancelEventArgs e)
        {
            UIUtils.RestoreMousePointer();
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            m_logger.LogInfo("AP dial browser closing");
        }

        /// <summary>
        /// Runs once when the data layer is ready. On failure it restores the pointer and reports
        /// the error, leaving the country list empty. On success it fills the countries and selects
        /// one, which starts the country, region and city chain.
        /// </summary>
        private void DataAccessInitializationComplete(bool successful)
        {
            RestoreMousePointer();

            if (!successful)
            {
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Dial database init error");
                return;
            }

            // Appends the database publication date in year/month/day form with a four-digit year.
            Title = Title + " - " + m_dataAccess.DialDBVersion.PublicationDate.ToString("yyyy/MM/dd");

            // Get first country regions to determine fields to be displayed
            IList<DialCountryData> countryNames;
            // The region map is written straight into the field for later use by
            // HandleCountrySelectionChanged.
            m_dataAccess.GetCountryNamesAndRegionNames(out countryNames, out m_countryNameToRegionMap);

            // The source is set before SelectedItem, because the item being selected must already
            // be in the list.
            m_countryComboBox.ItemsSource = countryNames;

            // Set default dialing location
            if (string.IsNullOrEmpty(m_defaultCountry) || !countryNames.Any(data => string.Compare(data.CountryName, m_defaultCountry, StringComparison.CurrentCulture) == 0))
            {
                // With no preset country, or one not in the list, the list defaults to
                // "United States". First throws if that name is not in the list.
                DialCountryData dialCountryData = countryNames.First(data =>
                                                                     string.Compare(data.CountryName, "United States",
                                                                                    StringComparison.CurrentCulture) == 0);
                m_countryComboBox.SelectedItem = dialCountryData;
            }
            else
            {
                DialCountryData dialCountryData = countryNames.First(data =>
                                                                     string.Compare(data.CountryName, m_defaultCountry,
                                                                                    StringComparison.CurrentCulture) == 0);
                m_countryComboBox.SelectedItem = dialCountryData;
                // The preset country is used once. In the other branch it is already empty or not
                // in the list, so it is left as is.
                m_defaultCountry = null;
            }

            // Sizes the country combo from the display names of its items.
            UIUtils.SetTextualComboBoxMinWidth(m_countryComboBox, a => ((DialCountryData) a).CountryName);
        }

        /// <summary>
        /// Records a number search only when the user checks this button. Checks made during the
        /// country chain are ignored here.
        /// </summary>
        private void HandlePhoneRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (!m_duringCountrySelection)
            {
                m_lastSearchType = COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_NUMBER;
            }
        }

        /// <summary>
        /// Records a location search, again only outside the country chain.
        /// </summary>
        private void HandleLocationRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (!m_duringCountrySelection)
            {
                m_lastSearchType = COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_LOCATION;
            }
        }

        private void HandlePhoneSearchFocus(object sender, RoutedEventArgs e)
        {
            SelectPhoneRadioButton();
        }

        /// <summary>
        /// Selects through the automation provider, which checks the radio button and raises its
        /// Checked handler. It does nothing if the button is already selected, so no redundant
        /// Checked event occurs.
        /// </summary>
        private void SelectPhoneRadioButton()
        {
            var selectionItemProvider = m_phoneRadioButtonPeer.GetPattern(PatternInterface.SelectionItem) as ISelectionItemProvider;

            if (!selectionItemProvider.IsSelected)
            {
                selectionItemProvider.Select();
            }
        }

        private void HandleLocationSearchFocus(object sender, RoutedEventArgs e)
        {
            SelectLocationRadioButton();
        }

        private void SelectLocationRadioButton()
        {
            var selectionItemProvider = m_locationRadioButtonPeer.GetPattern(PatternInterface.SelectionItem) as ISelectionItemProvider;

            if (!selectionItemProvider.IsSelected)
            {
                selectionItemProvider.Select();
            }
        }

        /// <summary>
        /// Moves focus to the exchange box once the third character is typed. A preset area code of
        /// three or more characters applied in the country step also moves focus there, which
        /// selects the phone radio. Because the chain flag is still set at that point,
        /// m_lastSearchType is left as it was.
        /// </summary>
        private void HandleAreaCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_areaCodeTextBox.Text.Length >= 3)
            {
                m_exchangeTextBox.Focus();
            }
        }

        /// <summary>
        /// Shows either the area-code and exchange panel or the city-code panel, depending on the
        /// country's IsNANP flag. It then fills the region list or hides it. The busy pointer and
        /// the chain flag are set here and cleared later by PerformLastSearchSelection or by an
        /// error path.
        /// </summary>
        private void HandleCountrySelectionChanged(object sender, RoutedEventArgs e)
        {
            var countryData = (DialCountryData)m_countryComboBox.SelectedValue;
            m_logger.LogDebug("Dial country selection changed, country = " + countryData.CountryName);

            SetBusyMousePointer();

            try
            {
                m_duringCountrySelection = true;

                if (countryData.IsNANP)
                {
                    m_areaCodePanel.Visibility = Visibility.Visible;
                    m_cityCodePanel.Visibility = Visibility.Collapsed;

                    if (!string.IsNullOrEmpty(m_defaultAreaCode))
                    {
                        m_areaCodeTextBox.Text = m_defaultAreaCode;
                        m_defaultAreaCode = null;
                    }
                    if (!string.IsNullOrEmpty(m_defaultExchangeCode))
                    {
                        m_exchangeTextBox.Text = m_defaultExchangeCode;
                        m_defaultExchangeCode = null;
                    }

                    if (m_areaCodeTextBox.Text == string.Empty) m_areaCodeTextBox.ShowWatermark();
                    if (m_exchangeTextBox.Text == string.Empty) m_exchangeTextBox.ShowWatermark();
                }
                else
                {
                    // For countries outside this numbering plan, the preset area code is reused as
                    // the city code.
                    m_areaCodePanel.Visibility = Visibility.Collapsed;
                    m_cityCodePanel.Visibility = Visibility.Visible;

                    if (!string.IsNullOrEmpty(m_defaultAreaCode))
                    {
                        m_cityCodeTextBox.Text = m_defaultAreaCode;
                        m_defaultAreaCode = null;
                    }
                }

                DialRegionsData regionsData = m_countryNameToRegionMap[countryData.CountryName];

                // With regions [A, B], the combo gets ["(All)", A, B].
                if (regionsData.RegionsNames.Count > 0)
                {
                    m_regionLabel.Visibility = Visibility.Visible;
                    m_regionComboBox.Visibility = Visibility.Visible;
                    m_regionCollection.StartDeferChangeNotification();
                    m_regionCollection.Clear();

                    var temporaryList = new List<string>(regionsData.RegionsNames);
                    temporaryList.Insert(0, s_allOption);

                    foreach (string region in temporaryList)
                    {
                        m_regionCollection.Add(region);
                    }

                    m_regionCollection.EndDeferChangeNotification();
                    UIUtils.SetTextualComboBoxMinWidth(m_regionComboBox);

                    // Assigning the index the combo already has raises no SelectionChanged, so the
                    // region handler is called directly to keep the city step running. Its sender
                    // and args are not used.
                    if (string.IsNullOrEmpty(m_defaultRegion))
                    {
                        if (m_regionComboBox.SelectedIndex == 0)
                        {
                            HandleRegionSelectionChanged(null, null);
                        }
                        else
                        {
                            m_regionComboBox.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // The preset region is applied once and then dropped, so later country
                        // changes fall back to "(All)"; one missing from the list selects "(All)"
                        // at once, so SelectionChanged still runs.
                        m_regionComboBox.SelectedItem = m_regionCollection.Contains(m_defaultRegion) ? m_defaultRegion : s_allOption;
                        m_defaultRegion = null;
                    }
                }
                else
                {
                    // For a country without regions, the preset region is dropped, the region
                    // controls are collapsed, and cities are requested for the whole country by
                    // passing a null region.
                    m_defaultRegion = null;

                    m_regionLabel.Visibility = Visibility.Collapsed;
                    m_regionComboBox.Visibility = Visibility.Collapsed;

                    UpdateCityComboBox(countryData.CountryName, null);
                }
            }
            catch (Exception ex)
            {
                // Ends the chain on any exception: the flag and pointer are reset and the error is
                // shown, with no rethrow.
                m_duringCountrySelection = false;
                RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, ex.ToString());
            }
        }

        /// <summary>
        /// A null selection is logged as "null" and passed on as a country-wide city query. The
        /// busy pointer is set here when the user picks a region outside the country chain.
        /// </summary>
        private void HandleRegionSelectionChanged(object sender, RoutedEventArgs e)
        {
            var region = (string)m_regionComboBox.SelectedValue;
            m_logger.LogDebug("Dial region selection changed, region = " + (region ?? "null"));

            SetBusyMousePointer();

            var countryData = (DialCountryData)m_countryComboBox.SelectedValue;

            UpdateCityComboBox(countryData.CountryName, region);
        }

        /// <summary>
        /// For "(All)", the city controls are hidden but keep their layout space, no query runs,
        /// and the chain goes straight to its final step. Otherwise a single "(All)" placeholder
        /// stands in until GetCitiesCallback replaces the list. If the request cannot be started,
        /// the chain is ended here and the preset city is dropped.
        /// </summary>
        private void UpdateCityComboBox(string country, string region)
        {
            if (region == s_allOption)
            {
                m_cityLabel.Visibility = Visibility.Hidden;
                m_cityComboBox.Visibility = Visibility.Hidden;
                // Queued on the dispatcher rather than called inline, so it runs after the current
                // work item finishes.
                Dispatcher.BeginInvoke(new System.Action(PerformActionsAfterSearchModification));
                return;
            }

            m_logger.LogDebug("Dial query for cities");

            m_cityLabel.Visibility = Visibility.Visible;
            m_cityComboBox.Visibility = Visibility.Visible;
            m_cityCollection.StartDeferChangeNotification();
            m_cityCollection.Clear();

            m_cityCollection.Add(s_allOption); //just a placeholder, this will be replaced in the callback
            m_cityCollection.EndDeferChangeNotification();

            bool success = false;
            if (region == null)
            {
                success = m_dataAccess.GetCities(country, GetCitiesCallback);
            }
            else
            {
                success = m_dataAccess.GetCities(country, region, GetCitiesCallback);
            }

            if (!success)
            {
                m_defaultCity = null;
                m_duringCountrySelection = false;
                RestoreMousePointer();

                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining cities for given country/region");
            }
        }

        /// <summary>
        /// Replaces the placeholder with "(All)" followed by the returned cities, selects the
        /// preset city or "(All)", and then queues the final step. Both the failure path and the
        /// exception path end the chain and drop the preset city.
        /// </summary>
        private void GetCitiesCallback(string country, string region, bool successful, IList<string> cities)
        {
            m_logger.LogDebug("Dial received cities, number of cities = " + cities.Count);

            try
            {
                if (successful)
                {
                    m_cityCollection.StartDeferChangeNotification();
                    m_cityCollection.Clear();

                    var temporaryList = new List<string>(cities);
                    temporaryList.Insert(0, s_allOption);

                    foreach (string city in temporaryList)
                    {
                        m_cityCollection.Add(city);
                    }

                    m_cityCollection.EndDeferChangeNotification();
                    UIUtils.SetTextualComboBoxMinWidth(m_cityComboBox);

                    if (string.IsNullOrEmpty(m_defaultCity))
                    {
                        // Without a preset, "(All)" is selected.
                        m_cityComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        m_cityComboBox.SelectedItem = m_defaultCity;
                        m_defaultCity = null;
                    }

                    m_logger.LogDebug("Dial updated city combo box");

                    Dispatcher.BeginInvoke(new System.Action(PerformActionsAfterSearchModification));
                }
                else
                {
                    m_defaultCity = null;
                    m_duringCountrySelection = false;
                    RestoreMousePointer();

                    AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining cities for given country/region");
                }
            }
            catch (Exception ex)
            {
                m_defaultCity = null;
                m_duringCountrySelection = false;
                RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, ex.ToString());
            }
        }

        /// <summary>
        /// Queues PerformLastSearchSelection one more dispatcher item later, so it runs after work
        /// queued before it at the same or higher priority.
        /// </summary>
        private void PerformActionsAfterSearchModification()
        {
            Dispatcher.BeginInvoke(new System.Action(PerformLastSearchSelection));
        }

        /// <summary>
        /// Last step of the chain. It reselects the radio button recorded in m_lastSearchType while
        /// the flag still blocks the radio handlers, then clears the flag and restores the pointer.
        /// </summary>
        private void PerformLastSearchSelection()
        {
            if (m_lastSearchType == COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_NUMBER)
            {
                SelectPhoneRadioButton();
            }
            else
            {
                SelectLocationRadioButton();
            }

            m_duringCountrySelection = false;
            RestoreMousePointer();
        }

        /// <summary>
        /// Phone mode uses area code and exchange, area code only when the exchange is empty, or
        /// the city code when the area-code panel is hidden. Location mode: region "(All)" queries
        /// the country; region X with city "(All)" queries the country and region; region X with
        /// city Y queries all three. With the region combo hidden, region stays null and "(All)"
        /// city queries the country with a null region.
        /// </summary>
        private void HandleSearchButtonClick(object sender, RoutedEventArgs e)
        {
            var countryData = (DialCountryData)m_countryComboBox.SelectedValue;
            string country = countryData.CountryName;

            // Set through UIUtils directly, outside the m_isBusy guard. DialAccessPointsCallback
            // restores it the same way, and the failure branch below restores it if no request
            // starts.
            UIUtils.SetBusyMousePointer();

            bool success;

            // IsChecked is a nullable bool; a null value is treated as unchecked, which selects a
            // location search.
            if (m_phoneRadioButton.IsChecked != null && m_phoneRadioButton.IsChecked.Value)
            {
                if (m_areaCodePanel.Visibility == Visibility.Visible)
                {
                    if (!string.IsNullOrEmpty(m_exchangeTextBox.Text))
                    {
                        success = m_dataAccess.GetAccessPointsFoundWith(country, m_areaCodeTextBox.Text, m_exchangeTextBox.Text, DialAccessPointsCallback);
                    }
                    else
                    {
                        success = m_dataAccess.GetAccessPointsFoundWith(country, m_areaCodeTextBox.Text, DialAccessPointsCallback);
                    }                    
                }
                else
                {
                    success = m_dataAccess.GetAccessPointsFoundWith(country, m_cityCodeTextBox.Text, DialAccessPointsCallback);
                }
            }
            else
            {
                string region = null;

                // IsVisible is false when the combo is collapsed for a country without regions, so
                // region stays null.
                if (m_regionComboBox.IsVisible)
                {
                    region = (string)m_regionComboBox.SelectedValue;
                }

                string city = (string)m_cityComboBox.SelectedValue;
                bool regionMatchesAll = Equals(region, s_allOption);
                bool cityMatchesAll = Equals(city, s_allOption);

                if (regionMatchesAll)
                {
                    success = m_dataAccess.GetAccessPointsFoundIn(country, DialAccessPointsCallback);
                }
                else if (cityMatchesAll)
                {
                    success = m_dataAccess.GetAccessPointsFoundIn(country, region, DialAccessPointsCallback);
                }
                else
                {
                    success = m_dataAccess.GetAccessPointsFoundIn(country, region, city, DialAccessPointsCallback);
                }
            }

            if (!success)
            {
                UIUtils.RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining dial access points");
            }
        }

        /// <summary>
        /// Passes the whole access point to the converter, with null target type, parameter and
        /// culture.
        /// </summary>
        private string GetCallTypeText(DialAccessPoint accessPoint)
        {
            return (string)m_dialCallTypeConverter.Convert(accessPoint, null, null, null);
        }

        private string GetModemTypeText(ModemType modemType)
        {
            return (string)m_dialModemTypeConverter.Convert(modemType, null, null, null);
        }

        /// <summary>
        /// On success, it clears the selection and scrolls to the top before swapping ItemsSource,
        /// sizes the columns from the new rows, takes the new default view, clears the column sort
        /// arrows and applies the default order. An empty result still replaces the grid, then
        /// shows a message box owned by this window.
        /// </summary>
        private void DialAccessPointsCallback(string countryName, bool successful, IList<DialAccessPoint> accessPointList)
        {
            UIUtils.RestoreMousePointer();

            if (!successful)
            {
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining dial access points");
                return;
            }

            m_dataGrid.SelectedItem = null;
            UIUtils.ScrollToTopOfDataGrid(m_dataGrid);
            m_dataGrid.ItemsSource = accessPointList;

            m_logger.LogDebug("Total number of access points = " + accessPointList.Count);

            SetColumnsWidth(accessPointList);

            // Taken from each new list, so m_listCollectionView always follows the latest results.
            // The cast relies on WPF creating a ListCollectionView for an IList source, which is
            // also what makes CustomSort available.
            m_listCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(m_dataGrid.ItemsSource);

            foreach (DataGridColumn column in m_dataGrid.Columns)
            {
                column.SortDirection = null;
            }

            // The default order is not tied to any column, which is why no column shows a sort
            // arrow.
            m_listCollectionView.CustomSort = new DialAccessPointComparer(ListSortDirection.Ascending, DefaultComparator);

            if (accessPointList.Count == 0)
            {
                var aMsgBox = new ELVIRIAMessageBox(this, Properties.Resources.NoAccessPoints, Properties.Resources.DefaultMessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                aMsgBox.Owner = this;
                aMsgBox.ShowDialog();
            }
        }

        /// <summary>
        /// Picks the longest text per column by character count, not by rendered width: of "WWW"
        /// and "iiii", "iiii" wins. The Comment column has no case here and keeps its width. If
        /// every value in a column is null or empty, its text stays null and the column is skipped.
        /// </summary>
        private void SetColumnsWidth(IEnumerable<DialAccessPoint> accessPointList)
        {
            string longestPhoneNumber = null;
            string longestCity = null;
            string longestRegion = null;
            string longestCallType = null;
            string longestModemType = null;

            foreach (DialAccessPoint accessPoint in accessPointList)
            {
                if (GetStringLength(accessPoint.PhoneNumber) > GetStringLength(longestPhoneNumber))
                {
                    longestPhoneNumber = accessPoint.PhoneNumber;
                }

                string callType = GetCallTypeText(accessPoint);

                if (GetStringLength(callType) > GetStringLength(longestCallType))
                {
                    longestCallType = callType;
                }

                if (GetStringLength(accessPoint.CityName) > GetStringLength(longestCity))
                {
                    longestCity = accessPoint.CityName;
                }

                if (GetStringLength(accessPoint.RegionName) > GetStringLength(longestRegion))
                {
                    longestRegion = accessPoint.RegionName;
                }

                string modemType = GetModemTypeText(accessPoint.ModemType);

                if (GetStringLength(modemType) > GetStringLength(longestModemType))
                {
                    longestModemType = modemType;
                }
            }

            foreach (DataGridColumn column in m_dataGrid.Columns)
            {
                string maxTextForColumn = null;

                switch (column.SortMemberPath)
                {
                    case s_phoneNumberColumnSortMemberPath:
                        maxTextForColumn = longestPhoneNumber;
                        break;
                    case s_cityColumnSortMemberPath:
                        maxTextForColumn = longestCity;
                        break;
                    case s_regionColumnSortMemberPath:
                        maxTextForColumn = longestRegion;
                        break;
                    case s_callTypeColumnSortMemberPath:
                        maxTextForColumn = longestCallType;
                        break;
                    case s_modemTypeColumnSortMemberPath:
                        maxTextForColumn = longestModemType;
                        break;
                }

                if (maxTextForColumn != null)
                {
                    // When the header is at least as long as the longest cell text, the header is
                    // measured instead and the padding grows from 12 to 18. For a header "City"
                    // and a longest city of four characters, the header wins and is measured with
                    // 18 added.
                    int paddingSize = 12;                  
                   
                    string headerText = (string)column.Header;

                    if (GetStringLength(headerText) >= GetStringLength(maxTextForColumn))
                    {
                        maxTextForColumn = headerText;
                        paddingSize += 6;
                    }
                    
                    // Unlike WinForms, the WPF size for the column doesn't include all the paddings, therefore 
                    var formattedTextCell = new FormattedText(maxTextForColumn, 
                                                              System.Globalization.CultureInfo.CurrentCulture,
                                                              m_dataGrid.FlowDirection,
                                                              m_dataGrid.FontFamily.GetTypefaces().FirstOrDefault(),
                                                              m_dataGrid.FontSize, m_dataGrid.Foreground);

                    // The width is the measured text width plus padding, in device-independent
                    // units.
                    column.Width = new DataGridLength(formattedTextCell.Width + paddingSize);
                }
            }
        }

        /// <summary>
        /// Null counts as length 0, so the initial null "longest" values lose to any non-empty
        /// string.
        /// </summary>
        private static int GetStringLength(string text)
        {
            return text == null ? 0 : text.Length;
        }

        /// <summary>
        /// Compares the displayed call-type texts with culture-aware comparison rather than any
        /// underlying value.
        /// </summary>
        private int CompareCallTypes(DialAccessPoint x, DialAccessPoint y)
        {
            string callTypeX = GetCallTypeText(x);
            string callTypeY = GetCallTypeText(y);

            return string.Compare(callTypeX, callTypeY, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Orders by LocalBand ascending, with a missing band treated as 1000; then non-nationwide
        /// before nationwide; then region, city and phone number by culture-aware comparison. For
        /// example, x with band 2 and y with no band gives 2 - 1000 = -998, so x comes first. The
        /// subtraction is done in long and then cast to int.
        /// </summary>
        private int DefaultComparator(DialAccessPoint x, DialAccessPoint y)
        {
            long i1 = x.LocalBand != null ? (long)x.LocalBand : 1000;
            long i2 = y.LocalBand != null ? (long)y.LocalBand : 1000;

            var result = (int) (i1 - i2);

            if (result == 0)
            {
                int n1 = x.IsNationwide ? 1000 : 0;
                int n2 = y.IsNationwide ? 1000 : 0;

                result = n1 - n2;

                if (result == 0)
                {
                    result = string.Compare(x.RegionName, y.RegionName, StringComparison.CurrentCulture);

                    if (result == 0)
                    {
                        result = string.Compare(x.CityName, y.CityName, StringComparison.CurrentCulture);

                        if (result == 0)
                        {
                            result = string.Compare(x.PhoneNumber, y.PhoneNumber, StringComparison.CurrentCulture);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Shows the arrow on the clicked column and replaces the whole CustomSort with a
        /// single-key comparator for that column's SortMemberPath. Assigning CustomSort makes the
        /// view re-sort. Modem types sort by their display text.
        /// </summary>
        private void SortByColumn(ListSortDirection direction, DataGridColumn column)
        {
            ComparatorDelegate comparator;
            column.SortDirection = direction;

            comparator = null;

            switch (column.SortMemberPath)
            {
                case s_callTypeColumnSortMemberPath:
                    comparator = CompareCallTypes;
                    break;
                case s_phoneNumberColumnSortMemberPath:
                    comparator = (x, y) => string.Compare(x.PhoneNumber, y.PhoneNumber, StringComparison.CurrentCulture);
                    break;
                case s_commentColumnSortMemberPath:
                    comparator = (x, y) => string.Compare(x.Comment, y.Comment, StringComparison.CurrentCulture);
                    break;
                case s_cityColumnSortMemberPath:
                    comparator = (x, y) => string.Compare(x.CityName, y.CityName, StringComparison.CurrentCulture);
                    break;
                case s_regionColumnSortMemberPath:
                    comparator = (x, y) => string.Compare(x.RegionName, y.RegionName, StringComparison.CurrentCulture);
                    break;
                case s_modemTypeColumnSortMemberPath:
                    if (comparator == null)
                    {
                        comparator = (x, y) => string.Compare(GetModemTypeText(x.ModemType), GetModemTypeText(y.ModemType), StringComparison.CurrentCulture);
                    }
                    break;
            }

            m_listCollectionView.CustomSort = new DialAccessPointComparer(direction, comparator);
        }

        /// <summary>
        /// Marking the event handled stops the DataGrid's built-in sort. Before any results exist,
        /// the click does nothing.
        /// </summary>
        private void HandleDataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            e.Handled = true;

            if (m_listCollectionView == null)
            {
                return;
            }

            // Ascending flips to descending. A null or descending state becomes ascending, so the
            // first click on a column sorts ascending.
            ListSortDirection direction = e.Column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            SortByColumn(direction, e.Column);
        }

        /// <summary>
        /// Copies the selected rows as tab-separated phone number, city, region, call type, modem
        /// type and comment, one row per line with CRLF endings, in SelectedItems order. An empty
        /// selection copies an empty string.
        /// </summary>
        private void HandleCopy(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var buffer = string.Empty;

            foreach (DialAccessPoint accessPoint in m_dataGrid.SelectedItems)
            {
                buffer += accessPoint.PhoneNumber + "\t" + accessPoint.CityName + "\t" + accessPoint.RegionName + "\t" + GetCallTypeText(accessPoint) + "\t" + GetModemTypeText(accessPoint.ModemType) + "\t" + accessPoint.Comment + "\r\n";
            }

            Clipboard.SetText(buffer);
            // Marks the copy command as handled, so it is not routed further.
            e.Handled = true;
        }

        /// <summary>
        /// Only the first call in a busy phase changes the pointer; repeated calls return early.
        /// </summary>
        private void SetBusyMousePointer()
        {
            if (m_isBusy)
            {
                return;
            }

            m_logger.LogDebug("Setting busy mouse pointer for Dial browser");
            UIUtils.SetBusyMousePointer();
            m_isBusy = true;
        }

        /// <summary>
        /// Restores only when this window set the busy pointer, so repeated calls do nothing.
        /// </summary>
        private void RestoreMousePointer()
        {
            if (!m_isBusy)
            {
                return;
            }

            UIUtils.RestoreMousePointer();
            m_isBusy = false;
            m_logger.LogDebug("Restored mouse pointer for Dial browser");
        }

        /// <summary>
        /// In high contrast, the grid's alternating background is bound by resource reference to
        /// the system window brush, so it follows later system color changes. Outside high
        /// contrast, the background is set to AliceBlue only when Changed is true, which replaces
        /// any earlier resource reference.
        /// </summary>
        public void ColorSchemeChange(bool Changed)
        {
            //Change the alternating row back color
            if(SystemParameters.HighContrast)
            {
                m_dataGrid.SetResourceReference(DataGrid.AlternatingRowBackgroundProperty, SystemColors.WindowBrushKey);
            }
            else if (Changed)
            {
                m_dataGrid.AlternatingRowBackground = Brushes.AliceBlue;
            }                
        }
    }
}
