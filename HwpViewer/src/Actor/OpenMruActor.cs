
/*
 * Opens a document from the recently used list: OnPopupDialog sets the popup parameter to 4 before
 * showing the open dialog and, on success, stores the path, engine factory type and options in the
 * set; OnExecute opens from that set or calls OpenDocument(4) without one.
 */
using Talretec.Controls.Widgets;

using Hwp.Dlg;
using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using BriraTor;

namespace Hwp.Actor
{
    class OpenMruActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref TalretecParameterSet set)
        {
            set.SetUInt(HwpActionParameter.PopupParam, 6, 0x00000004);

            string openfilePath = string.Empty;
            // addOption is read back after the popup parameter was set to 4, so the dialog starts
            // from that option.
            uint addOption = (uint)set.GetUInt(HwpActionParameter.PopupParam);
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenPopupDialog(ref set, ref openfilePath, ref addOption) == true)
            {
                HwpEngineSiteCli engineSite = HwpEngineSiteCli.GetInstance();
                int factoryType = 0;
                engineSite.GetProperty((int)HwpKnownProperty.EPP_FACTORY_TYPE, ref factoryType);
                set.SetString(HwpActionParameter.FilePath, openfilePath);
                set.SetUInt(HwpActionParameter.OpenFlagType, 6, factoryType);
                set.SetUInt(HwpActionParameter.PopupParam, 9, (int)addOption);
                return 1;
            }

            // Unlike OpenDlgActor, failure returns 0, and OpenFlagType is not reset before the
            // dialog.
            return 0;
        }

        public override bool OnExecute(TalretecParameterSet set)
        {
            bool bRes = false;

            if (set != null)
            {
                bRes = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenExecute(ref set);
            }
            else
            {
                bRes = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenDocument(4);
            }
            return bRes;
        }
    }
}
