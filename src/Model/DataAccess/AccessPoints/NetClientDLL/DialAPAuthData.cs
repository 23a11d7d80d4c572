namespace ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints.NetClientDLL
{
    /// <summary>
    /// The authentication data of one chosen dial-in number, completed by the dial dialog with how
    /// the number is dialled.
    /// </summary>
    public class DialAPAuthData
    {
        private readonly string m_numberToDial;
        private string m_formattedDialNumber;
        private int m_format;
        private string m_cityName;
        private string m_regionName;

        public DialAPAuthData(string numberToDial)
        {
            m_numberToDial = numberToDial;
        }

        public string GetNumberToDial()
        {
            return m_numberToDial;
        }

        public void SetFormattedDialNumber(string formattedDialNumber)
        {
            m_formattedDialNumber = formattedDialNumber;
        }

        public void SetFormat(int format)
        {
            m_format = format;
        }

        public void SetCityName(string cityName)
        {
            m_cityName = cityName;
        }

        public void SetRegionName(string regionName)
        {
            m_regionName = regionName;
        }
    }
}
