/*
 * Maps a ModemType value to its display text, such as "v.92", for one-way WPF binding, while
 * ConvertBack returns DependencyProperty.UnsetValue so nothing is written back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    public class DialModemTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed ModemType, otherwise the unboxing cast throws.
            var modemType = (ModemType)value;
            string text;
            switch (modemType)
            {
                case ModemType.V92:
                    text = "v.92";
                    break;
                case ModemType.V90:
                    text = "v.90";
                    break;
                case ModemType.V34:
                    text = "v.34";
                    break;
                case ModemType.V32:
                    text = "v.32";
                    break;
                // Any other ModemType value, including numbers with no named member, shows as an
                // empty string.
                default:
                    text = "";
                    break;
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
