/*
 * Exposes a floating toolbar as a View by wrapping a FloatingToolBarImpl popup whose content is a
 * Linear panel holding the toolbar's widgets. The popup and the panel are created on first use by
 * any member that needs them, and the popup's key, open and close-button events are wired at that
 * moment. Child views are built from XmlText by the LazyViewCreater when the popup opens or when
 * Find runs. Every Widget among them is added to the panel. Update reaches the panel only while
 * the popup is open, and each opening triggers a full Update.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 浮动工具栏
    /// </summary>
    public sealed class FloatingToolBar : View, ILazyView, IDisposable
    {
        #region Constructor

        /// <summary>
        /// 浮动工具栏
        /// </summary>
        /// <param name="engine">所属引擎.</param>
        public FloatingToolBar(Engine engine)
            : base(engine)
        {
        }
        #endregion

        #region Private Member Variables

        /// <summary>
        /// 子视图集合
        /// </summary>
        List<View> children;

        /// <summary>
        /// 浮动工具栏实现
        /// </summary>
        FloatingToolBarImpl impl;

        /// <summary>
        /// 主面板
        /// </summary>
        Linear mainPanel;
        #endregion

        #region Public Properties

        /// <summary>
        /// 获得或设置工具栏是否可见状态
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Even reading IsOpen creates the popup and panel if they do not exist yet.
                return GetImpl().IsOpen;
            }
            set
            {
                GetImpl().IsOpen = value;
            }
        }

        /// <summary>
        /// 获得或设置工具栏标题
        /// </summary>
        public string Caption
        {
            get { return GetImpl().Caption; }
            set { GetImpl().Caption = value; }
        }

        /// <summary>
        /// 是否显示标题
        /// </summary>
        public bool TitleVisibility
        {
            // Visible reads as true; Hidden and Collapsed both read as false, and the setter
            // writes only Visible or Collapsed.
            get { return GetImpl().TitleVisibility == System.Windows.Visibility.Visible; }
            set { GetImpl().TitleVisibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed; }
        }
        #endregion

        #region Custom Event

        /// <summary>
        /// 关闭工具栏时发生
        /// </summary>
        public event EventHandler Closed;
        #endregion

        #region Override

        protected override void Dispose(bool disposing)
        {
            // Guards repeated calls; base.Dispose runs before the flag is set.
            if (disposed)
                return;

            if (disposing)
            {
                // Handlers are removed before impl is disposed and nulled, because UnregisterEvent
                // skips the popup when impl is null.
                UnregisterEvent();
                // With XmlText cleared, a later Find or open no longer asks the creator to build
                // child views.
                this.XmlText = null;
                LazyViewCreater = null;

                if(children != null)
                {
                    // Clear only empties the list; this step does not dispose the view objects.
                    children.Clear();
                    children = null;
                }

                if (mainPanel != null)
                {
                    mainPanel.Dispose();
                    mainPanel = null;
                }

                if (impl != null)
                {
                    impl.Dispose();
                    impl = null;
                }
            }
            base.Dispose(disposing);
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (impl != null)
            {
                impl.KeyDown -= impl_KeyDown;
                impl.Opened -= impl_Opened;
                impl.ClickedCloseButton -= impl_ClickedCloseButton;
            }

            Closed = null;
        }

        /// <summary>
        /// 查找控件
        /// </summary>
        /// <param name="id">控件Id.</param>
        /// <param name="descendant">是否包含后代.</param>
        /// <returns></returns>
        public override ITalretecView Find(string id, bool descendant)
        {
            // Child views are loaded before the search, so ids defined in XmlText can be found
            // even before the toolbar has opened.
            if (!String.IsNullOrEmpty(XmlText))
            {
                LoadChild();
            }

            // The toolbar's own Id is checked first; descendant is passed on to the panel, which
            // decides how deep to search.
            if (this.Id == id)
            {
                return this;
            }

            return GetMainPanel().Find(id, descendant);
        }

        /// <summary>
        /// 获取视图的控件集合
        /// </summary>
        /// <param name="flag">标识符"-1"全部,"0"数据,"1"状态.</param>
        public override void Update(int flag)
        {
            // A closed toolbar's panel is not updated; impl_Opened calls Update(-1) when the popup
            // opens, which brings it up to date then.
            if (IsOpen)
            {
                GetMainPanel().Update(flag);
            }
        }

        /// <summary>
        /// 获得本地实现
        /// </summary>
        /// <returns></returns>
        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }
        #endregion

        #region 实现 ILazyView接口

        /// <summary>
        /// 获得或设置xml
        /// </summary>
        public string XmlText { get; set; }

        /// <summary>
        /// 获取或设置LazyViewCreater
        /// </summary>
        public ILazyViewCreater LazyViewCreater { get; set; }

        /// <summary>
        /// 当前视图的子视图集合
        /// </summary>
        public List<View> Children
        {
            // Created on first access, so the getter never returns null; Dispose sets the field
            // back to null.
            get { return children ?? (children = new List<View>()); }
        }

        /// <summary>
        /// 容器类型
        /// </summary>
        public ContainerType ContainerType
        {
            // Always reports ToolBar; the setter ignores any assigned value.
            get { return ContainerType.ToolBar; }
            set { }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// 快捷键事件处理
        /// </summary>
        /// <param name="sender">订阅者.</param>
        /// <param name="e">附加事件.</param>
        private void impl_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            //这里这样处理是为了工具栏上隐藏的控件能够响应快捷键
            e.Handled = this.Engine.FrameSite.CurrentFrame.ProcessMnemonic(e);
        }

        /// <summary>
        /// 在工具栏打开时加载子控件实例
        /// </summary>
        /// <param name="sender">订阅者.</param>
        /// <param name="e">附加信息.</param>
        private void impl_Opened(object sender, EventArgs e)
        {
            // Opening loads any child views from XmlText and then refreshes every control with
            // flag -1.
            LoadChild();

            this.Update(-1);
        }

        /// <summary>
        /// 关闭工具栏时发生事件
        /// </summary>
        /// <param name="sender">订阅者.</param>
        /// <param name="e">附加信息.</param>
        private void impl_ClickedCloseButton(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                // Passes on the popup's event args, which come from the border's Close event and
                // are null.
                Closed(this, e);
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// 工具栏实现
        /// </summary>
        /// <returns></returns>
        private FloatingToolBarImpl GetImpl()
        {
            if (impl == null)
            {
                // impl is assigned before the calls below, so the nested GetImpl calls return this
                // new instance instead of creating another one.
                impl = new FloatingToolBarImpl(Engine);
                GetImpl().SetContent(GetMainPanel().GetNativeImpl());

                // The frame site's font is applied only when it has one; otherwise the popup keeps
                // the font it already has.
                if (Engine.FrameSite.CurrentFontFamily != null)
                {
                    GetImpl().SetFontFamily(Engine.FrameSite.CurrentFontFamily);
                }

                impl.KeyDown += impl_KeyDown;
                impl.Opened += impl_Opened;
                impl.ClickedCloseButton += impl_ClickedCloseButton;
            }

            return impl;
        }

        /// <summary>
        /// 添加控件.
        /// </summary>
        /// <param name="widget">The widget.</param>
        public void Add(Widget widget)
        {
            // Null widgets are ignored.
            if (widget == null)
                return;

            GetMainPanel().Add(widget);
        }

        /// <summary>
        /// 获得主面板
        /// </summary>
        /// <returns></returns>
        private Linear GetMainPanel()
        {
            if (mainPanel == null)
            {
                // The panel is created once, with Vert set to false, and is reused as the popup's
                // content.
                mainPanel = new Linear(Engine);
                mainPanel.Vert = false;
            }

            return mainPanel;
        }

        /// <summary>
        /// 加载子控件
        /// </summary>
        private void LoadChild()
        {
            if (!String.IsNullOrEmpty(XmlText))
            {
                // LazyViewCreater must be set whenever XmlText is non-empty, because it is called
                // without a null check.
                LazyViewCreater.CreateChildViews(this, ContainerType.ToolBar);
                
                foreach (View view in Children)
                {
                    // Only Widget entries are added to the panel; other views in Children are not
                    // placed on the toolbar.
                    if (view is Widget)
                        Add(view as Widget);
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        ///     移动浮动工具栏
        /// </summary>
        /// <param name="dipX">x方向移动量.</param>
        /// <param name="dipY">y方向移动量.</param>
        public void Move(double dipX, double dipY)
        {
            // Move, GetRect, Show and Hide create the popup if needed, but there is no window
            // handle until it has opened, so before then they do nothing or return Rect.Empty.
            GetImpl().Move(dipX, dipY);
        }

        /// <summary>
        ///     获得工具栏区域
        /// </summary>
        /// <returns>物理区域</returns>
        public Rect GetRect()
        {
            return GetImpl().GetRect();
        }

        /// <summary>
        ///     显示工具栏
        /// </summary>
        public void Show()
        {
            GetImpl().Show();
        }

        /// <summary>
        ///     隐藏工具栏
        /// </summary>
        public void Hide()
        {
            GetImpl().Hide();
        }

        /// <summary>
        /// 添加字体
        /// </summary>
        /// <param name="fontFamily">字体.</param>
        public void SetFontFamily(FontFamily fontFamily)
        {
            GetImpl().SetFontFamily(fontFamily);
        }
        #endregion

        #region IDispose Support

        private bool disposed;

        #endregion
    }
}
