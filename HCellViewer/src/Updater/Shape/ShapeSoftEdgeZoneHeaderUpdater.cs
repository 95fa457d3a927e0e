/*
 * For a Panel widget, unchecks the five IDC_Effect items and checks the one at the position given
 * by the shape effect UI index for this ActionId. It has no text-tab switch and always uses the
 * shape effect query. Indexes 0 to 4 map one to one. For example, 2 checks IDC_Effect3, while -1
 * or 5 checks nothing.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeSoftEdgeZoneHeaderUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (!(widget is Talretec.Controls.Panels.Panel))
                return;

            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return;

            int uiIndex = uIHelper.GetShapeEffectUIIndex(ActionId);

            string[] ids = { "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };
            // Clearing every item first leaves nothing checked when the index falls outside 0 to
            // 4.
            foreach (string id in ids)
            {
                Talretec.Foundation.Interface.ITalretecCheckable check = (widget.Find(id, true) as Talretec.Foundation.Interface.ITalretecCheckable);
                check.IsChecked = false;
            }

            int checkIndex = -1;
            switch (uiIndex)
            {
                case 0:
                    checkIndex = 0;
                    break;

                case 1:
                    checkIndex = 1;
                    break;

                case 2:
                    checkIndex = 2;
                    break;

                case 3:
                    checkIndex = 3;
                    break;

                case 4:
                    checkIndex = 4;
                    break;
            }

            if (checkIndex >= 0 && checkIndex < ids.Length)
            {
                Talretec.Foundation.Interface.ITalretecCheckable check = (widget.Find(ids[checkIndex], true) as Talretec.Foundation.Interface.ITalretecCheckable);
                check.IsChecked = true;
            }
        }
    }
}
