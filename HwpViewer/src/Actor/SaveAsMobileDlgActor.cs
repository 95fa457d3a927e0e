/*
 * Supplies only the dialog step of a save-as action. It starts from format flag 32768 and takes
 * the title from item 28673, or else from the active document's file name. For a document on the
 * netffice server, bit 262144 is added when a session is found; otherwise an error message is
 * shown and the dialog still opens. The chosen path, name and flags go back into the set, with 1
 * meaning accepted and 2 meaning cancelled or no frame.
 */
using Talretec.Controls;
using Newtonsoft.Json;
using System;
using System.IO;
using BrineVo;

namespace Hwp.Actor
{
    internal class SaveAsMobileDlgActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            uint formatFlag = 32768u;

            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            String curPath = "";
            String curFileName = "";
            String curTitle = "";
            
            // The frame is checked for null before it is dereferenced here.
            if (frame == null)
                return 2;
            String docPath = frame.GetActiveDocument().GetPathName();

            // Item 28673 is read as the title here and later overwritten by the chosen path when
            // one is returned.
            if(set.ItemExist(28673))
                curTitle = set.GetString(28673);
            else
                curTitle = Path.GetFileName(docPath);
               
            if (frame == null)
                return 2;

            if (!String.IsNullOrEmpty(docPath) && docPath.Contains(HwpApp.PathManager.NetfficeServerUrl))
            {
                var netfficeUtil = new NetfficeUtilProxy();
                if (netfficeUtil != null && netfficeUtil.IsUsable() && netfficeUtil.InitProtocolModule() && netfficeUtil.FindSessionByNetfficeDriveUrl())
                {
                    formatFlag |= 262144u;
                }
                else
                {
                    ((Talretec.Controls.Framework)HwpApp.Framework).ErrorMessageUsingKey("IDS_VFS_AUTH_FAIL_CONNECT_TFDRIVE");
                }
            }

            if (!frame.DoSaveFileDlg(ref curPath, ref curFileName, ref formatFlag, curTitle))
                return 2;

            if( !String.IsNullOrEmpty(curPath) )
                set.SetString(28673  , curPath   );
            if( !String.IsNullOrEmpty(curFileName) )
                set.SetString(28674  , curFileName)      ;
            if( formatFlag > 0 )
                set.SetUInt(28678 , 6 , (int)formatFlag )    ;

            return 1;
        }
    }
}
