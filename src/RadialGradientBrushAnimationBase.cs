/*
 * Abstract base for animations whose animated value is a RadialGradientBrush. The sealed
 * object-typed GetCurrentValue rejects null endpoints, casts them, and forwards them to the typed
 * overload. That overload checks the clock and returns the destination when the clock is stopped;
 * otherwise it delegates to the subclass's GetCurrentValueCore.
 */
#region Using declarations

using System;
using System.Windows.Media;
using System.Windows.Media.Animation;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    public abstract class RadialGradientBrushAnimationBase : AnimationTimeline
    {
        #region Constructors

        protected RadialGradientBrushAnimationBase()
        {
        }

        #endregion

        #region Properties

        public override Type TargetPropertyType
        {
            get { return typeof(RadialGradientBrush); }
        }

        #endregion

        #region Methods

        public new RadialGradientBrushAnimationBase Clone()
        {
            // Hides the base Clone so the copy is returned as this derived type.
            return (RadialGradientBrushAnimationBase)base.Clone();
        }

        public sealed override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            if (defaultOriginValue == null)
            {
                // Null endpoints are rejected before the casts below, which throw if either value
                // is not a RadialGradientBrush.
                throw new ArgumentNullException("defaultOriginValue");
            }

            if (defaultDestinationValue == null)
            {
                throw new ArgumentNullException("defaultDestinationValue");
            }

            return GetCurrentValue((RadialGradientBrush)defaultOriginValue, (RadialGradientBrush)defaultDestinationValue, animationClock);
        }

        public RadialGradientBrush GetCurrentValue(RadialGradientBrush defaultOriginValue, RadialGradientBrush defaultDestinationValue, AnimationClock animationClock)
        {
            // Verifies read access to this Freezable from the current thread before anything else
            // is done.
            ReadPreamble();

            if (animationClock == null)
            {
                throw new ArgumentNullException("animationClock");
            }

            if (animationClock.CurrentState == ClockState.Stopped)
            {
                // When the clock has stopped, the destination value is returned and the subclass
                // is not called.
                return defaultDestinationValue;
            }

            return GetCurrentValueCore(defaultOriginValue, defaultDestinationValue, animationClock);
        }

        /// <summary>
        /// Subclasses build the brush for the clock's current progress; this is called only while
        /// the clock is not stopped.
        /// </summary>
        protected abstract RadialGradientBrush GetCurrentValueCore(RadialGradientBrush defaultOriginValue, RadialGradientBrush defaultDestinationValue, AnimationClock animationClock);

        #endregion
    }
}
