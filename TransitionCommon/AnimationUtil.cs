using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace TransitionCommon
{
    public static class AnimationUtil
    {
        private const int FlipMilliseconds = 600;

        /// <summary>
        /// Turns element about the axis that projectionProperty (a PlaneProjection rotation)
        /// names, from one angle to the other, while its opacity goes from one value to the
        /// other; done runs when the turn ends.
        /// </summary>
        public static void FlipElement(UIElement element, object projectionProperty, double fromAngle, double toAngle, double fromOpacity, double toOpacity, EventHandler done)
        {
            PlaneProjection projection = new PlaneProjection();
            element.Projection = projection;
            Storyboard sb = new Storyboard();
            Add(sb, projection, projectionProperty, fromAngle, toAngle, FlipMilliseconds);
            Add(sb, element, UIElement.OpacityProperty, fromOpacity, toOpacity, FlipMilliseconds);
            sb.Completed += done;
            sb.Begin();
        }

        /// <summary>
        /// Fades element in from blurred and transparent, or out to it when fadeOut is set.
        /// </summary>
        public static void BlurFadeElement(UIElement element, bool fadeOut, int milliseconds, EventHandler done)
        {
            BlurEffect blur = new BlurEffect();
            element.Effect = blur;
            Storyboard sb = new Storyboard();
            Add(sb, blur, BlurEffect.RadiusProperty, fadeOut ? 0 : 10, fadeOut ? 10 : 0, milliseconds);
            Add(sb, element, UIElement.OpacityProperty, fadeOut ? 1 : 0, fadeOut ? 0 : 1, milliseconds);
            sb.Completed += done;
            sb.Begin();
        }

        /// <summary>
        /// Blinks element three times; stopping the storyboard restores it.
        /// </summary>
        internal static Storyboard PointOut(UIElement element)
        {
            Storyboard sb = new Storyboard { AutoReverse = true, RepeatBehavior = new RepeatBehavior(3) };
            Add(sb, element, UIElement.OpacityProperty, 1, 0.2, 300);
            sb.Begin();
            return sb;
        }

        private static void Add(Storyboard sb, DependencyObject target, object property, double from, double to, int milliseconds)
        {
            DoubleAnimation animation = new DoubleAnimation { From = from, To = to, Duration = TimeSpan.FromMilliseconds(milliseconds) };
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath(property));
            sb.Children.Add(animation);
        }
    }
}
