/*
 * A title bar panel that docks a quick-menu slot on the left, a frame-menu slot on the right and a
 * trimmed caption in the space between. A left-button press that nothing else has handled drags
 * the owning window. A double click switches a resizable window between maximized and normal. Both
 * are skipped when IsFullScreen is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 제목 표시줄의 native 구현: 빠른 메뉴, 제목, 프레임 메뉴. 끌면 창이 움직이고 두 번 누르면
    /// 최대화/복원한다.
    /// </summary>
    public class TitleBarImpl : DockPanel
    {
        private readonly ContentControl partQuickMenu = new ContentControl();
        private readonly ContentControl partFrameMenu = new ContentControl();
        private readonly TextBlock partCaption = new TextBlock();

        public TitleBarImpl()
        {
            DockPanel.SetDock(this.partQuickMenu, System.Windows.Controls.Dock.Left);
            DockPanel.SetDock(this.partFrameMenu, System.Windows.Controls.Dock.Right);
            this.partCaption.VerticalAlignment = VerticalAlignment.Center;
            this.partCaption.TextTrimming = TextTrimming.CharacterEllipsis;
            this.Children.Add(this.partQuickMenu);
            this.Children.Add(this.partFrameMenu);
            // The caption is added last so that DockPanel's last-child fill gives it all the width
            // left between the two menu slots.
            this.Children.Add(this.partCaption);
        }

        public string Caption
        {
            get { return this.partCaption.Text; }
            set { this.partCaption.Text = value; }
        }

        public HorizontalAlignment CaptionAlignment
        {
            get { return this.partCaption.HorizontalAlignment; }
            // This aligns the caption inside the space between the menus, not across the whole
            // bar.
            set { this.partCaption.HorizontalAlignment = value; }
        }

        public FrameworkElement QuickMenu
        {
            // Returns null when the slot is empty or holds content that is not a FrameworkElement.
            get { return this.partQuickMenu.Content as FrameworkElement; }
            set { this.partQuickMenu.Content = value; }
        }

        public FrameworkElement FrameMenu
        {
            get { return this.partFrameMenu.Content as FrameworkElement; }
            set { this.partFrameMenu.Content = value; }
        }

        /// <summary>
        /// 전체 화면용 제목 표시줄이면 창을 끌지 않는다.
        /// </summary>
        public bool IsFullScreen { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // A press that a child has already handled does not move or resize the window.
            if (e.Handled || this.IsFullScreen)
                return;
            Window window = Window.GetWindow(this);
            // There is no window when the bar is not hosted in a WPF Window, and then clicks do
            // nothing.
            if (window == null)
                return;
            if (e.ClickCount == 2)
            {
                // Windows with NoResize or CanMinimize keep their state, but the double click is
                // still marked handled.
                if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                    window.WindowState = (window.WindowState == WindowState.Maximized) ? WindowState.Normal : WindowState.Maximized;
                e.Handled = true;
            }
            else if (e.ButtonState == MouseButtonState.Pressed)
            {
                // DragMove throws unless the left button is down, so it is only called while the
                // button is pressed.
                window.DragMove();
            }
        }
    }
}
