/*
 * Shows the widget while the engine's IsShowAdView is true and hides it otherwise. After the base
 * handler, a null widget or engine returns before any visibility is set.
 */
using Talretec.Foundation.Interface;
using Talretec.Office.Util;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using Talretec.Controls.Views;

namespace Hwp.Updater
{
    class DramezaDocsSubscriptionUpdater : HwpUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);

            if (widget == null || widget.Engine == null)
            {
                return;
            }

            if (widget.Engine.IsShowAdView)
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Hide;
            }

            // The separator found by id in the parent copies the widget's visibility, so both
            // change together; if none is found, that step is skipped.
            ITalretecView viw = widget.Parent.Find("IDC_DramezaDocsSubscriptionSeparator", false);
            if (viw != null)
            {
                viw.Visibility = widget.Visibility;
            }
        }
    }
}
