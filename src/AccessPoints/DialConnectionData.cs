/*
 * Holds the dial settings picked in the UI behind the IDialConnectionData interface: prefix,
 * modem, selected access points, location names, area and exchange codes, and the search mode.
 * Each setter only stores its argument and each getter returns it unchanged, with no validation,
 * so nulls and empty strings pass through as given. Any unset string reads back as null and the
 * search mode as false.
 */
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints.NetClientDLL;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using System.Collections.Generic;
using System.Linq;

namespace ELVIRIA.Windows.Client.UI.AccessPoints {

    public class DialConnectionData : IDialConnectionData {
        private string m_dialPrefix;
        private string m_modemName;
        /// <summary>
        /// Kept as System.Array because GetSelectedAccessPoints returns that type.
        /// </summary>
        private System.Array m_selectedAccessPoints;
        private string m_selectedAreaCode;
        private string m_selectedCountryName;
        private string m_selectedRegionName;
        private string m_selectedCityName;
        /// <summary>
        /// Stays false until SetIsSearchByLocation is called.
        /// </summary>
        private bool m_isSearchByLocation;
        private string m_selectedExchangeCode;

        public void SetExchangeCode(string exchangeCode) {
            m_selectedExchangeCode = exchangeCode;
        }

        public void SetDialPrefix(string prefix) {
            m_dialPrefix = prefix;
        }

        public void SetModemName(string name) {
            m_modemName = name;
        }

        public void SetSelectedAccessPoints(IList<DialAPAuthData> selectedAPs) {
            // ToArray copies the list, so later changes to the caller's list are not seen here,
            // and a null list throws ArgumentNullException.
            m_selectedAccessPoints = selectedAPs.ToArray();
        }

        public void SetSelectedAreaCode(string areaCode) {
            m_selectedAreaCode = areaCode;
        }

        public void SetSelectedCityName(string cityName) {
            m_selectedCityName = cityName;
        }

        public void SetSelectedCountryName(string countryName) {
            m_selectedCountryName = countryName;
        }

        public void SetSelectedRegionName(string regionName) {
            m_selectedRegionName = regionName;
        }

        public void SetIsSearchByLocation(bool value) {
            m_isSearchByLocation = value;
        }

        public string GetDialPrefix() {
            return m_dialPrefix;
        }

        public string GetModemName() {
            return m_modemName;
        }

        /// <summary>
        /// Returns the stored array itself, so changes a caller makes to its elements also show up
        /// in later calls.
        /// </summary>
        public System.Array GetSelectedAccessPoints() {
            return m_selectedAccessPoints;
        }

        public string GetSelectedAreaCode() {
            return m_selectedAreaCode;
        }

        public string GetSelectedCityName() {
            return m_selectedCityName;
        }

        public string GetSelectedCountryName() {
            return m_selectedCountryName;
        }

        public string GetSelectedRegionName() {
            return m_selectedRegionName;
        }

        public bool IsSearchByLocation() {
            return m_isSearchByLocation;
        }

        public string GetSelectedExchangeCode() {
            return m_selectedExchangeCode;
        }
    }
}
