/*
 * Shows the file dialog in its recent-files mode and converts the result as the plain open dialog
 * does: paths go into an item array, read-only sets the new-page-open flag, and any launcher is
 * closed. Unlike that case, no user catalog is cleared. A dismissed dialog or null result returns
 * ACT_CANCEL.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Talretec.Util;

using BrineVo;

using Hsl;
using Hsl.Define;
using Hsl.Resource;
using Hsl.Util;

namespace Hsl.Actor.File
{
    class RecentFileActor : HslDlgActor
    {
        protected override int OnPopup(ref BriraTor.TalretecParameterSet engineSet)
        {
            HslFileDialogManager.HslFileDialogInfo fileinfo = null;

            if (!HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.FileOpenRecent, string.Empty, out fileinfo))
                return (int)HslDef.HslActorResult.ACT_CANCEL;

            //선택된 파일이 없으면
            if (fileinfo == null)
                return (int)HslDef.HslActorResult.ACT_CANCEL;

            // One slot per selected file, filled from index 0 in dialog order.
            BriraTor.TalretecParameterArray array = new BriraTor.TalretecParameterArray(fileinfo.FileNames.Length);

            int index = 0;
            foreach (var item in fileinfo.FileNames)
            {
                array.SetString(index++, item);
            }

            engineSet.SetItemArray((int)BriraTor.TalretecParameterID.OPEN_DLG_RESULT_SELECT_PATH_ITEMARRAY,
                                    array);

            engineSet.SetUInt((int)BriraTor.TalretecParameterID.OPEN_DLG_RESULT_NEW_PAGE_OPEN,
                                        6 /*OFD_BOOL*/,
                fileinfo.ReadOnlyChecked ? 1 : 0);

            if (HslApp.FrameManager.CurrentFrame.Launcher != null)
                HslApp.FrameManager.CurrentFrame.Launcher.Close();

            return (int)HslDef.HslActorResult.ACT_OK; ;
        }
    }
}
