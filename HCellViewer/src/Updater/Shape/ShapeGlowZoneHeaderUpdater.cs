/*
 * For a Panel widget, refreshes the five IDC_Effect buttons. Each button is unchecked and given a
 * 26 by 26 image that the frame's UI image manager draws for this ActionId. The button matching
 * the effect UI index is then checked. The index comes from the text effect query when isTextTab
 * is set and from the shape effect query otherwise. Indexes 0 to 4 map straight to the five
 * buttons, and any other value leaves all of them unchecked.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeGlowZoneHeaderUpdater : HclUpdater
    {
        /// <summary>
        /// Subclasses set this in their constructor so the same logic reads the text effect index
        /// instead of the shape one.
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

            var uiImageMgr = frame.FrameProxy.GetUIImageManager();
            for (int i = 0; i < ids.Length; ++i)
            {
                string id = ids[i];

                Talretec.Controls.Widgets.Button btn = (widget.Find(id, true) as Talretec.Controls.Widgets.Button);
                ((Talretec.Foundation.Interface.ITalretecCheckable)btn).IsChecked = false;

                // The loop position i is passed as the item index, so IDC_Effect1 gets drawn item
                // 0 and IDC_Effect5 gets item 4.
                System.IntPtr iter = uiImageMgr.GetDrawItem(ActionId, 0, i, 26, 26, 1);
                btn.Image = Talretec.Controls.Image.CreateFromHBitmap(Hcl.HclApp.ControlEngine, iter);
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
