/*
 * Window that shows GPS readings passed in through ReadGPSData and lets the user start or stop
 * tracking through the INetClientDLL given to the constructor. The latest reading is kept in
 * m_GPSData and formatted when shown: coordinates as degrees, minutes and seconds with a
 * hemisphere letter, heading as a compass point, and altitude and speed in metric or imperial
 * units chosen with radio buttons. Start, Stop and Map are enabled according to the tracking state
 * and m_validData. m_validData turns true once a valid reading is shown and false whenever the
 * fields are cleared. Map opens the position in a web map chosen by the client's wireless WAN
 * filter settings.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using ELVIRIA.Windows.Client.UI.Properties;
using System.Windows.Automation.Peers;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Infrastructure.Log;

namespace ELVIRIA.Windows.Client.UI.GPSMap.View
{
    /// <summary>
    /// Interaction logic for GPSInfo.xaml
    /// </summary>
    public partial class GPSInfo : Window
    {
        /// <summary>
        /// May be null, in which case CheckButtonState leaves all three buttons disabled.
        /// </summary>
        private INetClientDLL netClientDLL;
        /// <summary>
        /// Latest reading. It stays null until ReadGPSData gets a non-null value and is set back to
        /// null when the window closes.
        /// </summary>
        private IGPSInfo m_GPSData = null;
        /// <summary>
        /// Unit choice for altitude and speed: true shows meters and KPH, false shows feet and MPH.
        /// </summary>
        private bool m_metric = true;
        /// <summary>
        /// True once ShowGPSData has displayed a valid reading, which lets Stop re-enable the Map
        /// button. ClearGpsData sets it back to false.
        /// </summary>
        private bool m_validData = false;
        private readonly ILogger m_logger;
        public GPSInfo(INetClientDLL netClient, ILogger logger)
        {
            InitializeComponent();
            netClientDLL = netClient;
            m_logger = logger;
            // Needs the buttons created by InitializeComponent and the client assigned above.
            CheckButtonState();
        }

        #region DelegateEvent
        /// <summary>
        /// Starts with all three buttons disabled. If tracking is already running, only Stop is
        /// enabled and the search animation starts; otherwise only Start is enabled. Map stays
        /// disabled until a valid reading arrives.
        /// </summary>
        private void CheckButtonState()
        {
            StartGPS.IsEnabled = false;
            StopGPS.IsEnabled = false;
            Map.IsEnabled = false;
            if (netClientDLL != null)
            {
                if (netClientDLL.IsGPSTrackingStarted())
                {
                    StartGPS.IsEnabled = false;
                    StopGPS.IsEnabled = true;
                    Map.IsEnabled = false;
                    ShowSearchForSat(true);
                }
                else
                {
                    StartGPS.IsEnabled = true;
                    StopGPS.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// The latitude and longitude are written twice: once as the map centre, joined by a tilde,
        /// and once as the marked point, joined by an underscore, at zoom level 16. Process.Start
        /// opens the result with the system's default handler.
        /// </summary>
        private void UseBingMap(string lat, string lon)
        {
            if(String.IsNullOrEmpty(lat) || String.IsNullOrEmpty(lon))
                return;
            string strMapUrl = "http://www.bing.com/maps/Default.aspx?cp=";
            const string strZoom = "&lvl=16";
            const string strBird = "&dir=0&sty=c&sp=point.";
            string url = strMapUrl + lat + "~" + lon + strZoom + strBird + lat + "_" + lon;
            Process.Start(url);
        }

        private void UseGoogleMap(string lat, string lon)
        {
            if (String.IsNullOrEmpty(lat) || String.IsNullOrEmpty(lon))
                return;
            string strMapUrl = "http://maps.google.com/maps?q=";
            // %2C is the URL-encoded comma between latitude and longitude.
            const string strSep = "%2C";
            string url = strMapUrl + lat + strSep + lon;
            Process.Start(url);
        }

        private void GPSMap_Click(object sender, RoutedEventArgs e)
        {
            string latitude = "";
            string longitude = "";
            // No map opens without a stored reading and a client.
            if (m_GPSData == null) return;
            if (netClientDLL == null) return;
            // The map URLs take a point as the decimal separator, whatever the current culture.
            latitude = m_GPSData.Latitude.ToString(CultureInfo.InvariantCulture);
            longitude = m_GPSData.Longitude.ToString(CultureInfo.InvariantCulture);
            IAPFilterCriteria filters = netClientDLL.GetAccessPointFilterCriteria(COMADAPTER_ENUM_PROVIDER_TYPE.COMADAPTER_ENUM_PROVIDER_TYPE_WIRELESS_WAN);
            // When the UseYahooMaps flag of the wireless WAN filter criteria is set, the Bing map
            // opens; otherwise the Google map opens.
            if (filters.UseYahooMaps)
            {
                UseBingMap(latitude, longitude);
            }
            else
            {
                UseGoogleMap(latitude, longitude);
            }
        }
        #endregion

        #region Window Event
        //method invoked when GPSInfo Window is loaded
        //logic applied in this method:
        //if is using any dynamic UI customization, then it applies all the UI customization styles
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //if using any UI customization, process the UI customization to apply chanages to current window
            if (ELVIRIAStartup.uicustom.IsUsingDynamicCustomizations())    //process the UI customization
            {
                ELVIRIAStartup.uicustom.ProcessUICustomization();
                ELVIRIAStartup.uicustom.ApplyUICustomization(this);
            }
        }
        #endregion

        #region Unit Handling
        // If user changes units of measurement, adjust display accordingly - source of gps data is not affected
        private void radioButtonMetric_Checked(object sender, RoutedEventArgs e)
        {
            // Both unit handlers set the unit and reformat altitude and speed right away. With no
            // valid reading, each field becomes empty.
            if (!m_metric)
            {
                m_metric = true;
            }
            txbGpsAltitude.Text = ConvertAltitude();
            txbGpsSpeed.Text = ConvertSpeed();
        }

        private void radioButtonImperial_Checked(object sender, RoutedEventArgs e)
        {
            if (m_metric)
            {
                m_metric = false;
            }
            txbGpsAltitude.Text = ConvertAltitude();
            txbGpsSpeed.Text = ConvertSpeed();
        }

        // convert altitude accordingly once radio button is changed
        private string ConvertAltitude()
        {
            // Altitude is shown as stored in meters, or multiplied by 3.28084 for feet; for
            // example, 100 gives "328.08 ft". F2 formats with the current culture.
            if (m_GPSData == null || !m_GPSData.IsGPSInfoValid)
                return "";
            if (m_metric)
                return m_GPSData.Altitude.ToString("F2") + " m";
            else
                return (m_GPSData.Altitude * 3.28084).ToString("F2") + " ft";
        }

        /// <summary>
        /// Returns null when the reading's Velocity throws NotImplementedException, so a source
        /// without speed leaves the field empty instead of failing. Other exceptions still
        /// propagate.
        /// </summary>
        private double? getVelocity()
        {
            double? ret = null;
            try
            {
                ret = m_GPSData.Velocity;
            }
            catch (NotImplementedException)
            {
            }
            return ret;
        }

        private string ConvertSpeed()
        {
            if (m_GPSData == null || !m_GPSData.IsGPSInfoValid)
                return "";
            double temp;
            double? velocity = getVelocity();
            if (velocity != null)
            {
                if (m_metric)
                {
                    // Speed is the absolute value of velocity times 2.2142857142857144, and for
                    // KPH also times 1.609344 kilometers per mile. For example, a velocity of 10
                    // gives 22.14 MPH or 35.64 KPH.
                    temp = Math.Abs(2.2142857142857144 * 1.609344 * (double)velocity);
                    return temp.ToString("F2") + " KPH";
                }
                else
                {
                    temp = Math.Abs(2.2142857142857144 * (double)velocity);
                    return temp.ToString("F2") + " MPH";
                }
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion

        #region GPSData Converter
        // convert latitude or longitude into degree, minute ,second
        public string ConvDecimal2DMS(double coord)
        {
            // Drops the sign and keeps whole degrees, whole minutes and truncated whole seconds;
            // the hemisphere letter is added separately by LatDirection or LonDirection. For
            // example, 47.6062 gives 47 degrees, then 0.6062*60 = 36.372 gives 36 minutes, then
            // 0.372*60 = 22.32 gives 22 seconds, shown as 47°36'22".
            int degrees;
            double value = Math.Abs(coord);
            degrees = (int)value;
            string strDeg = degrees.ToString();

            double deg = value % 1;
            double minutes = deg * 60;
            degrees = (int)minutes;
            string strMin = degrees.ToString();

            double diffMin = minutes % 1;
            double seconds = diffMin * 60;
            degrees = (int)seconds;
            string strSec = degrees.ToString();

            return strDeg + "°" + strMin + "'" + strSec + "\"";
        }

        // direction for latitude
        public string LatDirection(double coord)
        {
            // Positive gives N, negative gives S and exactly zero gives C. LonDirection follows
            // the same rule with E and W.
            string direct = "";
            if (coord > 0)
                direct = "N";
            else
                direct = "S";

            if (coord == 0)
                direct = "C"; // center

            return direct;
        }

        // direction for longitude
        public string LonDirection(double coord)
        {
            string direct = "";
            if (coord > 0)
                direct = "E";
            else
                direct = "W";

            if (coord == 0)
                direct = "C"; // center

            return direct;
        }

        // direction for latitude + direction for longitude
        private string InterCardinalDirection(double coordlat, double coordlon)
        {
            // Joins both letters; for example, 10 and -20 give "NW". A zero on either axis puts C
            // in that position.
            string strLat = LatDirection(coordlat);
            string strLon = LonDirection(coordlon);

            return strLat + strLon;
        }

        /// <summary>
        /// Works on the absolute heading, so -45 reads as NE. Exact multiples of 90 map to N, E, S
        /// or W, and both 0 and 360 give N. Values inside a quadrant give NE, SE, SW or NW, and
        /// values above 360 leave the string empty.
        /// </summary>
        private string Heading2Text(double direction)
        {
            string headText = "";
            double dir = Math.Abs(direction);

            if (dir > 0 && dir < 90)
                headText = "NE";
            else if (dir > 90 && dir < 180)
                headText = "SE";
            else if (dir > 180 && dir < 270)
                headText = "SW";
            else if (dir > 270 && dir < 360)
                headText = "NW";

            if (dir == 0 || dir == 360)
                headText = "N";
            if (dir == 90)
                headText = "E";
            if (dir == 180)
                headText = "S";
            if (dir == 270)
                headText = "W";

            return headText;
        }

        /// <summary>
        /// W or S makes the result negative. Degrees and minutes are floored while seconds keep
        /// their fraction. For example, S, 33, 52, 4.8 gives -(33 + 52/60 + 4.8/3600) = -33.868.
        /// </summary>
        private double DMSToDecimal(String hemisphere, double degrees, double minutes, double seconds)
        {
            double coordValue = 0.0;
            double sign = 1.0;
            if (hemisphere.Equals("W") || hemisphere.Equals("S"))
                sign = -1.0;
            coordValue = sign * (Math.Floor(degrees) + Math.Floor(minutes) / 60 + seconds / 3600);

            return coordValue;
        }
        #endregion

        #region Set & get GPS data
        // store the GPS data into the window
        public void ReadGPSData(IGPSInfo gpsData)
        {
            // A null argument is ignored, so the previous reading stays on screen.
            if (gpsData != null)
            {
                m_GPSData = gpsData;
                ShowGPSData();
            }
        }

        // show GPS location data once found
        public void ShowGPSData()
        {
            // A missing or invalid reading clears every field and shows the no-satellite message.
            // The search animation and the button states are left as they were.
            if (m_GPSData == null || !m_GPSData.IsGPSInfoValid)
            {
                ClearGpsData();
                txbGpsStatus.Text = Properties.Resources.GPSNoSatFound;
                return;
            }
            // Stopping the search animation sets the idle status text, which the next line
            // replaces with the current-position caption.
            ShowSearchForSat(false);
            m_validData = true;
            txbGpsStatus.Text = Properties.Resources.GPSCurrentPosition;
            txbGpsLatitude.Text = ConvDecimal2DMS(m_GPSData.Latitude) + " " + LatDirection(m_GPSData.Latitude);
            txbGpsLongitude.Text = ConvDecimal2DMS(m_GPSData.Longitude) + " " + LonDirection(m_GPSData.Longitude);
            txbCOMport.Text = m_GPSData.NMEACOMPort;
            // Each remaining field is read inside its own try, so a property the source does not
            // provide blanks only that field and writes a note to the console.
            try
            {
                txbGpsNumSat.Text = m_GPSData.NumSatellites.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine("error satellite number is not support: " + e.Message);
                txbGpsNumSat.Text = string.Empty;
            }
            try
            {
                txbGpsAltitude.Text = ConvertAltitude();
            }
            catch (Exception e)
            {
                Console.WriteLine("error altitude is not support: " + e.Message);
                txbGpsAltitude.Text = string.Empty;
            }
            try
            {
                txbGpsDirection.Text = Heading2Text(m_GPSData.Heading);
            }
            catch (Exception e)
            {
                Console.WriteLine("error Direction is not support: " + e.Message);
                txbGpsDirection.Text = string.Empty;
            }
            try
            {
                txbGpsSpeed.Text = ConvertSpeed();
            }
            catch (Exception e)
            {
                Console.WriteLine("error speed is not support: " + e.Message);
                txbGpsSpeed.Text = string.Empty;
            }
            //at least one of data is valid, enable the button
            if(!Map.IsEnabled)
                Map.IsEnabled = true;
        }
        #endregion

        #region GPS Button Event
        // start tracking for the GPS location data
        private void btnStartGPS_Click(object sender, RoutedEventArgs e)
        {
            // Clears the fields and logs the request even when tracking is already running. Only a
            // stopped tracker is started, and the buttons then switch to Start off, Stop on and
            // Map off.
            ClearGpsData();
            m_logger.LogInfo("+++GPS+++ Start gps tracking.");
            if (!netClientDLL.IsGPSTrackingStarted())
            {
                netClientDLL.StartGPSTracking();
                ShowSearchForSat(true);
                StartGPS.IsEnabled = false;
                if (!StopGPS.IsEnabled)
                    StopGPS.IsEnabled = true;
                if (Map.IsEnabled)
                    Map.IsEnabled = false;
            }
        }

        /// <summary>
        /// TryFindResource returns null when FlashSearchSat is not defined, and then only the text
        /// changes. Begin is called with isControllable true, which the later Stop call needs in
        /// order to halt the animation on txbGpsStatus.
        /// </summary>
        private void ShowSearchForSat(bool startSearch)
        {
            if (startSearch)
            {
                txbGpsStatus.Text = Properties.Resources.GPSSearchforSat;
                Storyboard flash = this.TryFindResource("FlashSearchSat") as Storyboard;
                if (flash != null)
                {
                    flash.Begin(txbGpsStatus, true);
                }
            }
            else
            {
                Storyboard flash = this.TryFindResource("FlashSearchSat") as Storyboard;
                if (flash != null)
                {
                    flash.Stop(txbGpsStatus);
                }
                //Restore the status text to normal when flashing stops
                txbGpsStatus.Text = Properties.Resources.GPSStatusIdle;
            }
        }

        // stop tracking for GPSc location data
        private void btnStopGPS_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing unless tracking is running. Map is re-enabled only if a valid reading
            // has been shown since the last clear.
            if (netClientDLL.IsGPSTrackingStarted())
            {
                //Restore the status text to normal when flashing stops
                ShowSearchForSat(false);
                netClientDLL.StopGPSTracking();
                StopGPS.IsEnabled = false;
                if (!StartGPS.IsEnabled)
                    StartGPS.IsEnabled = true;
                if (m_validData)
                    Map.IsEnabled = true;
            }
        }

        // pop up the warning window when no sat found
        private void SatelliteLockFail()
        {
            // Logs the failure, then shows a modal Windows Forms message box with an OK button and
            // an exclamation icon.
            m_logger.LogError("+++GPS+++ can't get satellite lock");
            string message = Properties.Resources.GPSNoSatFound;
            string caption = Properties.Resources.GPSWarningMessage;
            System.Windows.Forms.MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        // clear the old data once new start location search
        private void ClearGpsData()
        {
            // Resets m_validData along with the text fields, so Stop will not re-enable Map until
            // a new valid reading is shown.
            m_validData = false;
            txbGpsLatitude.Text = string.Empty;
            txbGpsLongitude.Text = string.Empty;
            txbGpsNumSat.Text = string.Empty;
            txbGpsAltitude.Text = string.Empty;
            txbGpsDirection.Text = string.Empty;
            txbGpsSpeed.Text = string.Empty;
            txbCOMport.Text = string.Empty;
        }
        #endregion

        #region Close Event
        // clear the GPS data when the window is closed
        public void Window_Closed()
        {
            // Drops the stored reading, so later map clicks and unit switches find nothing to
            // show.
            ClearGpsData();
            m_GPSData = null;
            return;
        }
        #endregion
    }
}
