using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.Infrastructure.Utilities
{
    public static class UIUtils
    {
        /// <summary>
        /// Shows the wait cursor over the whole application until RestoreMousePointer.
        /// </summary>
        public static void SetBusyMousePointer()
        {
            Mouse.OverrideCursor = Cursors.Wait;
        }

        /// <summary>
        /// Returns to the normal cursor; harmless when the wait cursor is not set.
        /// </summary>
        public static void RestoreMousePointer()
        {
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Makes comboBox wide enough for the text of its widest item; textOf gives an item's text
        /// (its ToString by default).
        /// </summary>
        public static void SetTextualComboBoxMinWidth(ComboBox comboBox, Func<object, string> textOf = null)
        {
            Typeface typeface = new Typeface(comboBox.FontFamily, comboBox.FontStyle, comboBox.FontWeight, comboBox.FontStretch);
            double pixelsPerDip = VisualTreeHelper.GetDpi(comboBox).PixelsPerDip;
            double widest = 0;
            foreach (object item in comboBox.Items)
            {
                string text = textOf != null ? textOf(item) : Convert.ToString(item);
                FormattedText formatted = new FormattedText(text ?? "", CultureInfo.CurrentUICulture, comboBox.FlowDirection,
                    typeface, comboBox.FontSize, Brushes.Black, pixelsPerDip);
                widest = Math.Max(widest, formatted.WidthIncludingTrailingWhitespace);
            }
            // Room for the padding, the drop-down arrow and the borders besides the text.
            comboBox.MinWidth = widest + comboBox.Padding.Left + comboBox.Padding.Right + SystemParameters.VerticalScrollBarWidth + 8;
        }

        public static void ScrollToTopOfDataGrid(DataGrid dataGrid)
        {
            if (dataGrid.Items.Count > 0)
                dataGrid.ScrollIntoView(dataGrid.Items[0]);
        }
    }
}
