#region Using declarations

using System;
using System.Globalization;
using System.Windows.Data;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Inverts a boolean in both directions, for bindings that need the opposite of a flag.
    /// </summary>
    public class NotConverter : IValueConverter
    {
        #region IValueConverter Members

        // Data Type -> XAML Display
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool; null or any other type makes the unboxing throw.
            return (!(bool)value);
        }

        // XAML Display -> Data Type
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (!(bool)value);
        }

        #endregion
    }
}
