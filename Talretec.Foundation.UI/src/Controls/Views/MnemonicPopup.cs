/*
 * Draws a small bordered label with mnemonic text in the adorner layer of an owner view's native
 * element. The adorner's only visual child is a Border wrapping a TextBlock. IsOpen switches its
 * Visibility and asks for a new arrange. During arrange the label is placed relative to
 * PlacementTarget, translated into the adorned element's coordinates, so that the label's vertical
 * centre sits on the target's bottom edge, and then shifted by the offsets.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 요소 위에 단축키(니모닉) 글자를 띄우는 장식. 창의 AdornerLayer에 얹혀 PlacementTarget의
    /// 왼쪽 아래 모서리(에 Offset을 더한 곳)에 그려진다.
    /// </summary>
    public class MnemonicPopup : Adorner, IDisposable
    {
        private readonly Border partBorder;
        private readonly TextBlock partText;
        private UIElement placementTarget;
        private bool isOpen = false;
        private bool disposed = false;

        public MnemonicPopup(Engine engine, View owner)
            : base(owner.GetNativeImpl())
        {
            this.Engine = engine;
            // Hit testing is turned off so mouse input passes through the label to the elements
            // beneath it.
            this.IsHitTestVisible = false;
            this.partText = new TextBlock();
            this.partText.Margin = new Thickness(3, 0, 3, 0);
            this.partBorder = new Border();
            this.partBorder.Background = SystemColors.InfoBrush;
            this.partBorder.BorderBrush = SystemColors.InfoTextBrush;
            this.partBorder.BorderThickness = new Thickness(1);
            this.partBorder.Child = this.partText;
            // Registering the border as a visual child, together with the VisualChildrenCount and
            // GetVisualChild overrides, is what lets WPF measure, arrange and render it.
            this.AddVisualChild(this.partBorder);
            // Starts hidden; only setting IsOpen to true makes it visible.
            this.Visibility = Visibility.Collapsed;
        }

        public Engine Engine { get; private set; }

        public string Mnemonic
        {
            get { return this.partText.Text; }
            set { this.partText.Text = value; }
        }

        /// <summary>
        /// 글자를 붙일 요소. 지정하지 않으면 장식된 요소.
        /// </summary>
        public UIElement PlacementTarget
        {
            get { return this.placementTarget ?? this.AdornedElement; }
            set
            {
                this.placementTarget = value;
                // Requests a new arrange so the label moves to the new target right away.
                this.InvalidateArrange();
            }
        }

        public double HorizontalOffset { get; set; }

        public double VerticalOffset { get; set; }

        public bool IsOpen
        {
            get { return this.isOpen; }
            set
            {
                this.isOpen = value;
                this.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
                // Only opening forces a re-layout, so the position is fresh whenever the label
                // appears.
                if (value)
                    this.InvalidateArrange();
            }
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
                throw new ArgumentOutOfRangeException("index");
            return this.partBorder;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Measuring with infinite space gives the border its natural text size; the adorner
            // itself reports the adorned element's size.
            this.partBorder.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return this.AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Point origin = new Point(0, 0);
            UIElement target = this.PlacementTarget;
            // The point is translated only for a separate target when both elements are visible;
            // otherwise the label is placed from the adorned element's origin (0,0).
            if (target != null && target != this.AdornedElement && target.IsVisible && this.AdornedElement.IsVisible)
            {
                try
                {
                    origin = target.TranslatePoint(new Point(0, 0), this.AdornedElement);
                }
                catch (InvalidOperationException)
                {
                    // 같은 시각 트리에 있지 않으면 장식된 요소 기준으로 둔다.
                }
            }
            // For example, with a target 20 high and a label 16 high, y = origin.Y + 20 - 8 +
            // VerticalOffset, which centres the label on the target's bottom edge.
            double height = (target != null) ? target.RenderSize.Height : finalSize.Height;
            Size size = this.partBorder.DesiredSize;
            this.partBorder.Arrange(new Rect(new Point(origin.X + this.HorizontalOffset, origin.Y + height - size.Height / 2 + this.VerticalOffset), size));
            return finalSize;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            // Closing first collapses the label before its border is detached from the visual
            // tree.
            this.IsOpen = false;
            this.RemoveVisualChild(this.partBorder);
            this.placementTarget = null;
        }
    }
}
