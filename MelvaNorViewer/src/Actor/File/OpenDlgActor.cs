/*
 * Shows the file-open dialog and turns its result into engine parameters. Each chosen path goes
 * into an item array, and the read-only checkbox sets the new-page-open flag. It then closes the
 * current frame's launcher if present and clears the user catalog of the IDC_UserCatalogLinear
 * panel, reporting ACT_OK. A dismissed dialog or null result reports ACT_CANCEL.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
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
    class OpenDlgActor : HslDlgActor
    {
        protected override int OnPopup(ref BriraTor.TalretecParameterSet engineSet)
        {
            HslFileDialogManager.HslFileDialogInfo fileinfo = null;

            if (!HslFileDialogManager.Instance.OnPopupDialog(HslFileDialogManager.Type.FileOpen, string.Empty, out fileinfo))
                return (int)HslDef.HslActorResult.ACT_CANCEL;

            //선택된 파일이 없으면
            if (fileinfo == null)
                return (int)HslDef.HslActorResult.ACT_CANCEL;

            // The array holds one slot per chosen file, filled in dialog order; with two files,
            // slots 0 and 1 are used.
            BriraTor.TalretecParameterArray array = new BriraTor.TalretecParameterArray(fileinfo.FileNames.Length);

            int index = 0;
            foreach (var item in fileinfo.FileNames)
            {
                array.SetString(index++, item);
            }

            engineSet.SetItemArray((int)BriraTor.TalretecParameterID.OPEN_DLG_RESULT_SELECT_PATH_ITEMARRAY,
                                    array);

            // ReadOnlyChecked is stored as 1 or 0 with value type 6.
            engineSet.SetUInt((int)BriraTor.TalretecParameterID.OPEN_DLG_RESULT_NEW_PAGE_OPEN,
                                        6 /*OFD_BOOL*/,
                fileinfo.ReadOnlyChecked ? 1 : 0);

            if (HslApp.FrameManager.CurrentFrame.Launcher != null)
                HslApp.FrameManager.CurrentFrame.Launcher.Close();

            //지난 파일 목록 클리어
            Linear linear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
            // The panel, the current frame and its UI helper may each be null; if any is, the
            // clear is skipped. The helper identifies the panel by its hash code.
            if (linear != null)
            {
                HslFrame frame = HslApp.Instance.Current;
                if (frame != null)
                {
                    HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
                    if (uiHelper != null)
                        uiHelper.UserCatalogClear(linear.GetHashCode());
                }
            }

            return (int)HslDef.HslActorResult.ACT_OK; ;
        }
    }
}
