/*
 * Works out where each child of a thumbnail panel goes from its measured size, then answers place
 * lookups and hit tests from the stored rectangles. Calculate must run first, because GetPosition
 * and GetIndex only read the rectangles it stored. The rectangles are kept in the order of the
 * measures array.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Stacks the children one under another, or lets them flow left to right in rows that wrap at
    /// the available width (a child wider than the width gets a row of its own).
    /// </summary>
    public class HslThumbnailLayoutStrategy : IHslThumbnailLayoutStrategy
    {
        private readonly List<Rect> m_Positions = new List<Rect>();
        /// <summary>
        /// Stacking is the default. A change here takes effect only at the next Calculate.
        /// </summary>
        private bool m_IsStack = true;

        public Size ResultSize { get; private set; }

        public void SetStackPanel(bool isStack)
        {
            m_IsStack = isStack;
        }

        public void Calculate(Size availableSize, Size[] measures)
        {
            m_Positions.Clear();
            if (measures == null)
            {
                ResultSize = new Size(0, 0);
                return;
            }

            // An unbounded width becomes the largest double, so rows never wrap.
            double maxWidth = double.IsInfinity(availableSize.Width) ? double.MaxValue : availableSize.Width;
            double x = 0, y = 0, rowHeight = 0, resultWidth = 0;

            foreach (Size measure in measures)
            {
                if (m_IsStack)
                {
                    m_Positions.Add(new Rect(0, y, measure.Width, measure.Height));
                    y += measure.Height;
                    resultWidth = Math.Max(resultWidth, measure.Width);
                    continue;
                }

                // The x > 0 test leaves a child that is wider than the row alone on a fresh row
                // instead of wrapping again. Example: at width 100 with widths 60 and 60, the
                // second child goes to (0, first row height).
                if (x > 0 && x + measure.Width > maxWidth)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }
                m_Positions.Add(new Rect(x, y, measure.Width, measure.Height));
                x += measure.Width;
                rowHeight = Math.Max(rowHeight, measure.Height);
                resultWidth = Math.Max(resultWidth, x);
            }

            // In flow mode y counts only finished rows, so the height of the last row is added.
            ResultSize = new Size(resultWidth, m_IsStack ? y : y + rowHeight);
        }

        public Rect GetPosition(int index)
        {
            if (index < 0 || index >= m_Positions.Count)
                return Rect.Empty;
            return m_Positions[index];
        }

        public int GetIndex(Point position)
        {
            for (int i = 0; i < m_Positions.Count; i++)
            {
                Rect rect = m_Positions[i];
                if (m_IsStack)
                {
                    // A stack hit test looks only at Y, so a point to the right of a narrow child
                    // still hits that child.
                    if (position.Y >= rect.Top && position.Y < rect.Bottom)
                        return i;
                }
                else if (rect.Contains(position))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
