/*
 * Abstract base for animations whose animated value is a LinearGradientBrush. The object-typed
 * GetCurrentValue is sealed: it rejects null endpoint values, casts them, and hands them to the
 * typed overload. That overload checks the clock and returns the destination once the clock is
 * stopped; otherwise it asks the subclass's GetCurrentValueCore.
 */
#region Using declarations

using System;
using System.Windows.Media;
using System.Windows.Media.Animation;

#endregion

namespace ELVIRIA.Windows.Client.UI
{
    public abstract class LinearGradientBrushAnimationBase : AnimationTimeline
    {
        #region Constructors

        protected LinearGradientBrushAnimationBase()
        {
        }

        #endregion

        #region Properties

        public override Type TargetPropertyType
        {
            get { return typeof(LinearGradientBrush); }
        }

        #endregion

        #region Methods

        public new LinearGradientBrushAnimationBase Clone()
        {
            // Hides the base Clone so callers get the derived type without casting.
            return (LinearGradientBrushAnimationBase)base.Clone();
        }

        public sealed override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            if (defaultOriginValue == null)
            {
                // Both endpoint values must be present, and both must be LinearGradientBrush
                // instances, or the cast below throws.
                throw new ArgumentNullException("defaultOriginValue");
            }

            if (defaultDestinationValue == null)
            {
                throw new ArgumentNullException("defaultDestinationValue");
            }

            return GetCurrentValue((LinearGradientBrush)defaultOriginValue, (LinearGradientBrush)defaultDestinationValue, animationClock);
        }

        public LinearGradientBrush GetCurrentValue(LinearGradientBrush defaultOriginValue, LinearGradientBrush defaultDestinationValue, AnimationClock animationClock)
        {
            // ReadPreamble checks that this Freezable is accessed from a thread allowed to read
            // it.
            ReadPreamble();

            if (animationClock == null)
            {
                throw new ArgumentNullException("animationClock");
            }

            if (animationClock.CurrentState == ClockState.Stopped)
            {
                // A stopped clock yields the destination value without consulting the subclass.
                return defaultDestinationValue;
            }

            return GetCurrentValueCore(defaultOriginValue, defaultDestinationValue, animationClock);
        }

        /// <summary>
        /// Subclasses compute the brush for the clock's current progress here; it is reached only
        /// with a running or filling clock.
        /// </summary>
        protected abstract LinearGradientBrush GetCurrentValueCore(LinearGradientBrush defaultOriginValue, LinearGradientBrush defaultDestinationValue, AnimationClock animationClock);

        #endregion
    }
}
