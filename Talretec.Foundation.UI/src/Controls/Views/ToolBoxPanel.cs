/*
 * Holds several toolboxes in one Grid cell and shows at most one of them at a time. Each toolbox
 * is added collapsed. Show(id) then makes only the matching one visible, optionally loads its
 * content, and, when the shown toolbox changes, updates it and raises ToolBoxChanged.
 * CurrentShowingToolBox is the state shared by Show, LoadCurrent and Update, so Update refreshes
 * only the toolbox the user can see. Changing the panel's own Visibility raises VisibilityChanged,
 * but only on a real change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 메뉴 탭에 따라 한 번에 하나의 도구 상자(ToolBox)를 보이는 영역
    /// </summary>
    public class ToolBoxPanel : View
    {
        /// <summary>
        /// No rows or columns are ever defined, so every toolbox element sits in the same cell,
        /// stacked on the others. Visibility alone decides which one shows.
        /// </summary>
        private Grid impl;
        private readonly List<ToolBox> children = new List<ToolBox>();
        private bool disposed = false;

        public ToolBoxPanel(Engine engine)
            : base(engine)
        {
            // On by default, so each Show call loads the content of the toolbox it shows.
            this.IsAutoLoad = true;
        }

        /// <summary>
        /// 패널이 보이거나 숨겨짐
        /// </summary>
        public event EventHandler VisibilityChanged;

        /// <summary>
        /// 켜져 있으면 도구 상자를 보일 때 내용을 만든다. 끄면 LoadCurrent가 만든다.
        /// </summary>
        public bool IsAutoLoad { get; set; }

        public override AttrType.Visibility Visibility
        {
            get { return base.Visibility; }
            set
            {
                // The old value is read before the set, and the new one is read back from base
                // afterwards. The event fires only when the stored value really changed, so
                // setting the same value twice raises it once.
                AttrType.Visibility old = base.Visibility;
                base.Visibility = value;
                EventHandler handler = this.VisibilityChanged;
                if (handler != null && old != base.Visibility)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 패널의 표시 상태 (Visibility와 같다)
        /// </summary>
        public AttrType.Visibility VisibilityStatus
        {
            // An alias, so setting it also goes through the Visibility setter and its change
            // event.
            get { return this.Visibility; }
            set { this.Visibility = value; }
        }

        /// <summary>
        /// 보이는 도구 상자가 바뀜. sender는 새 도구 상자.
        /// </summary>
        public event EventHandler ToolBoxChanged;

        /// <summary>
        /// Subscribing forwards straight to the Grid, creating it if needed. A handler therefore
        /// sees wheel input over whichever toolbox is shown.
        /// </summary>
        public event MouseWheelEventHandler PreviewMouseWheel
        {
            add { this.GetImpl().PreviewMouseWheel += value; }
            remove { this.GetImpl().PreviewMouseWheel -= value; }
        }

        public string Caption { get; set; }

        public FrameWindow FrameWindow { get; set; }

        public List<ToolBox> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// 지금 보이는 도구 상자
        /// </summary>
        public ToolBox CurrentShowingToolBox { get; private set; }

        public void Add(ToolBox toolBox)
        {
            if (toolBox == null)
                return;
            // A toolbox is parented and listed, but it starts collapsed. Nothing is visible until
            // Show is called.
            toolBox.Parent = this;
            this.children.Add(toolBox);
            FrameworkElement element = toolBox.GetNativeImpl();
            element.Visibility = System.Windows.Visibility.Collapsed;
            this.GetImpl().Children.Add(element);
        }

        public bool IsExist(string toolBoxId)
        {
            // Ids are compared with ==, so a null id matches any toolbox whose Id is null.
            return this.children.Exists(t => t.Id == toolBoxId);
        }

        public bool IsExistToolBox()
        {
            return this.children.Count > 0;
        }

        /// <summary>
        /// id의 도구 상자만 보인다. 없으면 null이고 보이는 도구 상자는 그대로다.
        /// </summary>
        public ToolBox Show(string id)
        {
            // If ids repeat, the first toolbox in insertion order wins. An unknown id returns
            // before anything changes, so the shown toolbox stays as it was.
            ToolBox target = this.children.Find(t => t.Id == id);
            if (target == null)
                return null;

            // Every other toolbox is collapsed here, not only the one shown before, so at most one
            // stays visible even if several were made visible elsewhere.
            foreach (ToolBox toolBox in this.children)
                toolBox.GetNativeImpl().Visibility = (toolBox == target) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // Runs on every Show while auto-load is on, even when the target is already the one
            // shown.
            if (this.IsAutoLoad)
                target.LoadChildren();

            // Choosing the toolbox that is already shown skips both the update and the event. The
            // event's sender is the new toolbox, not the panel.
            if (this.CurrentShowingToolBox != target)
            {
                this.CurrentShowingToolBox = target;
                target.Update(0);
                EventHandler handler = this.ToolBoxChanged;
                if (handler != null)
                    handler(target, EventArgs.Empty);
            }
            return target;
        }

        /// <summary>
        /// 보이기/숨기기를 바꿀 수 있는 도구 상자들
        /// </summary>
        public List<IVisibilityObject> GetIVisibilityObjects()
        {
            return new List<IVisibilityObject>(System.Linq.Enumerable.OfType<IVisibilityObject>(this.children));
        }

        public void SetContextMenu()
        {
            this.GetImpl().ContextMenu = MenuBar.CreateToolContextMenu(this.Engine);
        }

        /// <summary>
        /// 도구 영역 메뉴를 쓸지 정한다.
        /// </summary>
        public void SetShowContextMenu(bool show)
        {
            // Turning the menu off removes it from the Grid; turning it on builds a new one.
            if (show)
                this.SetContextMenu();
            else
                this.GetImpl().ContextMenu = null;
        }

        /// <summary>
        /// 도구 상자(toolBoxId, 없으면 보이는 것)의 내용을 만든다.
        /// </summary>
        public void LoadCurrent(string toolBoxId = null)
        {
            // With no id, the shown toolbox is used. With an unknown id, or when nothing is shown
            // yet, nothing is loaded.
            ToolBox target = (toolBoxId != null) ? this.children.Find(t => t.Id == toolBoxId) : this.CurrentShowingToolBox;
            if (target != null)
                target.LoadChildren();
        }

        public ITalretecView Find(string id)
        {
            return this.Find(id, false);
        }

        private Grid GetImpl()
        {
            if (this.impl == null)
                this.impl = new Grid();
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.children, id, descendant);
        }

        /// <summary>
        /// 보이는 도구 상자만 갱신한다.
        /// </summary>
        public override void Update(int flag)
        {
            // Hidden toolboxes are not updated here, so one switched to later is refreshed through
            // Update(0) in Show.
            if (this.CurrentShowingToolBox != null)
                this.CurrentShowingToolBox.Update(flag);
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                DisposeChildren(this.children);
                this.children.Clear();
                // Cleared so the panel no longer refers to a disposed toolbox.
                this.CurrentShowingToolBox = null;
                this.FrameWindow = null;
                if (this.impl != null)
                {
                    this.impl.Children.Clear();
                    this.impl = null;
                }
            }
            this.disposed = true;
            base.Dispose(disposing);
        }
    }
}
