/*
 * Builds and shows Explorer-style open and save dialogs for many kinds of file task, each picked
 * by a Type value. Every Type except Print has an HslFileInfo entry, built once in InitFilterItem,
 * that holds its filter string, title, start folder, preselected filter and open/multi/read-only
 * flags. OnPopupDialog sends open kinds to PopupOpenDialog and save kinds to PopupSaveDialog. Each
 * of those configures a dialog from the entry, adds custom controls and wires event handlers,
 * shows it, then writes the chosen folder and sometimes the filter index back into the entry. The
 * handlers share m_Type, m_IsSaveOption, m_IsIncludeDocument, originFolderPath and the delegate
 * fields, so these are set before ShowDialog and read while the dialog is open.
 */
using Talretec.Office.Util;
using Talretec.Util;
using AlbeNia;
using BrineVo;
using HslAppModule;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Hsl
{
    public sealed class HslFileDialogManager : IDisposable
    {
        /// <summary>
        /// Lazily created shared instance. The constructor is also public, so separately built
        /// instances each keep their own filter table and remembered folders.
        /// </summary>
        private static HslFileDialogManager s_Instance = null;
        public static HslFileDialogManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HslFileDialogManager();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// Action identifiers handed to HslActionManager.DoAction from dlg_ItemSelected: this one
        /// for the PDF save setting, the next one for the media save option.
        /// </summary>
        private const int ActionSavePdfSetting = 53780;
        private const int ActionSaveMediaOption = 53831;

        /// <summary>
        /// One entry per dialog Type, filled in InitFilterItem. Lookups for a missing Type fall
        /// back to defaults: open dialog, no multi-select, empty filter and title, filter index 0.
        /// </summary>
        private Dictionary<Type, HslFileInfo> m_FilterItems = new Dictionary<Type, HslFileInfo>();
        /// <summary>
        /// Type of the dialog now being shown. Each popup sets it, and dlg_TypeChanged reads it so
        /// a SavePdf dialog keeps PDF controls enabled whatever file type is chosen.
        /// </summary>
        private Type m_Type = Type.FileOpen;
        /// <summary>
        /// Chooses what the save-setting menu item runs. dlg_TypeChanged resets it to NormalOption
        /// on every file-type change and raises it to PDFOption or MediaOption by extension.
        /// </summary>
        private SaveSettingID m_IsSaveOption = SaveSettingID.NormalOption;
        /// <summary>
        /// Cleared at the start of every popup. InitOpenCustomControl sets it for image and media
        /// kinds, and the check box and .swf selection handlers update it. PopupOpenDialog copies
        /// it into the result.
        /// </summary>
        private bool m_IsIncludeDocument = false;

        /// <summary>
        /// Folder that was shown before a template type moved the dialog to the template folder. It
        /// is restored and cleared once a non-template type is chosen.
        /// </summary>
        private string originFolderPath;
        /// <summary>
        /// Start state of the "save and open" check box in SavePdf dialogs. After each save dialog
        /// it holds the final checked-and-enabled state, so the next SavePdf dialog starts the way
        /// the last one ended.
        /// </summary>
        private bool m_IsCheckSavePDFAndOpen = true;

        public delegate void ItemSelectedDelegate(int type);
        /// <summary>
        /// Replaced on every save popup by the caller's argument, which may be null.
        /// dlg_ItemSelected invokes it with the SaveHtmlSetting id.
        /// </summary>
        public ItemSelectedDelegate ItemSelectedDelegator;

        public delegate string HtmlPageTitleDelegate();
        /// <summary>
        /// For SaveHtml, InitSaveCustomControl calls this with no null check to fill the page-title
        /// edit box, so SaveHtml callers must pass one.
        /// </summary>
        public HtmlPageTitleDelegate HtmlPageTitleDelegator;

        public delegate void HtmlPageSetTitleDelegate(string title);
        /// <summary>
        /// Receives the page-title edit box text on OK in SaveHtml dialogs, and only when that text
        /// is non-empty.
        /// </summary>
        public HtmlPageSetTitleDelegate HtmlPageSetTitleDelegator;

        /// <summary>
        /// Building the filter table reads application options, string resources and recent
        /// settings through HslApp. Those must therefore be ready before the first Instance access.
        /// </summary>
        public HslFileDialogManager()
        {
            InitFilterItem();
            m_IsSaveOption = SaveSettingID.NormalOption;
            m_IsIncludeDocument = false;
            m_IsCheckSavePDFAndOpen = true;
        }

        private bool disposed = false;

        /// <summary>
        /// Clears and drops the filter table. Later calls do nothing because of the disposed flag.
        /// After disposal, any popup would hit a null table.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.m_FilterItems != null)
                {
                    this.m_FilterItems.Clear();
                    this.m_FilterItems = null;
                }
            }

            this.disposed = true;
        }

        #region public method

        /// <summary>
        /// Identifiers for custom dialog controls and menu items. The event handlers compare them
        /// against uint ids from event arguments. SaveMediaOption takes the next value after
        /// SavePDFAndOpen.
        /// </summary>
        public enum DlgCtrlID
        {
            None = 0,
            Ok = 1,
            SaveTool = 2,
            SavePDFOption = 3,
            SavePassword = 4,
            SaveHtmlTitle = 5,
            SaveHtmlSetting = 6,
            OpenCtrl = 7,
            ReadOnlyCtrl = 8,
            CopyCtrl = 9,
            ContainDocument = 10,
            SaveHtmlPageGroup = 11,
            SaveHtmlPageTitle = 12,
            SavePDFAndOpen = 13,
            SaveMediaOption,
        }

        /**
        * @brief	파일다이얼로그 종류, 종류에 따라 filter 기본 경로 등이 달라짐
        * FileOpen     열기
        * FileSave     저장하기
        * Multimedia   미디어 불러오기 (동영상, 소리, 플래쉬, 글상자)
        * Image        그림 불러오기
        * ChangeToImage도형 항목/그림으로 변경
        * Print        인쇄
        * SaveMemo     메모 저장하기
        * OpenVideo    동영상 불러오기
        * OpenAudio    소리 불러오기
        * OpenFlash    플래시 불러오기 
        * OpenWaveSound 소리 불러오기(Wav만)
        * SaveImage    그림 저장하기
        * OpenProgram  파워 포인트 불러오기
        * OpenHyperLink 하이퍼링크
        * SaveFileHyperlink 파일 하이퍼링크
        * OpenShows     열기(Show 포멧파일만)
        * OpenFillOverlay 배경 채우기 / 개체 채우기 파일
        * ThemeShowCustom  테마 쇼 사용자 정의
        * OpenTheme 테마 열기
        * SaveTheme 테마 저장
        * OpenPdf PDF 문서 열기
        * SavePdf PDF 문서 저장
        * SaveMobile 모바일 파일 저장
        * SaveHtml HTML 문서 저장
        * SaveFileWav wav 멀티 저장
        * OpenDesign 디자인 문서 열기
        * ImageStamp 사용자 도장
        * FileOpenRecent 최근문서 열기
        * AxImage 그림 삽입
        */
        public enum Type
        {
            /// <summary>
            /// Values serve only as keys into m_FilterItems. Print is the one value with no entry,
            /// so it opens as a plain open dialog with an empty filter.
            /// </summary>
            FileOpen = 0,
            FileSave,
            Multimedia,
            Image,
            ChangeToImage,
            OpenProgram,
            Print,
            SaveMemo,
            OpenVideo,
            OpenAudio,
            OpenFlash,
            OpenWaveSound,
            SaveImage,
            OpenHyperlink,
            SaveFileHyperlink,
            OpenShows,
            OpenFillOverlay,
            ThemeShowCustom,
            OpenTheme,
            SaveTheme,
            OpenPdf,
            SavePdf,
            SaveMobile,
            SaveHtml,
            SaveFileWav,
            OpenDesign,
            ImageStamp,
            ImageAlbum,
            FileOpenRecent,
            AxImage,
            PrintToFile,
            SaveFileAvi,
            SaveSplitAvi,
            SaveFileMedia,
            SaveSplitMedia,
            SaveMedia,
            SaveSlideToImage,
            ImageAnalyzer
        }

        /// <summary>
        /// Selects which action the SavePDFOption menu item runs in dlg_ItemSelected.
        /// </summary>
        public enum SaveSettingID
        {
            NormalOption = 0,
            PDFOption,
            MediaOption
        }

        /// <summary>
        /// Dialog result. FileNames, ReadOnlyChecked, CopyOpenChecked and IsIncludeDocument are
        /// filled only by open dialogs, and SavePDFAndOpen only by save dialogs.
        /// </summary>
        public sealed class HslFileDialogInfo
        {
            public string FileName { get; set; }
            public string[] FileNames { get; set; }
            public bool ReadOnlyChecked { get; set; }
            public bool CopyOpenChecked { get; set; }
            public bool IsIncludeDocument { get; set; }
            public bool SavePDFAndOpen { get; set; }
        }

        /**
        * @brief 파일 다이얼로그 다른 이름으로 새문서만들기 
        */
        public void ResetSaveFilter(int formatIndex, string newFileName)
        {
            // Maps the format index to a preselected filter for both the FileSave and
            // SaveFileHyperlink entries: 0→4, 1→5, 2→1, anything else→4. For example, formatIndex
            // 1 makes the next save dialog preselect filter 5. Only entries that exist are
            // changed.
            HslFileInfo item = null;
            if (m_FilterItems.TryGetValue(Type.FileSave, out item))
            {
                switch (formatIndex)
                {
                    case 0:
                        item.FilterIndex = 4;
                        break;
                    case 1:
                        item.FilterIndex = 5;
                        break;
                    case 2:
                        item.FilterIndex = 1;
                        break;
                    default:
                        item.FilterIndex = 4;
                        break;
                }
            }

            HslFileInfo linkItem = null;
            if (m_FilterItems.TryGetValue(Type.SaveFileHyperlink, out linkItem))
            {
                switch (formatIndex)
                {
                    case 0:
                        linkItem.FilterIndex = 4;
                        break;
                    case 1:
                        linkItem.FilterIndex = 5;
                        break;
                    case 2:
                        linkItem.FilterIndex = 1;
                        break;
                    default:
                        linkItem.FilterIndex = 4;
                        break;
                }
            }
        }

        /**
        * @brief 파일 다이얼로그 Show/Popup
        * - Open시 다중선택
        * - 미리보기   미지원
        * - 그림       지원
        * - 최근 문서   지원
        * - HTML : 저장시 페이지정보 입력
        * - PDF  : 저장시 암호화정보 입력 
        */
        public bool OnPopupDialog(Type type, string newFileName, out HslFileDialogInfo info, bool isMulti = true, bool isCommuniting = false, IntPtr owner = default(IntPtr), ItemSelectedDelegate delegator = null, HtmlPageTitleDelegate htmldelegator = null, HtmlPageSetTitleDelegate htmlSetTitledelegator = null)
        {
            // Resets the embed flag so a value from an earlier dialog cannot leak into this
            // result. The open path sets it again where it applies.
            m_IsIncludeDocument = false;
            bool ret = false;
            // IsOpen returns true for a Type with no entry, so unknown kinds get an open dialog.
            if (IsOpen(type))
            {
                ret = PopupOpenDialog(type, isMulti, owner, out info);    
            }
            else
            {
                ret = PopupSaveDialog(type, newFileName, isCommuniting, owner, out info, delegator, htmldelegator, htmlSetTitledelegator);
            }

            return ret;
        }
        #endregion

        #region event
        /// <summary>
        /// Handles clicks on items in the save dialog's tool menu. The SavePDFOption, SavePassword,
        /// SaveHtmlSetting and SaveMediaOption ids each lead to a different settings dialog or
        /// callback.
        /// </summary>
        void dlg_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            ExplorerStyleFileDlg fileDlg = sender as ExplorerStyleFileDlg;

            if (fileDlg == null)
            {
                return;
            }

            uint id = e.ItemID;
            switch (id)
            {
                // The settings item does nothing without a current frame and its marker. Otherwise
                // it runs the save-config actor, the PDF setting action or the media option
                // action, depending on the value the last file-type change left in m_IsSaveOption.
                case (uint)DlgCtrlID.SavePDFOption:
                    HslFrame frame = HslApp.Instance.Current;
                    if (frame == null)
                    {
                        break;
                    }

                    HslMarker docMarker = frame.GetMarker();
                    if (docMarker == null)
                    {
                        break;
                    }

                    if (m_IsSaveOption == SaveSettingID.NormalOption)
                    {
                        HslApp.ActorManager.Run("SaveConfigDlg");
                    }
                    else if (m_IsSaveOption == SaveSettingID.PDFOption)
                    {
                        HslActionManager.GetInstance().DoAction(docMarker, ActionSavePdfSetting);
                    }
                    else if (m_IsSaveOption == SaveSettingID.MediaOption)
                    {
                        HslActionManager.GetInstance().DoAction(docMarker, ActionSaveMediaOption);
                    }
                    break;
                case (uint)DlgCtrlID.SavePassword:
                    // GetExtension lower-cases the selected type, so "*.PDF" also matches "pdf".
                    // PDF opens the PDF security dialog, and every other type opens the document
                    // password dialog.
                    string fileType = fileDlg.GetSelectedFileType();
                    if (String.Compare(GetExtension(fileType), "pdf") == 0)
                    {
                        HslApp.ActorManager.Run("PdfSecurityConfigDlg");
                    }
                    else
                    {
                        HslApp.ActorManager.Run("DocPasswordDlg");
                    }
                    break;
                case (uint)DlgCtrlID.SaveHtmlSetting:
                    // The HTML setting item works only if the caller supplied a delegate;
                    // otherwise the click is ignored.
                    if (ItemSelectedDelegator != null)
                    {
                        ItemSelectedDelegator.Invoke((int)DlgCtrlID.SaveHtmlSetting);
                    }
                    break;
                case (uint)DlgCtrlID.SaveMediaOption:
                    // The media option item is added only in AVI/media save dialogs. It always
                    // runs the media action, whatever m_IsSaveOption holds, provided a frame and
                    // marker exist.
                    HslFrame frame2 = HslApp.Instance.Current;
                    if (frame2 == null)
                    {
                        break;
                    }

                    HslMarker docMarker2 = frame2.GetMarker();
                    if (docMarker2 == null)
                    {
                        break;
                    }

                    HslActionManager.GetInstance().DoAction(docMarker2, ActionSaveMediaOption);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs each time the file type combo changes in save dialogs that wired it. It recomputes
        /// which tool items are enabled and may move the dialog to or from the template folder.
        /// </summary>
        void dlg_TypeChanged(object sender, TypeChangedEventArgs e)
        {
            ExplorerStyleFileDlg fileDlg = sender as ExplorerStyleFileDlg;

            if (fileDlg == null)
            {
                return;
            }

            m_IsSaveOption = SaveSettingID.NormalOption;

            bool isSlide = false;     // 슬라이드 전용 확장자
            bool isSlideAll = false;  // 슬라이드와 문서에서 사용하는 확장자
            bool isPDF = false;       // PDF일때만 사용가능 정보.
            bool isTemplate = false;  // 템플릿 사용시 저장 위치 변경 처리용

            // Extension is the text after the first dot, lower-cased. For example "*.pptx" gives
            // "pptx". In the switch, "pdf" sets PDFOption and enables both password and
            // save-and-open, while "txt" leaves every flag false, so the password item is shown
            // but disabled.
            string ext = GetExtension(fileDlg.GetSelectedFileType());
            switch (ext)
            {
                case "show":
                    isSlide = true;
                    isSlideAll = true;
                    break;
                case "ppt":
                case "pptx":
                    isSlideAll = true;
                    break;
                case "pdf":
                    m_IsSaveOption = SaveSettingID.PDFOption;
                    isPDF = true;
                    isSlideAll = true;
                    break;
                case "hsdt":
                    isSlide = true;
                    isSlideAll = true;
                    isTemplate = true;
                    break;
                case "hpt":
                    isSlide = true;
                    break;
                case "potx":
                    isTemplate = true;
                    break;
                case "ppsx":
                    isSlideAll = true;
                    break;
                case "mp4":
                case "avi":
                    m_IsSaveOption = SaveSettingID.MediaOption;
                    break;
                case "txt":
                    isPDF = false;
                    isSlideAll = false;
                    break;
                default:
                    break;
            }

            bool isSavePdf = false;
            // A SavePdf dialog enables save-and-open for every file type, not only for .pdf.
            if (m_Type == Type.SavePdf)
            {
                isSavePdf = true;
            }


            bool isPdfEnabled = (isPDF || isSavePdf);
            // The save-setting item is always enabled. What it does is chosen later from
            // m_IsSaveOption.
            fileDlg.SetControlItemState((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePDFOption,
                                        ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE);//세이브 정보 설정 버튼
            // Password is enabled only for slide or slide-and-document extensions; otherwise it
            // stays visible but greyed.
            fileDlg.SetControlItemState((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword,
                                        (isSlide || isSlideAll) ? ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE : ExplorerStyleFileDlg.CTRL_STATE.CTRL_VISIBLE);  	//세이브 암호 설정 버튼
            // Outside PDF, the box becomes inactive. PopupSaveDialog then counts it as unchecked
            // even if its tick remains.
            fileDlg.SetControlState((uint)DlgCtrlID.SavePDFAndOpen,
                                    isPdfEnabled ? ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE : ExplorerStyleFileDlg.CTRL_STATE.CTRL_INACTIVE);  //PDF 문서로 열기 기능

            #region 템플릿 사용시 저장 위치 변경 처리
            if (isTemplate)
            {
                // Template types (hsdt, potx) redirect the dialog to the user design folder. If
                // that folder is unset or missing, the fallback is a localized subfolder of the
                // user's Personal folder, whose name depends on an application option.
                string templatePath = HslApp.Instance.GetUserDesignFolderPath();

                bool invalid = false;
                if (String.IsNullOrEmpty(templatePath))
                {
                    invalid = true;
                }
                else
                {
                    DirectoryInfo dirInfo = new DirectoryInfo(templatePath);
                    if (!dirInfo.Exists)
                    {
                        invalid = true;
                    }
                }

                if (invalid)
                {
                    string resTemplateFolderName = null;
                    if (HslApp.Framework.IsOption("TFOffice"))
                    {
                        resTemplateFolderName = "Personal Templates";
                    }
                    else
                    {
                        resTemplateFolderName = "개인 서식 파일";
                    }

                    templatePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + resTemplateFolderName;
                }

                DirectoryInfo templateDirectory = new DirectoryInfo(templatePath);
                // The chosen template folder is created if absent, so SetFolder always points at
                // an existing directory.
                if (!templateDirectory.Exists)
                {
                    templateDirectory.Create();
                }

                // The current folder is saved before switching, so choosing a non-template type
                // later returns to it.
                originFolderPath = fileDlg.GetFolder();
                fileDlg.SetFolder(templatePath);
            }
            else
            {
                // Restores the folder only once and then forgets it, so repeated non-template
                // changes don't keep resetting the dialog.
                if (!string.IsNullOrEmpty(originFolderPath))
                {
                    fileDlg.SetFolder(originFolderPath);
                    originFolderPath = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Only the ContainDocument check box feeds state. Other check boxes are ignored here.
        /// </summary>
        void dlg_CheckChanged(object obj, CheckChangedEventArgs e)
        {
            uint ctrlStaticID = e.CtrlID;
            if (ctrlStaticID == (uint)DlgCtrlID.ContainDocument)
            {
                m_IsIncludeDocument = e.Checked;
            }
        }

        /// <summary>
        /// Wired only for Multimedia open dialogs. Selecting a .swf file forces embedding on and
        /// greys out the check box, while any other file re-enables it. The extension comparison is
        /// case-sensitive, so ".SWF" takes the else branch.
        /// </summary>
        void dlg_FileSelectionChange(Object obj, FileSelectionChangeEventArgs e)
        {
            ExplorerStyleFileDlg fileDlg = obj as ExplorerStyleFileDlg;

            if (fileDlg == null)
            {
                return;
            }

            if (Path.GetExtension(e.FilePath) == ".swf")
            {
                m_IsIncludeDocument = true;
                fileDlg.SetControlState((uint)DlgCtrlID.ContainDocument, ExplorerStyleFileDlg.CTRL_STATE.CTRL_INACTIVE);
            }
            else
            {
                fileDlg.SetControlState((uint)DlgCtrlID.ContainDocument, ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE);
            }
        }
        #endregion // event

        #region private method
        /// <summary>
        /// Sets up the dialog from the Type's entry, shows it, then turns the selection into info.
        /// It returns false on cancel, an empty selection or an over-long path.
        /// </summary>
        private bool PopupOpenDialog(Type type, bool isMulti, IntPtr owner, out HslFileDialogInfo info)
        {
            info = new HslFileDialogInfo();
            ExplorerStyleFileDlg dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, HslApp.Framework);

            m_Type = type;
            dlg.SetTitle(GetTitle(type));
            dlg.SetFolder(GetFolderPath(type));
            dlg.SetFilter(GetFilter(type, false));
            dlg.SetFilterIndex(GetFilterIndex(type, false));

            if (type == Type.FileOpen)
            {
                // Only the plain FileOpen kind gets a default extension, pptx.
                dlg.SetDefaultExtension("pptx");
            }

            // isMulti true defers to the entry's IsMulti flag, while false forces single selection
            // whatever the entry says.
            if (isMulti)
            {
                dlg.SetAllowMultiSelect(IsMultiSelect(type));
            }
            else
            {
                dlg.SetAllowMultiSelect(isMulti);
            }
            
            if (type == Type.FileOpenRecent)
            {
                dlg.SetMRUFolder(true);
            }

            InitOpenCustomControl(dlg, type);

            // Every open dialog rejects, at OK time, file names that DrawUtil reports as not
            // allowed by the image filter.
            dlg.FileOkClick += new FileOkClickHandler(dlg_IsImageFilterEnabled);

            // Only entries built with isReadOnly true (FileOpen and FileOpenRecent) get the Open
            // button drop-down with the extra open item.
            if (ShowReadOnly(type))
            {
                dlg.EnableOpenDropDown();
                dlg.AddControlItem((uint)DlgCtrlID.Ok, (uint)DlgCtrlID.OpenCtrl, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgOpen"));
            }

            IntPtr tempOwner = owner;

            // With no owner given, the current frame's window is used. This needs a current frame.
            if (tempOwner == System.IntPtr.Zero)
            {
                tempOwner = HslApp.Instance.Current.FrameWindow.GetWindowHandle(true);
            }

            if (dlg.ShowDialog(tempOwner))
            {
                info.ReadOnlyChecked = dlg.GetReadOnlyPref();
                info.CopyOpenChecked = dlg.GetOpenAsCopyPref();

                int count = dlg.GetPathCount();
                // A confirmed dialog with no paths still returns false.
                if (count > 0)
                {
                    string[] fileNames = new string[count];
                    for (int i = 0; i < count; ++i)
                    {
                        string fileName = dlg.GetPathName(i);
                        // With open-as-copy chosen, each selected file is first copied beside
                        // itself, and the copy's path is returned instead of the original.
                        if (info.CopyOpenChecked)
                        {
                            fileName = GetClonePathName(fileName);
                        }
                        fileNames[i] = fileName;
                    }

                    info.FileNames = fileNames;
                    // FileName is always the first selected path, and only that file's folder is
                    // remembered.
                    info.FileName = info.FileNames[0];
                    info.IsIncludeDocument = m_IsIncludeDocument;

                    try
                    {
                        // Building a FileInfo throws PathTooLongException for an over-long path,
                        // which is reported and turns the whole open into false.
                        FileInfo fileInfo = new FileInfo(info.FileName);    // 파일경로 255자 제한체크
                        // Recent-document opens don't overwrite the remembered folder, but the
                        // chosen filter index is stored for every open kind.
                        if (type != Type.FileOpenRecent)
                        {
                            SetFolderPath(type, fileInfo.DirectoryName);
                        }
                        SetFilterIndex(type, dlg.GetFilterIndex());
                    }
                    catch (System.IO.PathTooLongException e)
                    {
                        HslApp.Framework.ErrorMessageUsingKey(@"IDS_ERR_FILENAME_MAX_NUM", e.Message);
                        dlg.Dispose();
                        return false;
                    }

                    dlg.Dispose();
                    return true;
                }
                dlg.Dispose();
                return false;
            }

            dlg.Dispose();
            return false;
        }

        /// <summary>
        /// Shows a save dialog. The suggested name decides the preselected filter, default
        /// extension and start folder. On OK it returns the chosen path and the save-and-open
        /// state, and updates the remembered folder and filter.
        /// </summary>
        private bool PopupSaveDialog(Type type, string newFileName, bool isCommuniting, IntPtr owner, out HslFileDialogInfo info,
                                      ItemSelectedDelegate delegator, HtmlPageTitleDelegate htmldelegator, HtmlPageSetTitleDelegate htmlSetTitledelegator)
        {
            info = new HslFileDialogInfo();
            ExplorerStyleFileDlg dlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, HslApp.Framework);

            m_Type = type;

            // A suggested .pdf name in a non-PDF save dialog is treated as a conversion, so its
            // extension is not used to pick the filter.
            bool pdfConvert = false;
            if (Path.GetExtension(newFileName) == ".pdf")
            {
                if (type != Type.SavePdf)
                {
                    pdfConvert = true;
                }
            }

            dlg.SetTitle(GetTitle(type));
            dlg.SetFolder(GetFolderPath(type));
            string filter = GetFilter(type, isCommuniting);
            // A Type with no entry, or a communiting request on an entry without a communiting
            // filter, yields an empty filter, and the method returns false without showing
            // anything.
            if (filter.Equals(String.Empty))
            {
                return false;
            }

            dlg.SetFilter(filter);

            bool hasExtension = Path.HasExtension(newFileName);
            string extensionTmp = Path.GetExtension(newFileName);
            // SaveMedia with a real extension uses the stored filter index. ".unknown" falls
            // through to the next branches.
            if ((type == Type.SaveMedia) && hasExtension && (extensionTmp != ".unknown"))
            {
                dlg.SetFilterIndex(GetFilterIndex(type, false));
            }
            // Multimedia 공개자료에 삽입해뒀던 스트리밍 영상이 원본 소스가 없을 때. (기존 편집기에 없음)
            else if (hasExtension && (!pdfConvert)) 
            {
                // Looks up the filter position that matches the suggested extension and adds one.
                // For example, "deck.pptx" searches for "*.pptx", and if that sits at position p,
                // index p+1 is selected.
                string extension = String.Format("*{0}", extensionTmp);
                dlg.SetFilterIndex(dlg.GetFilterIndex(extension, true) + 1);
            }
            else
            {
                // With no extension or a PDF conversion, the stored index is used. Communiting
                // dialogs always get index 0 here.
                dlg.SetFilterIndex(GetFilterIndex(type, isCommuniting));
            }

            // Only the bare name goes in the name box. Its folder is applied separately below.
            string newFilenameTmp = Path.GetFileNameWithoutExtension(newFileName);
            dlg.SetFileName(newFilenameTmp);

            // 다른 이름으로 저장 시 지정한 확장자로 파일을 출력해야합니다.
            if ((type == Type.SaveMedia) && hasExtension)
            {
                dlg.SetDefaultExtension(GetExtension(extensionTmp));
            }
            else if (type != Type.SaveHtml)
            {
                dlg.SetDefaultExtension(GetExtension(dlg.GetSelectedFileType()));
            }
            else
            {
                dlg.FileOkClick += new FileOkClickHandler(dlg_FileOkClick);
            }

            // A suggested name with a local folder overrides the remembered folder set earlier.
            // Web paths are skipped, so the remembered folder stays.
            if (!String.IsNullOrEmpty(newFileName) && !Talretec.Util.PathUtil.IsWebPath(newFileName)) // 웹 경로는 띄우지 않는다.
            {
                string directoryPath = Path.GetDirectoryName(newFileName);
                if (!String.IsNullOrEmpty(directoryPath))
                {
                    dlg.SetFolder(directoryPath);
                }
            }

            // The delegates must be stored before InitSaveCustomControl, because the SaveHtml case
            // calls HtmlPageTitleDelegator while building its edit box.
            HtmlPageTitleDelegator = htmldelegator;
            HtmlPageSetTitleDelegator = htmlSetTitledelegator;
            ItemSelectedDelegator = delegator;
            InitSaveCustomControl(dlg, type);

            IntPtr tempOwner = owner;

            if (tempOwner == System.IntPtr.Zero)
            {
                tempOwner = HslApp.Instance.Current.FrameWindow.GetWindowHandle(true);
            }

            if (!dlg.ShowDialog(tempOwner))
            {
                info.FileName = String.Empty;
                dlg.Dispose();
                return false;
            }
            info.FileName = dlg.GetPathName();

            // Counts as checked only when ticked and still enabled. For example, ticking it and
            // then switching to pptx makes the control inactive, so the result is false.
            m_IsCheckSavePDFAndOpen = dlg.GetCheckButtonState((uint)DlgCtrlID.SavePDFAndOpen) &&
                dlg.GetControlState((uint)DlgCtrlID.SavePDFAndOpen) == ExplorerStyleFileDlg.CTRL_STATE.CTRL_ENABLEDVISIBLE;
            info.SavePDFAndOpen = m_IsCheckSavePDFAndOpen;

            // Communiting saves leave the remembered folder and filter untouched. Normal saves
            // always remember the folder, but keep the filter index only for the image, memo,
            // theme, stamp and slide-image kinds.
            if (!isCommuniting && !String.IsNullOrEmpty(info.FileName))
            {
                FileInfo fileInfo = new FileInfo(dlg.GetPathName());
                SetFolderPath(type, fileInfo.DirectoryName);
                if (type == Type.SaveImage || type == Type.SaveMemo || type == Type.SaveTheme ||
                    type == Type.ImageStamp || type == Type.ImageStamp || type == Type.SaveSlideToImage)
                {
                    SetFilterIndex(type, dlg.GetFilterIndex());
                }
            }

            dlg.Dispose();
            return true;
        }

        /// <summary>
        /// Hands a non-empty page title to the caller's setter and always accepts OK.
        /// </summary>
        private void dlg_FileOkClick(object obj, FileOkClickEventArgs e)
        {
            ExplorerStyleFileDlg fileDlg = obj as ExplorerStyleFileDlg;

            String title = null;
            if (fileDlg != null)
            {
                title = fileDlg.GetEditBoxText((uint)DlgCtrlID.SaveHtmlPageTitle);
            }

            if (!String.IsNullOrEmpty(title))
            {
                if (HtmlPageSetTitleDelegator != null)
                {
                    HtmlPageSetTitleDelegator.Invoke(title);
                }
            }
            e.IsOk = true;
        }

        /// <summary>
        /// Blocks OK with a security error when the typed or selected file name is not allowed by
        /// DrawUtil. An empty name passes.
        /// </summary>
        void dlg_IsImageFilterEnabled(object obj, FileOkClickEventArgs e)
        {
            ExplorerStyleFileDlg fileDlg = obj as ExplorerStyleFileDlg;
            String fileName = null;
            if (fileDlg != null)
            {
                fileName = fileDlg.GetFileName();
            }

            if (!String.IsNullOrEmpty(fileName))
            {
                if (!DrawUtil.IsImageFilterEnabled(fileName))
                {
                    HslApp.Framework.ErrorMessageUsingKey(@"IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                    e.IsOk = false;
                    return;
                }
            }
            e.IsOk = true;
        }

        /// <summary>
        /// Missing entries count as open dialogs.
        /// </summary>
        private bool IsOpen(Type type)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return true;
            }

            return info.IsOpen;
        }

        /// <summary>
        /// Missing entries never allow multi-select.
        /// </summary>
        private bool IsMultiSelect(Type type)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return false;
            }

            return info.IsMulti;
        }

        /// <summary>
        /// Missing entries never show the read-only open drop-down.
        /// </summary>
        private bool ShowReadOnly(Type type)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return false;
            }

            return info.IsReadOnly;
        }

        /// <summary>
        /// Returns an empty string for a missing entry. That empty string is what makes
        /// PopupSaveDialog give up before showing.
        /// </summary>
        private string GetFilter(Type type, bool isCommuniting)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return String.Empty;
            }

            if (isCommuniting)
            {
                return info.CommunitingFilter;
            }

            return info.Filter;
        }

        /// <summary>
        /// Communiting saves always preselect index 0, ignoring the stored value.
        /// </summary>
        private int GetFilterIndex(Type type, bool isCommuniting)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return 0;
            }

            if (isCommuniting)
            {
                return 0;
            }

            return info.FilterIndex;
        }

        private void SetFilterIndex(Type type, int index)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return;
            }
            info.FilterIndex = index;
        }

        /// <summary>
        /// Without an entry, the start folder comes from the current document's path with every
        /// occurrence of its title removed. If the document has no path, the user's Personal folder
        /// is used.
        /// </summary>
        private string GetFolderPath(Type type)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                string documentPath = HslApp.Instance.Current.GetDocumentPath();
                if (documentPath == String.Empty)
                {
                    return Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }
                else
                {
                    documentPath = documentPath.Replace(HslApp.Instance.Current.GetDocumentTitle(), String.Empty);
                    return documentPath;
                }
            }

            return info.FolderPath;
        }

        /// <summary>
        /// A save location is also remembered for FileOpen, so the next open dialog starts where
        /// the last normal save went.
        /// </summary>
        private void SetFolderPath(Type type, string path)
        {
            HslFileInfo info = null;
            if (m_FilterItems.TryGetValue(type, out info))
            {
                info.FolderPath = path;
            }

            if (type == Type.FileSave && m_FilterItems.TryGetValue(Type.FileOpen, out info))
            {
                info.FolderPath = path;
            }
        }

        /// <summary>
        /// Returns null, not empty, for entries built without a title id, such as FileOpen.
        /// </summary>
        private string GetTitle(Type type)
        {
            HslFileInfo info = null;
            if (!m_FilterItems.TryGetValue(type, out info))
            {
                return String.Empty;
            }

            return info.Title;
        }

        /// <summary>
        /// Builds every entry. The positional arguments are folder, filter resource id, preselected
        /// filter index, all-files prefix, title id, isOpen, isMulti, isReadOnly and communiting
        /// filter id, and omitted trailing arguments take the constructor defaults. Dictionary.Add
        /// throws on a repeated Type, so each Type may appear only once.
        /// </summary>
        private void InitFilterItem()
        {
            string myPicturePath = Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

            // 1. Open / Save
            m_FilterItems.Add(Type.FileOpen, new HslFileInfo(@"", @"IDS_OpenFileFilter", 2, true, @"", true, true, true));
            m_FilterItems.Add(Type.FileSave, new HslFileInfo(@"", @"IDS_SaveFileFilter", 1, false, @"IDS_SaveFileTitle", false, false, false, @"IDS_SaveCommFilter"));
            m_FilterItems.Add(Type.Multimedia, new HslFileInfo(@"", @"IDS_OpenMediaFilter", 2, true, @"IDS_OpenMediaTitle"));
            m_FilterItems.Add(Type.Image, new HslFileInfo(myPicturePath, @"IDS_LoadImageFilter", 2, true, @"IDS_OpenImageTitle", true, true));
            m_FilterItems.Add(Type.ChangeToImage, new HslFileInfo(@"", @"IDS_LoadImageFilter", 2, true, @"IDS_ChangePictureDlg", true, true));
            m_FilterItems.Add(Type.OpenProgram, new HslFileInfo(@"", @"IDS_OpenProgramFilter", 2, true, @"IDS_OpenProgramTitle"));
            m_FilterItems.Add(Type.SaveMemo, new HslFileInfo(@"", @"IDS_SaveMemoFilter", 1, false, @"IDS_SaveMemoTitle", false));
            m_FilterItems.Add(Type.OpenVideo, new HslFileInfo(@"", @"IDS_OpenVideoFilter", 2, true, @"IDS_OpenVideoTitle"));
            m_FilterItems.Add(Type.OpenAudio, new HslFileInfo(@"", @"IDS_OpenAudioFilter", 2, true, @"IDS_OpenAudioTitle"));
            m_FilterItems.Add(Type.OpenFlash, new HslFileInfo(@"", @"IDS_OpenFlashFilter", 2, true, @"IDS_OpenFlashTitle"));
            m_FilterItems.Add(Type.OpenWaveSound, new HslFileInfo(@"", @"IDS_SaveFileWavFilter", 2, true, @"IDS_InsertSound"));
            m_FilterItems.Add(Type.SaveImage, new HslFileInfo(@"", @"IDS_SaveImageFilter", 3, false, @"IDS_SaveAsPicture", false));
            m_FilterItems.Add(Type.SaveSlideToImage, new HslFileInfo(@"", @"IDS_SaveSlideToImageFilter", 3, false, @"IDS_SaveAsPicture", false));
            m_FilterItems.Add(Type.OpenHyperlink, new HslFileInfo(@"", @"IDS_AllFileFilter", 1, false, @"IDS_Browse", true, false, false));
            m_FilterItems.Add(Type.SaveFileHyperlink, new HslFileInfo(@"", @"IDS_SaveFileHyperlinkFilter", 2, false, @"IDS_CreateNewDocument", false));
            m_FilterItems.Add(Type.OpenShows, new HslFileInfo(@"", @"IDS_OpenFileFilter", 2, true, @"", true, true));
            m_FilterItems.Add(Type.OpenFillOverlay, new HslFileInfo(@"", @"IDS_OpenFillOverlayFileFilter", 1, false, @"IDS_OpenFillOverlayFile", true));
            m_FilterItems.Add(Type.ThemeShowCustom, new HslFileInfo(@"", @"IDS_LoadImageFilter", 1, false, @"IDS_ThemeShowCustomImageTitle"));
            m_FilterItems.Add(Type.OpenTheme, new HslFileInfo(@"", @"IDS_OpenThemeFilter", 2, true, @"IDS_OpenThemeTitle"));
            m_FilterItems.Add(Type.SaveTheme, new HslFileInfo(@"", @"IDS_SaveThemeFilter", 1, false, @"IDS_SaveThemeTitle", false));
            m_FilterItems.Add(Type.OpenPdf, new HslFileInfo(@"", @"IDS_OpenPdfFilter", filterIndex: 1, isAllFilter: false, title: @"IDS_OpenPdfTitle", isOpen: true, isMulti: true));
            m_FilterItems.Add(Type.SavePdf, new HslFileInfo(@"", @"IDS_SavePdfFilter", 1, false, @"IDS_SavePDFTitle", false));
            m_FilterItems.Add(Type.SaveMobile, new HslFileInfo(@"", @"IDS_SaveFileFilter", 1, false, @"IDS_SaveMobileTitle", false, false, false, @"IDS_SaveCommFilter"));
            m_FilterItems.Add(Type.SaveHtml, new HslFileInfo(@"", @"IDS_SaveHtmlFilter", 1, false, @"IDS_SaveHtmlTitle", false, false, false, @"IDS_SaveCommFilter"));
            
            m_FilterItems.Add(Type.SaveFileWav, new HslFileInfo(@"", @"IDS_SaveFileWavFilter", 1, false, @"IDS_SaveFileWav", false));
            m_FilterItems.Add(Type.SaveFileAvi, new HslFileInfo(@"", @"IDS_SaveFileAviFilter", 1, false, @"IDS_CreateMovieDlg", false));
            m_FilterItems.Add(Type.SaveSplitAvi, new HslFileInfo(@"", @"IDS_SaveFileAviFilter", 1, false, @"IDS_SaveSplitAvi", false));
            m_FilterItems.Add(Type.SaveFileMedia, new HslFileInfo(@"", @"IDS_SaveFileMediaFilter", 1, false, @"IDS_CreateMovieDlg", false));
            m_FilterItems.Add(Type.SaveSplitMedia, new HslFileInfo(@"", @"IDS_SaveFileMediaFilter", 1, false, @"IDS_SaveSplitAvi", false));
            
            m_FilterItems.Add(Type.OpenDesign, new HslFileInfo(@"", @"IDS_OpenDesignFilter", 1, false, @"IDS_MelvaNorDesign"));
            m_FilterItems.Add(Type.ImageStamp, new HslFileInfo(myPicturePath, @"IDS_LoadImageFilter", 2, true, @"IDS_OpenImageTitle", true, true));
            m_FilterItems.Add(Type.ImageAlbum, new HslFileInfo(myPicturePath, @"IDS_LoadImageFilter", 2, true, @"IDS_OpenImageTitle", true, true));
            m_FilterItems.Add(Type.FileOpenRecent, new HslFileInfo(@"", @"IDS_OpenFileFilter", 2, true, @"", true, true, true));
            m_FilterItems.Add(Type.AxImage, new HslFileInfo(@"", @"IDS_AttributePictureFilter", 2, true, @"IDS_AttributePictureTitle", true, true));
            m_FilterItems.Add(Type.SaveMedia, new HslFileInfo(@"", @"IDS_OpenMediaFilter", 2, true, @"IDS_SaveAsMediaDlg", false));
            
            // After its entry exists, the FileSave filter index is replaced with the application's
            // initial save index. The 1 in the constructor call is therefore only a placeholder
            // until this line.
            SetFilterIndex(Type.FileSave, HslAppProxy.GetInstance().InitSaveFilterIndex());

            // 2. Print
            m_FilterItems.Add(Type.PrintToFile, new HslFileInfo(string.Empty, @"IDS_PrintFilePath", 1, false, @"IDS_PrintToFile", false));

            // 3. Image Analyzer
            m_FilterItems.Add(Type.ImageAnalyzer, new HslFileInfo(myPicturePath, @"IDS_LoadImageFilter", 2, true, @"IDS_OpenImageTitle", true, true));
        }

        /// <summary>
        /// Per-Type dialog settings. Filter, title and communiting filter are resolved from string
        /// resources once at construction, while FilterIndex and FolderPath change as dialogs are
        /// used.
        /// </summary>
        private class HslFileInfo
        {
            /// <summary>
            /// Values of the PrivateLabel option that change the start folder and the video filter
            /// added to the save filter.
            /// </summary>
            private const int PrivateLabelSecurity = 12;
            private const int PrivateLabelMedia = 8;

            public int FilterIndex { get; set; }
            public string Filter { get; private set; }
            public string CommunitingFilter { get; private set; }
            public string FolderPath { get; set; }
            public string Title { get; private set; }
            public bool IsOpen { get; private set; }
            public bool IsMulti { get; private set; }
            public bool IsReadOnly { get; private set; }

            /*
             * folderPath : 선택될 기본 폴더 경로
             * filterResID: 확장자 필터 문자열 문자열 ex) "*.ppt"
             * filterIndex: 기본 선택 필터(filterResID에 *인 필터가 있으면 문제아님), sub문자열에서 검색 하지 않음
             * isAllFilter: true이면 FilterRes 앞에"모든 파일 (*.*)"문자열을 추가함
             *
             */
            public HslFileInfo(string folderPath, string filterResID, int filterIndex, bool isAllFilter, string title,
                               bool isOpen = true, bool isMulti = false, bool isReadOnly = false,
                               string communitingFilterResID = @"")
            {
                // An empty folder argument means the user's Personal folder.
                if (String.IsNullOrEmpty(folderPath))
                {
                    folderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                // Under the security label, a fixed drive path replaces the folder when that path
                // exists.
                if (HslApp.Framework.IsOption("PrivateLabel"))
                {
                    int privateLabel = HslApp.Framework.GetOption("PrivateLabel");
                    switch (privateLabel)
                    {
                        case PrivateLabelSecurity:
                            string securityDocPath = "w:\\";
                            if (System.IO.Directory.Exists(securityDocPath))
                            {
                                folderPath = securityDocPath;
                            }
                            break;
                    }
                }


                // A configured start folder from recent settings overrides every earlier choice,
                // for every entry alike.
                string configInfoFolderPath = HslApp.ControlEngine.RecentManager.GetString("ConfigInfo", "StartFileFolder", "value");
                if (!string.IsNullOrEmpty(configInfoFolderPath))
                {
                    folderPath = configInfoFolderPath;
                }

                this.FolderPath = folderPath;

                // The image filter is assembled from the loaded image filters instead of read as
                // one resource string.
                if (filterResID == "IDS_LoadImageFilter")
                {
                    this.Filter = ImageFilterUtil.GetLoadedImageFilter(HslApp.StringManager);
                }
                else
                {
                    this.Filter = HslApp.StringManager.GetString(filterResID);
                }

                // The all-files text is concatenated directly in front, with no separator added
                // here.
                if (isAllFilter)
                {
                    string resAllFileFilter = HslApp.StringManager.GetString(@"IDS_AllFileFilter");

                    StringBuilder filterString = new StringBuilder();
                    filterString.Clear();
                    filterString.AppendFormat("{0}{1}", resAllFileFilter, Filter);
                    Filter = filterString.ToString();
                }

                // FileSave and SaveMobile share this resource, so both get a video filter appended
                // after a '|': the media filter under the media label, otherwise the AVI filter.
                if (filterResID == "IDS_SaveFileFilter")
                {
                    string resFilter = "";
                    if (HslApp.Framework.GetOption("PrivateLabel") == PrivateLabelMedia)
                    {
                        resFilter = HslApp.StringManager.GetString(@"IDS_SaveFileMediaFilter");
                    }
                    else
                    {
                        resFilter = HslApp.StringManager.GetString(@"IDS_SaveFileAviFilter");
                    }

                    StringBuilder temp = new StringBuilder();
                    temp.Clear();
                    temp.AppendFormat("{0}|{1}", Filter, resFilter);
                    Filter = temp.ToString();
                }

                // Drops one trailing separator. For example, "A|*.a|" becomes "A|*.a".
                if ((Filter != null) && (Filter.Length > 0) && (Filter[Filter.Length - 1] == '|'))
                {
                    Filter = Filter.Substring(0, Filter.Length - 1);
                }

                // Communiting filters get the same all-files prefix and trailing-separator trim as
                // Filter. Without an id, the filter is an empty string.
                if (String.IsNullOrEmpty(communitingFilterResID) == false)
                {
                    this.CommunitingFilter = HslApp.StringManager.GetString(communitingFilterResID);

                    if (isAllFilter)
                    {
                        string resAllFileFilter = HslApp.StringManager.GetString(@"IDS_AllFileFilter");

                        StringBuilder filterString = new StringBuilder();
                        filterString.Clear();
                        filterString.AppendFormat("{0}{1}", resAllFileFilter, CommunitingFilter);
                        CommunitingFilter = filterString.ToString();
                    }

                    if (CommunitingFilter[CommunitingFilter.Length - 1] == '|')
                    {
                        CommunitingFilter = CommunitingFilter.Substring(0, CommunitingFilter.Length - 1);
                    }
                }
                else
                {
                    CommunitingFilter = String.Empty;
                }

                this.FilterIndex = filterIndex;
                // Title stays null when no title id is given.
                if (String.IsNullOrEmpty(title) == false)
                {
                    this.Title = HslApp.StringManager.GetString(title);
                }

                this.IsOpen = isOpen;
                this.IsMulti = isMulti;
                this.IsReadOnly = isReadOnly;
            }
        }

        /// <summary>
        /// Returns the lower-cased text after the first dot. A type with no dot comes back whole in
        /// lower case, and null or empty gives an empty string.
        /// </summary>
        private string GetExtension(string fileType)
        {
            if (String.IsNullOrEmpty(fileType))
            {
                return String.Empty;
            }

            int dot = fileType.IndexOf(".");
            return fileType.Substring(dot + 1).ToLower();
        }

        /// <summary>
        /// Copies the file to the first unused name of the form folder/clone header (n) - name,
        /// counting n up from 1. For example, if "(1)" already exists, the copy gets "(2)". Returns
        /// the copy's path.
        /// </summary>
        private string GetClonePathName(string fileName)
        {
            string newFileName = String.Empty;
            FileInfo info = new FileInfo(fileName);
            string resClone = HslApp.StringManager.GetString("IDS_CloneFileHeader");
            int iCount = 1;
            do
            {
                StringBuilder pathBuilder = new StringBuilder();
                pathBuilder.AppendFormat("{0}/{1} ({2}) - {3}", info.DirectoryName, resClone, iCount++, info.Name);
                newFileName = pathBuilder.ToString();
            }
            while (new FileInfo(newFileName).Exists);

            info.CopyTo(newFileName);

            return newFileName;
        }

        /// <summary>
        /// Adds the embed check box, ticked at start, for image kinds, and the link-file check box
        /// for media kinds. Only Multimedia also watches selection for .swf files. Every other kind
        /// gets no custom controls.
        /// </summary>
        private void InitOpenCustomControl(ExplorerStyleFileDlg dlg, Type type)
        {
            switch (type)
            {
                case Type.Image:
                case Type.ChangeToImage:
                    m_IsIncludeDocument = true;
                    dlg.AddCheck((uint)DlgCtrlID.ContainDocument, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgEmbedded"), m_IsIncludeDocument);
                    dlg.CheckChanged += new CheckChangedHandler(dlg_CheckChanged);
                    break;
                case Type.Multimedia:
                case Type.OpenVideo:
                case Type.OpenAudio:
                    {
                        m_IsIncludeDocument = true;
                        dlg.AddCheck((uint)DlgCtrlID.ContainDocument, HslApp.StringManager.GetString(@"IDS_InsertLinkFile"), m_IsIncludeDocument);
                        dlg.CheckChanged += new CheckChangedHandler(dlg_CheckChanged);

                        if (type == Type.Multimedia)
                        {
                            dlg.FileSelectionChange += new FileSelectionChangeHandler(dlg_FileSelectionChange);
                        }
                    }
                    break;
                case Type.OpenProgram:
                case Type.Print:
                case Type.SaveMemo:
                    break;
            }
        }

        /// <summary>
        /// Adds the tool menu items per save kind: SavePdf gets save-and-open, password and
        /// settings; FileSave gets password and settings; SaveMobile only password; SaveHtml the
        /// HTML setting and a page-title box; AVI/media the media option. Other kinds get no
        /// controls and no type-change handling.
        /// </summary>
        private void InitSaveCustomControl(ExplorerStyleFileDlg dlg, Type type)
        {
            switch (type)
            {
                case Type.SavePdf:
                    {
                        dlg.AddMenu((uint)DlgCtrlID.SaveTool, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgTool"));
                        dlg.MakeProminent((uint)DlgCtrlID.SaveTool);

                        // The check box starts from the state the previous SavePdf dialog ended
                        // with.
                        dlg.AddCheck((uint)DlgCtrlID.SavePDFAndOpen, HslApp.StringManager.GetString(@"IDS_SaveAndOpen"), m_IsCheckSavePDFAndOpen);

                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgPassword"));

                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePDFOption, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgSaveSetting"));
                        dlg.TypeChanged += new TypeChangedHandler(dlg_TypeChanged);
                        dlg.ItemSelected += new ItemSelectedHandler(dlg_ItemSelected);
                        break;
                    }
                case Type.FileSave:
                    {
                        dlg.AddMenu((uint)DlgCtrlID.SaveTool, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgTool"));
                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgPassword"));
                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePDFOption, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgSaveSetting"));
                        dlg.TypeChanged += new TypeChangedHandler(dlg_TypeChanged);
                        dlg.ItemSelected += new ItemSelectedHandler(dlg_ItemSelected);
                        break;
                    }
                case Type.SaveMobile:
                    {
                        dlg.AddMenu((uint)DlgCtrlID.SaveTool, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgTool"));
                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SavePassword, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgPassword"));
                        dlg.TypeChanged += new TypeChangedHandler(dlg_TypeChanged);
                        dlg.ItemSelected += new ItemSelectedHandler(dlg_ItemSelected);
                        break;
                    }
                case Type.SaveHtml:
                    {
                        dlg.AddMenu((uint)DlgCtrlID.SaveTool, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgTool"));
                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SaveHtmlSetting, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgHtmlSetting"));

                        {
                            String title = HslApp.StringManager.GetString(@"IDS_WebPageTitle");
                            StringBuilder builder = new StringBuilder();
                            builder.AppendFormat("{0}:", title);
                            dlg.StartVisualGroup((uint)DlgCtrlID.SaveHtmlPageGroup, builder.ToString());
                            // The page-title box is prefilled from the caller's title delegate,
                            // which must be set at this point.
                            dlg.AddEditBox((uint)DlgCtrlID.SaveHtmlPageTitle, HtmlPageTitleDelegator());
                            dlg.EndVisualGroup();
                        }

                        dlg.MakeProminent((uint)DlgCtrlID.SaveTool);
                        dlg.TypeChanged += new TypeChangedHandler(dlg_TypeChanged);
                        dlg.ItemSelected += new ItemSelectedHandler(dlg_ItemSelected);
                        break;
                    }
                case Type.SaveFileAvi:
                case Type.SaveFileMedia:
                    {
                        dlg.AddMenu((uint)DlgCtrlID.SaveTool, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgTool"));
                        dlg.MakeProminent((uint)DlgCtrlID.SaveTool);

                        dlg.AddControlItem((uint)DlgCtrlID.SaveTool, (uint)DlgCtrlID.SaveMediaOption, HslApp.StringManager.GetString(@"IDS_ExplorerFileDlgSaveSetting"));
                        dlg.TypeChanged += new TypeChangedHandler(dlg_TypeChanged);
                        dlg.ItemSelected += new ItemSelectedHandler(dlg_ItemSelected);
                    }
                    break;
            }
        }
        #endregion // private method
    }
}
