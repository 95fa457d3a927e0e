/*
 * Lays toolbars out one after another in a WPF WrapPanel, which moves them onto a new row when
 * space runs out. Add keeps the children list and the native panel's children in the same order.
 * Content is built either when a toolbar is added, while IsAutoLoad is on (the default), or later
 * by LoadCurrent. LoadCurrent and Update both skip any toolbar whose Visibility is not Show.
 * Dispose disposes the toolbars and empties both lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 도구 모음(ToolBar)들을 차례로 늘어놓는 영역
    /// </summary>
    public class ToolBarPanel : View
    {
        /// <summary>
        /// Created on first use by GetImpl and dropped on Dispose.
        /// </summary>
        private System.Windows.Controls.WrapPanel impl;
        /// <summary>
        /// Mirrors the native panel's children in the same order, holding the views rather than
        /// their WPF elements.
        /// </summary>
        private readonly List<ToolBar> children = new List<ToolBar>();
        private bool disposed = false;

        public ToolBarPanel(Engine engine)
            : base(engine)
        {
            this.IsAutoLoad = true;
        }

        /// <summary>
        /// 켜져 있으면 도구 모음을 더할 때 내용을 만든다. 끄면 LoadCurrent가 만든다.
        /// </summary>
        public bool IsAutoLoad { get; set; }

        /// <summary>
        /// Returns the live list. Adding to it directly skips parenting and never puts the toolbar
        /// into the native panel, so new toolbars should go through Add.
        /// </summary>
        public List<ToolBar> Children
        {
            get { return this.children; }
        }

        public void Add(ToolBar toolBar)
        {
            // A null toolbar is ignored. A toolbar that is already present is not checked for, so
            // adding it again puts it in twice.
            if (toolBar == null)
                return;
            // The parent is set before the toolbar's content is loaded, so loading already sees
            // this panel as its ancestor.
            toolBar.Parent = this;
            this.children.Add(toolBar);
            this.GetImpl().Children.Add(toolBar.GetNativeImpl());
            // With auto-load off, the toolbar stays empty until LoadCurrent is called while it is
            // shown.
            if (this.IsAutoLoad)
                toolBar.LoadChildren();
        }

        /// <summary>
        /// 보이는 도구 모음들의 내용을 만든다.
        /// </summary>
        public void LoadCurrent()
        {
            foreach (ToolBar toolBar in this.children)
            {
                // Hidden toolbars are skipped here, so they still need loading later if they are
                // shown.
                if (toolBar.Visibility == AttrType.Visibility.Show)
                    toolBar.LoadChildren();
            }
        }

        public bool IsExistToolBar()
        {
            return this.children.Count > 0;
        }

        /// <summary>
        /// 보이기/숨기기를 바꿀 수 있는 도구 모음들
        /// </summary>
        public List<IVisibilityObject> GetIVisibilityObjects()
        {
            // Returns a new list holding only the toolbars that implement IVisibilityObject.
            // Changing that list does not change the panel.
            return new List<IVisibilityObject>(System.Linq.Enumerable.OfType<IVisibilityObject>(this.children));
        }

        public void SetContextMenu()
        {
            // Each call builds a new tool context menu and replaces any earlier one.
            this.GetImpl().ContextMenu = MenuBar.CreateToolContextMenu(this.Engine);
        }

        public ITalretecView Find(string id)
        {
            // Searches only the direct toolbars, not their descendants.
            return this.Find(id, false);
        }

        private System.Windows.Controls.WrapPanel GetImpl()
        {
            if (this.impl == null)
                this.impl = new System.Windows.Controls.WrapPanel();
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

        public override void Update(int flag)
        {
            foreach (ToolBar toolBar in this.children)
            {
                if (toolBar.Visibility == AttrType.Visibility.Show)
                    toolBar.Update(flag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                // The toolbars are disposed before the lists are cleared; the WrapPanel itself is
                // not disposed.
                DisposeChildren(this.children);
                this.children.Clear();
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
