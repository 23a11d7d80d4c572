/*
 * Builds the About window's contents once, in the constructor: the product name and process
 * bitness from the executing assembly's attributes, then detail lines appended to one TextBlock
 * from the registry, the INetClientDLL property getter and files under the application path.
 * Optional lines are added in a fixed order and each is skipped when its value is empty. The
 * Loaded and Closed handlers pair a subscription to the main window's color-scheme event, and
 * ColorSchemeChange switches the styling between high-contrast and normal display.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;
using System.Diagnostics;
using ELVIRIAWindowsClientCOMAdapterServerLib;
using ELVIRIA.Windows.Client.Infrastructure.Utilities;
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;

namespace ELVIRIA.Windows.Client.UI
{
	/// <summary>
	/// Interaction logic for AboutDialog.xaml
	/// </summary>
	public partial class AboutDialog : Window
	{
		public AboutDialog(INetClientDLL netClientDLL)
		{
			InitializeComponent();
			CustomIcon.LoadCustomIcon(this);
           
			// Get the title from the executing assembly.
			Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Each lookup is indexed at [0], so the assembly must carry every one of these
			// attributes; a missing one gives an empty array and the constructor throws before the
			// window is filled.
			AssemblyTitleAttribute assemblyTitle =
				(AssemblyTitleAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0];
			AssemblyProductAttribute assemblyProduct =
				 (AssemblyProductAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0];
			AssemblyCopyrightAttribute assemblyCopyright =
				 (AssemblyCopyrightAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0];
			AssemblyCompanyAttribute assemblyCompany =
				 (AssemblyCompanyAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0];
			AssemblyDescriptionAttribute assemblyDesc =
				 (AssemblyDescriptionAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0];
			AssemblyInformationalVersionAttribute assemblyVersion =
				 (AssemblyInformationalVersionAttribute)executingAssembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false)[0];



			// The localized "AboutDialogAbout" string must hold a {0} placeholder, which receives
			// the product name.
			Title = string.Format(Globals.MainWindow.GetString("AboutDialogAbout"), assemblyProduct.Product);

			TitleDetails.TextWrapping = TextWrapping.Wrap;

			// determine if the client is 64 bit or 32 bit
			if (IntPtr.Size == 8)
			{
				// IntPtr.Size reports the running process's pointer width, so a 32-bit build on
				// 64-bit Windows still shows "(32-bit)".
				TitleDetails.Text = assemblyProduct.Product + " (64-bit)";
			}
			else
			{
				TitleDetails.Text = assemblyProduct.Product + " (32-bit)";
			}

			String version = assemblyVersion.InformationalVersion;

			// The edition is the PackageType value under the CurrentInstall registry key,
			// formatted into the localized "Edition" line below.
			String edition = RegUtils.GetString("CurrentInstall", "PackageType");

			String apDir = string.Empty;
			String packageId = string.Empty;
			String sqliteVersion = string.Empty;
			String windowsEdition = string.Empty;
			String windowsVersion = string.Empty;
			String virtualMachineName = string.Empty;

			AddLinesTxtblock(AboutDetails, string.Format(Globals.MainWindow.GetString("AboutDialogVersion"),version));
			// All details are Run inlines in the same TextBlock with no separators of their own,
			// so the newlines here put the edition on its own line after the version.
			AddLinesTxtblock(AboutDetails, string.Format("\n" + Globals.MainWindow.GetString("Edition") + "\n", edition));
			ZLImage.Visibility = Visibility.Hidden;
            // Convert.ToString turns a null property into an empty string, so a property the
            // adapter does not supply is dropped by the IsNullOrEmpty checks below.
            packageId = System.Convert.ToString(netClientDLL.GetProperty(COMADAPTER_PROPERTIES.PACKAGE_ID));
            sqliteVersion = System.Convert.ToString(netClientDLL.GetProperty(COMADAPTER_PROPERTIES.SQLITE_VERSION));
            windowsEdition = System.Convert.ToString(netClientDLL.GetProperty(COMADAPTER_PROPERTIES.WINDOWS_EDITION));
            windowsVersion = System.Convert.ToString(netClientDLL.GetProperty(COMADAPTER_PROPERTIES.WINDOWS_VERSION));
            virtualMachineName = System.Convert.ToString(netClientDLL.GetProperty(COMADAPTER_PROPERTIES.VIRTUAL_MACHINE_NAME));
            
            string productVersion;
            string fileVersion;
            bool opswatVersionFound = GetOPSWATVersion(out productVersion, out fileVersion);
		
			// The endpoint-security line needs both NetLPE.DLL and libwaapi.dll in the Opswat
			// subfolder; both checks always run, and the version pair comes only from
			// libwaapi.dll.
			if (IsLpeInstalled() & opswatVersionFound)
			{
				AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("EndpointSecurity") +
						  " " + productVersion + ", " + fileVersion + "\n");
			}
	
			if (!string.IsNullOrEmpty(apDir))
			{
				AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("AccesspointDirectory") +
						  " " + apDir + "\n");
			}
			if (!string.IsNullOrEmpty(packageId))
			{
				AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("PackageId") +
						  " " + packageId + "\n");
			}
			if (!string.IsNullOrEmpty(sqliteVersion))
			{
				AddLinesTxtblock(AboutDetails, "SQLite" +
						  " " + sqliteVersion + "\n");
			}
			if (!string.IsNullOrEmpty(windowsEdition))
			{
				AddLinesTxtblock(AboutDetails, "Windows Edition" +
						  " " + windowsEdition + "\n");
			}
			if (!string.IsNullOrEmpty(windowsVersion))
			{
				AddLinesTxtblock(AboutDetails, "Windows Version" +
						  " " + windowsVersion + "\n");
			}

			if (!string.IsNullOrEmpty(virtualMachineName))
			{
				AddLinesTxtblock(AboutDetails, "Virtual Machine" +
			             " " + virtualMachineName + "\n");
			}

			Hyperlink licenseLink = new Hyperlink(new Run(Globals.MainWindow.GetString("PublicLicenseLinkText")));
			licenseLink.NavigateUri = new Uri("https://opensource.org/licenses/MS-PL");
			licenseLink.Click += new RoutedEventHandler(HandleLinkClick);
			
			AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("LicenseText1") + "\n");
			AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("LicenseText2") + " ");

			// When either PLAP flag is set the license target is shown as plain text, so no
			// clickable link and no process launch are offered.
			if (Globals.RunningAsPLAP || Globals.RunningWithPLAP)
			{
				AddLinesTxtblock(AboutDetails, Globals.MainWindow.GetString("PublicLicenseLinkText"));
			}
			else
			{
				AboutDetails.Inlines.Add(licenseLink);
			}

			Copyright.TextWrapping = TextWrapping.Wrap;
			// White is the normal-contrast default; ColorSchemeChange replaces it with the system
			// window-text brush under high contrast.
			Copyright.Foreground = new SolidColorBrush(Colors.White);
			Copyright.Text = assemblyCopyright.Copyright;
        }

		
		/// <summary>
		/// Passes the link's URI to Process.Start and marks the routed event handled so it does not
		/// bubble further.
		/// </summary>
		private void HandleLinkClick(object sender, RoutedEventArgs e)
		{
			Hyperlink hl = (Hyperlink)sender;
			Process.Start(new ProcessStartInfo(hl.NavigateUri.ToString()));
			e.Handled = true;
		}

		private bool IsLpeInstalled()
		{
			bool bLpePresent = false;
			bool bFlagStatus = true;

			// Condition for to check the Lpe Installation
			if(bFlagStatus)
			{
				bFlagStatus = false;
				// The path is joined without a separator, so Paths.ApplicationPath must end with
				// one.
				string fullLpePath = Paths.ApplicationPath + "Opswat\\NetLPE.DLL";
				
				// Lpe Present in the location - Means Opswat gears( Lpe and waApi ) installed
				if (File.Exists(fullLpePath))
				{
					bLpePresent = true;
				}
			}
			return bLpePresent;
			
		}

		/// <summary>
		/// To Write the lines to About Dialogue
		/// </summary>
		private void AddLinesTxtblock(TextBlock textBlock, string txtLine)
		{
			textBlock.Inlines.Add(new Run(txtLine));
		}

		/// <summary>
		/// To Read and Retrieve the OpSwat version from Client
		/// </summary>
		public bool GetOPSWATVersion(out string productVersion, out string fileVersion)
		{
			bool bLpePresent = false;
			// Both outputs start empty and stay empty, with a false return, when the application
			// path is null or libwaapi.dll is absent; otherwise they take the file's
			// ProductVersion and FileVersion strings.
			string ApplicationPath = Paths.ApplicationPath;
			productVersion = string.Empty;
			fileVersion = string.Empty;

			if (ApplicationPath != null && File.Exists(ApplicationPath + "Opswat\\libwaapi.dll"))
			{
                FileVersionInfo myFileVersionInfo;
				myFileVersionInfo = FileVersionInfo.GetVersionInfo(ApplicationPath + "Opswat\\libwaapi.dll");
				productVersion = myFileVersionInfo.ProductVersion;
				fileVersion = myFileVersionInfo.FileVersion;
				bLpePresent = true;
			}

			return bLpePresent;
		}


        private void AboutDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing on Closed keeps the main window's event from holding a closed dialog;
            // the call with false applies high-contrast styling if it is already active.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            ColorSchemeChange(false);
        }

        private void AboutDialog_Closed(object sender, EventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
        }

        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                AboutBackground.Visibility = Visibility.Collapsed;
                AboutCopyright.Visibility = Visibility.Collapsed;
                Copyright.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
                return;
            }

            // Outside high contrast only a true Changed restores the panels and white text; a
            // false call, as on first load, leaves the current state as it is.
            if (Changed)
            {
                AboutBackground.Visibility = Visibility.Visible;
                AboutCopyright.Visibility = Visibility.Visible;
                Copyright.Foreground = Brushes.White;
            }
        }
    }
}
