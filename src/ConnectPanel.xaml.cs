/*
 * Shows the connect prompt: a connect button, a message line and an auto-login checkbox, with
 * captions taken from the main window's string table. Two connect buttons exist, one for the
 * normal look and one for high contrast, and the public ConnectButton property points at whichever
 * one the scheme shows. The constructor points ConnectButton at the normal button, reads a
 * customized message, fills the captions and then applies UI customization. While the panel is
 * loaded it listens to the main window's ColorSchemeChanged, and ColorSchemeChange swaps the
 * border style, the text brushes and the visible button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for ConnectPanel.xaml
    /// </summary>
    public partial class ConnectPanel : UserControl
    {
        public Button ConnectButton { get; set; }

        public string CustomResourceText { get; set; }

        public ConnectPanel()
        {
            InitializeComponent();
            // Starts on the normal button; ColorSchemeChange moves it to the high-contrast button
            // when that scheme is on.
            ConnectButton = ConnectButtonN;
            CustomResourceText = ELVIRIAStartup.uicustom.GetResourceControlText(this, "ConnectMessage");
            UpdateUI();
            // Runs after UpdateUI, so the default captions are written first within the
            // constructor.
            ELVIRIAStartup.uicustom.ApplyUICustomization(this);
        }

        public void UpdateUI()
        {
            // Both buttons get the caption, since the colour scheme can swap which one shows.
            ConnectButtonN.Content = ConnectButtonHC.Content = Globals.MainWindow.GetString("ConnectPanelConnect");
            ConnectMessage.Text = Globals.MainWindow.GetString("ConnectMessage");
            AutoLoginCheckBox.Content = Globals.MainWindow.GetString("AutoLoginCheckBox");
        }

        private void ConnectPanel_Loaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged += ColorSchemeChange;
            // Passing false means only the high-contrast branch can act here, so a panel loaded in
            // the normal scheme keeps the look set in markup.
            ColorSchemeChange(false);
        }

        private void ConnectPanel_Unloaded(object sender, RoutedEventArgs e)
        {
            Globals.MainWindow.ColorSchemeChanged -= ColorSchemeChange;
        }

        /// <summary>
        /// Changed matters only outside high contrast: with false the normal branch is skipped,
        /// with true the normal style, button and brushes are restored.
        /// </summary>
        public void ColorSchemeChange(bool Changed)
        {
            if (SystemParameters.HighContrast)
            {
                // High Contrast Version
                ConnectPanelBorder.Style = (Style)this.FindResource("MainWinBorderStyleHC");
                ConnectButtonN.Visibility = Visibility.Hidden;
                ConnectButtonHC.Visibility = Visibility.Visible;
                ConnectButton = ConnectButtonHC;
                // A resource reference rather than a fixed brush, so the text follows later
                // changes to the system window text colour.
                ConnectMessage.SetResourceReference(TextBlock.ForegroundProperty, SystemColors.WindowTextBrushKey);
                AutoLoginCheckBox.SetResourceReference(CheckBox.ForegroundProperty, SystemColors.WindowTextBrushKey);
            }
            else if (Changed)
            {
                // Normal Version
                ConnectPanelBorder.Style = (Style)this.FindResource("MainWinBorderStyle");
                ConnectButtonHC.Visibility = Visibility.Hidden;
                ConnectButtonN.Visibility = Visibility.Visible;
                ConnectButton = ConnectButtonN;
                // The normal branch assigns the brush directly, which replaces the system-colour
                // references set by the high-contrast branch.
                Brush TextBrush = (Brush)this.FindResource("TextColorBrush");
                ConnectMessage.Foreground = TextBrush;
                AutoLoginCheckBox.Foreground = TextBrush;
            }
        }
    }
}
