using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ELVIRIA.Windows.Client.UI
{
    /// <summary>
    /// Class representing Radial Gradient Brush animation
    /// </summary>
    public class RadialGradientBrushAnimation : RadialGradientBrushAnimationBase
    {
        /// <summary>
        /// Static constructor for class RadialGradientBrushAnimation
        /// </summary>
        static RadialGradientBrushAnimation()
        {
            Type propertyType = typeof(RadialGradientBrush);
            Type ownerType = typeof(RadialGradientBrushAnimation);
            PropertyChangedCallback changedCallback = AnimationFunction_Changed;
            ValidateValueCallback validateCallback = ValidateValues;
            // The second argument is the value type and the third is the class that owns the
            // property. Both default to null and share one change callback and one validator.
            FromProperty = DependencyProperty.Register("From", propertyType, ownerType, new PropertyMetadata(null, changedCallback), validateCallback);
            ToProperty = DependencyProperty.Register("To", propertyType, ownerType, new PropertyMetadata(null, changedCallback), validateCallback);
        }

        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        /// <summary>
        /// Validates values
        /// </summary>
        /// <param name="value">Value to validate</param>
        /// <returns>Returns whether the validation was a success or not</returns>
        private static bool ValidateValues(object value)
        {
            // Every value is accepted, null included.
            return true;
        }

        /// <summary>
        /// Function that gets called when the value of the Animation object changed
        /// </summary>
        /// <param name="d">Dependency Object</param>
        /// <param name="e">Dependency Property Changed Event Arguments</param>
        private static void AnimationFunction_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Constructor without parameters
        /// </summary>
        public RadialGradientBrushAnimation()
        {
            /* Empty constructor */
        }

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="fromValue">From Value</param>
        /// <param name="toValue">To Value</param>
        /// <param name="duration">Duration</param>
        public RadialGradientBrushAnimation(RadialGradientBrush fromValue, RadialGradientBrush toValue, Duration duration)
            : this()
        {
            this.From     = fromValue;
            this.To       = toValue;
            // Duration is inherited from Timeline.
            this.Duration = duration;
        }

        /// <summary>
        /// Gets or sets RadialGradientBrush From
        /// </summary>
        public RadialGradientBrush From
        {
            get { return (RadialGradientBrush)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        /// <summary>
        /// Gets or sets RadialGradientBrush To
        /// </summary>
        public RadialGradientBrush To
        {
            get { return (RadialGradientBrush)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }

        /// <summary>
        /// Gets the instance of a class based on the original starting value, destination value, and provided AnimationClock
        /// </summary>
        /// <param name="defaultOriginValue">The original starting value for the animation</param>
        /// <param name="defaultDestinationValue">The destination value provided to the animation</param>
        /// <param name="animationClock">The clock for the animation</param>
        /// <returns>RadialGradientBrush</returns>
        protected override RadialGradientBrush GetCurrentValueCore(RadialGradientBrush defaultOriginValue, RadialGradientBrush defaultDestinationValue, AnimationClock animationClock)
        {
            // An unset From or To takes the default origin or destination value. Stops are paired
            // by index, so unequal counts cannot be blended, and the whole animation then shows
            // From unchanged.
            RadialGradientBrush from = this.From ?? defaultOriginValue;
            RadialGradientBrush to = this.To ?? defaultDestinationValue;
            if (from.GradientStops.Count != to.GradientStops.Count)
            {
                return from; /* Different gradient stops, no interpolation possible, just use the From value */
            }

            // CurrentProgress has no value while the clock is not running, so From is shown.
            if (!animationClock.CurrentProgress.HasValue)
            {
                return from; /* No interpolation possible, just use the From value */
            }

            /* Linear interpolation between the gradients (from --> to) using the animationClock.CurrentProgress.Value as a percentage */
            RadialGradientBrush radialGradientBrush = new RadialGradientBrush();
            // Each value moves linearly, From + (To - From) * progress. At progress 0.25, a
            // RadiusX going from 0.5 to 1.0 gives 0.625.
            radialGradientBrush.Center         = from.Center + (to.Center - from.Center) * animationClock.CurrentProgress.Value;
            radialGradientBrush.GradientOrigin = from.GradientOrigin + (to.GradientOrigin - from.GradientOrigin) * animationClock.CurrentProgress.Value;
            radialGradientBrush.RadiusX        = from.RadiusX + (to.RadiusX - from.RadiusX) * animationClock.CurrentProgress.Value;
            radialGradientBrush.RadiusY        = from.RadiusY + (to.RadiusY - from.RadiusY) * animationClock.CurrentProgress.Value;

            /* Add the colors of the gradient brushes along their timeline */
            for (int i = 0; i < from.GradientStops.Count; i++)
            {
                GradientStop startStop = from.GradientStops[i];
                GradientStop endStop   = to.GradientStops[i];
                Color startColor       = startStop.Color;
                Color endColor         = endStop.Color;

                /* Interpolate between two colors */
                Color currentColor = Color.Subtract(endColor, startColor);
                currentColor = Color.Multiply(currentColor, (float)animationClock.CurrentProgress.Value);
                currentColor = Color.Add(currentColor, startColor);

                /* Interpolate between two positions */
                double startPosition       = startStop.Offset;
                double endPosition         = endStop.Offset;
                // Offsets move too, so a stop can slide as well as change colour. With 0.2 to 0.6
                // at progress 0.5, the offset is 0.4.
                double currentPosition     = startPosition + (endPosition - startPosition) * animationClock.CurrentProgress.Value;

                /* Add to the resulting brush */
                radialGradientBrush.GradientStops.Add(new GradientStop(currentColor, currentPosition));
            }

            return radialGradientBrush;
        }

        /// <summary>
        /// Create a new instance of RadialGradientBrushAnimation
        /// </summary>
        /// <returns>A new instance of RadialGradientBrushAnimation</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning relies on this override returning a fresh instance of this exact
            // type.
            return new RadialGradientBrushAnimation();
        }
    }
}
