/*
 * Feeds per-second network throughput into a WPF Toolkit chart and three text labels. The chart
 * holds a sliding window of 30 stacked columns, with sent bytes in the first series and received
 * bytes in the second, shifted by one point per UpdateThroughput call. A history of the last 180
 * per-call totals drives the Y axis maximum. The maximum rises at once to any new peak, drops only
 * after 180 seconds with no reading reaching the peak, and never falls below 1000. Reset restores
 * the zero-filled window, zeroed labels and starting scale; it and UpdateThroughput set control
 * properties, so both belong on the UI thread.
 */
using ELVIRIA.Windows.Client.Infrastructure.NetClientDLL;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Timers;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Half the element's rendered width on an X axis or height on a Y axis, and zero for any other
    /// orientation.
    /// </summary>
    internal static class FrameworkElementExtensions
    {
        public static double GetActualMargin(this System.Windows.FrameworkElement element, IAxis axis)
        {
            double margin = 0;
            if (axis.Orientation == AxisOrientation.X)
                margin = element.ActualWidth;
            else if (axis.Orientation == AxisOrientation.Y)
                margin = element.ActualHeight;

            return margin / 2;
        }

        /// <summary>
        /// Like GetActualMargin, but prefers an explicitly set Width or Height and falls back to
        /// the rendered size when the set value is NaN (auto-sized).
        /// </summary>
        public static double GetMargin(this System.Windows.FrameworkElement element, IAxis axis)
        {
            double margin = 0;
            if (axis.Orientation == AxisOrientation.X)
                margin = double.IsNaN(element.Width) ? element.ActualWidth : element.Width;
            else if (axis.Orientation == AxisOrientation.Y)
                margin = double.IsNaN(element.Height) ? element.ActualHeight : element.Height;

            return margin / 2;
        }
    }

    public class ThroughputData
    {
        private const int ThroughputGraphSeconds = 30;
        /// <summary>
        /// Floor for the Y axis maximum, in bytes per second.
        /// </summary>
        private const double YAxisMinMaximum = 1000; // default, 1KB

        /// <summary>
        /// Per-second total the Y axis is currently scaled to.
        /// </summary>
        private ulong CurrentPeak;
        /// <summary>
        /// Moment after which UpdateRescale may shrink the axis.
        /// </summary>
        private DateTime NextScaleTime;

        private readonly TimeSpan YAxisRescaleInterval = new TimeSpan(0, 0, YAxisRescalePeriod);
        /// <summary>
        /// Serves both as the number of history entries and, through YAxisRescaleInterval, as a
        /// count of seconds.
        /// </summary>
        private const int YAxisRescalePeriod = 180;

        private readonly Chart ThroughputChart;
        private readonly TextBlock BytesRecvdText;
        private readonly TextBlock BytesSentText;
        private readonly TextBlock TotalBytesText;
        private readonly Collection<double> BytesPerSecondHistory;

        /// <summary>
        /// X value for the next point; it keeps rising so each new column lands at the right edge
        /// of the window.
        /// </summary>
        private double XAxisValue;
        private readonly LinearAxis ThroughputYAxis;

        private const string s_zeroByte = "0 B";
        private const string s_zeroByteRate = "0 B/s";

        // Observable collections can be safely added to from a non-UI thread
        // as distinct from, e.g., List<>.
        private ObservableCollection<KeyValuePair<double, double>> NetBytesRecvdData { get; set; }
        private ObservableCollection<KeyValuePair<double, double>> NetBytesSentData { get; set; }

        public ThroughputData(Chart throughputchart, TextBlock bytesrecvdtext, TextBlock bytessenttext, TextBlock totalbytestext)
        {
            ThroughputChart = throughputchart;
            BytesRecvdText = bytesrecvdtext;
            BytesSentText = bytessenttext;
            TotalBytesText = totalbytestext;

            // If no axis is named ThroughputYAxis, or that axis is not a LinearAxis,
            // ThroughputYAxis stays null and every scaling step below is skipped.
            foreach (Axis axis in ThroughputChart.Axes)
            {
                if (axis.Name == "ThroughputYAxis")
                {
                    ThroughputYAxis = axis as LinearAxis;
                    break;
                }
            }

            if (ThroughputYAxis != null)
            {
                ThroughputYAxis.Minimum = 0;
                ThroughputYAxis.Maximum = YAxisMinMaximum;
            }

            NetBytesRecvdData = new ObservableCollection<KeyValuePair<double, double>>();
            NetBytesSentData = new ObservableCollection<KeyValuePair<double, double>>();
            BytesPerSecondHistory = new Collection<double>();

            // Runs before the series are bound, so the chart starts with all 30 zero points
            // already present.
            Reset();

            ((StackedColumnSeries)ThroughputChart.Series[0]).ItemsSource = NetBytesSentData;
            ((StackedColumnSeries)ThroughputChart.Series[1]).ItemsSource = NetBytesRecvdData;
        }

        public void Reset()
        {
            NetBytesRecvdData.Clear();
            NetBytesSentData.Clear();
            XAxisValue = 0;

            // Initialize the graphs with a full display.
            for (int i = 0; i < ThroughputGraphSeconds; i++)
            {
                NetBytesRecvdData.Add(new KeyValuePair<double, double>(XAxisValue, 0d));
                NetBytesSentData.Add(new KeyValuePair<double, double>(XAxisValue, 0d));
                // After the loop XAxisValue is 30, the first x value AddGraphData will use.
                ++XAxisValue;
            }

            BytesRecvdText.Text = FormatConnectionSpeed(0, true);
            BytesSentText.Text = FormatConnectionSpeed(0, true);
            TotalBytesText.Text = FormatConnectionSpeed(0, false);

            BytesPerSecondHistory.Clear();
            for (int i = 0; i < YAxisRescalePeriod; i++)
                BytesPerSecondHistory.Add(0);

            NextScaleTime = DateTime.Now + YAxisRescaleInterval;
            CurrentPeak = (ulong)YAxisMinMaximum;
            if (ThroughputYAxis != null)
                ThroughputYAxis.Maximum = YAxisMinMaximum;
        }

        private void AddGraphData(ulong BytesRecvd, ulong BytesSent)
        {
            // Removing the oldest point before adding keeps each series at 30 points, e.g. x
            // values 0–29 become 1–30.
            NetBytesRecvdData.RemoveAt(0);
            NetBytesSentData.RemoveAt(0);

            NetBytesRecvdData.Add(new KeyValuePair<double, double>(XAxisValue, BytesRecvd));
            NetBytesSentData.Add(new KeyValuePair<double, double>(XAxisValue, BytesSent));
            XAxisValue += 1d;

            // The rescale logic sees only the combined total, matching the stacked column height.
            UpdateRescale(BytesRecvd + BytesSent);
        }

        private void UpdateRescale(ulong BytesThisSecond)
        {
            BytesPerSecondHistory.RemoveAt(0);
            BytesPerSecondHistory.Add(BytesThisSecond);

            // A reading that equals or beats the peak postpones any shrinking by a full interval.
            if (BytesThisSecond >= CurrentPeak)
            {
                NextScaleTime = DateTime.Now + YAxisRescaleInterval;

                // Update the peak.
                if (BytesThisSecond > CurrentPeak)
                {
                    CurrentPeak = BytesThisSecond;
                    if (ThroughputYAxis != null)
                        ThroughputYAxis.Maximum = CurrentPeak;
                }
            }
            else
            {
                // If the rescale interval has passed, find the max needed to show the recent traffic.
                if (DateTime.Now > NextScaleTime)
                {
                    // Rescans the whole history: a history topping out at 2000 sets the axis to
                    // 2000, while one topping out at 300 is raised to the 1000 floor.
                    ulong newpeak = 0;

                    for (int i = 0; i < BytesPerSecondHistory.Count; i++)
                    {
                        if (BytesPerSecondHistory[i] > newpeak)
                            newpeak = (ulong)BytesPerSecondHistory[i];
                    }

                    if (newpeak < YAxisMinMaximum)
                        newpeak = (ulong)YAxisMinMaximum;

                    if (CurrentPeak != newpeak)
                    {
                        if (ThroughputYAxis != null)
                            ThroughputYAxis.Maximum = newpeak;
                    }

                    // reset the peak
                    CurrentPeak = newpeak;

                    // The interval restarts after every rescan, so the axis can shrink at most
                    // once per 180 seconds.
                    NextScaleTime = DateTime.Now + YAxisRescaleInterval;
                }
            }
        }

        private string FormatConnectionSpeed(ulong Speed, bool IsRate)
        {
            if (Speed == 0)
            {
                return (IsRate) ? s_zeroByteRate : s_zeroByte;
            }

            StringBuilder str = new StringBuilder();

            // Thresholds are binary, e.g. 2048 gives "2 KB" and 5242880 gives "5.0 MB"; the
            // decimal separator follows the current culture.
            if (Speed >= (1024 * 1024 * 1024))
                str.AppendFormat("{0:F2} GB", Speed / (1024.0 * 1024.0 * 1024.0));
            else if (Speed >= (1024 * 1024))
                str.AppendFormat("{0:F1} MB", Speed / (1024.0 * 1024.0));
            else if (Speed >= 1024)
                str.AppendFormat("{0:F0} KB", Speed / 1024.0);
            else
                str.AppendFormat("{0} B", Speed);

            // Only rates get the "/s" suffix; the running total stays a plain size.
            if (IsRate)
                str.Append("/s");

            return str.ToString();
        }

        /// <summary>
        /// Sets TextBlock text, so it must run on the thread that owns the controls. The total
        /// shown comes from throughput, not from the rescale history.
        /// </summary>
        public void UpdateThroughput(ELVIRIA.Windows.Client.Infrastructure.NetClientDLL.ThroughputData throughput)
        {
            // UpdateRescale treats each call as one second of history.
            AddGraphData(throughput.BytesReceivedPerSecond, throughput.BytesSentPerSecond);

            BytesRecvdText.Text = FormatConnectionSpeed(throughput.BytesReceivedPerSecond, true);
            BytesSentText.Text = FormatConnectionSpeed(throughput.BytesSentPerSecond, true);
            TotalBytesText.Text = FormatConnectionSpeed(throughput.TotalBytesTransferred, false);
        }
    }
}
