using System;
using System.Globalization;
using System.Windows.Data;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    /// <summary>
    /// Shows a ModemType as its short standard name, for example V92 as "v.92".
    /// </summary>
    public class DialModemTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if the binding passes anything other than a ModemType.
            var old = (ModemType)value;
            string newVal;
            switch (old)
            {
                case ModemType.V92:
                    newVal = "v.92";
                    break;
                case ModemType.V90:
                    newVal = "v.90";
                    break;
                case ModemType.V34:
                    newVal = "v.34";
                    break;
                case ModemType.V32:
                    newVal = "v.32";
                    break;
                // Any other modem type shows an empty string, not an error.
                default:
                    newVal = "";
                    break;
            }
            return newVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
