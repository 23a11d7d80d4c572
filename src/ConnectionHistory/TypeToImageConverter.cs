/*
 * Turns a bound ConnectionType value into an image from the cache under ../Images/.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace ELVIRIA.Windows.Client.UI.ConnectionHistory
{
    public class TypeToImageConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The unboxing cast needs a boxed ConnectionType: null throws NullReferenceException and
        /// any other type throws InvalidCastException. Ethernet and Broadband share an image, while
        /// None, Info, Start and Stop leave the file name empty.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var type = (ConnectionType)value;
            var result = string.Empty;
            switch (type)
            {
                case ConnectionType.WiFi:
                    result = "APDirWi-Fi.png";
                    break;
                case ConnectionType.Ethernet:
                    result = "APDirEthernet.png";
                    break;
                case ConnectionType.Broadband:
                    result = "APDirEthernet.png";
                    break;
                case ConnectionType.Dial:
                    result = "APDirDial.png";
                    break;
                case ConnectionType.Mobile:
                    result = "network.png";
                    break;
                case ConnectionType.VPN:
                    result = "vpn.png";
                    break;
                case ConnectionType.Error:
                    result = "error.png";
                    break;
                case ConnectionType.SMSAlert:
                    result = "warn.png";
                    break;
                case ConnectionType.NewInstall:
                    result = "new-install.png";
                    break;
            }

            return ELVIRIAImageCache.GetImage("../Images/", result);
        }

        /// <summary>
        /// One way only: UnsetValue tells the binding that nothing is written back.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
        #endregion
    }
}
