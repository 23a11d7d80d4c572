using System.Windows;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    /// <summary>
    /// Dialog that shows the NY number notice and lets the user accept or cancel.
    /// </summary>
    public partial class NYNoticeDialog : Window
    {
        public NYNoticeDialog()
        {
            InitializeComponent();
            // Both runs must be filled after InitializeComponent, because the named elements are
            // null until it runs.
            this.m_warningTextRun1.Text = Properties.Resources.NYNumberText1;
            this.m_warningTextRun2.Text = Properties.Resources.NYNumberText2;
        }

        private void HandleOKButtonClick(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a dialog opened with ShowDialog already closes it, so the
            // Close call after it only matters when the window was opened with Show.
            DialogResult = true;
            Close();
        }

        private void HandleCancelButtonClick(object sender, RoutedEventArgs e)
        {

            DialogResult = false;

            Close();
        }
    }
}
