/*
 * A one-pixel border around a floating workspace. It shows a move cursor while IsDragging is set
 * and works out the content rectangle inside a given frame. Dispose runs once and releases the
 * child and the engine reference.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 플로팅 작업창의 테두리. 끄는 동안에는 이동 커서를 보인다.
    /// </summary>
    public class WorkspaceBorder : Border, IDisposable
    {
        private bool isDragging = false;
        private bool disposed = false;

        public WorkspaceBorder(Engine engine)
        {
            this.Engine = engine;
            this.BorderThickness = new Thickness(1);
        }

        public Engine Engine { get; private set; }

        public bool IsDragging
        {
            get { return this.isDragging; }
            set
            {
                this.isDragging = value;
                // Setting Cursor to null clears the local value, so the inherited or default
                // cursor returns when dragging ends.
                this.Cursor = value ? Cursors.SizeAll : null;
            }
        }

        /// <summary>
        /// 테두리 영역(DIP)에서 테두리 두께와 안쪽 여백을 뺀 내용 영역
        /// </summary>
        public Rect GetContentRect(Rect dipRect)
        {
            Thickness border = this.BorderThickness;
            Thickness padding = this.Padding;
            double width = dipRect.Width - border.Left - border.Right - padding.Left - padding.Right;
            double height = dipRect.Height - border.Top - border.Bottom - padding.Top - padding.Bottom;
            // For a 200 x 100 rect at (10, 10) with border 1 and padding 4 on every side, the
            // result is (15, 15, 190, 90). A width or height that would go below zero becomes
            // zero.
            return new Rect(dipRect.X + border.Left + padding.Left, dipRect.Y + border.Top + padding.Top, Math.Max(0, width), Math.Max(0, height));
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.Child = null;
            this.Engine = null;
        }
    }
}
