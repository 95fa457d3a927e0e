/*
 * For a Panel widget, unchecks the five IDC_Effect items and checks the one whose position equals
 * the effect UI index for this ActionId. The index is read from the text effect query when
 * isTextTab is set and from the shape effect query otherwise. Indexes 0 to 4 map one to one, and
 * -1 or any other value leaves every item unchecked.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeReflectionZoneHeaderUpdater : HclUpdater
    {
        /// <summary>
        /// Subclasses set this in their constructor so the same panel logic reads the text
        /// reflection index.
        /// </summary>
        protected bool isTextTab = false;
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

            int uiIndex = isTextTab ? uIHelper.GetTextEffectUIIndex(ActionId) : uIHelper.GetShapeEffectUIIndex(ActionId);

            string[] ids = { "IDC_Effect1", "IDC_Effect2", "IDC_Effect3", "IDC_Effect4", "IDC_Effect5" };
            // Clearing every item first means a previous selection never stays checked next to the
            // new one.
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
