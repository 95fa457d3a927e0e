/*
 * Shows a small drop-down button inside a Popup. The button's submenu is filled with child views
 * that LazyViewCreater builds from XmlText. The Popup, a Menu and that Menu's single MenuItem are
 * built together on the first GetImpl call, and most properties forward to the Popup, so reading
 * any of them creates it. Opening the tag or its submenu runs LoadChildren, which does its work
 * only once; closing the tag first closes the submenu. GetNativeImpl returns the Menu inside the
 * popup, not the Popup itself.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 스마트 태그: 문서 위 특정 위치에 뜨는 작은 단추. 누르면 하위 메뉴(XML에서 처음 열 때
    /// 만들어지는 하위 뷰)를 펼친다.
    /// </summary>
    public class SmartTag : View, ILazyView
    {
        /// <summary>
        /// Created in the same step as impl, so partButton is non-null whenever impl is.
        /// </summary>
        private Popup impl;
        private MenuItem partButton;
        private List<View> children;
        /// <summary>
        /// Once set, LoadChildren does nothing more, so XmlText changed after the first load is not
        /// read again.
        /// </summary>
        private bool isChildrenLoaded = false;
        private bool disposed = false;

        public SmartTag(Engine engine)
            : base(engine)
        {
            // Automatic positioning is on by default.
            this.IsAutoPosition = true;
        }

        #region Properties

        /// <summary>
        /// 관리자가 대상 위치에 맞춰 자동으로 자리를 잡을지
        /// </summary>
        public bool IsAutoPosition { get; set; }

        /// <summary>
        /// 바깥을 누르면 저절로 닫힐지
        /// </summary>
        public bool IsAutoClosed
        {
            // The inverse of Popup.StaysOpen: a true value lets a click outside the popup close
            // it.
            get { return !this.GetImpl().StaysOpen; }
            set { this.GetImpl().StaysOpen = !value; }
        }

        public bool IsOpen
        {
            get { return this.GetImpl().IsOpen; }
            set
            {
                // GetImpl runs first so partButton already exists when the close branch uses it.
                Popup popup = this.GetImpl();
                if (value)
                    this.LoadChildren();
                else
                    this.partButton.IsSubmenuOpen = false;
                // Children are loaded before the popup opens, so the submenu has its items by the
                // time it is visible.
                popup.IsOpen = value;
            }
        }

        public PlacementMode Placement
        {
            get { return this.GetImpl().Placement; }
            set { this.GetImpl().Placement = value; }
        }

        public UIElement PlacementTarget
        {
            get { return this.GetImpl().PlacementTarget; }
            set { this.GetImpl().PlacementTarget = value; }
        }

        public Rect PlacementRectangle
        {
            get { return this.GetImpl().PlacementRectangle; }
            set { this.GetImpl().PlacementRectangle = value; }
        }

        public double HorizontalOffset
        {
            get { return this.GetImpl().HorizontalOffset; }
            set { this.GetImpl().HorizontalOffset = value; }
        }

        public double VerticalOffset
        {
            get { return this.GetImpl().VerticalOffset; }
            set { this.GetImpl().VerticalOffset = value; }
        }

        public FlowDirection FlowDirection
        {
            get { return this.GetImpl().FlowDirection; }
            set { this.GetImpl().FlowDirection = value; }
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
        /// 하위 메뉴를 펼친다. 열린 태그만 펼칠 수 있다.
        /// </summary>
        public bool SubmenuOpen()
        {
            // Works only on an open popup; on a closed tag it returns false without loading
            // anything.
            if (!this.GetImpl().IsOpen)
                return false;
            this.LoadChildren();
            // Returns false when no child view produced a native element, so an empty submenu is
            // never opened.
            if (!this.partButton.HasItems)
                return false;
            this.partButton.IsSubmenuOpen = true;
            return true;
        }

        public bool IsSubmenuOpen()
        {
            // The impl null check keeps a tag that was never built from reading a null partButton.
            return this.impl != null && this.partButton.IsSubmenuOpen;
        }

        private void LoadChildren()
        {
            if (this.isChildrenLoaded)
                return;
            // The flag is set before the creator runs, so a nested call back into LoadChildren
            // returns at once.
            this.isChildrenLoaded = true;

            // Passes ContainerType.SmartTag instead of the creator's default Submenu.
            if (this.LazyViewCreater != null && !string.IsNullOrEmpty(this.XmlText))
                this.LazyViewCreater.CreateChildViews(this, ContainerType.SmartTag);

            // Makes sure partButton exists before items are added to it.
            this.GetImpl();
            foreach (View child in this.Children)
            {
                child.Parent = this;
                FrameworkElement element = child.GetNativeImpl();
                // Elements that already have a parent are skipped, because WPF throws when an
                // element with a logical parent is added to another ItemsControl.
                if (element != null && element.Parent == null)
                    this.partButton.Items.Add(element);
            }
        }

        #endregion

        #region View

        private Popup GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new Popup();
                this.impl.AllowsTransparency = true;
                this.partButton = new MenuItem();
                this.partButton.Header = "\u25BE";
                Menu menu = new Menu();
                menu.Items.Add(this.partButton);
                this.impl.Child = menu;
            }
            return this.impl;
        }

        public override FrameworkElement GetNativeImpl()
        {
            // Returns the Menu inside the popup, the element that carries the drop-down button.
            return this.GetImpl().Child as FrameworkElement;
        }

        public override ITalretecView Find(string id, bool descendant)
        {
            return FindInChildren(this.Children, id, descendant);
        }

        public override void Update(int flag)
        {
            UpdateChildren(this.children, flag);
        }

        /// <summary>
        /// The popup is closed and its items and child are detached before the child views are
        /// disposed. The list is then set to null, so reading Children later returns a new empty
        /// list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
                return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.IsOpen = false;
                    this.partButton.Items.Clear();
                    this.impl.Child = null;
                    this.impl = null;
                }
                DisposeChildren(this.children);
                this.children = null;
            }
            this.disposed = true;
            base.Dispose(disposing);
        }

        #endregion
    }
}
