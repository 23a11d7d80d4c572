/*
 * Read-only contract: an implementer supplies the dial prefix, modem name, selected access points
 * and selected location fields, plus whether the search was by location.
 */
namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints.NetClientDLL
{
    /// <summary>
    /// The dial-in choices handed to a connection.
    /// </summary>
    public interface IDialConnectionData
    {
        string GetDialPrefix();
        string GetModemName();
        System.Array GetSelectedAccessPoints();
        string GetSelectedAreaCode();
        string GetSelectedCityName();
        string GetSelectedCountryName();
        string GetSelectedRegionName();
        bool IsSearchByLocation();
        string GetSelectedExchangeCode();
    }
}
