using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.UI.Controls
{
    /// <summary>
    /// A TextBox that shows a hint while it is empty and unfocused: one # for each character it
    /// takes (MaxLength), e.g. ### for a three-digit area code. The hint is painted as the
    /// background of the text area, so it is never part of Text.
    /// </summary>
    public class TextBoxWatermarked : TextBox
    {
        private Control m_contentHost;

        /// <summary>
        /// Shows the hint when the box is empty and unfocused, and removes it otherwise.
        /// </summary>
        public void ShowWatermark()
        {
            if (m_contentHost == null)
            {
                return;
            }

            if (Text.Length > 0 || IsKeyboardFocused || MaxLength <= 0)
            {
                m_contentHost.ClearValue(BackgroundProperty);
                return;
            }

            var hint = new TextBlock
            {
                Text = new string('#', MaxLength),
                FontFamily = FontFamily,
                FontSize = FontSize,
                Foreground = SystemColors.GrayTextBrush,
                Padding = new Thickness(2, 0, 0, 0)
            };
            m_contentHost.Background = new VisualBrush(hint) { Stretch = Stretch.None, AlignmentX = AlignmentX.Left, AlignmentY = AlignmentY.Center };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            m_contentHost = GetTemplateChild("PART_ContentHost") as Control;
            ShowWatermark();
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            ShowWatermark();
        }

        protected override void OnIsKeyboardFocusedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsKeyboardFocusedChanged(e);
            ShowWatermark();
        }
    }
}
