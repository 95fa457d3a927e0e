
/*
 * Save-as action: OnPopupDialog seeds the save dialog's flag from item 28678 and writes the
 * dialog's path, format and flag back into the set; OnExecute saves with the active document's
 * comm-lock turned off.
 */
using Talretec.Controls;

using static Hwp.Dlg.HwpDef;
using BriraTor;

namespace Hwp.Actor
{
    internal class SaveAsActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref TalretecParameterSet set)
        {
            uint flag = 0;
            string filePath = "";
            string fileFormat = "";
            HwpViewerFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            // flag starts at 0, so OR-ing makes it equal to the stored item; for example a stored
            // 2 gives flag 2.
            if (set.ItemExist(28678))
                flag |= (uint)set.GetUInt(28678);

            bool bRes = frame.DoSaveFileDlg(ref filePath, ref fileFormat, ref flag, null);
            if (bRes == true)
            {
                if (filePath.Length != 0)
                    set.SetString(28673, filePath);
                if (fileFormat.Length != 0)
                    set.SetString(28674, fileFormat);
                if (flag> 0)
                    set.SetUInt(28678, 6, ((int)flag));
                return 1;
            }
            return 0;
        }

        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpViewerFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            // The lock state is saved, cleared for the save, and restored afterwards whichever
            // save path runs and whatever it returns.
            bool mode = frame.GetActiveDocument().IsCommLockDocument();
            bool bRes = false;
            frame.GetActiveDocument().SetCommLockDocument(false);

            if (set != null)
            {
                // 다른 포맷으로 저장하는 명령은 IE로 작성되어 있는 viewer에서는 필요 없어지거나 의미가 없을경우 제거를 고려합니다.
                bRes = frame.SaveAsExecute(ref set);
            }
            else
            {
                // Without a set, SaveAsDocument is called with 0 and null arguments.
                bRes = frame.SaveAsDocument(0, null, null);
            }
            frame.GetActiveDocument().SetCommLockDocument(mode);

            return bRes;
        }
    }
}
