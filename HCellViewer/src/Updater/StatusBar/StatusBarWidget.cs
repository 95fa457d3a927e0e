/*
 * Shows or collapses status bar indicators whenever their visibility is updated.
 * StatusBarWidgetUpdater.OnVisible first checks that the widget is a button, label, slider or
 * progress bar hosted in the status bar. It then asks the current frame's status bar manager
 * whether the context id from GetContextId is visible. StatusBarTextVisibleWidgetUpdater runs that
 * check first, then collapses a shown widget whose text is empty. Each concrete class only
 * supplies a context id: the cell mode indicator uses the base rule alone, while the five
 * key-state and selection indicators also use the empty-text rule.
 */
using System;

namespace Hcl.Updater.StatusBar
{
    /// <summary>
    /// Base for status bar indicators whose visibility follows the status bar manager setting for
    /// one context id.
    /// </summary>
    abstract class StatusBarWidgetUpdater : HclActionUpdater
    {
        /// <summary>
        /// Each subclass returns a fixed id. It is read on every OnVisible call, and the manager's
        /// setting for that id alone picks show or collapse.
        /// </summary>
        protected abstract HclStatusbarManager.Id GetContextId();

        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            // Only widgets hosted in the status bar are affected; the same updater on other
            // widgets leaves them unchanged.
            if (!IsStatusBarWidget(widget))
                return;

            // Current is assumed non-null here; only the manager is checked.
            if (HclApp.Instance.Current.StatusbarManager == null)
                return;

            // Both branches assign visibility, so a widget collapsed on an earlier pass is shown
            // again as soon as the manager's setting turns true.
            if (HclApp.Instance.Current.StatusbarManager.GetVisible(GetContextId()))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }

        /// <summary>
        /// The four supported widget types are tried by cast in turn. A null widget, or a status
        /// bar container on any other widget type, yields false.
        /// </summary>
        protected bool IsStatusBarWidget(Talretec.Controls.Widgets.Widget widget)
        {
            Talretec.Controls.Widgets.Button buttonWidget = widget as Talretec.Controls.Widgets.Button;
            if (buttonWidget != null && buttonWidget.ContainerType == Talretec.Controls.ContainerType.StatusBar)
                return true;

            Talretec.Controls.Widgets.Label labelWidget = widget as Talretec.Controls.Widgets.Label;
            if (labelWidget != null && labelWidget.ContainerType == Talretec.Controls.ContainerType.StatusBar)
                return true;

            Talretec.Controls.Widgets.Slider sliderWidget = widget as Talretec.Controls.Widgets.Slider;
            if (sliderWidget != null && sliderWidget.ContainerType == Talretec.Controls.ContainerType.StatusBar)
                return true;

            Talretec.Controls.Widgets.Progress progressWidget = widget as Talretec.Controls.Widgets.Progress;
            if (progressWidget != null && progressWidget.ContainerType == Talretec.Controls.ContainerType.StatusBar)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Additionally hides a shown indicator whose text is empty, so blank key-state or selection
    /// fields take no space.
    /// </summary>
    abstract class StatusBarTextVisibleWidgetUpdater : StatusBarWidgetUpdater
    {
        /// <summary>
        /// The base call must come first, because the empty-text check reads the visibility it
        /// sets. When the base returns early, the visibility checked here is whatever the widget
        /// already had.
        /// </summary>
        protected override void OnVisible(Talretec.Controls.Widgets.Widget widget)
        {
            base.OnVisible(widget);
            if (widget.Visibility != Talretec.Foundation.Interface.AttrType.Visibility.Show)
                return;

            Talretec.Foundation.Interface.ITalretecTextable textableWidget = widget as Talretec.Foundation.Interface.ITalretecTextable;
            // A widget that does not expose text keeps the visibility the base gave it. A null
            // text counts as empty and collapses the widget.
            if (textableWidget != null && string.IsNullOrEmpty(textableWidget.Text))
            {
                widget.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }
        }
    }

    /// <summary>
    /// Derives from the base rule only, so the cell mode indicator stays shown even when its text
    /// is empty.
    /// </summary>
    class StatusBarCellModeUpdater : StatusBarWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.CellMode; }
    }

    class StatusBarKeyCapsUpdater : StatusBarTextVisibleWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.KeyCaps; }
    }

    class StatusBarKeyNumUpdater : StatusBarTextVisibleWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.KeyNum; }
    }

    class StatusBarKeyScrlUpdater : StatusBarTextVisibleWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.KeyScrl; }
    }

    class StatusBarSelEndUpdater : StatusBarTextVisibleWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.SelEnd; }
    }

    class StatusBarSelModeUpdater : StatusBarTextVisibleWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId() { return HclStatusbarManager.Id.SelMode; }
    }
}
