/*
 * Implements a save action that can skip the dialog. When item 28673 already holds a path,
 * OnModifySet derives a format name for item 28674 from its extension. With no path it runs the
 * dialog through the action and fails unless that returns 1. OnPopupDialog runs the frame's save
 * dialog seeded with flags from 28678, and OnExecute saves from the set or with defaults.
 */
using System.Collections.Generic;
using HwpDialogModule;
using System;

namespace Hwp.Actor
{
    internal class SaveNetfficeDlgActor : HwpActionImplFrameActor
    {
        /// <summary>
        /// Exposes item 28673 under the name FilePath, with value 1, through OnGetItemMap.
        /// </summary>
        private static readonly Dictionary<string, KeyValuePair<int, int>> itemMap = new Dictionary<string, KeyValuePair<int, int>>()
        {
            {"FilePath" ,new KeyValuePair<int, int>(28673, 1)},
        };
        
        /// <summary>
        /// Keys are lower-case extensions including the dot, and several extensions can share one
        /// format name, such as .hwp and .hwt both mapping to HWP.
        /// </summary>
        private static readonly Dictionary<string, string> extMap = new Dictionary<string, string>()
        {
            {".hwp","HWP"},
            {".hwt","HWP"},
            {".hwpx","HWPX"},
            {".hwtx","HWPX"},
            {".hml","HWPML2X"},
            {".docx","OOXML"},
            {".htm","HTML"},
            {".html","HTML"},
            {".odt","ODF"},
            {".xml","XML"},
            {".rtf","RTF"},
            {".txt","TEXT"},
            {".csv","CSV"},
            {".2b","2BTEXT"},
            {".pdf","PDF"},
            {".bmp","BMP"},
            {".jpg","JPG"},
            {".gif","GIF"},
            {".png","PNG"},
            {".wmf","WMF"},
            {".emf","EMF"}
        };

        protected override Dictionary<string, KeyValuePair<int, int>> OnGetItemMap()
        {
            return itemMap;
        }

        protected override bool OnModifySet(HwpEngineWrapper.HwpAction action, BriraTor.TalretecParameterSet set, HwpEngineWrapper.HwpActionContext actioncontext)
        {
            if (set.ItemExist(28673))
            {
                string path = set.GetString(28673);
                string ext = System.IO.Path.GetExtension(path);

                if (!string.IsNullOrEmpty(ext))
                {
                    string realext = string.Empty;
                    // Lookup uses the lower-cased extension, so "Report.DOCX" yields ".docx" and
                    // sets 28674 to OOXML. An unlisted extension leaves 28674 unchanged and still
                    // returns true.
                    if (extMap.TryGetValue(ext.ToLower(), out realext))
                    {
                        set.SetString(28674, realext);
                    }
                }
            }
            else
            {
                if (action == null)
                    return false;

                // A null action fails before any dialog runs, and any popup result other than 1
                // fails the modification.
                if (action.PopupDlg(actioncontext, set) != 1)
                    return false;
            }

            return true;
        }
        public override int OnPopupDialog(ref BriraTor.TalretecParameterSet set)
        {
            string pathName = "";
            string fileName = "";
            uint formatFlag = 0;
            if (set.ItemExist(28678))
            {
                formatFlag |= (uint)set.GetUInt(28678);
            }
            
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null)
                return 2;

            bool doSaveFileDlgResult = frame.DoSaveFileDlg(ref pathName, ref fileName, ref formatFlag, null);

            if (pathName.Length != 0)
                set.SetString(28673, pathName);
            if (fileName.Length != 0)
                set.SetString(28674, fileName);
            if (formatFlag > 0)
                set.SetUInt(28678, 6, (int)formatFlag); ;

            // Returns 1 when the save dialog succeeds and 2 otherwise, including when there is no
            // current frame.
            return (doSaveFileDlgResult ? 1 : 2);
        }

        public override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            HwpFrame frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;            
            bool bExec = false;

            if (set != null)
                bExec = frame.SaveAsExecute(ref set);
            else
                bExec = frame.SaveAsDocument(0, null, null);

            return bExec;
        }
    }
}
