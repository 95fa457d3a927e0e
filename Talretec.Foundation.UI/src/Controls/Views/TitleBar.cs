/*
 * Shows a frame's title bar with a caption, a quick menu and a frame menu, by wrapping a
 * TitleBarImpl that is created on first use and then reused. Caption and full-screen state pass
 * straight through to the impl. The title alignment is kept here and turned into a WPF alignment.
 * Each menu panel is a horizontal Linear built only when it is first asked for, and its native
 * element is then handed to the matching impl slot. Find, Update and Dispose visit only the panels
 * that exist.
 */
using System;
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 프레임 제목 표시줄: 제목, 빠른 메뉴(왼쪽), 프레임 메뉴(오른쪽)
    /// </summary>
    public class TitleBar : View
    {
        private TitleBarImpl impl;
        private Linear quickMenuPanel;
        private Linear frameMenuPanel;
        /// <summary>
        /// Kept here so the getter returns the value that was set, not the one read back from the
        /// impl. Starts as Center, which is also the impl's fallback mapping.
        /// </summary>
        private AttrType.HorizAlign titleAlignment = AttrType.HorizAlign.Center;
        private bool disposed = false;

        public TitleBar(Engine engine, FrameWindow frame)
            : base(engine)
        {
            this.Frame = frame;
        }

        /// <summary>
        /// 이 제목 표시줄을 가진 프레임
        /// </summary>
        public FrameWindow Frame { get; private set; }

        public string Caption
        {
            get { return this.GetImpl().Caption; }
            set { this.GetImpl().Caption = value; }
        }

        public AttrType.HorizAlign TitleAlignment
        {
            get { return this.titleAlignment; }
            set
            {
                this.titleAlignment = value;
                // Only Left and Right map to their own WPF alignment. Every other value ends up as
                // Center, including Center itself.
                switch (value)
                {
                    case AttrType.HorizAlign.Left:
                        this.GetImpl().CaptionAlignment = HorizontalAlignment.Left;
                        break;
                    case AttrType.HorizAlign.Right:
                        this.GetImpl().CaptionAlignment = HorizontalAlignment.Right;
                        break;
                    default:
                        this.GetImpl().CaptionAlignment = HorizontalAlignment.Center;
                        break;
                }
            }
        }

        public bool IsFullScreen
        {
            get { return this.GetImpl().IsFullScreen; }
            set { this.GetImpl().IsFullScreen = value; }
        }

        public void AddQuickMenu(Widget widget)
        {
            // A null widget is ignored, and no panel is created for it.
            if (widget == null)
                return;
            this.GetQuickMenuPanel().Add(widget);
        }

        public void AddFrameMenu(Widget widget)
        {
            if (widget == null)
                return;
            this.GetFrameMenuPanel().Add(widget);
        }

        /// <summary>
        /// The first call builds the panel, lays it out horizontally and parents it to this view.
        /// It then plugs the panel's native element into the impl's quick-menu slot. Later calls
        /// return that same instance, so widgets added through AddQuickMenu and through this panel
        /// end up together.
        /// </summary>
        public Panel GetQuickMenuPanel()
        {
            if (this.quickMenuPanel == null)
            {
                this.quickMenuPanel = new Linear(this.Engine);
                this.quickMenuPanel.Vert = false;
                this.quickMenuPanel.Parent = this;
                // Until this assignment runs, the impl has no quick-menu content, so a title bar
                // with no quick-menu widgets shows nothing on that side.
                this.GetImpl().QuickMenu = this.quickMenuPanel.GetNativeImpl();
            }
            return this.quickMenuPanel;
        }

        /// <summary>
        /// Works the same way as GetQuickMenuPanel, but fills the impl's frame-menu slot instead.
        /// </summary>
        public Panel GetFrameMenuPanel()
        {
            if (this.frameMenuPanel == null)
            {
                this.frameMenuPanel = new Linear(this.Engine);
                this.frameMenuPanel.Vert = false;
                this.frameMenuPanel.Parent = this;
                this.GetImpl().FrameMenu = this.frameMenuPanel.GetNativeImpl();
            }
            return this.frameMenuPanel;
        }

        public void UpdateLayout()
        {
            this.GetImpl().UpdateLayout();
        }

        /// <summary>
        /// The impl is created on first access. Every member that touches the caption, alignment,
        /// full-screen state or menus goes through here.
        /// </summary>
        private TitleBarImpl GetImpl()
        {
            if (this.impl == null)
                this.impl = new TitleBarImpl();
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            // The quick menu is searched before the frame menu, and the first match wins. A panel
            // that was never created is skipped, so a title bar with no menus always returns null.
            foreach (Panel panel in new Panel[] { this.quickMenuPanel, this.frameMenuPanel })
            {
                if (panel == null)
                    continue;
                ITalretecView found = panel.Find(id, descendant);
                if (found != null)
                    return found;
            }
            return null;
        }

        public override void Update(int flag)
        {
            if (this.quickMenuPanel != null)
                this.quickMenuPanel.Update(flag);
            if (this.frameMenuPanel != null)
                this.frameMenuPanel.Update(flag);
        }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call does nothing.
            if (this.disposed)
                return;
            if (disposing)
            {
                if (this.quickMenuPanel != null)
                {
                    this.quickMenuPanel.Dispose();
                    this.quickMenuPanel = null;
                }
                if (this.frameMenuPanel != null)
                {
                    this.frameMenuPanel.Dispose();
                    this.frameMenuPanel = null;
                }
                // Only the reference is dropped here; the impl itself is not disposed. If a
                // property is read after this, GetImpl builds a new, empty impl.
                this.impl = null;
                this.Frame = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }
    }
}
