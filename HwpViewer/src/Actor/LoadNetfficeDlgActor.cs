/*
 * Supplies the dialog step and the execute step of an open action on the current viewer frame.
 */
using Talretec.Controls;
using HwpDialogModule;
using System;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class LoadNetfficeDlgActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            String path = String.Empty;

            // The frame's open dialog receives these flags and the path by ref and may change
            // both.
            uint openFlags = (uint)set.GetUInt(28678);
            if (HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenPopupDialog(ref set, ref path, ref openFlags))
            {
                // On acceptance it returns 1 after storing the chosen path in 28673, engine
                // property 0 in 28676 and the possibly changed flags in 28678.
                HwpEngineWrapper.HwpEngineSiteCli cli = HwpEngineWrapper.HwpEngineSiteCli.GetInstance();
                int iTopLC = 0;
                cli.GetProperty(0, ref iTopLC);

                set.SetString(28673, path);
                set.SetUInt(28676, 6, iTopLC);
                set.SetUInt(28678, 9, (int)openFlags);
                
                return 1;
            }
            // On cancel, focus returns to the main view and 2 is returned.
            HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SetFocusMainView();

            return 2;
        }

        /// <summary>
        /// With a set it opens from the set's items. With none, it falls back to the frame's plain
        /// OpenDocument with flags 0.
        /// </summary>
        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            bool bExec = false;

            if (set != null)
                bExec = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenExecute(ref set);
            else
                bExec = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.OpenDocument(0u);

            return bExec;
        }
    }
}
