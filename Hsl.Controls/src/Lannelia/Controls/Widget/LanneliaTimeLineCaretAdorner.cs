/*
 * Draws the insertion caret of a timeline as a horizontal line with a short vertical tick at each
 * end, over the top or bottom edge of the adorned element. The pen comes from the skin dictionary,
 * the margin offset shifts the line, and IsEnd picks the edge.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;

using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    #region LanneliaTimeLineCaretAdorner

    public class LanneliaTimeLineCaretAdorner : Adorner
    {
        private double m_Margin = 2;
        private readonly double m_LineHeight = 5;
        private Point m_MarginOffset;

        /// <summary>
        /// Read only in OnRender; changing it does not redraw by itself, so InvalidateVisual is
        /// needed before the new edge shows.
        /// </summary>
        public bool IsEnd { get; set; }

        #region Ctor

        public LanneliaTimeLineCaretAdorner(UIElement uiElement, Point marginOffset)
            : base(uiElement)
        {
            Init(marginOffset);
        }

        #endregion

        #region Override

        protected override void OnRender(DrawingContext drawingContext)
        {
            Pen wPen = LanneliaControlEngineSite.Instance.Engine.SkinManager.Dic["LanneliaTimeLine.Caret"] as Pen;
            // If the skin entry is not a Pen, nothing is drawn.
            if(wPen == null)
            {
                return;
            }
            // Both ends shift right by the offset's X. Example: ActualWidth 100, offset (0, 0),
            // IsEnd false: y = 1, the line runs from (2, 1) to (98, 1), and 5-unit ticks at x = 3
            // and x = 98 span y -1.5 to 3.5.
            double wX = ActualWidth - (m_Margin - m_MarginOffset.X);
            double wY = 0;
            
            if(IsEnd)
            {
                wY = ActualHeight;
                drawingContext.DrawLine(wPen, new Point(m_Margin + m_MarginOffset.X, wY - m_MarginOffset.Y), new Point(wX, wY - m_MarginOffset.Y));
                drawingContext.DrawLine(wPen, new Point(m_Margin + m_MarginOffset.X + 1, wY - m_MarginOffset.Y + m_LineHeight / 2), new Point(m_Margin + m_MarginOffset.X + 1, wY - m_LineHeight - m_MarginOffset.Y + m_LineHeight / 2));
                drawingContext.DrawLine(wPen, new Point(wX, wY - m_MarginOffset.Y + m_LineHeight / 2), new Point(wX, wY - m_LineHeight - m_MarginOffset.Y + m_LineHeight / 2));
            }
            else
            {
                // An offset Y of 0 puts the line at y = 1 rather than on the top edge.
                wY = m_MarginOffset.Y == 0 ? 1 : m_MarginOffset.Y;
                drawingContext.DrawLine(wPen, new Point(m_Margin + m_MarginOffset.X, wY), new Point(wX, wY));
                drawingContext.DrawLine(wPen, new Point(m_Margin + m_MarginOffset.X + 1, wY - m_LineHeight / 2), new Point(m_Margin + m_MarginOffset.X + 1, m_LineHeight + wY - m_LineHeight / 2));
                drawingContext.DrawLine(wPen, new Point(wX, wY - m_LineHeight / 2), new Point(wX, m_LineHeight + wY - m_LineHeight / 2));
            }
        }

        #endregion

        #region Private

        private void Init(Point marginOffset)
        {
            // Not hit-testable, so clicks fall through to the adorned element; aliased edges with
            // pixel snapping keep the 1-unit lines from blurring.
            IsHitTestVisible = false;
            m_MarginOffset = marginOffset;
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
            SnapsToDevicePixels = true;
        }

        #endregion
    }
    #endregion
}
