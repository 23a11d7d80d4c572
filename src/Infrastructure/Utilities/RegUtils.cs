using System;
using Microsoft.Win32;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    /// <summary>
    /// Reads values under the product key HKEY_CURRENT_USER\Software\SOLRIVO\NetClient. A missing
    /// key or value gives the caller's default.
    /// </summary>
    public static class RegUtils
    {
        private const string ProductKey = @"Software\SOLRIVO\NetClient";

        /// <summary>
        /// Full name, with hive, of subKey under the product key, as Registry.GetValue/SetValue take it.
        /// </summary>
        public static string GetAGNCSubKeyPath(RegistryKey root, string subKey)
        {
            return KeyPath(root.Name, subKey);
        }

        /// <summary>
        /// The string value, or null when it is absent or not a string.
        /// </summary>
        public static string GetString(string subKey, string valueName)
        {
            return GetValue(subKey, valueName) as string;
        }

        public static int GetDWORD(string subKey, string valueName, int defaultValue)
        {
            object value = GetValue(subKey, valueName);
            return value is int ? (int)value : defaultValue;
        }

        private static string KeyPath(string hive, string subKey)
        {
            return hive + @"\" + ProductKey + (string.IsNullOrEmpty(subKey) ? "" : @"\" + subKey);
        }

        private static object GetValue(string subKey, string valueName)
        {
            try
            {
                // Null when the key is missing, the default (null) when only the value is.
                return Registry.GetValue(KeyPath("HKEY_CURRENT_USER", subKey), valueName, null);
            }
            catch (PlatformNotSupportedException)
            {
                // A system without a registry has no value either.
                return null;
            }
        }
    }
}
