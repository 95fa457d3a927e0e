/*
 * Shows the widget only while the engine's ad view flag is on, and gives a sibling separator the
 * same visibility.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.UI;
using HclAppModule;
using BrineVo;

namespace Hcl.Updater.Tool
{
    class DramezaDocsSubscriptionUpdater : HclUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            base.OnVisible(widget);
            // The base has already run, so an early return here leaves its visibility untouched.
            if (null == (object)widget || null == (object)(widget.Engine))
            {
                return;
            }

            if (true == widget.Engine.IsShowAdView)
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }

            // The separator is looked up by name under the widget's parent and simply copies the
            // widget's final visibility. When no separator is found, only the widget changes.
            ITalretecView separator = widget.Parent.Find(
                "IDC_DramezaDocsSubscriptionSeparator", false);
            if (null != (object)separator)
            {
                separator.Visibility = widget.Visibility;
            }
        }
    }
}
