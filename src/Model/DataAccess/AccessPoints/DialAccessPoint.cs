namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints
{
    /// <summary>
    /// One dial-in number of the dial access-point database.
    /// </summary>
    public class DialAccessPoint
    {
        public string PhoneNumber { get; internal set; }
        public string CityName { get; internal set; }
        public string RegionName { get; internal set; }
        public string Comment { get; internal set; }
        public ModemType ModemType { get; internal set; }
        /// <summary>Local calling band; null for numbers without one.</summary>
        public int? LocalBand { get; internal set; }
        public bool IsNationwide { get; internal set; }
        public bool IsISDN { get; internal set; }
        public bool IsVA1 { get; internal set; }
        public bool IsFlatDial { get; internal set; }
        /// <summary>Two-letter country code, e.g. "US".</summary>
        public string CountryCode { get; internal set; }
        public NPAType NpaType { get; internal set; }
    }

    public enum ModemType
    {
        V92,
        V90,
        V34,
        V32
    }

    /// <summary>
    /// Kind of a North American numbering plan number, which decides its default dial format.
    /// </summary>
    public enum NPAType
    {
        NPA_TOLLFREE,
        NPA_NATIONAL,
        NPA_TOLL,
        NPA_TOLLDIALLING,
        NPA_TOLLDIRECTORY
    }
}
