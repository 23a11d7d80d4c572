// Stand-in for the WPF Toolkit charting assembly (System.Windows.Controls.DataVisualization.Toolkit),
// which no package registry serves. It holds only the members the client calls: a chart that draws
// its stacked column series against the range of its Y axis.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization.Charting
{
    public enum AxisOrientation
    {
        None,
        X,
        Y
    }

    public interface IAxis
    {
        AxisOrientation Orientation { get; }
    }

    public abstract class Axis : FrameworkElement, IAxis
    {
        public AxisOrientation Orientation { get; set; }

        internal event EventHandler RangeChanged;

        internal void OnRangeChanged() => RangeChanged?.Invoke(this, EventArgs.Empty);
    }

    public class LinearAxis : Axis
    {
        private double? minimum;
        private double? maximum;

        public double? Minimum
        {
            get => minimum;
            set { minimum = value; OnRangeChanged(); }
        }

        public double? Maximum
        {
            get => maximum;
            set { maximum = value; OnRangeChanged(); }
        }
    }

    public class StackedColumnSeries : FrameworkElement
    {
        private IEnumerable itemsSource;

        internal event EventHandler Changed;

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                if (itemsSource is INotifyCollectionChanged oldItems)
                    oldItems.CollectionChanged -= Items_CollectionChanged;
                itemsSource = value;
                if (itemsSource is INotifyCollectionChanged newItems)
                    newItems.CollectionChanged += Items_CollectionChanged;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>The dependent (Value) of each KeyValuePair item, in order.</summary>
        internal double[] Values()
        {
            // Only items that are KeyValuePair<double, double> give a value here, and every other
            // item counts as 0; the toolkit instead reads each item's value through the
            // DependentValuePath of the series definitions.
            var values = new Collections.Generic.List<double>();
            if (itemsSource != null)
                foreach (object item in itemsSource)
                    values.Add(item is Collections.Generic.KeyValuePair<double, double> pair ? pair.Value : 0d);
            return values.ToArray();
        }
    }

    [ContentProperty("Series")]
    public class Chart : Control
    {
        private static readonly Brush[] SeriesBrushes = { Brushes.SteelBlue, Brushes.DarkOrange, Brushes.SeaGreen };

        public Chart()
        {
            Axes.CollectionChanged += (s, e) => Watch(e, a => ((Axis)a).RangeChanged += Redraw);
            Series.CollectionChanged += (s, e) => Watch(e, a => ((StackedColumnSeries)a).Changed += Redraw);
            MinHeight = 80;
        }

        public ObservableCollection<Axis> Axes { get; } = new ObservableCollection<Axis>();

        public ObservableCollection<StackedColumnSeries> Series { get; } = new ObservableCollection<StackedColumnSeries>();

        private void Watch(NotifyCollectionChangedEventArgs e, Action<object> hook)
        {
            if (e.NewItems != null)
                foreach (object item in e.NewItems)
                    hook(item);
            InvalidateVisual();
        }

        private void Redraw(object sender, EventArgs e) => InvalidateVisual();

        /// <summary>
        /// Draws straight onto the control: a border, then plain columns in three fixed brushes,
        /// with no axis labels, gridlines, legend or title. The toolkit chart renders all of these
        /// through its control template.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            double width = ActualWidth, height = ActualHeight;
            if (width <= 0 || height <= 0)
                return;
            drawingContext.DrawRectangle(Background ?? Brushes.Transparent, new Pen(BorderBrush ?? Brushes.Gray, 1), new Rect(0, 0, width, height));

            double minimum = 0, maximum = 0;
            foreach (Axis axis in Axes)
            {
                if (axis is LinearAxis linear && axis.Orientation == AxisOrientation.Y)
                {
                    minimum = linear.Minimum ?? 0;
                    maximum = linear.Maximum ?? 0;
                }
            }

            var values = new double[Series.Count][];
            int count = 0;
            for (int s = 0; s < Series.Count; s++)
            {
                values[s] = Series[s].Values();
                count = Math.Max(count, values[s].Length);
            }
            if (count == 0)
                return;
            if (maximum <= minimum)
            {
                // No Y range given: scale to the highest stack.
                for (int i = 0; i < count; i++)
                {
                    double stack = 0;
                    foreach (double[] column in values)
                        stack += i < column.Length ? column[i] : 0;
                    maximum = Math.Max(maximum, stack);
                }
                if (maximum <= minimum)
                    return;
            }

            double columnWidth = width / count;
            for (int i = 0; i < count; i++)
            {
                double stackTop = 0;
                for (int s = 0; s < values.Length; s++)
                {
                    double value = i < values[s].Length ? values[s][i] : 0;
                    if (value <= 0)
                        continue;
                    double bottom = Scale(stackTop, minimum, maximum, height);
                    stackTop += value;
                    double top = Scale(stackTop, minimum, maximum, height);
                    if (bottom > top)
                        drawingContext.DrawRectangle(SeriesBrushes[s % SeriesBrushes.Length], null,
                            new Rect(i * columnWidth, top, Math.Max(columnWidth - 1, 1), bottom - top));
                }
            }
        }

        private static double Scale(double value, double minimum, double maximum, double height)
        {
            double fraction = (Math.Min(Math.Max(value, minimum), maximum) - minimum) / (maximum - minimum);
            return height - fraction * height;
        }
    }
}
