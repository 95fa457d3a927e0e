#if !VSMACRO_STANDALONE
#if !UnitTest
using AlbeNia;
using BriraTor;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hwp.XControl;
using Hwp.Dlg;

namespace Hwp.XControl
{
    public class FileDialogHelper : InvokeHelper
    {
        private Engine Engine { get; set; }
        public FileDialogHelper(Engine engine)
        {
            Engine = engine;
        }

        FileDialogInfo CreateFileDialogInfo(TalretecParameterSet set)
        {
            FileDialogInfo info = new FileDialogInfo();

            string allFilesFilter = Engine.StringManager.GetString("IDS_OPEN_FILTER_DESC_ALLFILES", false);

            info.openFileDialog = set.GetInt(1) != 0;
            info.defExt = set.ItemExist(2) ? set.GetString(2) : null;
            info.fileName = set.ItemExist(3) ? set.GetString(3) : null;
            info.flags = set.GetInt(4);
            info.filter = set.ItemExist(5) ? set.GetString(5) : allFilesFilter;
            info.parentWnd = set.ItemExist(6) ? (IntPtr)set.GetInt(6) : IntPtr.Zero;
            info.addAllFilter = set.GetInt(7) != 0;
            info.ofn_Title = set.ItemExist(30) ? set.GetString(30) : null;
            info.ofn_InitialDir = set.ItemExist(31) ? set.GetString(31) : null;
            info.ofn_File = set.ItemExist(32) ? set.GetString(32) : null;
            info.ofn_FilterIndex = set.GetInt(33);

            if (info.filter.LastIndexOf("||") == info.filter.Length - 2)
            {
                info.filter = info.filter.Replace("||", "|");
            }

            if (info.openFileDialog && info.addAllFilter)
            {
                if (info.filter == null || !info.filter.Contains("*.*"))
                    info.filter += allFilesFilter;
            }

            return info;
        }

        void SetFileDialogInfo(HwpFileDialog dlg, FileDialogInfo info)
        {
            dlg.SetFileName(info.fileName);
            dlg.SetDefaultExtension(info.defExt);
            dlg.SetFilter(info.filter);
            dlg.SetTitle(info.ofn_Title);
            dlg.SetFolder(info.ofn_InitialDir);
            dlg.SetFilterIndex(info.ofn_FilterIndex);
            dlg.SetAllowMultiSelect((info.flags & Native.OFN_ALLOWMULTISELECT) != 0);
        }

        bool ShowDialogAndFillResultSet(HwpFileDialog dlg, FileDialogInfo info, TalretecParameterSet result)
        {
            bool bOK = dlg.ShowDialog(info.parentWnd);

            result.SetInt(33, dlg.GetFilterIndex());
            result.SetInt(1, bOK ? 1 : 0);

            if (bOK)
            {
                int pathCount = dlg.GetPathCount();
                
                if (pathCount >= 2)
                {
                    TalretecParameterSet pathSet = new TalretecParameterSet(2);
                    string fileList = "";

                    result.SetItemSet(49, pathSet);
                    pathCount = 0;
                    for (int i = 0; i < dlg.GetPathCount(); ++i)
                        if (!fileList.Contains(dlg.GetPathName(i)))
                        {
                            pathSet.SetString(i + 1, dlg.GetPathName(i));
                            fileList += (dlg.GetPathName(i) + "|");
                            pathCount++;
                        }
                }

                result.SetInt(48, pathCount);

                if (pathCount == 1)
                {
                    result.SetString(52, dlg.GetPathName());
                    result.SetString(53, dlg.GetFileName());
                }
            }

            result.SetString(31, dlg.GetFolder());

            return bOK;
        }

        bool InvokeFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);

            FileDlg dlg = null;
            if(info.openFileDialog)
            {
                dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);
            }
            else
            {
                dlg = new FileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }
            SetFileDialogInfo(dlg, info);
            ShowDialogAndFillResultSet(dlg, info, result);
            dlg.Dispose();

            return true;
        }

        bool InvokeSecFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            string regKey = args.ItemExist(15) ? args.GetString(15) : null;

            SecFileDialog dlg = null;
            if (info.openFileDialog)
            {
                result.SetInt(1, 0);
                return false; // 보안만 지원하므로 구버전 호환을 위해 Invoke 수행하지 않는다.
            }
            else
            {
                dlg = new SecFileDialog(Engine, regKey, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }

            SetFileDialogInfo(dlg, info);
            ShowDialogAndFillResultSet(dlg, info, result);
            dlg.Dispose();

            return true;
        }

        bool InvokeImageFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            bool isAutoChangeFileName = args.GetInt(9) != 0;
            bool isOptimizeSize = args.GetInt(10) != 0;
            bool isInsertMemory = args.GetInt(11) != 0;
            bool isConfirmResolution = args.GetInt(12) != 0;
            bool isPrintImages = args.GetInt(13) != 0;
            bool isIgnoreDimension = args.GetInt(14) != 0;
            bool isReadPictureResolution = args.GetInt(18) != 0;

            bool isDrag = args.GetInt(54) != 0;
            bool isTreatAsChar = args.GetInt(55) != 0;
            bool isAdjustPrevObj = args.GetInt(56) != 0;
            bool isAdjustTableCell = args.GetInt(57) != 0;
            bool isInsertFileNameInCaption = args.GetInt(58) != 0;
            bool isAutoRotate = args.GetInt(59) != 0;
            bool isEmbedded = args.GetInt(68) != 0;
            bool enableAdjustTableCell = args.GetInt(69) != 0;
            bool isUseTextInPicture = args.GetInt(71) != 0;

            if (!info.openFileDialog)
            {
                result.SetInt(1, 0);
                return false;
            }

            ImageFileDlg dlg = new ImageFileDlg(Engine, 
                isAutoChangeFileName, isOptimizeSize, isInsertMemory, isConfirmResolution, isPrintImages, 
                isIgnoreDimension, isReadPictureResolution);
            SetFileDialogInfo(dlg, info);


            if (string.IsNullOrEmpty(info.ofn_InitialDir))
            {
                string imageDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
                dlg.SetFolder(imageDir);
            }

            if (!string.IsNullOrEmpty(info.ofn_Title))
                dlg.SetTitle(info.ofn_Title);

            dlg.isDrag = isDrag;
            dlg.isTreatAsChar = isTreatAsChar;
            dlg.isAdjustPrevObj = isAdjustPrevObj;
            dlg.isAdjustTableCell = isAdjustTableCell;
            dlg.isInsertFileNameInCaption = isInsertFileNameInCaption;
            dlg.isAutoRotate = isAutoRotate;
            dlg.isEmbedded = isEmbedded;
            dlg.enableAdjustTableCell = enableAdjustTableCell;
            dlg.isUseTextInPicture = isUseTextInPicture;

            if (ShowDialogAndFillResultSet(dlg, info, result))
            {
                result.SetInt(54, dlg.isDrag ? 1 : 0);
                result.SetInt(55, dlg.isTreatAsChar ? 1 : 0);
                result.SetInt(56, dlg.isAdjustPrevObj ? 1 : 0);
                result.SetInt(57, dlg.isAdjustTableCell ? 1 : 0);
                result.SetInt(58, dlg.isInsertFileNameInCaption ? 1 : 0);
                result.SetInt(59, dlg.isAutoRotate ? 1 : 0);
                result.SetInt(68, dlg.isEmbedded ? 1 : 0);
                result.SetInt(71, dlg.isUseTextInPicture ? 1 : 0);
            }
            result.SetInt(33, dlg.GetFilterIndex());
            result.SetString(31, dlg.GetFolder());

            dlg.Dispose();
            return true;
        }

        bool InvokeQCorrectFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            bool isSaveStyle = args.GetInt(60) != 0;
            bool isSaveCommand = args.GetInt(61) != 0;
            bool isSaveMacro = args.GetInt(62) != 0;

            QCorrectFileDlg dlg = null;
            if (info.openFileDialog)
            {
                dlg = new QCorrectFileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);
            }
            else
            {
                dlg = new QCorrectFileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }
            SetFileDialogInfo(dlg, info);

            dlg.IsSaveStyle = isSaveStyle;
            dlg.IsSaveCommand = isSaveCommand;
            dlg.IsSaveMacro = isSaveMacro;
            if (ShowDialogAndFillResultSet(dlg, info, result))
            {
                result.SetInt(60, dlg.IsSaveStyle ? 1 : 0);
                result.SetInt(61, dlg.IsSaveCommand ? 1 : 0);
                result.SetInt(62, dlg.IsSaveMacro ? 1 : 0);
            }

            dlg.Dispose();
            return true;
        }

        bool InvokeUserInfoFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            bool hasSaveNormalDocOption = args.ItemExist(63);
            bool isSaveNoramlDoc = args.GetInt(63) != 0;

            UserInfoFileDialog dlg = null;
            if (info.openFileDialog)
            {
                dlg = new UserInfoFileDialog(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);
            }
            else
            {
                dlg = new UserInfoFileDialog(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }

            SetFileDialogInfo(dlg, info);
            dlg.HasSaveNormalDocOption = hasSaveNormalDocOption;
            dlg.IsSaveNoramlDoc = isSaveNoramlDoc;
            if (ShowDialogAndFillResultSet(dlg, info, result))
            {
                if (hasSaveNormalDocOption)
                {
                    result.SetInt(63, dlg.IsSaveNoramlDoc ? 1 : 0);
                }
            }

            dlg.Dispose();
            return true;
        }

        bool InvokeInsertDocFileDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            bool isKeepCharShape = args.GetInt(64) != 0;
            bool isKeepParaShape = args.GetInt(65) != 0;
            bool isKeepStyle = args.GetInt(66) != 0;
            bool isKeepPageLayout = args.GetInt(67) != 0;
            bool isInsertBookmark = args.GetInt(70) != 0;

            InsertDocFileDlg dlg = null;
            if (info.openFileDialog)
            {
                dlg = new InsertDocFileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);
            }
            else
            {
                dlg = new InsertDocFileDlg(Engine, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }

            SetFileDialogInfo(dlg, info);
            dlg.IsKeepCharShape = isKeepCharShape;
            dlg.IsKeepParaShape = isKeepParaShape;
            dlg.IsKeepStyle = isKeepStyle;
            dlg.IsKeepPageLayout = isKeepPageLayout;
            dlg.IsInsertBookmark = isInsertBookmark;
            if (ShowDialogAndFillResultSet(dlg, info, result))
            {
                result.SetString(52, dlg.GetPathName());

                result.SetInt(64, dlg.IsKeepCharShape ? 1 : 0);
                result.SetInt(65, dlg.IsKeepParaShape ? 1 : 0);
                result.SetInt(66, dlg.IsKeepStyle ? 1 : 0);
                result.SetInt(67, dlg.IsKeepPageLayout ? 1 : 0);
                result.SetInt(70, dlg.IsInsertBookmark ? 1 : 0);
            }

            dlg.Dispose();
            return true;
        }

        bool InvokePrintToImageDialog(ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            FileDialogInfo info = CreateFileDialogInfo(args);
            int defDepth = args.GetInt(16);
            int defDpi = args.GetInt(17);

            PrintToImageDlg dlg = null;
            if (info.openFileDialog)
            {
                dlg = new PrintToImageDlg(Engine, defDepth, defDpi, ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg);
            }
            else
            {
                dlg = new PrintToImageDlg(Engine, defDepth, defDpi, ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg);
            }
            SetFileDialogInfo(dlg, info);
            if (ShowDialogAndFillResultSet(dlg, info, result))
            {
                result.SetInt(16, dlg.depth);
                result.SetInt(17, dlg.dpi);
            }
            dlg.Dispose();
            return true;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "FileDialog")
            {
                return InvokeFileDialog(ref args, ref result);
            }
            else if (method == "SecFileDialog")
            {
                return InvokeSecFileDialog(ref args, ref result);
            }
            else if (method == "ImageFileDialog")
            {
                return InvokeImageFileDialog(ref args, ref result);
            }
            else if (method == "QCorrectFileDialog")
            {
                return InvokeQCorrectFileDialog(ref args, ref result);
            }
            else if (method == "UserInfoFileDialog")
            {
                return InvokeUserInfoFileDialog(ref args, ref result);
            }
            else if (method == "InsertDocFileDialog")
            {
                return InvokeInsertDocFileDialog(ref args, ref result);
            }
            else if (method == "PrintToImageDialog")
            {
                return InvokePrintToImageDialog(ref args, ref result);
            }
            return false;
        }
    }
}
#endif
#endif
