/*
 * Runs a dialog window where the user searches dial-up access points, either by phone number or by
 * country, region and city, checks one or more rows, picks how each number is dialed, and gets
 * back a DialConnectionData. Starting values come from the IAPFilterCriteria passed to the
 * constructor. Once the data access layer reports initialization, the country selection cascades
 * into the region and city lists, and the first pass queues one automatic search through the
 * dispatcher. City lookups, searches and auth data all arrive as callbacks from IDialAPDataAccess.
 * The m_default* fields are one-shot values cleared once applied, and m_duringCountrySelection and
 * m_initializing steer the cascade.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Text;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Data;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints.NetClientDLL;
using ELVIRIA.Windows.Client.Model.DataAccess;
using ELVIRIA.Windows.Client.UI.Controls;
using ELVIRIAWindowsClientCOMAdapterServerLib;

#endregion

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    /// <summary>
    /// Provides a dialog that allows the user to search and select Dial access points.
    /// </summary>
    public partial class DialSelectionDialog : Window
    {
        /// <summary>
        /// Stores all of the possible values that could be included in dial prefix text box.
        /// </summary>
        private readonly string[] m_dialPrefixes = new[] { "9,", "8,", "70#", "*70,", "1170," };

        /// <summary>
        /// Stores filter criteria for Dial AP.
        /// </summary>
        private IAPFilterCriteria m_APFilterCriteria;

        /// <summary>
        /// Sentinel first entry of the region and city lists; choosing it widens the search to the
        /// whole country or region, and UpdateCityComboBox and HandleSearchButtonClick compare
        /// against it by value.
        /// </summary>
        private const string s_allOption = "(All)";
        /// <summary>
        /// Placeholder ItemsSource for the city combo box while a city query is pending, so it
        /// never shows the previous region's cities.
        /// </summary>
        private readonly string[] m_allCityOnlyArray = new []{s_allOption};
        /// <summary>
        /// Turn access points into call type and modem type text; SetColumnsWidth and SortByColumn
        /// both use them, so widths and sort order are based on the converted text.
        /// </summary>
        private readonly DialCallTypeConverter m_dialCallTypeConverter = new DialCallTypeConverter();
        private readonly DialModemTypeConverter m_dialModemTypeConverter = new DialModemTypeConverter();

        /// <summary>
        /// Created once in the constructor; SelectPhoneRadioButton and SelectLocationRadioButton
        /// use their SelectionItem pattern to check the radio buttons programmatically.
        /// </summary>
        private readonly AutomationPeer m_phoneRadioButtonPeer;
        private readonly AutomationPeer m_locationRadioButtonPeer;
        private readonly ILogger m_logger;
        private readonly IDialAPDataAccess m_dataAccess;
        private ListCollectionView m_listCollectionView;
        /// <summary>
        /// Filled by GetCountryNamesAndRegionNames; HandleCountrySelectionChanged indexes it by
        /// country name, and a name with no entry throws there and ends in that method's catch
        /// block.
        /// </summary>
        private IDictionary<string, DialRegionsData> m_countryNameToRegionMap;
        /// <summary>
        /// Rows of the last search result; DialAccessPointsCallback replaces it, and
        /// GetDialAuthDataCallback searches it to map returned auth data back to the checked rows.
        /// </summary>
        private List<SelectionDialAccessPoint> m_selectionAccessPointList;
        /// <summary>
        /// One-shot defaults copied from the filter criteria; each is set to null once applied, so
        /// later country or region changes by the user are not overridden again.
        /// </summary>
        private string m_defaultCountry;
        private string m_defaultRegion;
        private string m_defaultCity;
        /// <summary>
        /// Search mode to restore after the location cascade; it starts from the criteria and the
        /// radio button handlers update it only while m_duringCountrySelection is false.
        /// </summary>
        private COMADAPTER_ENUM_SEARCH_TYPE m_lastSearchType;
        private string m_defaultAreaCode;
        private string m_defaultDialPrefix;
        private string m_defaultExchangeCode;
        /// <summary>
        /// True from a country change until PerformLastSearchSelection runs; while set, radio
        /// buttons checked as a side effect of focus moves and default values do not overwrite
        /// m_lastSearchType.
        /// </summary>
        private bool m_duringCountrySelection;
        /// <summary>
        /// Records whether this dialog set the busy pointer, so SetBusyMousePointer and
        /// RestoreMousePointer act once each even when called repeatedly along the cascade.
        /// </summary>
        private bool m_isBusy;
        /// <summary>
        /// Starts true so the first completed country, region and city cascade queues one automatic
        /// search; cleared after that or on any failure along the way.
        /// </summary>
        private bool m_initializing = true;

        #region Column constants
        /// <summary>
        /// SortMemberPath values of the grid columns; SetColumnsWidth and SortByColumn switch on
        /// them, so they must match the column definitions.
        /// </summary>
        private const string s_selectColumnSortMemberPath = "IsSelected";
        private const string s_phoneNumberColumnSortMemberPath = "PhoneNumber";
        private const string s_cityColumnSortMemberPath = "CityName";
        private const string s_regionColumnSortMemberPath = "RegionName";
        private const string s_callTypeColumnSortMemberPath = "CallType";
        private const string s_modemTypeColumnSortMemberPath = "ModemType";
        private const string s_commentColumnSortMemberPath = "Comment";
        #endregion

        #region Dial format flags

        /// <summary>Dial local format</summary>
        private const int APP_ITM_DIAL_FORMAT_FLAG_LOCAL = 0x0;
        /// <summary>Dial with city code</summary>
        private const int APP_ITM_DIAL_FORMAT_FLAG_CITY_CODE = 0x1;
        /// <summary>Dial with long distance code</summary>
        private const int APP_ITM_DIAL_FORMAT_FLAG_LONG_DISTANCE = 0x2;
        /// <summary>Ignore the dial prefix value</summary>
        private const int APP_ITM_DIAL_FORMAT_FLAG_IGNORE_PREFIX = 0x4;
        /// <summary>Include the international code in the dial sequence</summary>
        private const int APP_ITM_DIAL_INTERNATIONAL = 0x10;

        /// <summary>Phone Number Starts with Area Code</summary>
        private const int FORMAT_07 = 0;
        /// <summary>Phone Number Starts with 1-Area Code</summary>
        private const int FORMAT_10 = 1;
        /// <summary>Phone Number Starts with International Code</summary>
        private const int FORMAT_INTL = 17;
        /// <summary>Full with City</summary>
        private const int FORMAT_11 = 3;
        #endregion

        /// <summary>
        /// Gets the Dial connection data containing the values that were selected by the user while using this dialog window.
        /// </summary>
        public DialConnectionData DialogValues { get; private set; }
        
        /// <summary>
        /// Creates an instance of this dialog window that is populated using the given data access layer.
        /// </summary>
        /// <param name="dataAccess">The Dial data access object to use to populate the dialog.</param>
        /// <param name="apFilterCriteria">The ap filter criteria to be used.</param>
        public DialSelectionDialog(ILogger logger, IDialAPDataAccess dataAccess, IAPFilterCriteria apFilterCriteria)
        {
            m_logger = logger;
            m_dataAccess = dataAccess;

            // Set the filter criteria for the data access.
            m_APFilterCriteria = apFilterCriteria;
            // The criteria go to the data access layer before any query is made; the dialog keeps
            // its own reference to read the previously selected numbers, the home country and the
            // dial properties later.
            m_dataAccess.SetAccessPointFilterCriteria(apFilterCriteria); 
               
            // These defaults are used up one at a time by the country, region and city cascade and
            // then nulled; outside NANP countries the area code default goes into the city code
            // box instead.
            m_defaultCountry = apFilterCriteria.SearchCountry;
            m_defaultRegion = apFilterCriteria.SearchRegion;
            m_defaultCity = apFilterCriteria.SearchCity;
            m_defaultAreaCode = apFilterCriteria.SearchAreaCode;
            m_lastSearchType = apFilterCriteria.SearchType;                

            // A null prefix becomes empty so the Items.Contains check and the combo box selection
            // below always work on a string.
            if (string.IsNullOrEmpty(apFilterCriteria.DialPrefix))
            {
                m_defaultDialPrefix = String.Empty;
            }
            else
            {
                m_defaultDialPrefix = apFilterCriteria.DialPrefix;
            }

            m_defaultExchangeCode = apFilterCriteria.SearchExchange;

            // Named controls exist only after InitializeComponent, so all text setup and handler
            // wiring comes after it.
            InitializeComponent();

            #region Initialize text resources

            // Column headers must stay plain strings, because SetColumnsWidth casts each header to
            // String to measure it.
            Title = Properties.Resources.DialSelectionTitle;

            m_headerTextBlock.Inlines.Clear();
            m_headerTextBlock.Inlines.Add(new Run(Properties.Resources.DialSelectionHeader));

            m_searchGroupBox.Header = Properties.Resources.SearchBy;
            m_searchDialButton.Content = Properties.Resources.Search;
            m_countryLabel.Content = Properties.Resources.Country + ":";
            m_areaCodeLabel.Content = Properties.Resources.DialAreaCodeLabel + ":";
            m_cityCodeLabel.Content = Properties.Resources.DialCityCodeLabel + ":";
            m_regionLabel.Content = Properties.Resources.Region + ":";
            m_cityLabel.Content = Properties.Resources.City + ":";

            m_modemTextBlock.Inlines.Clear();
            m_modemTextBlock.Inlines.Add(new Run(Properties.Resources.DialSelectionModemLabel + ":"));
            
            m_phonenumberColumn.Header = Properties.Resources.DialPhoneNumber;
            m_cityNameColumn.Header = Properties.Resources.City;
            m_regionNameColumn.Header = Properties.Resources.Region;
            m_callTypeColumn.Header = Properties.Resources.CallType;
            m_modemTypeColumn.Header = Properties.Resources.Modem;
            m_commentColumn.Header = Properties.Resources.Comment;

            m_dialPrefixTextBlock.Inlines.Clear();
            m_dialPrefixTextBlock.Inlines.Add(new Run(Properties.Resources.DialPrefix));
            m_numberToDialTextBlock.Inlines.Clear();
            m_numberToDialTextBlock.Inlines.Add(new Run(Properties.Resources.NumberToDial));

            m_doNotShowCheckBox.Content = Properties.Resources.DialSelectionRememberCheckBox;
            m_okButton.Content = Properties.Resources.OK;
            m_cancelButton.Content = Properties.Resources.Cancel;

            #endregion

            // The grid's built-in sorting is replaced: HandleDataGridSorting marks the event
            // handled and installs a custom comparer instead.
            m_dataGrid.Sorting += HandleDataGridSorting;

            m_dataGrid.SelectionChanged += HandleDialAPRowSelectionChanged;
            // Peers are created here, after InitializeComponent, because the radio buttons must
            // already exist.
            m_phoneRadioButtonPeer = UIElementAutomationPeer.CreatePeerForElement(m_phoneRadioButton);
            m_locationRadioButtonPeer = UIElementAutomationPeer.CreatePeerForElement(m_locationRadioButton);

            // Focusing any phone field checks the phone radio button, and focusing the region or
            // city combo box checks the location one, so the search mode follows where the user is
            // typing.
            m_areaCodeTextBox.GotFocus += HandlePhoneSearchFocus;
            m_exchangeTextBox.GotFocus += HandlePhoneSearchFocus;
            m_cityCodeTextBox.GotFocus += HandlePhoneSearchFocus;

            m_regionComboBox.GotFocus += HandleLocationSearchFocus;
            m_cityComboBox.GotFocus += HandleLocationSearchFocus;

            // Moves on from a three-character area code to the exchange box.
            m_areaCodeTextBox.TextChanged += HandleAreaCodeTextChanged;

            // These handlers record only choices made by the user; see m_duringCountrySelection.
            m_phoneRadioButton.Checked += HandlePhoneRadioButtonChecked;
            m_locationRadioButton.Checked += HandleLocationRadioButtonChecked;

            m_dialPrefixComboBox.Loaded += HandleDialPrefixComboBoxLoaded;
        
            Closing += HandleClosing;

            // The same handler is removed in DialSelection_Closed; calling it with false at start
            // only applies the high contrast setting.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(this.ColorSchemeChange);
            ColorSchemeChange(false);

            // The busy pointer is restored in DataAccessInitializationComplete, which also fills
            // the countries that start the cascade.
            SetBusyMousePointer();
            m_dataAccess.RegisterForInitializationComplete(DataAccessInitializationComplete);


            // Stays null unless GetDialAuthDataCallback succeeds, so a caller sees null after a
            // cancel or a failure.
            DialogValues = null;
        
            #region Initialize Dial prefix and modem combo boxes

            // Populate the modem combobox
            foreach (string modemName in apFilterCriteria.DialModemNameList)
            {
                m_modemComboBox.Items.Add(modemName);
            }

            // The criteria's default modem is selected when it is listed; otherwise the first
            // entry is selected.
            if (!string.IsNullOrEmpty(apFilterCriteria.DefaultModemName))
            {
                if ((m_modemComboBox.Items.Count > 0) && (m_modemComboBox.Items.Contains(apFilterCriteria.DefaultModemName)))
                {
                    m_modemComboBox.SelectedItem = apFilterCriteria.DefaultModemName;
                }
                else
                {
                    m_modemComboBox.SelectedIndex = 0;
                }
            }
            else
            {
                m_modemComboBox.SelectedIndex = 0;
            }

            // Populate the Dial prefix combobox
            foreach (string prefix in m_dialPrefixes)
            {
                m_dialPrefixComboBox.Items.Add(prefix);
            }

            // Add the default dial prefix if it is not in the list yet
            if (!m_dialPrefixComboBox.Items.Contains(m_defaultDialPrefix))
            {
                m_dialPrefixComboBox.Items.Add(m_defaultDialPrefix);
            }
 
            // Selecting after all items are added ensures the default prefix, even an empty one,
            // is the one shown.
            m_dialPrefixComboBox.SelectedItem = m_defaultDialPrefix;

            #endregion
        }

        /// <summary>
        /// Restores the pointer without checking m_isBusy, so closing while a query is still
        /// pending does not leave the busy cursor behind.
        /// </summary>
        private void HandleClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UIUtils.RestoreMousePointer();

        }

        /// <summary>
        /// Sets the MaxLength to 8 on the inner TextBox of the dial prefix ComboBox. The Style file does not
        /// allow setting a style on these inner elements, hence doing it this way.
        /// </summary>
        private void HandleDialPrefixComboBoxLoaded(object sender, RoutedEventArgs e)
        {
            // The editable text box is a template part, so it can only be found after the template
            // is applied, which is why this runs on Loaded; a template without that part is left
            // unchanged.
            TextBox tb = m_dialPrefixComboBox.Template.FindName("PART_EditableTextBox", m_dialPrefixComboBox) as TextBox;
            if (tb != null)
            {
                tb.MaxLength = 8;
            }
        }
        
        /// <summary>
        /// Called when the data access layer finishes initializing. On failure it reports the error
        /// and stops, leaving the country list empty. On success it fills and selects a country,
        /// and that selection drives the region and city cascade in HandleCountrySelectionChanged.
        /// </summary>
        private void DataAccessInitializationComplete(bool successful)
        {
            RestoreMousePointer();

            if (!successful)
            {
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Dial database init error");
                return;
            }

            IList<DialCountryData> countryNames;
            m_dataAccess.GetCountryNamesAndRegionNames(out countryNames, out m_countryNameToRegionMap);

            m_countryComboBox.ItemsSource = countryNames;
            // Falls back to "United States" when no default country is given or it is not in the
            // list. The comparison is culture-sensitive and case-sensitive, so a default that
            // differs only in case also falls back.
            if ((string.IsNullOrEmpty(m_defaultCountry) || (!string.IsNullOrEmpty(m_defaultCountry) && countryNames.Any(p => string.Compare(p.CountryName, m_defaultCountry, StringComparison.CurrentCulture) == 0) == false)))
            {
                m_countryComboBox.SelectedItem = countryNames.First(data => string.Compare(data.CountryName, "United States", StringComparison.CurrentCulture) == 0);
            }
            else
            {
                m_countryComboBox.SelectedItem = countryNames.First(data => string.Compare(data.CountryName, m_defaultCountry, StringComparison.CurrentCulture) == 0);
                m_defaultCountry = null;   
            }
                        
            // Sizing runs after the selection is set so the combo box is wide enough for the
            // longest country name.
            UIUtils.SetTextualComboBoxMinWidth(m_countryComboBox, x => ((DialCountryData) x).CountryName);
        }

        #region Radio Button Checked Handlers

        /// <summary>
        /// Sets the last search type to phone search when the phone radio button is checked and its the user interaction.
        /// </summary>
        private void HandlePhoneRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            // Checks made by code during the cascade are ignored, so the search type from the
            // criteria survives until PerformLastSearchSelection applies it again.
            if (!m_duringCountrySelection)
            {
                m_lastSearchType = COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_NUMBER;
            }
        }

        /// <summary>
        /// Sets the last search type to location search when the location radio button is checked and its the user interaction.
        /// </summary>
        private void HandleLocationRadioButtonChecked(object sender, RoutedEventArgs e)
        {
            if (!m_duringCountrySelection)
            {
                m_lastSearchType = COMADAPTER_ENUM_SEARCH_TYPE.COMADAPTER_ENUM_SEARCH_TYPE_LOCATION;
            }
        }

        #endregion

        #region Radio Button State Handlers

        private void HandlePhoneSearchFocus(object sender, RoutedEventArgs e)
        {
            SelectPhoneRadioButton();
        }

        private void SelectPhoneRadioButton()
        {
            //SelectionItemPattern has the notion of just selecting an item within a group
            ISelectionItemProvider ip = m_phoneRadioButtonPeer.GetPattern(PatternInterface.SelectionItem) as ISelectionItemProvider;
            // Selecting through the automation pattern checks the radio button and so raises its
            // Checked event; the IsSelected test skips a select that would change nothing.
            if (!ip.IsSelected)
            {
                ip.Select();
            }
        }

        private void HandleLocationSearchFocus(object sender, RoutedEventArgs e)
        {
            SelectLocationRadioButton();
        }

        private void SelectLocationRadioButton()
        {
            // Mirrors SelectPhoneRadioButton for the location radio button.
            ISelectionItemProvider ip = m_locationRadioButtonPeer.GetPattern(PatternInterface.SelectionItem) as ISelectionItemProvider;
            if (!ip.IsSelected)
            {
                ip.Select();
            }
        }

        #endregion

        private void HandleAreaCodeTextChanged(object sender, TextChangedEventArgs e)
        {
            // Any text of three or more characters moves the focus, including a default area code
            // set during the country cascade. The exchange box's GotFocus then checks the phone
            // radio button, and m_duringCountrySelection keeps that from changing
            // m_lastSearchType.
            if (m_areaCodeTextBox.Text.Length >= 3)
            {
                m_exchangeTextBox.Focus();              
            }
        }

        #region Search Handlers

        /// <summary>
        /// Handles selection changed for the country combo box. Toggles the input UI and updates the set of cities.
        /// </summary>
        private void HandleCountrySelectionChanged(object sender, RoutedEventArgs e)
        {
            // Order of steps: switch the phone input panels for NANP or non-NANP, apply the
            // one-shot area and exchange defaults, then fill the regions and let the region
            // selection, or a direct UpdateCityComboBox call, query the cities. The busy pointer
            // and m_duringCountrySelection stay set until PerformLastSearchSelection or an error
            // path clears them.
            DialCountryData countryData = (DialCountryData)m_countryComboBox.SelectedValue;
            m_logger.LogDebug("Dial country selection changed, country = " + countryData.CountryName);

            SetBusyMousePointer();

            try
            {
                // Set before any control changes, so the focus moves and radio checks below do not
                // overwrite m_lastSearchType.
                m_duringCountrySelection = true;

                // NANP countries use an area code plus an exchange; other countries use a single
                // city code box, which receives the default area code instead.
                if (countryData.IsNANP)
                {
                    m_areaCodePanel.Visibility = Visibility.Visible;
                    m_cityCodePanel.Visibility = Visibility.Collapsed;

                    if (!string.IsNullOrEmpty(m_defaultAreaCode))
                    {
                        m_areaCodeTextBox.Text = m_defaultAreaCode;
                        // Cleared after use, so the default applies only to the first country
                        // shown.
                        m_defaultAreaCode = null;
                    }
                    if (!string.IsNullOrEmpty(m_defaultExchangeCode))
                    {
                        m_exchangeTextBox.Text = m_defaultExchangeCode;
                        m_defaultExchangeCode = null;
                    }

                    if (m_areaCodeTextBox.Text == String.Empty)
                    {
                        m_areaCodeTextBox.ShowWatermark();
                    }
                    if (m_exchangeTextBox.Text == String.Empty)
                    {
                        m_exchangeTextBox.ShowWatermark();
                    }
                }
                else
                {
                    m_areaCodePanel.Visibility = Visibility.Collapsed;
                    m_cityCodePanel.Visibility = Visibility.Visible;

                    if (!string.IsNullOrEmpty(m_defaultAreaCode))
                    {
                        m_cityCodeTextBox.Text = m_defaultAreaCode;
                        m_defaultAreaCode = null;
                    }
                }

                // Throws KeyNotFoundException if the country has no entry in the map; the catch
                // below reports it and resets the cascade flags.
                DialRegionsData regionsData = m_countryNameToRegionMap[countryData.CountryName];
                if (regionsData.RegionsNames.Count > 0)
                {
                    m_regionLabel.Visibility = Visibility.Visible;
                    m_regionComboBox.Visibility = Visibility.Visible;

                    // The list is copied so inserting "(All)" at index 0 does not change the list
                    // held in the map.
                    var regionNames = new List<string>(regionsData.RegionsNames);
                    regionNames.Insert(0, s_allOption);

                    m_regionComboBox.ItemsSource = regionNames;

                    UIUtils.SetTextualComboBoxMinWidth(m_regionComboBox);
                    
                    if (string.IsNullOrEmpty(m_defaultRegion))
                    {
                        // When updating the modem combo box, the modem combo box handler will actually handle situations where the 
                        // selected region is not changed. In this case, we select the first AP in data grid.
                        // In the case where the region does actually changed, the city combo box handler will be updated to get all
                        // the AP under the new selected region
                        if (m_regionComboBox.SelectedIndex == 0)
                        {
                            // Assigning the index the combo box already has raises no
                            // SelectionChanged, so the region handler is called directly to keep
                            // the cascade moving; it does not read either argument.
                            HandleRegionSelectionChanged(null, null);
                        }
                        else
                        {
                            m_regionComboBox.SelectedIndex = 0;
                        }
                    }
                    else
                    {
                        // A preset region missing from the list selects "(All)", so SelectionChanged
                        // still runs and the city update follows.
                        m_regionComboBox.SelectedItem = regionNames.Contains(m_defaultRegion) ? m_defaultRegion : s_allOption;
                        // The region default is used up here whether or not it was found in the
                        // list.
                        m_defaultRegion = null;
                    }
                }
                else
                {
                    // A country without regions also drops any default region, so it cannot apply
                    // to a later country; cities are then queried for the whole country.
                    m_defaultRegion = null;
                    m_regionLabel.Visibility = Visibility.Collapsed;
                    m_regionComboBox.Visibility = Visibility.Collapsed;

                    UpdateCityComboBox(countryData.CountryName, null);
                }
            }
            catch (Exception exc)
            {
                // Any failure ends the cascade: the flags and the pointer are reset so the radio
                // handlers record user choices again and no automatic search is queued.
                m_initializing = false;
                m_duringCountrySelection = false;
                RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, exc.ToString());
            }
        }

        private void HandleRegionSelectionChanged(object sender, RoutedEventArgs e)
        {
            // SelectedValue is null when the region list has no selection, and UpdateCityComboBox
            // treats null as a city query for the whole country.
            string region = (string)m_regionComboBox.SelectedValue;
            m_logger.LogDebug("Dial region selection changed, region = " + ((region != null) ? region : "null"));

            // Balanced by RestoreMousePointer in PerformLastSearchSelection or an error path once
            // the cities have been handled.
            SetBusyMousePointer();

            DialCountryData countryData = (DialCountryData)m_countryComboBox.SelectedValue;
            UpdateCityComboBox(countryData.CountryName, region);
        }

        private void UpdateCityComboBox(String country, String region)
        {
            // A region of "(All)" skips the city query: the city controls are hidden and the
            // follow-up steps are queued at once. HandleSearchButtonClick then sees region "(All)"
            // and searches the whole country, whatever the hidden city box still holds.
            if (region == s_allOption)
            {
                m_cityLabel.Visibility = Visibility.Hidden;
                m_cityComboBox.Visibility = Visibility.Hidden;

                Dispatcher.BeginInvoke(new Action(PerformActionsAfterSearchModification));
            }
            else
            {
                m_logger.LogDebug("Dial query for cities");
                 
                m_cityLabel.Visibility = Visibility.Visible;
                m_cityComboBox.Visibility = Visibility.Visible;
                // The placeholder keeps "(All)" available until GetCitiesCallback supplies the
                // real list.
                m_cityComboBox.ItemsSource = m_allCityOnlyArray;

                bool successfulCall = false;
                // A null region means the country has no regions, so the overload that takes only
                // the country is used.
                if (region == null)
                {
                    successfulCall = m_dataAccess.GetCities(country, GetCitiesCallback);
                }
                else
                {
                    successfulCall = m_dataAccess.GetCities(country, region, GetCitiesCallback);
                }

                // A false return is handled as a failed request: the city default is dropped, the
                // cascade flags and pointer are reset, and an error is shown.
                if (!successfulCall)
                {
                    m_defaultCity = null;
                    m_initializing = false;
                    m_duringCountrySelection = false;
                    RestoreMousePointer();
                    AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining cities for given country/region");
                }
            }
        }

        private void GetCitiesCallback(String country, String region, bool successful, IList<String> cities)
        {
            // The country and region arguments are not read; the cities are applied to the current
            // city combo box.
            m_logger.LogDebug("Dial received cities");
            
            try
            {
                if (successful)
                {
                    // Copied before inserting "(All)" so the list passed in is not changed.
                    var cityNames = new List<string>(cities);
                    cityNames.Insert(0, s_allOption);
                    m_cityComboBox.ItemsSource = cityNames;

                    UIUtils.SetTextualComboBoxMinWidth(m_cityComboBox);
                    
                    if (string.IsNullOrEmpty(m_defaultCity))
                    {
                        // When updating the modem combo box, the modem combo box handler will actually handle situations where the
                        // selected region is not changed as well as where the city has not changed. In this case, we select the first
                        // AP in data grid.
                        // In the case where the region does actually changed as well as the cities do, the data grid handler will be updated
                        // when the new AP list arrives.
                        m_cityComboBox.SelectedIndex = 0;
                    }
                    else
                    {
                        // The default city applies once and is then dropped.
                        m_cityComboBox.SelectedItem = m_defaultCity;
                        m_defaultCity = null;
                    }

                    m_logger.LogDebug("Dial updated city combo box");
                    // Queue the following to execute after the combobox finishing updating
                    Dispatcher.BeginInvoke(new Action(PerformActionsAfterSearchModification));
                }
                else
                {
                    // A failed lookup ends the cascade the same way as the early failure in
                    // UpdateCityComboBox.
                    m_initializing = false;
                    m_defaultCity = null;
                    m_duringCountrySelection = false;
                    RestoreMousePointer();
                    AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining cities for given country/region");
                }
            }
            catch (Exception exc)
            {
                m_initializing = false;
                m_defaultCity = null;
                m_duringCountrySelection = false;
                RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, exc.ToString());
            }

        }

        /// <summary>
        /// Runs after a city list or an "(All)" region is in place. It posts
        /// PerformLastSearchSelection and, on the first pass only, PressSearchButton. Both are
        /// queued at the same dispatcher priority and run in order, so the radio button is restored
        /// before the search reads it.
        /// </summary>
        private void PerformActionsAfterSearchModification()
        {
            // Queue the following to execute after the combobox finishing updating and displaying the newly updated drop down list.
            Dispatcher.BeginInvoke(new Action(PerformLastSearchSelection));

            // Intialization/dialog load complete.
            if (m_initializing)
            {
                // Queue the following to execute after the combobox finishing updating and displaying the newly updated drop down list
                // and perform the last search selection.
                Dispatcher.BeginInvoke(new Action(PressSearchButton));
                // Cleared at once so later country or region changes do not search automatically.
                m_initializing = false;
            }
        }

        /// <summary>
        /// Restores the phone or location choice from before the cascade, then ends the cascade by
        /// clearing m_duringCountrySelection and the busy pointer. Any search type other than
        /// number selects location.
        /// </summary>
        private void PerformLastSearchSelection()
        {
            // Now that the city combo box is updated, select the previous search method.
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

        private void PressSearchButton()
        {
            // simulate the button press
            var peer = UIElementAutomationPeer.CreatePeerForElement(m_searchDialButton);
            // The Invoke pattern raises the button's Click as if the user had pressed it, so the
            // normal search handler runs.
            var ip = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            ip.Invoke();
        }
        
        private void HandleSearchButtonClick(object sender, RoutedEventArgs e)
        {
            // Reads the country, then picks one of six data access calls from the radio button,
            // the visible panel and the "(All)" entries; results arrive in
            // DialAccessPointsCallback.
            DialCountryData countryData = (DialCountryData)m_countryComboBox.SelectedValue;
            string country = countryData.CountryName;
                  
            // This pointer goes through UIUtils directly rather than the m_isBusy wrapper, and
            // DialAccessPointsCallback restores it the same way.
            UIUtils.SetBusyMousePointer();

            bool successfulCall = false;

            if (m_phoneRadioButton.IsChecked == true)
            {
                // WatermarkedTextBox
                if (m_areaCodePanel.Visibility == Visibility.Visible)
                {
                    // An empty exchange searches by area code alone; the area code text is passed
                    // even when it is empty.
                    if (!string.IsNullOrEmpty(m_exchangeTextBox.Text))
                    {
                        successfulCall = m_dataAccess.GetAccessPointsFoundWith(country, m_areaCodeTextBox.Text, m_exchangeTextBox.Text, DialAccessPointsCallback);
                    }
                    else
                    {
                        successfulCall = m_dataAccess.GetAccessPointsFoundWith(country, m_areaCodeTextBox.Text, DialAccessPointsCallback);
                    }
                }
                else
                {
                    successfulCall = m_dataAccess.GetAccessPointsFoundWith(country, m_cityCodeTextBox.Text, DialAccessPointsCallback);
                }
            }
            else
            {
                // Region stays null when the region combo box is hidden for a country without
                // regions. Examples: region "(All)" searches the whole country; a named region
                // with city "(All)" searches that region; no region with city "(All)" calls the
                // two-argument region overload with null; no region with a named city passes null
                // as the region.
                string region = null;
                if (m_regionComboBox.IsVisible)
                {
                    region = (string)m_regionComboBox.SelectedValue;
                }
                string city = (string)m_cityComboBox.SelectedValue;

                bool mustSelectAllRegion = Object.Equals(region, s_allOption);
                bool mustSelectAllCity = Object.Equals(city, s_allOption);
                
                if (mustSelectAllRegion)
                {
                    successfulCall = m_dataAccess.GetAccessPointsFoundIn(country, DialAccessPointsCallback);
                }
                else if (mustSelectAllCity)
                {
                    successfulCall = m_dataAccess.GetAccessPointsFoundIn(country, region, DialAccessPointsCallback);
                }
                else
                {
                    successfulCall = m_dataAccess.GetAccessPointsFoundIn(country, region, city, DialAccessPointsCallback);
                }
            }

            // A false return restores the pointer here, which DialAccessPointsCallback would
            // otherwise do.
            if (!successfulCall)
            {
                UIUtils.RestoreMousePointer();
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining dial access points");
            }
        }

        private void DialAccessPointsCallback(String countryName, bool successful, IList<DialAccessPoint> accessPointList)
        {
            // Rebuilds the grid from a search result: marks rows whose numbers were chosen before,
            // installs the default sort, sizes the columns, and selects the first pre-checked row
            // so the number-to-dial list shows its formats.
            UIUtils.RestoreMousePointer();

            if (!successful)
            {
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error obtaining dial access points");
                return;
            }

            SelectionDialAccessPoint selectedDialAP = null;
            SelectionDialAccessPoint dialAP = null;
            int iDialFormat = -1;
            bool bSelected = false;

            // The selection is cleared first so the old row's number-to-dial state is not carried
            // into the new list.
            m_dataGrid.SelectedItem = null;

            // Scroll to the top of the data grid
            UIUtils.ScrollToTopOfDataGrid(m_dataGrid);

            // Get the previously selected numbers from the filter criteria
            IList<NumberDialFormat> selectedNumbersList = new List<NumberDialFormat>();
            // PreviouslySelectedDialNumbers holds "number|format" pairs separated by semicolons;
            // empty pieces and pieces without exactly one '|' are skipped. Example:
            // "5550100|0;;5550123" yields one entry, number 5550100 with format 0. A non-numeric
            // format part makes Convert.ToInt32 throw.
            if (!string.IsNullOrEmpty(m_APFilterCriteria.PreviouslySelectedDialNumbers))
            {
                // Get phone number and Dial format pairs which are separated by semicolon
                string[] numberDialFormatPairs = m_APFilterCriteria.PreviouslySelectedDialNumbers.Split(';');
                string[] singleItem;
                NumberDialFormat item;

                foreach (string numberDialFormatPair in numberDialFormatPairs)
                {
                    if (!string.IsNullOrEmpty(numberDialFormatPair))
                    {
                        singleItem = numberDialFormatPair.Split('|');
                        if (singleItem.Length == 2)
                        {
                            // First item is phone number, second is dial format
                            item = new NumberDialFormat();
                            item.PhoneNumber = singleItem[0];
                            item.DialFormat = Convert.ToInt32(singleItem[1]);

                            selectedNumbersList.Add(item);
                        }
                    }
                }
            }

            m_selectionAccessPointList = new List<SelectionDialAccessPoint>();
            foreach (DialAccessPoint ap in accessPointList)
            {
                // Per-row defaults: unchecked with format -1, which FillNumberToDialCombobox later
                // replaces with GetDefaultDialFormat's choice.
                bSelected = false;
                iDialFormat = -1;
                dialAP = null;

                if ((selectedNumbersList != null) && (selectedNumbersList.Count != 0))
                {
                    // Check the DialAP is in the selected dial AP list
                    foreach (NumberDialFormat numberDialFormat in selectedNumbersList)
                    {
                        // Numbers match by exact string. The first saved pair with that number
                        // supplies the format, and every result row with that number becomes
                        // checked.
                        if (numberDialFormat.PhoneNumber == ap.PhoneNumber)
                        {
                            bSelected = true;
                            iDialFormat = numberDialFormat.DialFormat;
                            break;
                        }
                    }
                }

                dialAP = new SelectionDialAccessPoint
                {
                    IsSelected = bSelected,
                    AccessPoint = ap,
                    Format = iDialFormat
                };
                // Checking or unchecking a row's box updates the number-to-dial combo box through
                // HandleDialAPCheckboxSelectionChanged.
                dialAP.IsSelectedChanged += HandleDialAPCheckboxSelectionChanged;

                m_selectionAccessPointList.Add(dialAP);

                // Only the first checked row in result order becomes the grid selection.
                if ((bSelected == true) && (selectedDialAP == null))
                {
                    selectedDialAP = dialAP;
                }
            }

            m_dataGrid.ItemsSource = m_selectionAccessPointList;

            m_logger.LogDebug("Total number of access points = " + accessPointList.Count);

            // Size the columns to fit the longest values.
            SetColumnsWidth(accessPointList);

            // The default view over the new list is kept so sorting can replace its CustomSort; it
            // is null before the first result, which HandleDataGridSorting checks.
            m_listCollectionView = CollectionViewSource.GetDefaultView(m_dataGrid.ItemsSource) as ListCollectionView;

            // Clear sort direction in column header 
            foreach (DataGridColumn column in m_dataGrid.Columns)
            {
                // The arrows are cleared because the default comparer below follows no single
                // column.
                column.SortDirection = null;
            }

            // Default order: local band, then nationwide, region, city and phone number; see
            // DefaultComparator.
            m_listCollectionView.CustomSort = new DialAccessPointComparer(ListSortDirection.Ascending,
                new ComparatorDelegate(DefaultComparator));

            // An empty result still leaves the empty list in the grid; after the modal message the
            // number-to-dial list is cleared and disabled.
            if (accessPointList.Count == 0)
            {
                var messageBox = new ELVIRIAMessageBox(
                    this,
                    Properties.Resources.NoAccessPoints,
                    Properties.Resources.DefaultMessageBoxTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information) { Owner = this };
                messageBox.ShowDialog();

                // Delete current number to dial dropdown list
                if (m_numberToDialComboBox.Items != null)
                {
                    m_numberToDialComboBox.Items.Clear();
                    m_numberToDialComboBox.IsEnabled = false;
                }
                return;
            }

            if (selectedDialAP != null)
            {
                // selectedDialAP is set only for checked rows, so this enables the combo box
                // before it is filled.
                m_numberToDialComboBox.IsEnabled = selectedDialAP.IsSelected;
                m_dataGrid.SelectedItem = selectedDialAP;
                FillNumberToDialCombobox(selectedDialAP);
            }
            else
            {
                m_numberToDialComboBox.IsEnabled = false;
            }
        }

        // Compute longest strings, and use them to set with of columns.
        private void SetColumnsWidth(IList<DialAccessPoint> accessPointList)
        {
            // Longest means most characters, not widest when drawn. Call type and modem type are
            // compared as their converted text. Ties keep the earlier value because the comparison
            // is strict.
            String maxPhonenumber = null;
            String maxCityName = null;
            String maxRegionName = null;
            String maxCallType = null;
            String maxModemType = null;
            
            foreach (DialAccessPoint ap in accessPointList)
            {
                if (GetStringLength(ap.PhoneNumber) > GetStringLength(maxPhonenumber))
                {
                    maxPhonenumber = ap.PhoneNumber;
                }

                String callTypeText = GetCallTypeText(ap);
                if (GetStringLength(callTypeText) > GetStringLength(maxCallType))
                {
                    maxCallType = callTypeText;
                }

                if (GetStringLength(ap.CityName) > GetStringLength(maxCityName))
                {
                    maxCityName = ap.CityName;
                }

                if (GetStringLength(ap.RegionName) > GetStringLength(maxRegionName))
                {
                    maxRegionName = ap.RegionName;
                }

                String modemTypeText = GetModemTypeText(ap.ModemType);
                if (GetStringLength(modemTypeText) > GetStringLength(maxModemType))
                {
                    maxModemType = modemTypeText;
                }
             }

            // The select and comment columns keep their widths; each other column takes the
            // measured width of its longest value.
            foreach (DataGridColumn column in m_dataGrid.Columns)
            {
                string longStr = null;
                switch (column.SortMemberPath)
                {
                    case s_selectColumnSortMemberPath:
                    case s_commentColumnSortMemberPath:
                        break;
                    case s_phoneNumberColumnSortMemberPath:
                        longStr = maxPhonenumber;
                        break;
                    case s_callTypeColumnSortMemberPath:
                        longStr = maxCallType;
                        break;
                    case s_cityColumnSortMemberPath:
                        longStr = maxCityName;
                        break;
                    case s_regionColumnSortMemberPath:
                        longStr = maxRegionName;
                        break;
                    case s_modemTypeColumnSortMemberPath:
                        longStr = maxModemType;
                        break;
                }

                if (longStr != null)
                {
                    // The width is the drawn text width plus 12, or plus 18 when the header is at
                    // least as long as the longest value and is measured instead. Example: header
                    // "City" (4 characters) against "Springfield" (11) measures "Springfield" and
                    // adds 12.
                    int colWidthData = 12;
                    String colHeader = (String)column.Header;
                    if (GetStringLength(colHeader) >= GetStringLength(longStr))
                    {
                        longStr = colHeader;
                        colWidthData += 6; //longer header should have more room
                    }

                    // Measured with the grid's first typeface, font size and flow direction, so
                    // the width follows the grid's font.
                    var formattedText = new FormattedText(
                        longStr,
                        System.Globalization.CultureInfo.CurrentCulture,
                        m_dataGrid.FlowDirection,
                        m_dataGrid.FontFamily.GetTypefaces().FirstOrDefault(), 
                        m_dataGrid.FontSize,
                        m_dataGrid.Foreground); 

                    column.Width = new DataGridLength(formattedText.Width + colWidthData);
                }
            }
        }

        /// <summary>
        /// Returns the length of the given text while accounting for null text.
        /// </summary>
        /// <param name="text">The text that to get length of.</param>
        /// <returns>Length of Text.</returns>
        private static int GetStringLength(String text)
        {
            return (text != null) ? text.Length : 0;
        }

        private string GetCallTypeText(DialAccessPoint accessPoint)
        {
            // Converts the whole access point rather than one property, with no target type,
            // parameter or culture.
            return (String)m_dialCallTypeConverter.Convert(accessPoint, null, null, null);
        }

        private string GetModemTypeText(ModemType modemType)
        {
            return (String)m_dialModemTypeConverter.Convert(modemType, null, null, null);
        }

        #region DefaultComparator

        /// <summary>
        /// Access points without a local band count as 1000, so they follow any band below 1000,
        /// and nationwide rows follow non-nationwide ones. Example: bands 2 and null give 2 - 1000
        /// = -998, so the banded row comes first. Equal bands fall through to nationwide, then
        /// region, city and phone number, compared culture-sensitively.
        /// </summary>
        private int DefaultComparator(SelectionDialAccessPoint x, SelectionDialAccessPoint y)
        {
            long xval = (x.AccessPoint.LocalBand != null) ? x.AccessPoint.LocalBand.Value : 1000;
            long yval = (y.AccessPoint.LocalBand != null) ? y.AccessPoint.LocalBand.Value : 1000;
            
            // Sort by local band.
            int result = (int)(xval - yval);
            
            // If local band value are equal
            if (result == 0)
            {
                // Sort by nationwide.
                xval = x.AccessPoint.IsNationwide ? 1000 : 0;
                yval = y.AccessPoint.IsNationwide ? 1000 : 0;

                result = (int)(xval - yval);
                
                // If nationwide value are equal
                if (result == 0)
                {
                    // sort by region name
                    result = string.Compare(x.AccessPoint.RegionName, y.AccessPoint.RegionName, StringComparison.CurrentCulture);
                    
                    // If region value are equal
                    if (result == 0)
                    {
                        // sort by city
                        result = string.Compare(x.AccessPoint.CityName, y.AccessPoint.CityName, StringComparison.CurrentCulture);

                        // If city value are equal
                        if (result == 0)
                        {
                            // Sort by phonenumber
                            result = string.Compare(x.AccessPoint.PhoneNumber, y.AccessPoint.PhoneNumber, StringComparison.CurrentCulture);
                        }
                    }
                }
            }

            return result;
        }

        #endregion

        private void SortByColumn(ListSortDirection direction, DataGridColumn column)
        {
            ComparatorDelegate sortComparator;

            // Only the clicked column gets an arrow; arrows on other columns are left as they
            // were.
            column.SortDirection = direction;
            sortComparator = null;

            // Each column compares the displayed text or the checked flag; in ascending order
            // unchecked rows come before checked ones, since false compares below true.
            switch (column.SortMemberPath)
            {
                case s_callTypeColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(GetCallTypeText(x.AccessPoint), GetCallTypeText(y.AccessPoint), StringComparison.CurrentCulture);
                    break;

                case s_modemTypeColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(GetModemTypeText(x.AccessPoint.ModemType), GetModemTypeText(y.AccessPoint.ModemType), StringComparison.CurrentCulture);
                    break;
                case s_selectColumnSortMemberPath:
                    sortComparator = (x, y) => x.IsSelected.CompareTo(y.IsSelected);
                    break;
                case s_phoneNumberColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(x.AccessPoint.PhoneNumber, y.AccessPoint.PhoneNumber, StringComparison.CurrentCulture);
                    break;
                case s_commentColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(x.AccessPoint.Comment, y.AccessPoint.Comment, StringComparison.CurrentCulture);
                    break;
                case s_cityColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(x.AccessPoint.CityName, y.AccessPoint.CityName, StringComparison.CurrentCulture);
                    break;
                case s_regionColumnSortMemberPath:
                    sortComparator = (x, y) => string.Compare(x.AccessPoint.RegionName, y.AccessPoint.RegionName, StringComparison.CurrentCulture);
                    break;
            }

            // Assigning CustomSort makes the view sort its items again at once.
            m_listCollectionView.CustomSort = new DialAccessPointComparer(direction, sortComparator);
        }

        /// <summary>
        /// Adapts a ComparatorDelegate to the non-generic IComparer that
        /// ListCollectionView.CustomSort expects; every item is cast to SelectionDialAccessPoint.
        /// </summary>
        private class DialAccessPointComparer : IComparer
        {
            private readonly ListSortDirection m_direction;
            private readonly ComparatorDelegate m_comparator;

            public DialAccessPointComparer(ListSortDirection direction, ComparatorDelegate comparator)
            {
                m_direction = direction;
                m_comparator = comparator;
            }

            public int Compare(Object x, Object y)
            {
                var accessPointX = (SelectionDialAccessPoint)x;
                var accessPointY = (SelectionDialAccessPoint)y;

                int result = m_comparator(accessPointX, accessPointY);

                // Descending order negates the ascending result, so one comparator serves both
                // directions.
                if (m_direction == ListSortDirection.Ascending)
                {
                    return result;
                }
                else
                {
                    return (result * -1);
                }
            }
        }

        /// <summary>
        /// Compares two rows in ascending sense, returning a negative, zero or positive value.
        /// </summary>
        private delegate int ComparatorDelegate(SelectionDialAccessPoint x, SelectionDialAccessPoint y);

        private void HandleDataGridSorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled stops the DataGrid's built-in sort, so only the custom
            // comparer applies.
            e.Handled = true;

            if (m_listCollectionView == null)
            {
                return;
            }

            // The first click, or a click after a descending sort, sorts ascending; a click after
            // an ascending sort sorts descending. A new search clears all arrows, so the next
            // click after it sorts ascending.
            var direction = (e.Column.SortDirection == null || e.Column.SortDirection == ListSortDirection.Descending)
                                    ? ListSortDirection.Ascending
                                    : ListSortDirection.Descending;

            SortByColumn(direction, e.Column);
        }

        /// <summary>
        /// Gets all the phone numbers that the user has currently selected/checked.
        /// </summary>
        private IList<DialAccessPoint> GetSelectedPhoneNumbers()
        {
            // Walks the grid's items in current view order, so the first entry is the first
            // checked row as sorted on screen.
            var accumulator = new List<DialAccessPoint>();

            if (m_dataGrid.Items != null)
            {
                foreach (SelectionDialAccessPoint dialAP in m_dataGrid.Items)
                {
                    if (dialAP.IsSelected)
                    {
                        accumulator.Add(dialAP.AccessPoint);
                    }
                }
            }

            return accumulator;
        }

        private void HandleOKButtonClick(object sender, RoutedEventArgs e)
        {
            // Requests auth data for all checked rows; GetDialAuthDataCallback closes the dialog.
            // With no checked row an error box is shown and the dialog stays open.
            IList<DialAccessPoint> selectedAccessPoints = GetSelectedPhoneNumbers();

            if (selectedAccessPoints.Count > 0)
            {
                bool continueWithOk = true;
                
                // Only the first checked row's country code is tested. If it is "US" and any
                // checked row has region "New York", the notice dialog must return true before
                // going on. Both comparisons are ordinal and case-sensitive.
                if (string.Equals(selectedAccessPoints[0].CountryCode, "US", StringComparison.Ordinal))
                {
                    bool containsNewYork = false;

                    foreach (DialAccessPoint ap in selectedAccessPoints)
                    {
                        if (string.Equals(ap.RegionName, "New York", StringComparison.Ordinal))
                        {
                            containsNewYork = true;
                            break;
                        }
                    }

                    if (containsNewYork)
                    {
                        // ShowDialog returns a nullable bool; only true continues.
                        continueWithOk = new NYNoticeDialog { Owner = this }.ShowDialog() == true;
                    }
                }
                
                if (continueWithOk)
                {
                    UIUtils.SetBusyMousePointer();
                    // The pointer is restored in GetDialAuthDataCallback.
                    m_dataAccess.GetDialAuthData(selectedAccessPoints, GetDialAuthDataCallback);
                }
            }
            else
            {
                var messageBox = new ELVIRIAMessageBox(
                    this,
                    Properties.Resources.NoPhoneNumberSelected,
                    Properties.Resources.DefaultMessageBoxTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error) { Owner = this };
                messageBox.ShowDialog();
            }
        }

        /// <summary>
        /// Fills the given connection data's values with the values from the text boxes in this dialog window.
        /// </summary>
        /// <param name="dialData">The connection data to fill with this dialog's values.</param>
        private void FillWithDialogValues(DialConnectionData dialData)
        {
            // Every field is reset to empty first, so anything the dialog cannot supply ends up
            // empty.
            dialData.SetSelectedRegionName(String.Empty);
            dialData.SetSelectedCountryName(String.Empty);
            dialData.SetSelectedCityName(String.Empty);
            dialData.SetSelectedAreaCode(String.Empty);
            dialData.SetModemName(String.Empty);
            dialData.SetExchangeCode(String.Empty);
            dialData.SetDialPrefix(String.Empty);

            // The prefix comes from the editable text, so a typed prefix that is not in the list
            // is kept.
            if (!String.IsNullOrEmpty(m_dialPrefixComboBox.Text))
            {
                dialData.SetDialPrefix(m_dialPrefixComboBox.Text);
            }
            if (m_modemComboBox.SelectedItem != null)
            {
                dialData.SetModemName((String)m_modemComboBox.SelectedItem);
            }
            if (m_countryComboBox.SelectedItem != null)
            {
                dialData.SetSelectedCountryName(((DialCountryData)m_countryComboBox.SelectedItem).CountryName);
            }

            // Location searches record region and city, phone searches record area code and
            // exchange; the other pair stays empty.
            dialData.SetIsSearchByLocation(m_locationRadioButton.IsChecked == true);
            if (dialData.IsSearchByLocation())
            {
                if (m_regionComboBox.SelectedItem != null)
                {
                    dialData.SetSelectedRegionName((String)m_regionComboBox.SelectedItem);
                }
                if (m_cityComboBox.SelectedItem != null)
                {
                    dialData.SetSelectedCityName((String)m_cityComboBox.SelectedItem);
                }
            }
            // Search by number
            else
            {
                // Outside the NANP countries the city code box takes the area code's place.
                TextBox areaCodeTextBox = (m_areaCodePanel.Visibility == Visibility.Visible) ? m_areaCodeTextBox : m_cityCodeTextBox;
                if (!String.IsNullOrEmpty(areaCodeTextBox.Text))
                {
                    dialData.SetSelectedAreaCode(areaCodeTextBox.Text);
                }
                if (!String.IsNullOrEmpty(m_exchangeTextBox.Text))
                {
                    dialData.SetExchangeCode(m_exchangeTextBox.Text);
                }
            }
        }

        private void GetDialAuthDataCallback(bool successful, IList<DialAPAuthData> connectionDataList)
        {
            // On failure the dialog closes with DialogResult false and no values. On success it
            // builds DialConnectionData from the controls, completes each auth entry from its
            // checked row, and closes with true.
            UIUtils.RestoreMousePointer();

            if (!successful)
            {
                AGNUIUtils.DisplayDevelopmentErrorMsg(this, m_logger, "Error getting dial auth data");

                DialogResult = false;
                DialogValues = null;
                Close();
                return;
            }

            var connectionData = new DialConnectionData();
            FillWithDialogValues(connectionData);

            foreach (DialAPAuthData dialAPAuthData in connectionDataList)
            {
                // Dial format, 0:07, 1:10, 17:intl, 3:11. A number listed under several cities is
                // matched to the row the user checked.
                var ap = m_selectionAccessPointList.First(selAP => selAP.IsSelected && selAP.AccessPoint.PhoneNumber == dialAPAuthData.GetNumberToDial());
                // Format and formatted number are the values last stored on the row by
                // FillNumberToDialCombobox or HandleNumberToDialSelectionChanged.
                dialAPAuthData.SetFormattedDialNumber(ap.FormattedDialNumber);
                dialAPAuthData.SetFormat(ap.Format);
                dialAPAuthData.SetCityName(ap.AccessPoint.CityName);
                dialAPAuthData.SetRegionName(ap.AccessPoint.RegionName);
            }

            connectionData.SetSelectedAccessPoints(connectionDataList);

            DialogResult = true;
            DialogValues = connectionData;
            Close();
        }
        
        private void HandleCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Cancel path; DialogValues stays null so callers see no result.
            DialogResult = false;
            DialogValues = null;
            Close();
        }

        #endregion


        #region Modem, location search state and combobox selection updates

        // Update the Dial formats combobox and Dial prefix combobox when the selected dial AP is changed.
        private void HandleDialAPRowSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first added item is used; a change that only removes the selection does
            // nothing.
            if (e.AddedItems == null)
            {
                return;
            }
            if (e.AddedItems.Count <= 0)
            {
                return;
            }

            DataGrid dataGrid = sender as DataGrid;
            // ContainerFromItem returns null for a row with no generated container, and then
            // nothing changes.
            DataGridRow dr = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(e.AddedItems[0]);

            if (dr == null)
            {
                return;
            }

            SelectionDialAccessPoint selectedDialAP = dr.Item as SelectionDialAccessPoint;
            if (selectedDialAP == null)
            {
                return;
            }

            // Update the Dial formats combobox
            m_numberToDialComboBox.IsEnabled = selectedDialAP.IsSelected;
            // An unchecked row empties and disables the number-to-dial list; a checked row
            // rebuilds it.
            if (selectedDialAP.IsSelected)
            {
                FillNumberToDialCombobox(selectedDialAP);
            }
            else
            {
                m_numberToDialComboBox.Items.Clear();
            }
        }

        private void HandleDialAPCheckboxSelectionChanged(SelectionDialAccessPoint dialAP)
        {
            // Raised by the row's IsSelectedChanged; it acts on the toggled row even when that row
            // is not the grid's current selection.
            if (dialAP == null)
            {
                return;
            }

            m_numberToDialComboBox.IsEnabled = dialAP.IsSelected;
            if (dialAP.IsSelected)
            {
                FillNumberToDialCombobox(dialAP);
            }
            else
            {
                m_numberToDialComboBox.Items.Clear();
            }
        }

        // Update the Dial formats combobox
        private void FillNumberToDialCombobox(SelectionDialAccessPoint selectedDialAP)
        {
            // Rebuilds the number-to-dial list for a checked row. It tries formats 0 through 7,
            // one for each mix of the city code, long distance and ignore-prefix flags, and skips
            // empty or repeated results. It may then append the international number. Last, it
            // selects the stored or default format and writes it back to the row.
            if (selectedDialAP == null)
            {
                return;
            }

            if (!selectedDialAP.IsSelected)
            {
                return;
            }

            // clear the number to dial combobox
            if (m_numberToDialComboBox.Items != null)
            {
                m_numberToDialComboBox.Items.Clear();
            }

            // Get country rule
            DialCountryData countryData = null;
            // The access point's country supplies the NDD, flat-dial and NANP rules; the home
            // country named in the criteria supplies the IDD and is null when no home country is
            // set.
            countryData = m_dataAccess.GetDialCountryDataByCountryCode(selectedDialAP.AccessPoint.CountryCode);

            // Get home country rule
            DialCountryData intlCountryData = null;
            if (!string.IsNullOrEmpty(m_APFilterCriteria.InternationalDialHomeCountry))
            {
                intlCountryData = m_dataAccess.GetDialCountryDataByCountryName(m_APFilterCriteria.InternationalDialHomeCountry);
            }

            int iDialFormat = selectedDialAP.Format;
            // The international flag 0x10 is never set in this loop, so an international number
            // comes only from the extra entry added below.
            for (int i = FORMAT_07; i < 8; i++)
            {
                AddToNumberToDialCombobox(selectedDialAP.AccessPoint, i, countryData, intlCountryData);
            }

            // Use the default dial format when none was chosen before
            if (iDialFormat == -1)
            {
                iDialFormat = GetDefaultDialFormat(selectedDialAP.AccessPoint, countryData, intlCountryData);
                // The default format is used directly as a combo box index. When it is not below
                // the item count, the first entry is chosen instead.
                if (iDialFormat >= m_numberToDialComboBox.Items.Count)
                {
                    iDialFormat = 0;
                }
            }

            // Add international format
            if ((iDialFormat != FORMAT_INTL) && (m_APFilterCriteria.Properties & APP_ITM_DIAL_INTERNATIONAL) > 0)
            {
                // Appended last, after all domestic entries; FORMAT_INTL is 0x10 combined with the
                // city code flag.
                AddToNumberToDialCombobox(selectedDialAP.AccessPoint, FORMAT_INTL, countryData, intlCountryData);
            }

            // A format of -1 leaves the combo box with no selection and stores -1 again, so the
            // next fill works out the default anew.
            m_numberToDialComboBox.SelectedIndex = iDialFormat;
            selectedDialAP.Format = iDialFormat;
            selectedDialAP.FormattedDialNumber = Convert.ToString(m_numberToDialComboBox.SelectedItem);
        }

        private void AddToNumberToDialCombobox(DialAccessPoint dialAP, int iDialFormat, DialCountryData countryData, DialCountryData intlCountryData)
        {
            // A negative format is replaced by the default; if that is also -1, nothing is added.
            if (iDialFormat < 0)
            {
                iDialFormat = GetDefaultDialFormat(dialAP, countryData, intlCountryData);
            }

            if (iDialFormat >= 0)
            {
                // Format number to be dialed.
                string sNumber = FormatNumberToDial(dialAP, iDialFormat, countryData, intlCountryData);
                // Empty results, such as those for a missing country rule or phone number, and
                // repeats of an earlier entry are not added, so the list can hold fewer entries
                // than formats tried.
                if (!string.IsNullOrEmpty(sNumber) && (m_numberToDialComboBox.Items != null) && !m_numberToDialComboBox.Items.Contains(sNumber))
                {
                    // Add formatted number to dial format combox list.
                    m_numberToDialComboBox.Items.Add(sNumber);
                }
            }
        }

        // Format Dial AP according to the selected dial format and the dial rule
        private string FormatNumberToDial(DialAccessPoint dialAP, int dialFormat, DialCountryData countryData, DialCountryData intlCountryData)
        {
            // Builds the string left to right: the dial prefix, the NDD when long distance is
            // asked for, the international and country codes when enabled, then the number with
            // its NDD or area part removed as the flags require. Returns empty when the access
            // point, country rule or number is missing.
            string formattedNumber = string.Empty;
            string dialNumber = string.Empty;
            string nddNumber = string.Empty;
            bool bMatchHomeCountry = false;

            // Verify AP
            if (dialAP == null)
            {
                return formattedNumber;
            }

            // Verify country rule
            if (countryData == null)
            {
                return formattedNumber;
            }

            // Verify AP phone number
            dialNumber = dialAP.PhoneNumber;
            if (string.IsNullOrEmpty(dialNumber))
            {
                return formattedNumber;
            }

            // Prepend dial prefix
            if ((APP_ITM_DIAL_FORMAT_FLAG_IGNORE_PREFIX & dialFormat) == 0)
            {
                // IGNORE_PREFIX (0x4) leaves the prefix off; otherwise the combo box's current
                // text is used, even when it is empty.
                formattedNumber = formattedNumber + m_dialPrefixComboBox.Text;
            }

            // Handle country NDD, can be 一个数字，可以是空格，括号，或者可以是好几个数字用-分开
            if (!String.IsNullOrEmpty(countryData.NDD))
            {
                // With LONG_DISTANCE the NDD and a dash are prepended unless the number already
                // starts with the NDD; without it, a leading NDD and one dash after it are
                // removed. Example: NDD "0", number "0-20-1234567", format 0 gives "20-1234567"
                // before the area step.
                nddNumber = countryData.NDD + "-";

                // Country NDD irrelevant to dial flat format
                if ((dialFormat & APP_ITM_DIAL_FORMAT_FLAG_LONG_DISTANCE) > 0)
                {
                    // Add Country NDD
                    if (String.Compare(countryData.NDD, 0, dialNumber, 0, countryData.NDD.Length) != 0)
                    {
                        formattedNumber = formattedNumber + nddNumber;
                    }
                }
                else
                {
                    // Remove Country NDD
                    if (String.Compare(dialNumber, 0, countryData.NDD, 0, countryData.NDD.Length) == 0)
                    {
                        dialNumber = dialNumber.Substring(countryData.NDD.Length);
                        if (dialNumber.StartsWith("-"))
                        {
                            dialNumber = dialNumber.Substring(1);
                        }
                    }
                }
            }

            // Dial by number format, Append area code
            if (!dialAP.IsNationwide)
            {
                // Without the CITY_CODE flag everything up to the first dash is dropped, which
                // removes the area part; nationwide numbers keep it. Example: "20-1234567" becomes
                // "1234567".
                if ((dialFormat & APP_ITM_DIAL_FORMAT_FLAG_CITY_CODE) == 0)
                {
                    int iIndex = dialNumber.IndexOf("-");
                    if (iIndex >= 0)
                    {
                        dialNumber = dialNumber.Substring(iIndex + 1);
                    }
                }
            }

            // Add country rule
            if (((dialFormat & APP_ITM_DIAL_INTERNATIONAL) > 0) && ((m_APFilterCriteria.Properties & APP_ITM_DIAL_INTERNATIONAL) > 0))
            {
                // Check country is in North American Numbering Plan
                if ((intlCountryData != null) && (countryData.IsNANP) && (intlCountryData.IsNANP))
                {
                    // When both countries are NANP, no international or country code is added.
                    bMatchHomeCountry = true;
                }

                if (!bMatchHomeCountry)
                {
                    // International code
                    if (intlCountryData != null)
                    {
                        // Without a home country, only the country code is added.
                        formattedNumber = formattedNumber + intlCountryData.IDD + "-";
                    }

                    // Country code
                    formattedNumber = formattedNumber + countryData.CCITT + "-";
                }
            }
            // Worked example: prefix "9,", NDD "0", country code "44", home IDD "00", number
            // "20-1234567". Format 3 gives "9,0-20-1234567", format 0 gives "9,1234567", format 4
            // gives "1234567", and format 17 with international dialing enabled gives
            // "9,00-44-20-1234567".
            formattedNumber = formattedNumber + dialNumber;

            return formattedNumber;
        }

        // Get the default dial number format.
        private int GetDefaultDialFormat(DialAccessPoint dialAP, DialCountryData countryData, DialCountryData intlCountryData)
        {
            // Chooses the format index to preselect, or -1 when the access point, country rule or
            // number is missing. International dialing to a different country returns FORMAT_INTL
            // at once unless both countries are NANP; that pair takes the home-country branch at
            // the end instead.
            int iDialFormat = -1;
            bool bMatchNDD = false;
            string dialNumber = string.Empty;
            bool bMatchHomeCountry = false;

            // Verify AP
            if (dialAP == null)
            {
                return iDialFormat;
            }

            // Verify country rule
            if (countryData == null)
            {
                return iDialFormat;
            }

            // Verify AP phone number
            dialNumber = dialAP.PhoneNumber;
            if (string.IsNullOrEmpty(dialNumber))
            {
                return iDialFormat;
            }

            // Check if starting with NDD
            if (String.Compare(dialNumber, 0, countryData.NDD, 0, countryData.NDD.Length) == 0)
            {
                // The number already starts with the country's NDD.
                bMatchNDD = true;
            }

            // Check country is your country
            if (intlCountryData != null)
            {
                if ((m_APFilterCriteria.Properties & APP_ITM_DIAL_INTERNATIONAL) > 0)
                {
                    // Country names compare case-insensitively; the same country as home keeps the
                    // domestic rules.
                    if (String.Compare(countryData.CountryName, intlCountryData.CountryName, true) != 0)
                    {
                        if ((countryData.IsNANP) && (intlCountryData.IsNANP))
                        {
                            bMatchHomeCountry = true;
                        }
                        else
                        {
                            return FORMAT_INTL;
                        }
                    }
                }
            }

            if (!bMatchHomeCountry)
            {
                // Flat-dial and nationwide numbers use FORMAT_11 (city code plus long distance),
                // except in a country whose NDD is "0" when the number lacks it; those use
                // FORMAT_10 (city code only).
                if ((countryData.FlatDial) || (dialAP.IsFlatDial) || (dialAP.IsNationwide))
                {
                    iDialFormat = FORMAT_11;
                    if (String.Compare(countryData.NDD, "0") == 0 && !bMatchNDD)
                    {
                        iDialFormat = FORMAT_10;
                    }
                }
                else
                {
                    if (countryData.IsNANP)
                    {
                        // The typed area code is compared with the first three characters of the
                        // number, and an empty box counts as a match. Example: area code "212"
                        // with a national-type number "2125550100" gives FORMAT_07; with "415" it
                        // gives FORMAT_11.
                        bool bMatchAreaCode = true;
                        // Check AreaCode
                        if (!String.IsNullOrEmpty(m_areaCodeTextBox.Text))
                        {
                            if (String.Compare(m_areaCodeTextBox.Text, 0, dialNumber, 0, 3) != 0)
                            {
                                bMatchAreaCode = false;
                            }
                        }

                        // An NPA type none of these checks names leaves the result at -1.
                        if (dialAP.NpaType == NPAType.NPA_TOLLFREE)
                        {
                            iDialFormat = bMatchAreaCode ? FORMAT_07 : FORMAT_10;
                        }
                        if (dialAP.NpaType == NPAType.NPA_NATIONAL)
                        {
                            iDialFormat = bMatchAreaCode ? FORMAT_07 : FORMAT_11;
                        }
                        if (dialAP.NpaType == NPAType.NPA_TOLL)
                        {
                            iDialFormat = FORMAT_10;
                        }
                        if (dialAP.NpaType == NPAType.NPA_TOLLDIALLING)
                        {
                            iDialFormat = bMatchAreaCode ? FORMAT_10 : FORMAT_11;
                        }
                        if (dialAP.NpaType == NPAType.NPA_TOLLDIRECTORY)
                        {
                            iDialFormat = FORMAT_11;
                        }
                    }
                    else
                    {
                        // Non-NANP countries outside the flat-dial case dial locally by default.
                        iDialFormat = FORMAT_07;
                    }
                }
            }
            else
            {
                // Home-country branch, reached when both countries are NANP and differ: the same
                // flat-dial rule as above, otherwise FORMAT_11 for a NANP country.
                if ((countryData.FlatDial) || (dialAP.IsFlatDial) || (dialAP.IsNationwide))
                {
                    iDialFormat = FORMAT_11;
                    if (String.Compare(countryData.NDD, "0") == 0 && !bMatchNDD)
                    {
                        iDialFormat = FORMAT_10;
                    }
                }
                else
                {
                    if (countryData.IsNANP)
                    {
                        iDialFormat = FORMAT_11;
                    }
                    else
                    {
                        iDialFormat = FORMAT_10;
                    }
                }
            }

            return iDialFormat;
        }

        // Update the number to dial depending on what dial prefix is chosen.
        private void HandleDialPrefixSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Every format without the ignore-prefix flag includes the prefix, so the list for the
            // grid's selected row is rebuilt when the prefix changes; unchecked rows and rows
            // without a container are left alone.
            DataGridRow dr = (DataGridRow)m_dataGrid.ItemContainerGenerator.ContainerFromItem(m_dataGrid.SelectedItem);
                
            if (dr == null)
            {
                return;
            }

            SelectionDialAccessPoint selectedDialAP = dr.Item as SelectionDialAccessPoint;
            if (selectedDialAP == null)
            {
                return;
            }

            if (selectedDialAP.IsSelected)
            {
                FillNumberToDialCombobox(selectedDialAP);
            }
        }

        // Change the selected dial format of the selected dial AP when a new dial format is chosen.
        private void HandleNumberToDialSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Records the user's choice on the selected row as the combo box index and its text,
            // which GetDialAuthDataCallback later copies into the auth data. An empty list, as
            // right after Items.Clear, is ignored.
            if (m_numberToDialComboBox.Items == null)
            {
                return;
            }

            if (m_numberToDialComboBox.Items.Count <= 0)
            {
                return;
            }

            DataGridRow dr = (DataGridRow)m_dataGrid.ItemContainerGenerator.ContainerFromItem(m_dataGrid.SelectedItem);
            
            if (dr == null)
            {
                return;
            }

            SelectionDialAccessPoint selectedDialAP = dr.Item as SelectionDialAccessPoint;
            if (selectedDialAP == null)
            {
                return;
            }

            if (selectedDialAP.IsSelected)
            {
                selectedDialAP.Format = m_numberToDialComboBox.SelectedIndex;
                selectedDialAP.FormattedDialNumber = Convert.ToString(m_numberToDialComboBox.SelectedItem);
            }
        }

        // Update the number to dial depending on the dial prefix typing.
        private void HandleDialPrefixComboBoxTextChanged(object sender, TextChangedEventArgs e)
        {
            // Same rebuild as a prefix selection, run on each text change so the numbers follow
            // typed text.
            DataGridRow dr = (DataGridRow)m_dataGrid.ItemContainerGenerator.ContainerFromItem(m_dataGrid.SelectedItem);
            
            if (dr == null)
            {
                return;
            }

            SelectionDialAccessPoint selectedDialAP = dr.Item as SelectionDialAccessPoint;
            if (selectedDialAP == null)
            {
                return;
            }

            if (selectedDialAP.IsSelected)
            {
                FillNumberToDialCombobox(selectedDialAP);
            }
        }

        #endregion


        #region Busy Mouse Pointer

        private void SetBusyMousePointer()
        {
            // A second call while busy does nothing, so the nested calls in the cascade need only
            // one restore.
            if (m_isBusy)
            {
                return;
            }

            m_logger.LogDebug("Setting busy mouse pointer for Dial Selection Dialog");
            UIUtils.SetBusyMousePointer();
            m_isBusy = true;
        }

        private void RestoreMousePointer()
        {
            // Restores only a pointer that SetBusyMousePointer set.
            if (!m_isBusy)
            {
                return;
            }

            UIUtils.RestoreMousePointer();
            m_isBusy = false;
            m_logger.LogDebug("Restored mouse pointer for Dial Selection Dialog");
        }

        /// <summary>
        /// Removes the subscription for the ColorSchemeChanged event when the Dial selection dialog closes.
        /// </summary>
        private void DialSelection_Closed(object sender, System.EventArgs e)
        {
            // Removing a new delegate for the same method and instance matches the subscription
            // made in the constructor.
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(this.ColorSchemeChange);
        }

        
        /// <summary>
        /// Change background colors of the dial selection data grid.
        /// </summary>
        public void ColorSchemeChange(bool Changed)
        {
            //High Contrast doesn't play well with alternating color rows
            if (SystemParameters.HighContrast)
            {
                // In high contrast the alternating rows use the system window brush through a
                // resource reference, so they follow theme changes and look like ordinary rows.
                m_dataGrid.SetResourceReference(DataGrid.AlternatingRowBackgroundProperty, SystemColors.WindowBrushKey);
                return;
            }

            // Outside high contrast the brush changes only on a real scheme change; the
            // constructor's call with false leaves the grid's own setting.
            if (Changed)
            {
                m_dataGrid.AlternatingRowBackground = Brushes.AliceBlue;

            }
        }

        #endregion
    }
}
