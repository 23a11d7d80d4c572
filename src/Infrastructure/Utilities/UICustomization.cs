using System.Windows;
using ELVIRIA.Windows.Client.Infrastructure.Log;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    /// <summary>
    /// Customer branding of texts, tile names and styles. No customisation package ships with
    /// this version, so every lookup answers "not customised" and the program's own look stays.
    /// </summary>
    public class UICustomization
    {
        private readonly ILogger m_logger;

        public UICustomization(ILogger logger)
        {
            m_logger = logger;
        }

        public void ProcessUICustomization()
        {
            m_logger.LogDebug("No UI customization is installed.");
        }

        /// <summary>
        /// The customised string key, or null when it is not customised.
        /// </summary>
        public string LoadResourceString(string key)
        {
            return null;
        }

        public bool IsUsingDynamicCustomizations()
        {
            return false;
        }

        public void ApplyUICustomization(FrameworkElement element)
        {
        }

        /// <summary>
        /// The customised text of the control controlName in element, or null when it is not customised.
        /// </summary>
        public string GetResourceControlText(FrameworkElement element, string controlName)
        {
            return null;
        }

        public string GetTileName(FrameworkElement element, string defaultName)
        {
            return defaultName;
        }
    }
}
