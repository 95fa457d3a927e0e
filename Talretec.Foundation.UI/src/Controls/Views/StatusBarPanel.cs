/*
 * Overlaps several StatusBar views and an optional temporary view in one Grid, and UpdateShowing
 * keeps at most one status bar visible. That bar is the one whose Id equals CurrentStatusBarId,
 * unless a temporary view is attached and visible, in which case every status bar collapses. With
 * IsAutoLoad on, a bar's content is loaded when it becomes the shown bar; otherwise LoadCurrent
 * does it. Adding a bar, changing the current ID and attaching, hiding or removing the temporary
 * view each end by re-running UpdateShowing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 상태 표시줄 영역: 여러 상태 표시줄 중 하나를 보이고, 잠시 다른 뷰(진행 막대 등)를 얹을 수 있다.
    /// </summary>
    public class StatusBarPanel : View
    {
        /// <summary>
        /// All children share the Grid's single cell, so Visibility alone decides which one can be
        /// seen.
        /// </summary>
        private Grid impl;
        private readonly List<StatusBar> children = new List<StatusBar>();
        /// <summary>
        /// The first bar added becomes current if no ID has been chosen yet.
        /// </summary>
        private string currentStatusBarId;
        /// <summary>
        /// The view that temporarily replaces the status bars; only one is attached at a time.
        /// </summary>
        private View tempView;
        private bool disposed = false;

        public StatusBarPanel(Engine engine)
            : base(engine)
        {
            this.IsAutoLoad = true;
        }

        /// <summary>
        /// 켜져 있으면 상태 표시줄을 보일 때 내용을 만든다. 끄면 LoadCurrent가 만든다.
        /// </summary>
        public bool IsAutoLoad { get; set; }

        /// <summary>
        /// 보이는 상태 표시줄의 내용을 만든다.
        /// </summary>
        public void LoadCurrent()
        {
            // Finds the bar by Id; when no bar matches, nothing is loaded.
            StatusBar current = this.children.Find(b => b.Id == this.currentStatusBarId);
            if (current != null)
                current.LoadChildren();
        }

        /// <summary>
        /// 상태 표시줄 영역의 팝업 메뉴를 바꾼다.
        /// </summary>
        public void SetContextMenu(ContextMenu contextMenu)
        {
            // Passing null removes the grid's context menu.
            this.GetImpl().ContextMenu = (contextMenu != null) ? contextMenu.GetImpl() : null;
        }

        public List<StatusBar> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// 보이는 상태 표시줄의 ID. 설정하면 그 상태 표시줄만 보인다.
        /// </summary>
        public string CurrentStatusBarId
        {
            get { return this.currentStatusBarId; }
            set
            {
                this.currentStatusBarId = value;
                this.UpdateShowing();
            }
        }

        /// <summary>
        /// 잠시 얹은 뷰가 있는지
        /// </summary>
        public bool IsAttachTempView
        {
            get { return this.tempView != null; }
        }

        public void Add(StatusBar statusBar)
        {
            if (statusBar == null)
                return;
            statusBar.Parent = this;
            this.children.Add(statusBar);
            this.GetImpl().Children.Add(statusBar.GetNativeImpl());
            // For example, adding "A" and then "B" leaves "A" current and collapses "B".
            if (this.currentStatusBarId == null)
                this.currentStatusBarId = statusBar.Id;
            this.UpdateShowing();
        }

        /// <summary>
        /// 상태 표시줄 대신 보일 뷰를 얹는다.
        /// </summary>
        public void AddTempView(View view)
        {
            // Attaching the view that is already attached does nothing; any other view replaces
            // the old one, which is removed first.
            if (view == null || this.tempView == view)
                return;
            this.RemoveTempView();
            this.tempView = view;
            view.Parent = this;
            this.GetImpl().Children.Add(view.GetNativeImpl());
            this.UpdateShowing();
        }

        /// <summary>
        /// 얹은 뷰를 숨기고 상태 표시줄을 다시 보인다. 뷰는 얹힌 채로 남는다.
        /// </summary>
        public void HideTempView()
        {
            if (this.tempView == null)
                return;
            // The view stays in the Grid, only collapsed, so UpdateShowing no longer treats it as
            // covering the bars.
            this.tempView.GetNativeImpl().Visibility = System.Windows.Visibility.Collapsed;
            this.UpdateShowing();
        }

        /// <summary>
        /// 얹은 뷰를 뗀다.
        /// </summary>
        public void RemoveTempView()
        {
            if (this.tempView == null)
                return;
            this.GetImpl().Children.Remove(this.tempView.GetNativeImpl());
            // Parent is cleared only if it still points here, so a view that has already been
            // re-parented elsewhere is left alone.
            if (this.tempView.Parent == this)
                this.tempView.Parent = null;
            this.tempView = null;
            this.UpdateShowing();
        }

        private void UpdateShowing()
        {
            // For example, while the temporary view is visible every bar collapses; after
            // HideTempView or RemoveTempView the current bar shows again.
            bool tempShown = this.tempView != null && this.tempView.GetNativeImpl().Visibility == System.Windows.Visibility.Visible;
            foreach (StatusBar statusBar in this.children)
            {
                bool show = !tempShown && statusBar.Id == this.currentStatusBarId;
                // Content is loaded only for the bar about to be shown, and only when IsAutoLoad
                // is on.
                if (show && this.IsAutoLoad)
                    statusBar.LoadChildren();
                statusBar.GetNativeImpl().Visibility = show ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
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
        /// 보이는 상태 표시줄만 갱신한다.
        /// </summary>
        public override void Update(int flag)
        {
            // Only the current bar is updated, even while a temporary view is covering it.
            foreach (StatusBar statusBar in this.children)
            {
                if (statusBar.Id == this.currentStatusBarId)
                    statusBar.Update(flag);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                // The temporary view is detached but not disposed.
                this.RemoveTempView();
                DisposeChildren(this.children);
                this.children.Clear();
                if (this.impl != null)
                {
                    // Clears the native children so the grid no longer holds the elements of
                    // disposed views.
                    this.impl.Children.Clear();
                    this.impl = null;
                }
            }
            this.disposed = true;
            base.Dispose(disposing);
        }
    }
}
