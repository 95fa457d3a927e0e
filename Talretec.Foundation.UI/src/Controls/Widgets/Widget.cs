using System;
using System.Collections.Generic;
using System.Windows;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// Base of every widget the UX XML loaders create: it holds the command the widget runs, its
    /// compatibility options and its layout attributes, which it keeps on the native element.
    /// </summary>
    public abstract class Widget : View, ITalretecWidget
    {
        private ITalretecContextMenu contextMenu;
        private IUpdater updater;
        private bool disposed;

        public Widget(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The command the widget runs through the engine's ActorManager.
        /// </summary>
        public virtual Command CommandRef { get; set; }

        /// <summary>
        /// The updater that refreshes the widget's enabled, checked and visible state: the one the
        /// loader set, else the updater of the widget's command.
        /// </summary>
        public virtual IUpdater Updater
        {
            get { return this.updater ?? (this.CommandRef != null && this.Engine != null ? this.Engine.UpdaterManager.GetAt(this.CommandRef.Updater) : null); }
            set { this.updater = value; }
        }

        /// <summary>
        /// The container the widget was loaded into (toolbox, dialog, menu...).
        /// </summary>
        public virtual ContainerType ContainerType { get; set; }

        /// <summary>
        /// The compatibility options read from the widget's CompatOptions node.
        /// </summary>
        public List<CompatItem> CompatItems { get; set; }

        /// <summary>
        /// Whether the compatibility tooltip is shown for the widget.
        /// </summary>
        public bool VisibleCompatToolTip { get; set; }

        /// <summary>
        /// While set, changes made by code raise no command and no Commanding event.
        /// </summary>
        public virtual bool IsEventLock { get; set; }

        /// <summary>
        /// The description shown as the widget's help tooltip.
        /// </summary>
        public virtual string Desc { get; set; }

        /// <summary>
        /// Whether the widget's command is enabled; a widget without a command follows IsEnabled.
        /// </summary>
        public bool IsCommandEnabled
        {
            get { return this.CommandRef != null ? this.CommandRef.IsEnabled : this.IsEnabled; }
        }

        #region Layout

        /// <summary>
        /// AttrType.s_Fill stretches the widget, AttrType.s_Fit sizes it to its content.
        /// </summary>
        public virtual double Width
        {
            get { return this.GetNativeImpl().Width; }
            set
            {
                FrameworkElement impl = this.GetNativeImpl();
                if (value == AttrType.s_Fill)
                {
                    impl.Width = double.NaN;
                    impl.HorizontalAlignment = HorizontalAlignment.Stretch;
                }
                else if (value == AttrType.s_Fit)
                {
                    impl.Width = double.NaN;
                }
                else
                {
                    impl.Width = value;
                }
            }
        }

        public virtual double Height
        {
            get { return this.GetNativeImpl().Height; }
            set
            {
                FrameworkElement impl = this.GetNativeImpl();
                if (value == AttrType.s_Fill)
                {
                    impl.Height = double.NaN;
                    impl.VerticalAlignment = VerticalAlignment.Stretch;
                }
                else if (value == AttrType.s_Fit)
                {
                    impl.Height = double.NaN;
                }
                else
                {
                    impl.Height = value;
                }
            }
        }

        public virtual double MinWidth
        {
            get { return this.GetNativeImpl().MinWidth; }
            set { this.GetNativeImpl().MinWidth = value; }
        }

        public virtual double MinHeight
        {
            get { return this.GetNativeImpl().MinHeight; }
            set { this.GetNativeImpl().MinHeight = value; }
        }

        public virtual double MaxWidth
        {
            get { return this.GetNativeImpl().MaxWidth; }
            set { this.GetNativeImpl().MaxWidth = value; }
        }

        public virtual double MaxHeight
        {
            get { return this.GetNativeImpl().MaxHeight; }
            set { this.GetNativeImpl().MaxHeight = value; }
        }

        public double ActualWidth
        {
            get { return this.GetNativeImpl().ActualWidth; }
        }

        public double ActualHeight
        {
            get { return this.GetNativeImpl().ActualHeight; }
        }

        public virtual Thickness Margin
        {
            get { return this.GetNativeImpl().Margin; }
            set { this.GetNativeImpl().Margin = value; }
        }

        public virtual double FontSize
        {
            get
            {
                System.Windows.Controls.Control control = this.GetNativeImpl() as System.Windows.Controls.Control;
                return control != null ? control.FontSize : System.Windows.Documents.TextElement.GetFontSize(this.GetNativeImpl());
            }
            set
            {
                System.Windows.Controls.Control control = this.GetNativeImpl() as System.Windows.Controls.Control;
                if (control != null)
                {
                    control.FontSize = value;
                }
                else
                {
                    System.Windows.Documents.TextElement.SetFontSize(this.GetNativeImpl(), value);
                }
            }
        }

        public virtual int TabIndex
        {
            set
            {
                System.Windows.Controls.Control control = this.GetNativeImpl() as System.Windows.Controls.Control;
                if (control != null)
                {
                    control.TabIndex = value;
                }
                else
                {
                    System.Windows.Input.KeyboardNavigation.SetTabIndex(this.GetNativeImpl(), value);
                }
            }
        }

        public virtual AttrType.VertAlign VertAlign
        {
            get
            {
                switch (this.GetNativeImpl().VerticalAlignment)
                {
                    case VerticalAlignment.Top: return AttrType.VertAlign.Top;
                    case VerticalAlignment.Center: return AttrType.VertAlign.Middle;
                    case VerticalAlignment.Bottom: return AttrType.VertAlign.Bottom;
                    default: return AttrType.VertAlign.None;
                }
            }
            set
            {
                switch (value)
                {
                    case AttrType.VertAlign.Top: this.GetNativeImpl().VerticalAlignment = VerticalAlignment.Top; break;
                    case AttrType.VertAlign.Middle: this.GetNativeImpl().VerticalAlignment = VerticalAlignment.Center; break;
                    case AttrType.VertAlign.Bottom: this.GetNativeImpl().VerticalAlignment = VerticalAlignment.Bottom; break;
                    default: this.GetNativeImpl().VerticalAlignment = VerticalAlignment.Stretch; break;
                }
            }
        }

        public virtual AttrType.HorizAlign HorizAlign
        {
            get
            {
                switch (this.GetNativeImpl().HorizontalAlignment)
                {
                    case HorizontalAlignment.Left: return AttrType.HorizAlign.Left;
                    case HorizontalAlignment.Center: return AttrType.HorizAlign.Center;
                    case HorizontalAlignment.Right: return AttrType.HorizAlign.Right;
                    default: return AttrType.HorizAlign.None;
                }
            }
            set
            {
                switch (value)
                {
                    case AttrType.HorizAlign.Left: this.GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Left; break;
                    case AttrType.HorizAlign.Center: this.GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Center; break;
                    case AttrType.HorizAlign.Right: this.GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Right; break;
                    default: this.GetNativeImpl().HorizontalAlignment = HorizontalAlignment.Stretch; break;
                }
            }
        }

        public bool IsDisposed
        {
            get { return this.disposed; }
        }

        public bool IsVisible
        {
            get { return this.GetNativeImpl().IsVisible; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the native element so that the layout attributes set after it land on it.
        /// </summary>
        protected virtual void Init()
        {
            this.GetNativeImpl();
        }

        /// <summary>
        /// Runs the widget's command through the engine's ActorManager, as coming from the
        /// widget's container; false without a command or when the command failed.
        /// </summary>
        protected bool RunCommand()
        {
            if (this.CommandRef == null)
            {
                return false;
            }
            this.Engine.ActorManager.SetRunningSourceType(this.ContainerType);
            return this.Engine.ActorManager.Run(this);
        }

        /// <summary>
        /// Attaches the menu to the native element, where it opens on a right click; null detaches it.
        /// </summary>
        public virtual void SetContextMenu(ITalretecContextMenu contextMenu)
        {
            this.contextMenu = contextMenu;
            this.GetNativeImpl().ContextMenu = contextMenu != null ? contextMenu.GetNativeImpl() as System.Windows.Controls.ContextMenu : null;
        }

        /// <summary>
        /// Returns this widget when the screen point falls on its shown native element.
        /// </summary>
        public virtual ITalretecWidget HitTest(Point screen)
        {
            FrameworkElement impl = this.GetNativeImpl();
            if (this.Visibility != AttrType.Visibility.Show || impl.IsVisible == false || PresentationSource.FromVisual(impl) == null)
            {
                return null;
            }

            Point local = impl.PointFromScreen(screen);
            if (local.X >= 0 && local.Y >= 0 && local.X < impl.ActualWidth && local.Y < impl.ActualHeight)
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Refreshes the widget's enabled, checked and visible state through its updater.
        /// </summary>
        public override void Update(int flag)
        {
            if (this.Updater != null)
            {
                this.Updater.Update(this, flag);
            }
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.contextMenu != null)
                {
                    this.SetContextMenu(null);
                }
                if (this.CompatItems != null)
                {
                    this.CompatItems = null;
                }
                this.CommandRef = null;
                this.Updater = null;
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion
    }
}
