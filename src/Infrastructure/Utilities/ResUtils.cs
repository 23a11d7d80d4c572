using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Windows.Media.Imaging;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    public static class ResUtils
    {
        private static readonly Dictionary<string, ResourceManager> managers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// Loads an image from the program's Images folder by file name; null on failure.
        /// </summary>
        public static BitmapImage LoadImage(string name)
        {
            return LoadImage("Images/", name);
        }

        /// <summary>
        /// Loads the image relativePath + name from the program's resources ("../Images/" from a
        /// subfolder means the Images folder); null on failure.
        /// </summary>
        public static BitmapImage LoadImage(string relativePath, string name)
        {
            try
            {
                return new BitmapImage(new Uri(new Uri("pack://application:,,,/"), relativePath + name));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The string name from the resources with base name resourcesNamespace in assembly, or
        /// null when there is no such string.
        /// </summary>
        public static string GetResString(string resourcesNamespace, Assembly assembly, string name)
        {
            ResourceManager manager;
            lock (managers)
            {
                string key = resourcesNamespace + ", " + assembly.FullName;
                if (!managers.TryGetValue(key, out manager))
                {
                    manager = new ResourceManager(resourcesNamespace, assembly);
                    managers.Add(key, manager);
                }
            }
            return manager.GetString(name);
        }
    }
}
