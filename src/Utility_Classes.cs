/*
 * Builds the display data for one wireless hotspot entry and orders those entries for a list. The
 * Hotspot constructor resolves every image once from ELVIRIAImageCache, so the properties only
 * hold results. HotspotSorter ranks entries by type, then by signal bars, then by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace ELVIRIA.Windows.Client.UI
{
    /********************************************
     Hotspot Class
    ********************************************/
    public class Hotspot
    {
        public Hotspot(string SSIDName, HotspotTypes HSType, uint SignalStrength, bool IsCurrent)
        {
            this.SSIDName = SSIDName;
            this.HSType = HSType;

            // The type icon is chosen by HSType.
            switch (HSType)
            {
                case HotspotTypes.ATT: SSIDTypeImg = ELVIRIAImageCache.GetImage("ic_hotspot_att.png");
                    break;
                case HotspotTypes.Partner: SSIDTypeImg = ELVIRIAImageCache.GetImage("ic_green_ball.png");
                    break;
                case HotspotTypes.Private: SSIDTypeImg = ELVIRIAImageCache.GetImage("ic_unlock_orange.png");
                    break;
                // ThirdParty shares the yellow ball icon with any type not listed here.
                case HotspotTypes.ThirdParty:
                default: SSIDTypeImg = ELVIRIAImageCache.GetImage("ic_yellow_ball.png");
                    break;
                case HotspotTypes.Encrypted: SSIDTypeImg = ELVIRIAImageCache.GetImage("ic_lock_orange.png");
                    break;
            }

            // Only the current hotspot gets the check image; for the others SSIDConnectedImg stays
            // null.
            if (IsCurrent == true)
            {
                SSIDConnectedImg = ELVIRIAImageCache.GetImage("ConnectedHotspotCheck.png");
            }

            NumBars = SignalStrengthConvert.ToBars(SignalStrength);
            // The file name is built from the bar count, for example 3 bars gives
            // "SignalStrength3Sml.png", so each value ToBars returns needs a matching image.
            SignalStrengthImg = ELVIRIAImageCache.GetImage("SignalStrength" + NumBars.ToString() + "Sml.png");

            this.IsCurrent = IsCurrent;
        }

        public ImageSource SSIDConnectedImg { get; private set; }
        public String SSIDName { get; private set; }
        public HotspotTypes HSType { get; private set; }
        
        public uint NumBars { get; private set; }
        public ImageSource SSIDTypeImg { get; private set; }
        public ImageSource SignalStrengthImg { get; private set; }
        public Boolean IsCurrent { get; private set; }
    }

    public class HotspotSorter : IComparer
    {
        #region IComparer Members

        /// <summary>
        /// Both arguments must be Hotspot instances, or the casts throw.
        /// </summary>
        public int Compare(object x, object y)
        {
            Hotspot l_x = (Hotspot)x;
            Hotspot l_y = (Hotspot)y;

            // A negative result puts x first, so the larger underlying HotspotTypes value sorts
            // earlier.
            if (l_x.HSType > l_y.HSType)
            {
                return (-1);
            }
            else
                if (l_x.HSType < l_y.HSType)
                {
                    return (1);
                }
                else
                {
                    // Within the same type, more bars sorts first. For example, 4 bars precedes 2
                    // bars.
                    if (l_x.NumBars > l_y.NumBars)
                    {
                        return (-1);
                    }
                    else
                        if (l_x.NumBars < l_y.NumBars)
                        {
                            return (1);
                        }
                        else
                        {
                            // Last tie-break: names in ascending order, ignoring case because the
                            // third argument is true.
                            return (String.Compare(l_x.SSIDName, l_y.SSIDName, true));
                        }
                }
        }

        #endregion
    }

}
