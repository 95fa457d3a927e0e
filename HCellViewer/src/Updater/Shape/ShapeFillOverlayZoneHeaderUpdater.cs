/*
 * Handles two widget kinds. For a Button with a caption, it sets the caption to the localized
 * IDS_FillOverlaySample text followed by a number tied to its IDC_Effect id, unless the caption
 * already contains that text. For a Panel, it clears the five IDC_Effect items and checks the one
 * matching the shape effect UI index for this ActionId. Any other widget, or a missing frame or
 * helper, is left alone.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeFillOverlayZoneHeaderUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget is Talretec.Controls.Widgets.Button && (widget as Talretec.Controls.Widgets.Button).Caption != null)
            {
                Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
                string caption = Hcl.HclApp.StringManager.GetString("IDS_FillOverlaySample", false);
                // The Contains test keeps later updates from rewriting a caption that already
                // holds the sample text. For example, IDC_Effect1 becomes the sample text followed
                // by 7.
                if (!button.Caption.Contains(caption))
                {
                    switch (button.Id)
                    {
                        case "IDC_Effect1":
                            button.Caption = $"{caption}{7}";
                            break;
                        case "IDC_Effect2":
                            button.Caption = $"{caption}{10}";
                            break;
                        case "IDC_Effect3":
                            button.Caption = $"{caption}{4}";
                            break;
                        case "IDC_Effect4":
                            button.Caption = $"{caption}{1}";
                            break;
                        case "IDC_Effect5":
                            button.Caption = $"{caption}{8}";
                            break;
                        default:
                            break;
                    }
                }
                // Buttons stop here whether or not the caption changed, so the frame and helper
                // are never fetched for them.
                return;
            }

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
            foreach (string id in ids)
            {
                Talretec.Foundation.Interface.ITalretecCheckable check = (widget.Find(id, true) as Talretec.Foundation.Interface.ITalretecCheckable);
                check.IsChecked = false;
            }

            int checkIndex = -1;
            // Each index that checks an item is one less than the number shown in that item's
            // caption. For example, 6 checks IDC_Effect1 (captioned 7) and 0 checks IDC_Effect4
            // (captioned 1). Indexes 4, 5, 8 and any other value check nothing.
            switch (uiIndex)
            {
                case 6:
                    checkIndex = 0;
                    break;

                case 9:
                    checkIndex = 1;
                    break;

                case 3:
                    checkIndex = 2;
                    break;

                case 0:
                    checkIndex = 3;
                    break;

                case 7:
                    checkIndex = 4;
                    break;

                case 4:
                    break;

                case 5:
                    break;
                case 8:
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
