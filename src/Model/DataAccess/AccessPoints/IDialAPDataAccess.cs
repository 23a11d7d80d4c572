/*
 * Declares the queries that the dial dialogs make against the dial access-point database. Country
 * and region lists come back at once through out parameters. City and access-point searches return
 * only whether the request was made and send their results through callbacks. Country dialling
 * rules are looked up directly by code or by name.
 */
using System;
using System.Collections.Generic;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints.NetClientDLL;
using ELVIRIAWindowsClientCOMAdapterServerLib;

namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// The dial access-point database as the dial dialogs query it. Query calls return false when
    /// the request could not be made; otherwise they answer through the callback.
    /// </summary>
    public interface IDialAPDataAccess
    {
        DialDBVersion DialDBVersion { get; }
        void SetAccessPointFilterCriteria(IAPFilterCriteria apFilterCriteria);
        void RegisterForInitializationComplete(Action<bool> initializationComplete);
        /// <summary>
        /// Both lists are filled in one call, and the region map is keyed by country name.
        /// </summary>
        void GetCountryNamesAndRegionNames(out IList<DialCountryData> countryNames, out IDictionary<string, DialRegionsData> countryNameToRegionMap);
        bool GetCities(string country, Action<string, string, bool, IList<string>> callback);
        bool GetCities(string country, string region, Action<string, string, bool, IList<string>> callback);
        /// <summary>
        /// The overloads narrow the search from an area code to an area code plus an exchange code.
        /// </summary>
        bool GetAccessPointsFoundWith(string country, string areaCode, Action<string, bool, IList<DialAccessPoint>> callback);
        bool GetAccessPointsFoundWith(string country, string areaCode, string exchangeCode, Action<string, bool, IList<DialAccessPoint>> callback);
        bool GetAccessPointsFoundIn(string country, Action<string, bool, IList<DialAccessPoint>> callback);
        /// <summary>
        /// Each overload adds one more place level: country, then region, then city.
        /// </summary>
        bool GetAccessPointsFoundIn(string country, string region, Action<string, bool, IList<DialAccessPoint>> callback);
        bool GetAccessPointsFoundIn(string country, string region, string city, Action<string, bool, IList<DialAccessPoint>> callback);
        /// <summary>
        /// Unlike the searches, this returns nothing, so any failure can only come through the
        /// callback's bool.
        /// </summary>
        void GetDialAuthData(IList<DialAccessPoint> accessPoints, Action<bool, IList<DialAPAuthData>> callback);
        /// <summary>
        /// The code is the two-letter form found in DialAccessPoint.CountryCode.
        /// </summary>
        DialCountryData GetDialCountryDataByCountryCode(string countryCode);
        DialCountryData GetDialCountryDataByCountryName(string countryName);
    }
}
