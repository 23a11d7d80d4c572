using System.Collections.Generic;

namespace ELVIRIA.Windows.Client.UI
{
    public static class EmptyExtensions
    {
        /// <summary>
        /// True for null or "".
        /// </summary>
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// True for null or a dictionary without entries.
        /// </summary>
        public static bool IsEmpty(this Dictionary<string, string> value)
        {
            return value == null || value.Count == 0;
        }
    }
}
