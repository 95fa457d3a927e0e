/*
 * When the widget is a DicCtrl whose dictionary manager reports a check state of 0, resets that
 * state to DIC_CONTENT_ALL. Any nonzero check state is kept as it is.
 */
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Widgets;

namespace Hcl.Updater.DicSearch
{
    class SearchResultUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget is null)
            {
                return;
            }

            if (!(widget is DicCtrl))
            {
                return;
            }

            DicCtrl dicCtrl = widget as DicCtrl;
            if (dicCtrl is null)
            {
                return;
            }

            if (dicCtrl.DicManager.GetCheckState() == 0)
            {
                dicCtrl.DicManager.SetCheckState((int)Talretec.Office.Controls.Native.DicCtrlViewStyle.DIC_CONTENT_ALL);
            }
        }
    }
}
