/*
 * Runs the file menu commands (new, open, save, print, import and export) for the application's
 * frames through one lazily created instance. New, open and save share a lock object and a busy
 * flag. If one of them is called while another is running, the call is queued on the WPF
 * dispatcher at background priority and returns false at once. New and open hold the frame
 * window's update lock around the core call and then ask the updater manager to refresh. Print,
 * import and export hand their arguments to the application proxy; import and export turn its
 * integer status into a bool, with zero meaning success.
 */
using System;
using System.Text;
using System.Windows;
using Hsl.Define;

namespace Hsl
{
    public sealed class HslFileManager
    {

        /// <summary>
        /// Stays null until Instance is first read; the getter then creates the one object and
        /// returns it on every later read.
        /// </summary>
        private static HslFileManager s_Instance = null;

        /// <summary>
        /// Singleton patturn
        /// </summary>
        public static HslFileManager Instance
        {
            get
            {
                // Creation is lazy and takes no lock here.
                if (s_Instance == null) {
                    s_Instance = new HslFileManager();
                }
                return s_Instance;
            }
        }

        //=============================================================
        #region Member variable
        //-------------------------------------------------------------
        //        
        private object FileSerializeLock = new object();
        /// <summary>
        /// True only while the body of NewDocument, OpenDocument or SaveDocument runs inside
        /// FileSerializeLock. A C# lock can be re-entered on the same thread, so this flag, not the
        /// lock, is what turns a nested call into a deferred one.
        /// </summary>
        private bool isFileSerialize = false;

        //-------------------------------------------------------------
        #endregion


        //=============================================================
        #region Construction and Destruction
        //-------------------------------------------------------------
        //
        private HslFileManager()
        {
        }

        //-------------------------------------------------------------
        #endregion


        //=============================================================
        #region Command Implementation
        //-------------------------------------------------------------
        #region File Menu

        /// <summary>
        /// 새 문서를 만든다.
        /// </summary>
        /// <returns>
        /// 새 문서가 만들어지면 true를 리턴하고 그렇지 않으면 false를 리턴한다.
        /// </returns>
        public bool NewDocument(bool isShowFrame)
        {
            // The retried call's result is discarded. The caller sees false even if the deferred
            // attempt later succeeds.
            if (this.isFileSerialize == true)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, ((Action)(() =>
                {
                    this.NewDocument(isShowFrame);
                })));
                return false;
            }

            // Unlike OpenDocument, no frame is created here; without a current frame the command
            // fails.
            HslFrame currentFrame = HslApp.Instance.Current;
            if (currentFrame == null) {
                return false;
            }
            // Auto-loading is turned off before the document changes and restored afterwards;
            // on failure both panels get auto-load back without an explicit reload.
            currentFrame.FrameWindow.ToolBarPanel.IsAutoLoad = false;
            currentFrame.FrameWindow.StatusBarPanel.IsAutoLoad = false;

            bool retValue = false;
            lock (this.FileSerializeLock)
            {
                this.isFileSerialize = true;
                currentFrame.FrameWindow.IsUpdateLock = true;
                // The proxy call runs with the frame window update-locked, and the lock is
                // released before the result is checked.
                retValue = HslApp.Instance.AppProxy.NewDocument(isShowFrame);
                currentFrame.FrameWindow.IsUpdateLock = false;
                this.isFileSerialize = false;
            }
            if (retValue == false) {
                currentFrame.FrameWindow.ToolBarPanel.IsAutoLoad = true;
                currentFrame.FrameWindow.StatusBarPanel.IsAutoLoad = true;
                return false;
            }

            // On success both panels reload for the new document, and only then is auto-load
            // switched back on.
            currentFrame.FrameWindow.ToolBarPanel.LoadCurrent();
            currentFrame.FrameWindow.StatusBarPanel.LoadCurrent();
            currentFrame.FrameWindow.ToolBarPanel.IsAutoLoad = true;
            currentFrame.FrameWindow.StatusBarPanel.IsAutoLoad = true;

            // Uses the same update request that OpenDocument sends after a successful open.
            HslApp.ControlEngine.UpdaterManager.Update(-1, Talretec.Controls.Views.FrameWindow.UpdatePriority.Loaded, false);
            return true;
        }

        /// <summary>
        /// 문서가 열리면 true를 리턴하고 그렇지 않으면 false를 리턴한다.
        /// </summary>
        public bool OpenDocument(string filePath, bool isShowFrame, bool forcedReadOnly, bool isSlideShow, bool isLauncher = false)
        {
            if (this.isFileSerialize == true)
            {
                if (HslApp.LastError == Hsl.Define.HslDef.FrameErrorType.TooManyWindow) {  // Modless 거부인 경우 무한루프 상태 -> 거부한 경우 Invoke 호출하지 않는다.
                    return false;
                }
                // The retry repeats with the same five arguments, isLauncher included.
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, ((Action)(() =>
                {
                    this.OpenDocument(filePath, isShowFrame, forcedReadOnly, isSlideShow, isLauncher);
                })));
                return false;
            }

            // The error is cleared before the new attempt, so a TooManyWindow left by an earlier
            // call only suppresses retries until the next call gets past the busy check.
            HslApp.LastError = HslDef.FrameErrorType.No;

            // If no frame exists, one is created first. The result is checked again because
            // creation may still leave Current null.
            if (HslApp.Instance.Current == null)
            {
                HslApp.Instance.CreateFrame();
            }

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null) {
                return false;
            }

            // The path goes in as a one-element string array, and each bool becomes an unsigned
            // value of 1 or 0. The numeric ids are passed exactly as written.
            BriraTor.TalretecParameterSet paramSet = new BriraTor.TalretecParameterSet(12292);
            BriraTor.TalretecParameterArray paramArray = new BriraTor.TalretecParameterArray(1);
            paramArray.SetString(0, filePath);
            paramSet.SetItemArray(28672, paramArray); // HslDef.HPRM_PathArray = 28672, 
            paramSet.SetUInt(28673, BriraTor.Def.PIT_UI1, forcedReadOnly ? 1 : 0); // HslDef.HPRM_ReadOnly = 28673, HST_UInt / ReqSet : bool
            paramSet.SetUInt(28676, BriraTor.Def.PIT_UI1, isSlideShow ? 1 : 0); // HslDef.HPRM_IsSlideShow = 28676, HST_UInt / ReqSet : bool
            paramSet.SetUInt(28677, BriraTor.Def.PIT_UI1, isLauncher ? 1 : 0); // HST_UInt / ReqSet : bool

            bool retValue = false;
            lock (this.FileSerializeLock)
            {
                this.isFileSerialize = true;
                frame.FrameWindow.IsUpdateLock = true;
                retValue = frame.ExecuteSetAction(HslAID.HSLAID_OPEN_DOCUMENT, paramSet); 

                // The launcher is closed after every open attempt, successful or not. It is
                // reached through FrameManager's current frame, not the local frame variable.
                if (HslApp.FrameManager.CurrentFrame.Launcher != null)
                {
                    HslApp.FrameManager.CurrentFrame.Launcher.Close();
                }

                frame.FrameWindow.IsUpdateLock = false;
                this.isFileSerialize = false;
            }
            // The parameter set is disposed after the lock is released, on both the success and
            // failure paths.
            paramSet.Dispose();
            if (retValue == false) {
                return false;
            }

            // After a successful open, the user catalog tied to this workspace panel is cleared,
            // keyed by the panel's hash code. If the panel is absent, this step is skipped.
            Talretec.Controls.Panels.Linear userCatalogLinear = HslApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Talretec.Controls.Panels.Linear;
            if (userCatalogLinear != null)
            {
                HslAppModule.HslUIHelper uiHelper = frame.GetUIHelper();
                if (uiHelper != null) { uiHelper.UserCatalogClear(userCatalogLinear.GetHashCode()); }
            }


            HslApp.ControlEngine.UpdaterManager.Update(-1, Talretec.Controls.Views.FrameWindow.UpdatePriority.Loaded, false);
            return true;
        }

        /// <summary>
        /// filePath로 지정된 곳으로 current 문서를 저장한다.
        /// </summary>
        /// <param name="filePath">저장할 문서의 경로를 나타내는 파일 이름</param>
        /// <param name="isSaveAs">이 값이 true이면 "다른 이름으로 저장"을 의미하고 false이면 "Save"를 의미한다.</param>
        /// <returns>
        /// 저장되면 true를 리턴한다. 저장을 취소한 경우, 혹은 저장 과정 중 에러가 발생한 경우에는 false를 리턴한다.
        /// </returns>
        public bool SaveDocument(HslFrame frame, string filePath, bool isSaveAs)
        {
            // Deferral works as in NewDocument: the same frame, path and mode are retried later,
            // and false is returned now.
            if (this.isFileSerialize == true)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, ((Action)(() =>
                {
                    this.SaveDocument(frame, filePath, isSaveAs);
                })));
                return false;
            }
            if (frame == null) {
                return false;
            }

            //!!very important!!, 명시적 확장자가 없다면 명시해준다.
            if (System.IO.Path.GetExtension(filePath) == string.Empty) {
                filePath = string.Format("{0}.{1}", filePath, HslApp.StringManager.GetString("IDS_SlideFileType", false));
            }

            bool retValue = false;
            lock (this.FileSerializeLock)
            {
                this.isFileSerialize = true;
                // Saving runs in three stages: PreSaveDocument must return true, SaveDocument must
                // not return -1, and only then does PostSaveDocument run. A failure at any stage
                // leaves retValue false.
                if (frame.PreSaveDocument(filePath) == true)
                {
                    bool isCanceled = false;
                    if (frame.SaveDocument(filePath, isSaveAs, isCanceled) != -1)
                    {
                        // The frame's own document path is preferred whenever it is non-empty, so
                        // both the post-save step and the caption use the path the frame actually
                        // recorded.
                        string tempPath = frame.GetDocumentPath();
                        if (tempPath.Length > 0)
                        {
                            filePath = tempPath;
                        }
                        frame.PostSaveDocument(filePath);

                        retValue = true;
                    }
                }
                this.isFileSerialize = false;
            }

            // The caption is built from the final path. For "C:\docs\a.ext" the result is "a.ext
            // [C:\docs] - " followed by the application title.
            if (retValue)
            {
                string fileName = System.IO.Path.GetFileName(filePath);
                string directoryPath = System.IO.Path.GetDirectoryName(filePath);
                this.SetFrameCaption(frame, fileName, directoryPath, false, false);
                return true;
            }

            return false;
        }

        public bool SaveImageFile(string filePath)
        {
            return false;
        }

        public bool PrintDocument(string filePath, string printerName, int option, int count, int colorType)
        {
            // Printing needs a non-empty path that exists on disk. Otherwise it returns false
            // before the proxy is called.
            if (String.IsNullOrEmpty(filePath))
            {
                return false;
            }
            if (System.IO.File.Exists(filePath) == false)
            {
                return false;
            }

            return HslApp.Instance.AppProxy.PrintFile(filePath, printerName, option, count, colorType); 
        }

        public bool ExportJsonDocument(string docFilePath, string jsonFilePath, string docID, bool isDB, bool isCollection)
        {
            // Only the document path is checked. Any non-zero proxy status counts as failure.
            if (String.IsNullOrEmpty(docFilePath)) { return false; }

            if (HslApp.Instance.AppProxy.ExportJsonDocument(docFilePath, jsonFilePath, docID, isDB, isCollection) != 0) { return false; }

            return true;
        }

		public bool ImportJsonDocument(string sourceFilePath, string targetFilePath, string jsonFilePath, string docID, bool isDB, bool isCollection)
		{
			// No arguments are checked here; validation is left to the proxy's status code.
			if (HslApp.Instance.AppProxy.ImportJsonDocument(sourceFilePath, targetFilePath, jsonFilePath, docID, isDB, isCollection) != 0) { return false; }
			return true;
		}

		/// <summary>
		/// HTML Export
		/// </summary>
		public bool ExportHtml(string sourceFile, string targetPath)
        {
            // Like the other exports, any non-zero status from the proxy becomes false.
            if(HslApp.Instance.AppProxy.ExportHtml(sourceFile, targetPath) != 0) { return false; }

            return true;
        }

        /// <summary>
        /// Jpg/Png/Tiff Export
        /// </summary>
        public bool ExportImage(string sourceFile, string targetPath, string type, float dpi, int width, int height)
        {
            if (HslApp.Instance.AppProxy.ExportImage(sourceFile, targetPath, type, dpi, width, height) != 0) { return false; }

            return true;
        }

        /// <summary>
        /// Text Export
        /// </summary>
        public bool ExportText(string sourceFile, string targetPath)
        {
            if (HslApp.Instance.AppProxy.ExportText(sourceFile, targetPath) != 0) { return false; }

            return true;
        }

        /// <summary>
        /// Pdf Export
        /// </summary>
        public bool ExportPdf(string sourceFile, string targetPath)
        {
            if (HslApp.Instance.AppProxy.ExportPdf(sourceFile, targetPath) != 0) { return false; }

            return true;
        }




        /// <summary>
        /// A new document shows the bare file name. Any other document shows "name [directory]".
        /// The read-only form inserts the read-only text before the application title, for example
        /// "a.ext [C:\docs] [&lt;read-only text&gt;] - &lt;app title&gt;". The return value is the
        /// main title without the application suffix. The caption is set only when that title is
        /// non-null, which can fail to happen only for a new document with a null name.
        /// </summary>
        private string SetFrameCaption(HslFrame frame, string fileName, string directoryPath, bool isNewDoc, bool isReadOnly)
        {
            string mainTitle = null;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (isNewDoc)
            {
                mainTitle = fileName;
            }
            else
            {
                sb.Clear();
                sb.AppendFormat("{0} [{1}]", fileName, directoryPath);
                mainTitle = sb.ToString();
            }

            if (mainTitle != null)
            {
                string appTitle = HslApp.StringManager.GetString("IDS_APPTITLE", false);
                sb.Clear();
                if (isReadOnly)
                {
                    string readOnlyMsg = HslApp.StringManager.GetString("IDS_ReadOnlyTitle", false);
                    sb.AppendFormat("{0} [{1}] - {2}", mainTitle, readOnlyMsg, appTitle);
                }
                else
                {
                    sb.AppendFormat("{0} - {1}", mainTitle, appTitle);
                }
                frame.FrameWindow.TitleBar.Caption = sb.ToString();
            }

            return mainTitle;
        }

        /// <summary>
        /// 이 함수는 이미 같은 제목으로 열려 있는 파일이 있는지 검사하기 위해 만들었다.
        /// </summary>
        private bool FindFrameCaption(string captionTitle)
        {
            if (captionTitle == null) {
                return false;
            }

            int numFrame = HslApp.Instance.GetFrameCount();
            for (int ii = 0; ii < numFrame; ii++)
            {
                HslFrame frame = HslApp.Instance.GetAt(ii);
                if (frame != null)
                {
                    string strTitle = frame.GetDocumentTitle();
                    if (strTitle != null)
                    {
                        if (captionTitle.Equals(strTitle))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion // File Menu

        #endregion

    }
}
