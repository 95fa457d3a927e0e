/*
 * Implements a save-as-PDF action. The dialog step starts from format flag 16384 and adds bit
 * 262144 when the active document lies on the netffice server and a session is found. It then
 * writes the chosen path, name and flags back into the set, and the execute step saves from that
 * set.
 */
using System;
using System.Windows.Interop;
using HwpDialogModule;
using BrineVo;

namespace Hwp.Actor
{
    class SaveAsPDFDlgActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            // the formatFlag is set to PDF format
            uint formatFlag = 16384u;
            String curPath = "";
            String curFileName = "";
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
                return 2;

            String docPath = frame.GetActiveDocument().GetPathName();

            if (!String.IsNullOrEmpty(docPath) && docPath.Contains(HwpApp.PathManager.NetfficeServerUrl))
            {
                var netfficeUtil = new NetfficeUtilProxy();
                if (netfficeUtil != null && netfficeUtil.IsUsable() && netfficeUtil.InitProtocolModule() && netfficeUtil.FindSessionByNetfficeDriveUrl())
                {
                    formatFlag |= 262144u;
                }
            }
            
            // A cancelled dialog returns 0 and leaves the set untouched, while a missing frame
            // returns 2.
            if (!frame.DoSaveFileDlg(ref curPath, ref curFileName, ref formatFlag, null))
                return 0;

            if (!String.IsNullOrEmpty(curPath) )
                set.SetString(28673  , curPath   );
            if (!String.IsNullOrEmpty(curFileName) )
                set.SetString(28674  , curFileName);
            if( formatFlag > 0 )
                set.SetUInt(28678 , 6 , (int)formatFlag )    ;

            return 1;
        }

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            bool bExec = false;
                        
            if(set != null)
            {
                // The save runs between PushModal and PopModal so WPF's ComponentDispatcher
                // reports the thread as modal for its duration. A null set saves nothing and
                // returns false.
                ComponentDispatcher.PushModal();
                bExec = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.SaveAsExecute(ref set);
                ComponentDispatcher.PopModal();
            }

            return bExec;
        }
    }
}
