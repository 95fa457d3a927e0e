/*
 * Enables the button unless the base check fails or, outside Easter_Egg frame mode, the app is an
 * OLE server or the active document is read-only.
 */
using static Hwp.Dlg.HwpDef;

namespace Hwp.Updater
{
    class AIAssistantWSUpdater : HwpUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            // OLE 모드일 때 버튼을 비활성화 한다.
            bool IsReadOnly = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current != null && HwpFrameUtil.IsReadOnly(HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.GetActiveDocument());

            // With no Framework the OLE and read-only test is skipped and the button stays
            // enabled.
            if (HwpApp.Framework != null && (HwpApp.Framework.IsOleServerMode() || IsReadOnly))
            {
                if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current == null || HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.FrameMode != FrameModeFlag.Easter_Egg)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
