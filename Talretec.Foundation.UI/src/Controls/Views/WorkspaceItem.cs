using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 작업창 항목: 제목, 아이콘과 내용을 가진 작업창의 한 페이지.
    /// 내용은 XML에서 처음 열릴 때 만들어진다(ILazyView).
    /// </summary>
    public class WorkspaceItem : View, ITalretecWorkspaceItem, ITalretecAddonWorkspace, ILazyView, IVisibilityObject
    {
        private DockPanel impl;
        private Talretec.Controls.Panels.Panel panel;
        private List<View> children;
        private bool isLoaded = false;
        private bool disposed = false;
        private string caption;
        private AttrType.Visibility visibilityStatus = AttrType.Visibility.Collapse;

        public WorkspaceItem(Engine engine)
            : base(engine)
        {
            this.Dock = AttrType.Dock.Right;
            this.TitleVisibility = AttrType.Visibility.Show;
            this.VisibilityListVisibility = AttrType.Visibility.Show;
            this.WorkspaceIndex = -1;
        }

        #region Events

        public event EventHandler Initialized;
        public event EventHandler Updated;

        /// <summary>
        /// 항목을 열어 달라는 요청 (작업창 관리자가 패널을 펼친다)
        /// </summary>
        public event EventHandler RequestOpened;

        /// <summary>
        /// VisibilityStatus가 바뀜
        /// </summary>
        public event EventHandler VisibilityChanged;

        /// <summary>
        /// Caption이 바뀜 (작업창이 제목을 다시 그린다)
        /// </summary>
        public event EventHandler CaptionChanged;

        /// <summary>
        /// 항목을 담은 창(프레임 또는 플로팅 작업창)이 바뀜. 인자는 새 창의 핸들을 담은 ItemEventArgs&lt;IntPtr&gt;.
        /// </summary>
        public event EventHandler ParentChanged;

        #endregion

        #region Properties

        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                this.UpdateCaption();
            }
        }

        public Image Image { get; set; }

        public Image SelectedImage { get; set; }

        public Image LargeImage { get; set; }

        public AttrType.Visibility TitleVisibility { get; set; }

        /// <summary>
        /// 작업창에 열려 있는지 여부. Show이면 열려 있다.
        /// </summary>
        public AttrType.Visibility VisibilityStatus
        {
            get { return this.visibilityStatus; }
            set
            {
                if (this.visibilityStatus == value)
                    return;
                this.visibilityStatus = value;
                EventHandler handler = this.VisibilityChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A disabled item stays in place but takes no input.
        /// </summary>
        public bool IsDisabled
        {
            get { return !this.IsEnabled; }
            set { this.IsEnabled = !value; }
        }

        /// <summary>
        /// Whether the item is offered in the list of workspaces to show or hide; anything but
        /// Show leaves it out.
        /// </summary>
        public AttrType.Visibility VisibilityListVisibility { get; set; }

        public bool? IsSerializable { get; set; }

        public AttrType.Dock Dock { get; set; }

        public double? DockingWorkspaceMinWidth { get; set; }

        public int? ContentMinWidth { get; set; }

        public int? ContentMinHeight { get; set; }

        public WorkspaceManager WorkspaceManager { get; set; }

        /// <summary>
        /// 이 항목을 담고 있는 작업창. 닫혀 있으면 null.
        /// </summary>
        public Workspace Workspace { get; set; }

        /// <summary>
        /// 패널 안에서 이 항목의 작업창 순서
        /// </summary>
        public int WorkspaceIndex { get; set; }

        /// <summary>
        /// 다음 시작 때 다시 열지 여부
        /// </summary>
        public bool NeedToShowOnStart { get; set; }

        /// <summary>
        /// 내용 패널. XML에서 만들어진 첫 패널이거나, 파생 클래스가 직접 정한 패널.
        /// </summary>
        public Talretec.Controls.Panels.Panel Panel
        {
            get { return this.panel; }
            set
            {
                if (this.panel == value)
                    return;
                if (this.panel != null)
                {
                    this.Children.Remove(this.panel);
                    if (this.impl != null)
                        this.impl.Children.Remove(this.panel.GetNativeImpl());
                }
                this.panel = value;
                if (value != null)
                {
                    value.Parent = this;
                    this.Children.Insert(0, value);
                    if (this.isLoaded)
                        this.AttachChild(value);
                }
            }
        }

        #endregion

        #region ILazyView

        public ILazyViewCreater LazyViewCreater { get; set; }

        public string XmlText { get; set; }

        public List<View> Children
        {
            get
            {
                if (this.children == null)
                    this.children = new List<View>();
                return this.children;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 위젯을 내용에 더한다.
        /// </summary>
        public void Add(Widget widget)
        {
            if (widget == null)
                return;
            widget.Parent = this;
            this.Children.Add(widget);
            if (this.isLoaded)
                this.AttachChild(widget);
        }

        /// <summary>
        /// 항목을 연다. 작업창에 붙어 있지 않으면 작업창 관리자가 붙인다.
        /// </summary>
        public virtual void OpenWorkspaceItem(Workspace workspace = null)
        {
            if (this.WorkspaceManager == null && this.Engine.FrameSite != null && this.Engine.FrameSite.CurrentFrame != null)
                this.WorkspaceManager = this.Engine.FrameSite.CurrentFrame.WorkspaceManager;
            if (this.Workspace == null && this.WorkspaceManager != null)
                this.WorkspaceManager.AttachWorkspaceItem(this, workspace);

            this.LoadContent();
            this.GetImpl().Visibility = System.Windows.Visibility.Visible;

            if (this.Workspace != null)
            {
                int index = this.Workspace.IndexOf(this);
                if (index >= 0)
                    this.Workspace.SelectedIndex = index;
            }

            this.VisibilityStatus = AttrType.Visibility.Show;

            EventHandler handler = this.RequestOpened;
            if (handler != null && this.Workspace != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// 항목을 닫는다. 작업창에서 떼어 낸다.
        /// </summary>
        public virtual void CloseWorkspaceItem()
        {
            if (this.WorkspaceManager != null)
                this.WorkspaceManager.DetatchWorkspaceItem(this);
            this.VisibilityStatus = AttrType.Visibility.Collapse;
            this.NotifyClose();
        }

        /// <summary>
        /// 애드온이 자기 작업창을 닫을 때 (ITalretecAddonWorkspace)
        /// </summary>
        public void Close()
        {
            this.CloseWorkspaceItem();
        }

        /// <summary>
        /// 항목이 닫힌 뒤에 불린다. 내용을 숨긴다.
        /// </summary>
        public virtual void NotifyClose()
        {
            if (this.impl != null)
                this.impl.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// 열려 있지 않은 항목을 갱신한다. 제목만 갱신한다.
        /// </summary>
        public virtual void UpdateInvisible(int flag)
        {
            this.UpdateCaption();
        }

        /// <summary>
        /// 제목이 바뀌었음을 작업창에 알린다.
        /// </summary>
        public virtual void UpdateCaption()
        {
            EventHandler handler = this.CaptionChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// 항목을 쓸 수 있는지 여부. 파생 클래스가 조건을 더한다.
        /// </summary>
        public virtual bool IsUsable()
        {
            return !this.disposed;
        }

        /// <summary>
        /// 항목이 작업창에서 해제되기 직전에 불린다.
        /// </summary>
        public virtual void OnItemDisposing()
        {
            this.VisibilityStatus = AttrType.Visibility.Collapse;
            this.Workspace = null;
        }

        /// <summary>
        /// 작업창의 크기가 바뀌었음을 알린다.
        /// </summary>
        public virtual void NotifySizeChanged()
        {
            this.Update(0);
        }

        /// <summary>
        /// 작업창의 위치가 바뀌었음을 알린다.
        /// </summary>
        public virtual void NotifyLocationChanged()
        {
            if (this.impl != null)
                this.impl.InvalidateArrange();
        }

        /// <summary>
        /// 표시 상태를 알리기 전에 불린다. false이면 표시하지 않는다.
        /// </summary>
        public virtual bool OnBeforeShowVisibilityStatus()
        {
            return this.IsUsable();
        }

        /// <summary>
        /// 항목을 담은 창이 바뀌었음을 알린다.
        /// </summary>
        public void RaiseParentChangedEvent(IntPtr parentHandle)
        {
            EventHandler handler = this.ParentChanged;
            // The sender is the new parent's handle, which the handlers cast back (WebViewWS, the
            // viewer's distance pane).
            if (handler != null)
                handler(parentHandle, new Native.ItemEventArgs<IntPtr>(parentHandle));
        }

        private void LoadContent()
        {
            if (this.isLoaded)
                return;
            this.isLoaded = true;

            if (this.LazyViewCreater != null && !string.IsNullOrEmpty(this.XmlText))
                this.LazyViewCreater.CreateChildViews(this, ContainerType.Workspace);
            if (this.panel == null)
                this.panel = this.Children.Find(v => v is Talretec.Controls.Panels.Panel) as Talretec.Controls.Panels.Panel;

            foreach (View child in this.Children)
            {
                child.Parent = this;
                this.AttachChild(child);
            }

            EventHandler handler = this.Initialized;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void AttachChild(View child)
        {
            FrameworkElement element = child.GetNativeImpl();
            if (element == null || element.Parent != null)
                return;
            if (this.ContentMinWidth != null)
                element.MinWidth = this.ContentMinWidth.Value;
            if (this.ContentMinHeight != null)
                element.MinHeight = this.ContentMinHeight.Value;
            this.GetImpl().Children.Add(element);
        }

        private DockPanel GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new DockPanel();
                this.impl.LastChildFill = true;
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.Children, id, descendant);
        }

        public override void Update(int flag)
        {
            UpdateChildren(this.Children, flag);

            EventHandler handler = this.Updated;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                DisposeChildren(this.children);
                this.children = null;
                this.panel = null;
                if (this.impl != null)
                {
                    this.impl.Children.Clear();
                    this.impl = null;
                }
                this.Workspace = null;
                this.WorkspaceManager = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
