using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 시작 화면(런처): 왼쪽 분류 단추들과 오른쪽 본문 패널. 프레임이 넘겨 준 대리자로 열고 닫는다.
    /// </summary>
    public class Launcher : View
    {
        public delegate void delegateVoid();
        public delegate bool delegateBool();

        private Grid impl;
        private StackPanel partCategory;
        private ContentControl partBody;
        private readonly List<Widget> widgets = new List<Widget>();
        private readonly Dictionary<LauncherBodyType, FrameworkElement> bodyPanels = new Dictionary<LauncherBodyType, FrameworkElement>();
        private LauncherBodyType currentBodyType = LauncherBodyType.None;
        private bool disposed = false;

        public Launcher(Engine engine)
            : base(engine)
        {
        }

        #region Properties & events

        /// <summary>
        /// 처음 열 때 실행할 분류 명령
        /// </summary>
        public Command DefaultCommandRef { get; set; }

        public FrameWindow OwnerFrameRef { get; set; }

        public delegateVoid DelegateShow { get; set; }

        public delegateVoid DelegateClose { get; set; }

        public delegateBool DelegateIsShow { get; set; }

        /// <summary>
        /// 본문 패널을 만드는 중인지 (그동안은 닫지 않는다)
        /// </summary>
        public bool IsAppLoading { get; set; }

        public event EventHandler Shown;

        public event EventHandler Closed;

        #endregion

        #region Methods

        /// <summary>
        /// 분류 단추를 더한다.
        /// </summary>
        public void AddWidget(Widget widget)
        {
            if (widget == null)
                return;
            widget.Parent = this;
            this.widgets.Add(widget);
            this.GetImpl();
            this.partCategory.Children.Add(widget.GetNativeImpl());
        }

        /// <summary>
        /// 런처를 연다. categoryCommand가 있으면 그 분류를, 처음 여는 것이면 기본 분류를 실행한다.
        /// </summary>
        public void Show(string categoryCommand = null, bool isStartup = false)
        {
            if (this.DelegateShow != null)
                this.DelegateShow();

            string command = categoryCommand;
            if (command == null && (isStartup || this.currentBodyType == LauncherBodyType.None) && this.DefaultCommandRef != null)
                command = this.DefaultCommandRef.Name;
            if (command != null)
                this.Engine.ActorManager.Run(command, this);

            this.Update(0);

            EventHandler handler = this.Shown;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public void Close()
        {
            if (!this.IsShow())
                return;
            if (this.DelegateClose != null)
                this.DelegateClose();

            EventHandler handler = this.Closed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public bool IsShow()
        {
            return this.DelegateIsShow != null && this.DelegateIsShow();
        }

        /// <summary>
        /// 명령 이름이 같은 분류 단추에 포커스를 준다.
        /// </summary>
        public void CategoryFocus(string commandName)
        {
            foreach (Widget widget in this.widgets)
            {
                if (widget.CommandRef != null && widget.CommandRef.Name == commandName)
                {
                    widget.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// 그 종류의 본문 패널을 이미 만들어 두었는지
        /// </summary>
        public bool ContainBodyPanel(LauncherBodyType type)
        {
            return this.bodyPanels.ContainsKey(type);
        }

        /// <summary>
        /// 본문 패널을 바꾼다. panel을 주면 그 종류로 기억한다. None이면 본문을 비운다.
        /// </summary>
        public void SetBodyPanel(LauncherBodyType type, FrameworkElement panel = null)
        {
            this.GetImpl();
            if (panel != null)
                this.bodyPanels[type] = panel;

            FrameworkElement body;
            this.bodyPanels.TryGetValue(type, out body);
            this.partBody.Content = (type == LauncherBodyType.None) ? null : body;
            this.currentBodyType = type;
        }

        #endregion

        #region View

        private Grid GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Grid();
                this.impl.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                this.impl.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                this.partCategory = new StackPanel();
                this.impl.Children.Add(this.partCategory);
                this.partBody = new ContentControl();
                Grid.SetColumn(this.partBody, 1);
                this.impl.Children.Add(this.partBody);
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.widgets, id, descendant);
        }

        public override void Update(int flag)
        {
            UpdateChildren(this.widgets, flag);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                DisposeChildren(this.widgets);
                this.widgets.Clear();
                this.bodyPanels.Clear();
                this.DelegateShow = null;
                this.DelegateClose = null;
                this.DelegateIsShow = null;
                this.OwnerFrameRef = null;
                this.impl = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
