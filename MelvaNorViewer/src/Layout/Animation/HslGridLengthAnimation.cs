/*
 * Animates a GridLength from From to To by linear interpolation over the clock's progress. From
 * and To are dependency properties, registered once in the static constructor. CreateInstanceCore
 * lets the timeline be cloned and frozen. Of the two ends, the unit type comes from the one with
 * the larger value.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Hsl.Layout.Animation
{
    internal class HslGridLengthAnimation : AnimationTimeline
    {
        #region member
        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        static HslGridLengthAnimation()
        {
            FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(HslGridLengthAnimation));
            ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(HslGridLengthAnimation));
        }
        #endregion

        #region interface

        /// <summary>
        /// 动画属性类型
        /// </summary>
        public override Type TargetPropertyType
            => typeof(GridLength);

        protected override Freezable CreateInstanceCore()
            => new HslGridLengthAnimation();

        /// <summary>
        /// 动画起始值
        /// </summary>
        public GridLength From
        {
            get => (GridLength)GetValue(FromProperty);
            set => SetValue(FromProperty, value);
        }

        /// <summary>
        /// 动画终止值
        /// </summary>
        public GridLength To
        {
            get => (GridLength)GetValue(ToProperty);
            set => SetValue(ToProperty, value);
        }

        /// <summary>
        /// 重写动画当前值推算方法
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            // Only the numeric Value of each end is read here; the unit type is chosen per branch
            // below.
            double fromValue = ((GridLength)GetValue(FromProperty)).Value;
            double toValue = ((GridLength)GetValue(ToProperty)).Value;

            //进度从0-1，表示动画的完成度
            if (fromValue > toValue)
            {
                // From 200 and To 50 at progress 0.4 give (1-0.4)*150+50 = 140, the same as
                // 200-0.4*150. Both branches therefore move linearly from From to To, and here the
                // unit comes from From.
                return new GridLength(((1 - animationClock.CurrentProgress.Value) * (fromValue - toValue)) + toValue,
                    ((GridLength)GetValue(FromProperty)).GridUnitType);
            }
            else
            {
                // Equal ends also take this branch, returning From's value with To's unit type.
                return new GridLength(animationClock.CurrentProgress.Value * (toValue - fromValue) + fromValue,
                    ((GridLength)GetValue(ToProperty)).GridUnitType);
            }
        }

        #endregion  interface
    }
}
