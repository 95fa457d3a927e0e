/*
 * Provides a toggle button for a timeline row that pops up the row's context menu through the
 * nearest LanneliaAnimationTimelineListItem ancestor, plus a Widget wrapper that creates that
 * button on demand. While the pointer is over the button, the menu on the list item's parent is
 * kept open, and leaving lets it close again. A left press either asks the list item to pop the
 * menu up and marks the button checked and pressed, or, when it is already both, just clears those
 * flags.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

using Hsl.Controls.Util;

namespace Lannelia.Controls.Widget
{
    /// <summary>
    /// Toggle button on a timeline row that opens the row's context menu through the enclosing
    /// LanneliaAnimationTimelineListItem. IsChecked and IsPressed together record whether the menu
    /// counts as open.
    /// </summary>
    public class LanneliaTimeLineContextButtonImpl : ToggleButton, IDisposable
    {
        static LanneliaTimeLineContextButtonImpl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LanneliaTimeLineContextButtonImpl), new FrameworkPropertyMetadata(typeof(LanneliaTimeLineContextButtonImpl)));
        }

        public LanneliaTimeLineContextButtonImpl()
            : base()
        {

        }

        /// <summary>
        /// 每次点开都初始化
        /// </summary>
        public void InitContextMenu()
        {
            // Clearing both flags makes the next OnToggleContextMenu take the pop-up branch again.
            this.IsChecked = false;
            this.IsPressed = false;
        }

        #region IDisposable 成员
        private bool disposed;

        /// <summary>
        /// 释放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// 释放
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only records disposal; there is nothing else to release.
            if (disposed) return;
            disposed = true;
        }

        #endregion


        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            LanneliaAnimationTimelineListItem wParent = GetParentTimelineListItem();

            // The menu is read from the list item's logical Parent, not from the list item itself;
            // StaysOpen true keeps it open while the pointer is on the button.
            if (wParent != null && wParent.Parent is FrameworkElement)
            {
                System.Windows.Controls.ContextMenu wContextMenu = (wParent.Parent as FrameworkElement).ContextMenu;

                if (wContextMenu != null)
                    wContextMenu.StaysOpen = true;
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            LanneliaAnimationTimelineListItem wParent = GetParentTimelineListItem();

            if (wParent != null && wParent.Parent is FrameworkElement)
            {
                System.Windows.Controls.ContextMenu wContextMenu = (wParent.Parent as FrameworkElement).ContextMenu;

                // Restores normal closing once the pointer leaves.
                if (wContextMenu != null)
                    wContextMenu.StaysOpen = false;
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base press handling runs first; marking the event handled afterwards stops it
            // from bubbling to the row.
            base.OnMouseLeftButtonDown(e);

            OnToggleContextMenu();

            e.Handled = true;
        }

        public void OnToggleContextMenu()
        {
            LanneliaAnimationTimelineListItem parent = GetParentTimelineListItem();

            if (parent != null)
            {
                // IsChecked is nullable, so an indeterminate value does not equal false and the
                // pop-up branch then depends on IsPressed alone. The else branch only clears the
                // flags and makes no call to close the menu.
                if (IsChecked == false || !IsPressed)
                {
                    parent.Notify_PopUp_Context();
                    IsChecked = true;
                    IsPressed = true;
                }
                else
                {
                    IsChecked = false;
                    IsPressed = false;
                }
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            e.Handled = true;
        }

        /// <summary>
        /// Get the First ParentTimelineListItem
        /// </summary>
        /// <returns></returns>
        private LanneliaAnimationTimelineListItem GetParentTimelineListItem()
        {
            // Walks the visual tree upward and returns the nearest list item, or null once the
            // root is passed.
            DependencyObject wParent = VisualTreeHelper.GetParent(this);
            while (wParent != null)
            {
                if (wParent is LanneliaAnimationTimelineListItem)
                {
                    return wParent as LanneliaAnimationTimelineListItem;
                }
                wParent = VisualTreeHelper.GetParent(wParent);
            }
            return null;
        }
    }

    #region LanneliaLTimeLineContextButton

    public class LanneliaTimeLineContextButton : Talretec.Controls.Widgets.Widget
    {
        private LanneliaTimeLineContextButtonImpl m_Impl;

        public override bool IsEventLock { get; set; }

        public LanneliaTimeLineContextButton(Talretec.Controls.Engine engine)
            : base(engine)
        {
        }

        private bool disposed;
        protected override void Dispose(bool disposing)
        {
            // Repeat calls return at once; the button is disposed only when disposing is true.
            if (disposed) return;
            if (disposing)
            {
                if (m_Impl != null)
                {
                    m_Impl.Dispose();
                }
            }
            base.Dispose();
            disposed = true;
        }

        /// <summary>
        /// Has no child views, so every lookup returns null whatever the id.
        /// </summary>
        public override Talretec.Foundation.Interface.ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        public override void Update(int flag)
        {
            // Updates are skipped unless the widget is shown and has an Updater.
            if (Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
                return;
            if (Updater == null)
                return;
            Updater.Update(this, flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public override Talretec.Controls.Manager.IMnemonicContainer DoMnemonic()
        {
            // GetImpl creates the button if needed, so focusing works even before GetNativeImpl
            // was called.
            GetImpl().Focus();
            return base.DoMnemonic();
        }

        #region private methods

        /// <summary>
        /// Creates the button on first use and returns that same instance afterwards; Dispose
        /// disposes it only if it was created.
        /// </summary>
        private LanneliaTimeLineContextButtonImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new LanneliaTimeLineContextButtonImpl();
            }
            return m_Impl;
        }

        #endregion
    }
    #endregion
}
