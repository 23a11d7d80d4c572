/*
 * Wraps a DialAccessPoint with a selection flag that raises IsSelectedChanged when it flips, plus
 * its dial format and formatted number, and NumberDialFormat pairs a phone number with a format
 * code.
 */
using System;
using ELVIRIA.Windows.Client.Model.DataAccess.AccessPoints;

namespace ELVIRIA.Windows.Client.UI.AccessPoints
{
    public class SelectionDialAccessPoint
    {
        public event Action<SelectionDialAccessPoint> IsSelectedChanged;
        private bool m_isSelected;
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                // The event fires only on a real change, so setting true twice raises it once.
                var changed = value != m_isSelected;
                m_isSelected = value;
                if (changed && IsSelectedChanged != null)
                {
                    IsSelectedChanged(this);
                }
            }
        }

        public DialAccessPoint AccessPoint { get; set; }
        public int Format { get; set; }
        public string FormattedDialNumber { get; set; }
    }

    public sealed class NumberDialFormat
    {
        public string PhoneNumber { get; set; }
        public int DialFormat { get; set; }
    }
}
