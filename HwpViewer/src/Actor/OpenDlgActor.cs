/*
 * Open-document action: OnPopupDialog runs the frame's open dialog and writes the chosen path, the
 * engine's factory type and the dialog's options into the parameter set, and OnExecute then opens
 * from that set, or falls back to OpenDocument(0) when no set is given.
 */
using Hwp.Dlg;
using static Hwp.Dlg.HwpDef;
using HwpEngineWrapper;
using System.Collections.Generic;
using BriraTor;

namespace Hwp.Actor
{
    class OpenDlgActor : HwpActionImplFrameActor
    {
        /// <summary>
        /// Exposes the static map that names item 28673 as "FilePath".
        /// </summary>
        protected override Dictionary<string, KeyValuePair<int, int>> OnGetItemMap()
        {
            return itemMap;
        }

        public override int OnPopupDialog(ref TalretecParameterSet set)
        {
            string openfilePath = string.Empty;
            // The open flag is cleared to 0 before the dialog runs; it is overwritten with the
            // factory type only on success.
            set.SetUInt(HwpActionParameter.OpenFlagType, 6, 0);
            // addOption starts from the current popup parameter; the dialog may change it and the
            // result is written back.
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
            return 2;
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
                bRes = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenDocument(0);
            }
            return bRes;
        }

        private static readonly Dictionary<string, KeyValuePair<int, int>> itemMap = new Dictionary<string, KeyValuePair<int, int>>()
        {
            {"FilePath", new KeyValuePair<int, int>(28673, 1) },
        };
    }
}
