/*
 * Shows a small low-signal warning window in the bottom-right corner of the primary screen's
 * working area. It has an exclamation icon, resource texts, an OK button and a do-not-show-again
 * box. After it closes, the caller reads WasOKButtonPressed and DoNotDisplayAgainSelected.
 */
#region Using declarations

using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Interaction logic for LowSignalStrengthNotificationDialog.xaml
    /// </summary>
    public partial class LowSignalStrengthNotificationDialog : Window
    {
        #region Private properties

        /// <summary>
        /// Stays false unless OK was clicked, so closing the window any other way reports false.
        /// </summary>
        private bool m_wasOKButtonPressed;

        #endregion

        #region Public properties

        public bool WasOKButtonPressed
        {
            get { return m_wasOKButtonPressed; }
        }

        public bool DoNotDisplayAgainSelected
        {
            get
            {
                // IsChecked is nullable for three-state check boxes; the null state counts as not
                // selected.
                if (LowSignalCheckBox.IsChecked != null)
                {
                    return (bool) LowSignalCheckBox.IsChecked;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region Constructors

        public LowSignalStrengthNotificationDialog()
        {
            InitializeComponent();

            CustomIcon.LoadCustomIcon(this);
            Title = Properties.Resources.DefaultMessageBoxTitle;

            this.LowSignalStrengthIcon.Source = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Exclamation.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.LowSignalOkButton.Content = Properties.Resources.OK;

            this.LowSignalStrengthText.Text = Properties.Resources.LowSignalStrengthMessage;
            this.LowSignalCheckBoxText.Text = Properties.Resources.LowSignalCheckBoxText;

            // Positioning is queued here because size and presentation source are not available
            // inside the constructor.
            ShowNotification();
        }

        private void ShowNotification()
        {
            // ApplicationIdle priority runs the move after the window is shown and laid out, so
            // ActualWidth, ActualHeight and the presentation source are valid.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.ApplicationIdle, new Action(() =>
            {
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                // The screen's working area is in device pixels. The transform converts it to WPF
                // units, so at 150% scaling a right edge of 1920 pixels becomes 1280.
                Matrix transform = PresentationSource.FromVisual(this).CompositionTarget.TransformFromDevice;
                System.Windows.Point corner = transform.Transform(new System.Windows.Point(workingArea.Right, workingArea.Bottom));
                // The window is placed 10 units in from the right edge, with its bottom flush with
                // the bottom of the working area.
                this.Left = corner.X - this.ActualWidth - 10;
                this.Top = corner.Y - this.ActualHeight;
            }));
        }

        #endregion

        #region Event handlers

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            m_wasOKButtonPressed = true;
            this.Close();
        }

        #endregion
    }
}
