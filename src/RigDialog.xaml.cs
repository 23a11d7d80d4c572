/*
 * Presents a choice between Production and QA rig settings kept in the current user's registry.
 * The constructor reads the V4 rig list to preselect a radio button. OK either removes both rig
 * list values (Production) or writes fixed V4 and V6 lists (QA), then sets the rig override
 * property on the NetClient DLL and closes the dialog.
 */
using System;
using System.Windows;
using ELVIRIA.Windows.Client.Infrastructure.Log;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using Microsoft.Win32;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for RigDialog.xaml
    /// </summary>
    public partial class RigDialog : Window
    {
        private const string m_settings  = @"Settings";
        private const string m_rigListV4 = @"RigListV4";
        private const string m_rigListV6 = @"RigListV6";
        private readonly ILogger m_logger;
        internal INetClientDLL netClientDLL;

        public RigDialog(ILogger logger)
        {
            m_logger = logger;
            netClientDLL = INetClientDLLFactory.GetDll;
            InitializeComponent();
            try
            {
                // A missing value yields String.Empty, which selects Production; any stored V4
                // list selects QA. Registry errors are only logged, and the dialog still opens.
                string rigList = (string)Registry.GetValue(RegUtils.GetAGNCSubKeyPath(Registry.CurrentUser, m_settings), m_rigListV4, String.Empty);
                if (rigList.IsEmpty())
                {
                    Production.IsChecked = true;
                }
                else
                {
                    QA.IsChecked = true;
                }
            }
            catch(Exception ex)
            {
                m_logger.LogError("Exception: Registry.GetValue Rig" + ex.Message);
            }
        }
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (Production.IsChecked == true)
            {
                string subKey = @"Software\SOLRIVO\NetClient\Settings";
                using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey, true))
                {
                    // A missing subkey means there are no rig list values to remove, so nothing is
                    // done.
                    if (rk != null)
                    {
                        // Each value is checked first because the single-argument DeleteValue
                        // throws when the value does not exist.
                        if (rk.GetValue(m_rigListV4) != null)
                            rk.DeleteValue(m_rigListV4);
                        if (rk.GetValue(m_rigListV6) != null)
                            rk.DeleteValue(m_rigListV6);
                    }
                }
            }
            else if (QA.IsChecked == true)
            {
                Registry.SetValue(RegUtils.GetAGNCSubKeyPath(Registry.CurrentUser, m_settings), m_rigListV4, "203.0.113.173, 203.0.113.207, 203.0.113.224");
                Registry.SetValue(RegUtils.GetAGNCSubKeyPath(Registry.CurrentUser, m_settings), m_rigListV6, "2001:db8::140");

            }
            // This runs whichever branch was taken, including when neither button is checked.
            netClientDLL.SetProperty(ELVIRIAWindowsClientCOMAdapterServerLib.COMADAPTER_PROPERTIES.CAP_PROP_RIG_OVERRIDE, true);
            Close();
        }
    }
}
