/*
 * Shows a message box as a WPF window owned by the caller's window, with a system icon and one
 * button per choice in a MessageBoxButton value. Each constructor fills caption and text, then
 * AddButtons creates the buttons, tagging each with its MessageBoxResult and marking the one equal
 * to the chosen default. A click copies the clicked button's tag into Result and closes the
 * window; on Loaded the default button takes keyboard focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;

namespace ELVIRIA.Windows.Client.UI
{
    public partial class ELVIRIAMessageBox : Window
    {
        /// <summary>
        /// The result from ShowDialog. 
        /// </summary>
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// The default button (has default focus), may or may not be the same as Result.
        /// </summary>
        private Button DefaultButton = null;

        /// <summary>
        /// A single OK button that is also the default; Result stays None until it is clicked.
        /// </summary>
        public ELVIRIAMessageBox(Window owner, string messageBoxText, string caption)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Title = caption;
            this.AMBMessage.Text = messageBoxText;
            CustomIcon.LoadCustomIcon(this);
            AddButtons(MessageBoxButton.OK, MessageBoxResult.OK);
        }

        public ELVIRIAMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Title = caption;
            this.AMBMessage.Text = messageBoxText;
            CustomIcon.LoadCustomIcon(this);
            SetMBImage(icon);
            // Result is not preset here, so closing the window without a button click leaves it
            // None.
            AddButtons(button, GetDefaultButton(button));
        }

        public ELVIRIAMessageBox(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            InitializeComponent();

            this.Owner = owner;
            this.Title = caption;
            this.AMBMessage.Text = messageBoxText;
            CustomIcon.LoadCustomIcon(this);
            SetMBImage(icon);
            AddButtons(button, defaultResult);
            // Presetting Result makes a close without a click report the caller's default; if
            // defaultResult matches none of the added buttons, no button is default or focused.
            Result = defaultResult;
        }

        private void ELVIRIAButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            // Result changes only when the sender is a Button whose Tag is a MessageBoxResult; the
            // window closes in every case.
            if (button != null)
            {
                object tag = button.Tag;
                if (tag is MessageBoxResult)
                {
                    this.Result = (MessageBoxResult)tag;
                }
            }

            this.Close();
        }

        private void SetMBImage(MessageBoxImage icon)
        {
            // Asterisk is the fallback, so None and Information get it; Hand and Stop share
            // Error's enum value and Warning shares Exclamation's, so each lands on the matching
            // case.
            IntPtr bitmapHandle = System.Drawing.SystemIcons.Asterisk.Handle;

            switch (icon)
            {
                case MessageBoxImage.Error:
                    bitmapHandle = System.Drawing.SystemIcons.Error.Handle;
                    break;
                case MessageBoxImage.Exclamation:
                    bitmapHandle = System.Drawing.SystemIcons.Exclamation.Handle;
                    break;
                case MessageBoxImage.Question:
                    bitmapHandle = System.Drawing.SystemIcons.Question.Handle;
                    break;
            }

            this.AMBIcon.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                        bitmapHandle,
                        System.Windows.Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        private void AddButtons(MessageBoxButton buttons, MessageBoxResult defaultResult)
        {
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    AddButton(MessageBoxResult.OK, defaultResult);
                    break;
                case MessageBoxButton.OKCancel:
                    AddButton(MessageBoxResult.OK, defaultResult);
                    AddButton(MessageBoxResult.Cancel, defaultResult);
                    break;
                case MessageBoxButton.YesNo:
                    AddButton(MessageBoxResult.Yes, defaultResult);
                    AddButton(MessageBoxResult.No, defaultResult);
                    break;
                case MessageBoxButton.YesNoCancel:
                    AddButton(MessageBoxResult.Yes, defaultResult);
                    AddButton(MessageBoxResult.No, defaultResult);
                    AddButton(MessageBoxResult.Cancel, defaultResult);
                    break;
            }
        }

        private void AddButton(MessageBoxResult button, MessageBoxResult defaultButton)
        {
            Button newButton = new Button();
            // The localized label is kept in Uid and shown after an underscore, which makes its
            // first letter the access key.
            newButton.Uid = ELVIRIAResUtils.GetResString(button.ToString());
            newButton.Content = "_" + newButton.Uid;
            newButton.Tag = button;
            newButton.MinWidth = 60;
            newButton.Padding = new Thickness(8, 2, 8, 2);
            newButton.Margin = new Thickness(2);
            newButton.Click += new RoutedEventHandler(ELVIRIAButton_Click);

            if (button == defaultButton)
            {
                // IsDefault lets Enter trigger this button, and storing it lets the Loaded handler
                // focus it.
                newButton.IsDefault = true;
                this.DefaultButton = newButton;
            }

            if (button == MessageBoxResult.Cancel)
            {
                // IsCancel lets Esc trigger this button, so Esc runs the click handler and sets
                // Result to Cancel.
                newButton.IsCancel = true;
            }

            this.AMBStackPanel.Children.Add(newButton);
        }

        private MessageBoxResult GetDefaultButton(MessageBoxButton button)
        {
            // Chooses the default when none is given: OK for OK, Cancel for OKCancel and
            // YesNoCancel, and No for YesNo, which keeps this initial value.
            MessageBoxResult rCode = MessageBoxResult.No;
            if (button == System.Windows.MessageBoxButton.OKCancel || button == System.Windows.MessageBoxButton.YesNoCancel)
            {
                rCode = System.Windows.MessageBoxResult.Cancel;
            }
            else if (button == System.Windows.MessageBoxButton.OK)
            {
                rCode = System.Windows.MessageBoxResult.OK;
            }
            return rCode;
        }

        private void ELVIRIAMessageBox_Loaded(object sender, RoutedEventArgs e)
        {
            if (DefaultButton != null)
            {
                Keyboard.Focus(DefaultButton);
            }
        }
    }
}
