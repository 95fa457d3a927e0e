/*
 * For a Panel widget, unchecks the five IDC_Effect items and checks the one matching the 3D
 * rotation index that UIHelper reports. Only the Value half of the returned pair is used. Values 0
 * to 4 check the item at that position, and any other value leaves all five unchecked.
 */
using System.Collections.Generic;

namespace Hcl.Updater.Shape
{
    internal class ShapeRotation3DZoneHeaderUpdater : HclUpdater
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

            // The pair's Key is not read here. For example, a pair whose Value is 2 checks
            // IDC_Effect3 whatever its Key is.
            KeyValuePair<int, int> indexSemant = uIHelper.GetShape3DRoationIndex();
            int uiIndex = indexSemant.Value; 

            string[] ids = { "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };
            // Items are cleared before the new one is checked, so at most one stays selected.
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
