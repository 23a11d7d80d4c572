/*
 * Shows an initialization message with a spinner while the client starts up. It takes its text
 * from the main window and follows its color scheme. The spinner is driven only through
 * StartSpinner and StopSpinner.
 */
#region Using declarations

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for InitializingPanel.xaml
    /// </summary>
    public partial class InitializingPanel : UserControl
    {
        #region Constructor

        public InitializingPanel()
        {
            InitializeComponent();

            // Reads the localized text from Globals.MainWindow, so that window must exist before
            // this panel is constructed.
            InitializationMessage.Text = Globals.MainWindow.GetString("InitializationMessage");
        }

        #endregion

        #region Event handlers

        private void InitializingPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes for the lifetime of the load and applies the current scheme right away.
            Globals.MainWindow.ColorSchemeChanged += new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
            ColorSchemeChange(false);
        }

        private void InitializingPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= new ELVIRIAMainWin.ColorSchemeChangedHandler(ColorSchemeChange);
        }

        #endregion
        
        #region Public methods

        public void StartSpinner()
        {
            InitializationSpinner.Start();
        }

        public void StopSpinner()
        {
            InitializationSpinner.Stop();
        }

        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                this.InitializingPanelBorder.Style = (Style)FindResource("MainWinBorderStyleHC");

                // A resource reference, unlike a fixed brush, keeps following the system window
                // text color if it changes while high contrast is on.
                InitializationMessage.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
            }
            else
            {
                // Normal styling is restored only when Changed is true, so the values from the
                // XAML stay in place on a first load in normal mode.
                if (Changed)
                {
                    this.InitializingPanelBorder.Style = (Style)FindResource("MainWinBorderStyle");

                    InitializationMessage.Foreground = (Brush)FindResource("TextColorBrush");
                }
            }
        }

        #endregion
    }
}
