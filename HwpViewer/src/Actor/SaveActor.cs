
/*
 * Save action: OnPopupDialog asks the frame's save dialog for a path, format and flag and copies
 * them into the parameter set, and OnExecute saves through that set or, without one, saves the
 * active document directly.
 */
using Talretec.Controls;

using static Hwp.Dlg.HwpDef;
using BriraTor;

namespace Hwp.Actor
{
    internal class SaveActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref TalretecParameterSet set)
        {
            // A null set returns 0 without showing the dialog.
            if (set != null)
            {
                uint flag = 0;
                string filePath = "";
                string fileFormat = "";

                bool bRes = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current.DoSaveFileDlg(ref filePath, ref fileFormat, ref flag, null);
                if (bRes == true)
                {
                    // Only non-empty strings and a non-zero flag are written, so items already in
                    // the set are kept when the dialog leaves a value blank.
                    if (filePath.Length > 0)
                        set.SetString(28673, filePath);
                    if (fileFormat.Length > 0)
                        set.SetString(28674, fileFormat);

                    if (flag > 0)
                        set.SetUInt(28678, 6, (int)flag);

                    return 1;
                }
            }
            return 0;
        }

        public override bool OnExecute(TalretecParameterSet set)
        {
            HwpViewerFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;

            bool bRes = false;
            if (set != null)
            {
                bRes = frame.SaveExecute(ref set);
            }
            else
            {
                bRes = frame.SaveActiveDocument(null, null);
            }
            return bRes;
        }
    }
}
