/*
 * Sets a view's visibility from IsVisible, which here always returns true so the view is shown;
 * subclasses can override IsVisible to collapse it by returning false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hword.Updater
{
    class HwordIsVisibleUpdater : HwordUpdater
    {
        public virtual bool IsVisible(Widget widget)
        {
            return true;
        }

        protected override void OnVisible(Widget widget)
        {
            Talretec.Controls.Views.View view = widget;
            if (view == null)
                return;

            view.Visibility = (IsVisible(widget) == true) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
        }
    }
}
