/*
 * Draws a drag ghost in an adorner layer. The ghost is either a caption text block or a thumbnail
 * image shown as a stack of framed slides, with a count badge when several items move. The
 * children live in a private list that backs VisualChildrenCount and GetVisualChild.
 * MeasureOverride takes its size from the first child, and ArrangeOverride offsets the back copies
 * and the badge and enlarges the final size to fit them. The position is the origin location plus
 * an offset. Setting OffsetLeft or OffsetTop asks the parent AdornerLayer to update, which applies
 * the translation in GetDesiredTransform again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Hsl.Controls.ViewModel;

namespace Lannelia.Controls.Widget
{
    public class LanneliaThumbnailMoveAdorner : Adorner
    {
        /// <summary>
        /// Pixel step between stacked slides, and badge height; half of that height pushes the
        /// slides down so the badge overlaps their top edge.
        /// </summary>
        readonly int m_Margin = 3;
        readonly int m_PageNumberHeight = 16;
        List<Visual> m_VisualChilds;
        Point m_OriginLocation;
        Point m_Offset;
        int m_ItemCount;
        Image m_Image;
        Size m_BorderSize;

        /// <summary>
        /// The same sum that GetDesiredTransform uses for its translation.
        /// </summary>
        public Point CurrentPoint { get { return new Point(m_OriginLocation.X + m_Offset.X, m_OriginLocation.Y + m_Offset.Y); } }
        public double OffsetLeft { get { return m_Offset.X; } set { m_Offset.X = value; UpdateLocation(); } }
        public double OffsetTop { get { return m_Offset.Y; } set { m_Offset.Y = value; UpdateLocation(); } }

        protected override int VisualChildrenCount { get { return m_VisualChilds.Count; } }

        public LanneliaThumbnailMoveAdorner(UIElement uiElement, string caption, System.Windows.Rect originRect)
            : base(uiElement)
        {
            m_VisualChilds = new List<Visual>();
            m_OriginLocation = originRect.Location;
            m_Offset = new Point(0, 0);

            // Caption variant: a single TextBlock sized to the origin rect. ArrangeOverride then
            // sees one child, no back copies and no badge, and places it at (0,0).
            TextBlock border = new TextBlock();
            border.Width = originRect.Width;
            border.Height = originRect.Height;
            border.IsHitTestVisible = false;
            border.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Background.Move"];
            border.FontSize = (double)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.FontSize"];
            border.Foreground = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["SectionExpander.Text.Check"];
            border.FontWeight = FontWeights.Bold;
            border.VerticalAlignment = VerticalAlignment.Center;
            border.TextAlignment = TextAlignment.Left;
            border.Effect = (DropShadowEffect)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Section.Move.Effect"];


            border.Text = caption;
            border.Padding = new Thickness(10, 0, 0, 0);

            m_VisualChilds.Add(border);
            AddVisualChild(border);

        }

        public LanneliaThumbnailMoveAdorner(UIElement uiElement, string imagePath, System.Windows.Rect originRect, int itemCount)
            : base(uiElement)
        {
            // The path must be an absolute URI; a relative string makes the Uri constructor throw
            // UriFormatException.
            System.Windows.Media.Imaging.BitmapImage bmp = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(imagePath, System.UriKind.Absolute));

            Init(bmp, originRect, itemCount);
        }

        public LanneliaThumbnailMoveAdorner(UIElement uiElement, System.Windows.Media.Imaging.BitmapSource bitmap, System.Windows.Rect originRect, int itemCount)
            : base(uiElement)
        {
            Init(bitmap, originRect, itemCount);
        }

        private void LanneliaThumbnailMoveAdorner_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Animation.DoubleAnimation opacityAnimation = new System.Windows.Media.Animation.DoubleAnimation
            {
                From = 0,
                To = 1,
                Duration = new Duration(System.TimeSpan.FromSeconds(1))
            };
            System.Windows.Media.Animation.Storyboard sb = new System.Windows.Media.Animation.Storyboard();
            sb.Children.Add(opacityAnimation);

            System.Windows.Media.Animation.Storyboard.SetTarget(sb, this);
            System.Windows.Media.Animation.Storyboard.SetTargetProperty(opacityAnimation, new PropertyPath(OpacityProperty));
            sb.Begin(this);
        }

        /// <summary>
        /// 获取此元素的坐标
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform) 
        { 
            // The base transform is applied first and then shifted by origin plus offset.
            GeneralTransformGroup result = new GeneralTransformGroup(); 
            result.Children.Add(base.GetDesiredTransform(transform)); 
            result.Children.Add(new TranslateTransform(m_OriginLocation.X + m_Offset.X, m_OriginLocation.Y + m_Offset.Y)); 
            return result; 
        } 

        /// <summary>
        /// 布局之前的测量
        /// </summary>
        protected override Size MeasureOverride(Size constraint) 
        {
            Border border;
            // Every child is cast to FrameworkElement; TextBlock, Rectangle and Border all
            // qualify.
            foreach (FrameworkElement item in m_VisualChilds)
            {
                border = item as Border;
                if (border != null)
                {
                    border.Measure(constraint);
                    m_BorderSize = border.DesiredSize;
                }
                else
                {
                    item.Measure(constraint);
                }
            }
            // The first child is the caption, the first back copy or the main slide, each sized to
            // the origin rect. The stacking offsets and the badge are added later by
            // ArrangeOverride.
            return ((FrameworkElement)m_VisualChilds[0]).DesiredSize;
        }

        /// <summary>
        /// 测量完毕后布局
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize) 
        {
            // More than one child only happens with itemCount > 1, which always adds the badge. So
            // the badge is left out here, and backCopyCount is the number of copies behind the main slide.
            int backCopyCount = VisualChildrenCount - 1;
            bool ShowPageNumber = false;
            if (VisualChildrenCount > 1)
            {
                backCopyCount--;
                ShowPageNumber = true;
            }
            
            // Example: itemCount 5 gives 2 back copies, the main slide and the badge. backCopyCount is 2,
            // so the size grows by 6 wide and 6+8=14 high.
            Size allMarginWidth = new Size(backCopyCount * m_Margin, backCopyCount * m_Margin);
            if (ShowPageNumber)
            {
                allMarginWidth.Height += m_PageNumberHeight / 2;
            }
            // Counts every child, but the badge is always last, so it never shifts a slide's
            // offset.
            int count = 0;
            Border pageNumber;
            Rect drawRect;
            foreach (FrameworkElement item in m_VisualChilds)
            {
                pageNumber = item as Border;
                if (pageNumber != null)
                {
                    // The badge sits 6 in from the left at the top, with its 16-pixel height
                    // overlapping the slides, which start 8 lower.
                    item.Arrange(new Rect(6, 0, item.DesiredSize.Width, item.DesiredSize.Height));
                }
                else
                {
                    // The first back copy goes farthest down and right, and the main slide lands
                    // at (0,0). With backCopyCount = 2 the offsets are 6, 3 and 0.
                    drawRect = new Rect((backCopyCount - count) * m_Margin, (backCopyCount - count) * m_Margin, item.DesiredSize.Width, item.DesiredSize.Height);
                    if (ShowPageNumber)
                    {
                        // Integer division, so 16 / 2 gives 8.
                        drawRect.Y += m_PageNumberHeight / 2;
                    }
                    item.Arrange(drawRect);
                }

                count++;
            }

            // The returned size includes the stacking margin and the badge offset on top of the
            // arranged size.
            finalSize.Width += allMarginWidth.Width;
            finalSize.Height += allMarginWidth.Height;
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            // Index order is insertion order (back copies, main slide, badge), so the badge is
            // drawn above the main slide and the main slide above the copies.
            return m_VisualChilds[index];
        }

        private void Init(System.Windows.Media.ImageSource bitmapSource, Rect originRect, int itemCount)
        {
            m_VisualChilds = new List<Visual>();
            m_OriginLocation = originRect.Location;
            m_Offset = new Point(0, 0);
            m_ItemCount = itemCount;

            m_Image = new Image();
            m_Image.Source = bitmapSource;

            // One brush is shared by every slide, so all copies show the same image.
            VisualBrush vb = new VisualBrush(m_Image);

            // The number of back copies is min(itemCount - 1, 2). For example, itemCount 2 gives
            // one copy and itemCount 10 gives two.
            if (itemCount > 1)
            {
                for (var i = 0; i < itemCount - 1; i++)
                {
                    if (i >= 2)
                    {
                        break;
                    }
                    Rectangle rect = new Rectangle();
                    rect.Fill = vb;
                    rect.Stroke = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                    rect.StrokeThickness = 1;
                    rect.Width = originRect.Width;
                    rect.Height = originRect.Height;
                    rect.IsHitTestVisible = false;
                    m_VisualChilds.Add(rect);
                    AddVisualChild(rect);
                }
            }

            Rectangle main = new Rectangle();
            main.Fill = vb;
            main.Stroke = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
            // The main slide has a thicker stroke than the back copies, which use 1.
            main.StrokeThickness = 2;
            main.Width = originRect.Width;
            main.Height = originRect.Height;
            main.IsHitTestVisible = false;
            m_VisualChilds.Add(main);
            AddVisualChild(main);

            
            if (itemCount > 1)
            {
                Border pageNumber = new Border();
                pageNumber.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                pageNumber.CornerRadius = new CornerRadius(2);
                pageNumber.Height = m_PageNumberHeight;

                TextBlock text = new TextBlock();
                // The badge shows the full count, such as 10, even though no more than two copies
                // are drawn behind.
                text.Text = itemCount.ToString();
                text.FontSize = 12;
                text.HorizontalAlignment = HorizontalAlignment.Center;
                text.VerticalAlignment = VerticalAlignment.Center;
                text.Margin = new Thickness(5, 0, 5, 0);
                text.Background = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Border.Move"];
                text.Foreground = (Brush)LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["Thumbnail.Item.Text.Move"];
                pageNumber.Child = text;

                m_VisualChilds.Add(pageNumber);
                AddVisualChild(pageNumber);
            }
            // Only the image variants turn off hit testing on the adorner itself.
            this.IsHitTestVisible = false;
        }

        private void UpdateLocation()
        {
            // Before the adorner has been added to a layer, Parent is not an AdornerLayer and the
            // offset change takes effect on the next layout.
            var aLayer = Parent as AdornerLayer;
            if (aLayer != null)
            {
                aLayer.Update(AdornedElement);
            }
        }
    }
}
