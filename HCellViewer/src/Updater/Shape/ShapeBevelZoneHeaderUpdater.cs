/*
 * Updates the bevel zone header. For a Panel, it clears the five IDC_Effect items and checks the
 * one that matches the shape effect UI index for this ActionId. For a Button, it enables the
 * button only when bevel is supported. The index-to-item map is not in order: 0 maps to item 0, 1
 * to item 2, 2 to item 3, 4 to item 4 and 5 to item 1.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeBevelZoneHeaderUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return;

            if (widget is Talretec.Controls.Panels.Panel)
            {
                string[] ids = { "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };
                // Every item is cleared first, so at most one is checked when the method ends.
                foreach (string id in ids)
                {
                    Talretec.Foundation.Interface.ITalretecCheckable check = (widget.Find(id, true) as Talretec.Foundation.Interface.ITalretecCheckable);
                    check.IsChecked = false;
                }

                int shapeUIIndex = uIHelper.GetShapeEffectUIIndex(ActionId);
                int checkIndex = -1;
                // Index 3 and any unlisted value leave checkIndex at -1, so no item is checked.
                // For example, index 5 checks IDC_Effect2.
                switch (shapeUIIndex)
                {
                    case 0:
                        checkIndex = 0;
                        break;

                    case 1:
                        checkIndex = 2;
                        break;

                    case 2:
                        checkIndex = 3;
                        break;

                    case 4:
                        checkIndex = 4;
                        break;

                    case 5:
                        checkIndex = 1;
                        break;
                }

                if (checkIndex >= 0 && checkIndex < ids.Length)
                {
                    Talretec.Foundation.Interface.ITalretecCheckable check = widget.Find(ids[checkIndex], true) as Talretec.Foundation.Interface.ITalretecCheckable;
                    check.IsChecked = true;
                }
            }
            else if (widget is Talretec.Controls.Widgets.Button)
            {
                if (!uIHelper.IsSupportedBevel())
                {
                    (widget as Talretec.Controls.Widgets.Button).IsEnabled = false;
                    return;
                }
                else
                {
                    (widget as Talretec.Controls.Widgets.Button).IsEnabled = true;
                }
            }
        }
    }
}
