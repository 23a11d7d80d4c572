using System;
using System.Collections.Generic;

namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// A country's dialling rules.
    /// </summary>
    public class DialCountryData
    {
        public string CountryName { get; internal set; }
        /// <summary>True for a country of the North American numbering plan.</summary>
        public bool IsNANP { get; internal set; }
        /// <summary>National (long distance) dialling prefix.</summary>
        public string NDD { get; internal set; }
        /// <summary>International dialling prefix.</summary>
        public string IDD { get; internal set; }
        /// <summary>Country calling code.</summary>
        public string CCITT { get; internal set; }
        public bool FlatDial { get; internal set; }
    }

    public class DialRegionsData
    {
        public IList<string> RegionsNames { get; internal set; }
    }

    public class DialDBVersion
    {
        public DateTime PublicationDate { get; internal set; }
    }
}
