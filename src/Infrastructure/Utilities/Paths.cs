using System;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    public static class Paths
    {
        /// <summary>
        /// The folder of the executable, ending with a separator.
        /// </summary>
        public static string ApplicationPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
