/*
 * Converts a DialAccessPoint into a short call-type label for one-way WPF binding, while
 * ConvertBack returns DependencyProperty.UnsetValue so no value flows back.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    public class DialCallTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a DialAccessPoint, otherwise the cast throws.
            var ap = (DialAccessPoint)value;
            var description = "";
            // Nationwide ISDN without VA1 gives "ISDN-only nationwide", other nationwide points
            // give "nationwide", local band 3 gives "local [3]", and no band gives "".
            if (ap.IsNationwide)
            {
                if (ap.IsISDN && !ap.IsVA1)
                {
                    description = Append(description, "ISDN-only");
                }
                description = Append(description, "nationwide");
            }
            else
            {
                if (ap.LocalBand.HasValue)
                {
                    description = "local [" + ap.LocalBand.Value + "]";
                }
            }
            return description;
        }

        private static string Append(string original, string newValue)
        {
            // A space is added only after existing text, so the first word has none before it.
            return (original != null && original.Length > 0) ? original + " " + newValue : newValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }
    }
}
