/*
 * Implements a save-as action for the current frame. OnPopupDialog builds format flags from the
 * incoming set, runs the frame's save dialog and writes the path, file name and flags back.
 * OnExecute then saves from the set, or with defaults when none is given. SaveBlockActor inherits
 * all of this unchanged.
 */
using System;
using System.Collections.Generic;
using HwpDialogModule;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class SaveAsDlgActor : HwpActionImplFrameActor
    {
        /// <summary>
        /// Maps the name FilePath to item 28673 with value 1, handed to the base class through
        /// OnGetItemMap.
        /// </summary>
        private static readonly Dictionary<string,KeyValuePair<int, int>> itemMap = new Dictionary<string, KeyValuePair<int, int>>()
        {
            {"FilePath",         new KeyValuePair<int, int>(28673, 1)},
        };
        
        protected override Dictionary<string, KeyValuePair<int, int>> OnGetItemMap()
        {
            return itemMap;
        }
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            uint formatFlag = SaveAsDialogFlag.FF_NONE;
            String curPath = "";
            String curFileName = "";
            
            if(set.ItemExist(28679))
            {
                // The presence of item 28679 alone adds bit 262144. Any flags already in 28678 are
                // OR-ed in after it.
                formatFlag |= 262144u;
            }
            if(set.ItemExist(28678))
            {
                formatFlag |= ((uint)set.GetUInt(28678));
            }
            
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            bool doSaveFileDlgResult = frame.DoSaveFileDlg(ref curPath, ref curFileName, ref formatFlag, null);

            if( curPath.Length != 0 )
                set.SetString(28673  , curPath   );
            if( curFileName.Length != 0 )
                set.SetString(28674  , curFileName)  ;
            if( formatFlag > 0 )
                set.SetUInt(28678 , 6 , (int)formatFlag )    ;

            // Results are written back even when the dialog fails, but empty strings and zero
            // flags are skipped. Returns 1 on success and 2 otherwise.
            return (doSaveFileDlgResult ? 1 : 2 );
        }

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            frame.GetActiveDocument().GetPathName();
            bool bExec = false;

            if (set != null)
                bExec = frame.SaveAsExecute(ref set);
            else
                bExec = frame.SaveAsDocument(0, null, null);

            return bExec;
        }
    }
    
    internal class SaveBlockActor : SaveAsDlgActor
    {

    }
}
