/*
 * Implements a save-as action that runs the frame's save dialog and executes the save only when
 * both path and file-name items exist.
 */
using System;
using HwpDialogModule;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class SaveAsHwp97DlgActor : HwpActionImplFrameActor
    {
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            // the formatFlag is set to HWP 97 format
            uint formatFlag = 2u;
            String curPath = "";
            String curFileName = "";

            HwpFrame frame  = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            bool doSaveFileDlgResult = frame.DoSaveFileDlg(ref curPath, ref curFileName, ref formatFlag, null);

            if( curPath.Length != 0 )
                set.SetString(28673 , curPath   );
            if( curFileName.Length != 0 )
                set.SetString(28674 , curFileName)      ;
            if( formatFlag > 0 )
                set.SetUInt(28678 , 6 , (int)formatFlag )    ;

            // A failed dialog returns 0 here rather than 2. Non-empty fields are still written
            // back.
            return (doSaveFileDlgResult ? 1 : 0 );
        }
        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            bool bExec = false;

            if (set != null)
            {
                // With a null set, or without both 28673 and 28674, nothing is saved and false is
                // returned.
                if (set.ItemExist(28673) && set.ItemExist(28674))
                {
                    bExec = frame.SaveAsExecute(ref set);
                }
            }
            return bExec;
        }
    }
}
