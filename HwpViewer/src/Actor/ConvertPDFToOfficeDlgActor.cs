/*
 * Variant of the open-file dialog action that seeds the popup parameter with 0x00010000 before
 * showing the open dialog; it inherits OpenDlgActor's item map and OnExecute, so the chosen file
 * is opened the same way.
 */
using Hwp.Dlg;
using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using BriraTor;

namespace Hwp.Actor
{
    class ConvertPDFToOfficeDlgActor : OpenDlgActor
    {
        public override int OnPopupDialog(ref TalretecParameterSet set)
        {
            set.SetUInt(HwpActionParameter.PopupParam, 6, 0x00010000);

            string openfilePath = string.Empty;
            uint addOption = (uint)set.GetUInt(HwpActionParameter.PopupParam);
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenPopupDialog(ref set, ref openfilePath, ref addOption) == false)
                return 0;

            HwpEngineSiteCli engineSite = HwpEngineSiteCli.GetInstance();
            int factoryType = 0;
            engineSite.GetProperty((int)HwpKnownProperty.EPP_FACTORY_TYPE, ref factoryType);
            set.SetString(HwpActionParameter.FilePath, openfilePath);
            set.SetUInt(HwpActionParameter.OpenFlagType, 6, factoryType);
            set.SetUInt(HwpActionParameter.PopupParam, 9, (int)addOption);
            return 1;
        }
    }
}
