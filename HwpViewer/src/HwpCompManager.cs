/*
 * Runs a document comparison inside a frame. Create makes three comparison documents, registers
 * them with the frame's document manager and wraps each in a view. It hands those views to the
 * layout's DocDiff panel and then starts the native comparison manager. The native manager calls
 * back through the site methods to fetch the views and to change split mode, titles, scroll sync
 * and focus. These changes are forwarded to DocDiff when that panel exists. Dispose takes
 * documents out of the manager first, then disposes the views and finally the native manager.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using HwpEngineWrapper;
using HwpAppModule;
using HwpDialogModule;
using Talretec.Controls.Views;

namespace Hwp
{
    public class HwpCompManager : IHwpFrameCompMgrSiteCli, IDisposable
    {
        #region 비교 객체

        /// <summary>
        /// The native comparison manager is given this object as its site, so its callbacks arrive
        /// in the On* methods below.
        /// </summary>
        private HwpFrameCompMgrCli compmgrCli;
        private HwpFrame frame;
        private HwpAppCompView leftView;
        private HwpAppCompView rightView;
        private HwpAppCompView mergeView;
        private HwpFrameCompDocCli leftDoc;
        private HwpFrameCompDocCli rightDoc;
        private HwpFrameCompDocCli mergeDoc;

        #endregion

        #region 생성자/소멸자

        /// <summary>
        /// Makes Create build the documents and views only once per instance.
        /// </summary>
        private bool isCreated = false;
        private bool disposed = false;

        public HwpCompManager(HwpFrame frame)
        {
            this.frame = frame;

            compmgrCli = new HwpFrameCompMgrCli(this);
        }

        public void Dispose()
        {
            Dispose(true);
        } // Dispose

        /// <summary>
        /// Each document is removed from the frame's document manager before it is disposed. Repeat
        /// calls return at once because of the disposed flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(disposed) return;
            if(disposing)
            {
                if (leftDoc != null)
                {
                    frame.DocManager.RemoveDoc(leftDoc);
                    leftDoc.Dispose();
                    leftDoc = null;
                }
                if (rightDoc != null)
                {
                    frame.DocManager.RemoveDoc(rightDoc);
                    rightDoc.Dispose();
                    rightDoc = null;
                }
                if (mergeDoc != null)
                {
                    frame.DocManager.RemoveDoc(mergeDoc);
                    mergeDoc.Dispose();
                    mergeDoc = null;
                }
                if (leftView != null)
                {
                    leftView.Dispose();
                    leftView = null;
                }
                if (rightView != null)
                {
                    rightView.Dispose();
                    rightView = null;
                }
                if (mergeView != null)
                {
                    mergeView.Dispose();
                    mergeView = null;
                }
                if (compmgrCli != null)
                {
                    compmgrCli.Dispose();
                    compmgrCli = null;
                }
                frame = null;
            }
            disposed = true;
        }

        #endregion

        #region 프로시져

        // 비교 실행
        public void Create(bool splitview)
        {
            if (isCreated) return;

            // The three documents are created and initialised, then registered, and only then
            // wrapped in views.
            leftDoc = new HwpFrameCompDocCli(frame.FrameProxy);
            leftDoc.InitAppDoc();
            rightDoc = new HwpFrameCompDocCli(frame.FrameProxy);
            rightDoc.InitAppDoc();
            mergeDoc = new HwpFrameCompDocCli(frame.FrameProxy);
            mergeDoc.InitAppDoc();

            frame.DocManager.AddNewDoc(leftDoc);
            frame.DocManager.AddNewDoc(rightDoc);
            frame.DocManager.AddNewDoc(mergeDoc);

            // The last argument is the pane index: 0 for left, 1 for right and 2 for merged.
            leftView = new HwpAppCompView(frame, leftDoc, 0);
            rightView = new HwpAppCompView(frame, rightDoc, 1);
            mergeView = new HwpAppCompView(frame, mergeDoc, 2);

            var docDiff = frame.LayoutManager.DocDiff;
            if (docDiff != null)
            {
                docDiff.SetOriginDocView(leftView);
                docDiff.SetTargetDocView(rightView);
                docDiff.SetMergedDocView(mergeView);
            }

            // The left view starts as the active view; GetView also hands out only this view.
            if (docDiff != null) docDiff.ActiveView = leftView;

            // The native manager is started last, after the view fields are set, because its
            // OnGet*View callbacks dereference those fields.
            compmgrCli.Create(frame.FrameProxy, splitview);

            isCreated = true;
        } // Create

        /// <summary>
        /// Asks each existing view to redraw; views that have not been created yet are skipped.
        /// </summary>
        public void Update()
        {
            if (leftView != null) leftView.InvalidateVisual();
            if (rightView != null) rightView.InvalidateVisual();
            if (mergeView != null) mergeView.InvalidateVisual();
        }

        public void DeleteTempFile()
        {
            compmgrCli.DeleteTempFile();
        } // DeleteTempFile

        /// <summary>
        /// Returns null before Create has run.
        /// </summary>
        public HwpAppCompView GetView()
        {
            // leftView만 유효한 상태로 활용. (2014.03.22)
            return leftView;
        } // GetView()
        #endregion

        #region API 구현

        /* ------------------- 다음은 IHwpFrameCompMgrSite 구현체 -------------------- */
        #region IHwpFrameCompMgrSiteCli 구현체

        public HwpFrameCompViewCli OnGetLeftView()
        {
            // Create must have run first, because leftView is assigned only there.
            return leftView.GetNative();
        } // onGetLeftView


        public HwpFrameCompViewCli OnGetMergeView()
        {
            return mergeView.GetNative();
        } // onGetMergeView

        public HwpFrameCompViewCli OnGetRightView()
        {
            return rightView.GetNative();
        } // onGetRightView

        /// <summary>
        /// Mode 0 makes the split vertical, 1 makes it horizontal and 2 switches to the merged
        /// document. Any other value changes nothing, and modes 0 and 1 do not reset IsMerged.
        /// </summary>
        public void OnChangeSplitMode(int/*Window::SplitMode*/ mode)
        {
            var docDiff = frame.LayoutManager.DocDiff;
            if (docDiff != null)
            {
                switch (mode)
                {
                    case 0/*VERTICAL*/: docDiff.IsVertical = true;  break;
                    case 1/*HORIZONTAL*/: docDiff.IsVertical = false; break;
                    case 2/*MERGED_DOCUMENT*/: docDiff.IsMerged = true; break;
                }
            }
        } // OnChangeSplitMode(int wndSplitMode)
		
		public void OnSetActiveView(bool bMergeView)
        {
            // Focus is posted to the application dispatcher at Render priority instead of being
            // set inline, so it runs later on the UI thread. The fields are checked for null again
            // because Dispose may have cleared them by then.
            Application.Current.Dispatcher.BeginInvoke(new Action(()=>
            {
                if (bMergeView)
                {
                    if (mergeView != null) mergeView.FocusViewHost(false);
                }
                else
                {
                    if (leftView != null) leftView.FocusViewHost(false);
                }
            }), DispatcherPriority.Render);
        }

        /// <summary>
        /// Write-only: passes the native side of the given view to the frame proxy as its active
        /// view.
        /// </summary>
        public IHwpAppView FrameActiveView { set { frame.FrameProxy.SetActiveView(value.GetNative()); } } //(OnTryToChangActiveView)

        public void OnUpdateTitle(string title, int type)
        {
            var docDiff = frame.LayoutManager.DocDiff;
            if (docDiff != null)
            {
                // Type 0 sets the origin header, 1 the target header and 2 the merged header; any
                // other type is ignored.
                switch (type)
                {
                    case 0/*ORIGIN_DOCUMENT*/: docDiff.OriginDocHeader = title; break;
                    case 1/*TARGET_DOCUMENT*/: docDiff.TargetDocHeader = title; break;
                    case 2/*MERGED_DOCUMENT*/: docDiff.MergedDocHeader = title; break;
                }
            }
        }

        public void OnDoSameAlignment()
        {
            var docDiff = frame.LayoutManager.DocDiff;
            if (docDiff != null) docDiff.FitSplitedSize();
        }

        public void OnSetSyncScroll(bool isSync)
        {
            var docDiff = frame.LayoutManager.DocDiff;
            if (docDiff != null) docDiff.IsSyncScrolling = isSync;
        }

        public void OnSetViewStyle(bool isSplitView)
        {
            var docDiff = frame.LayoutManager.DocDiff;
            // Split view and merged view are opposites, so passing true for isSplitView clears
            // IsMerged.
            if (docDiff != null) docDiff.IsMerged = !isSplitView;
        }

        /// <summary>
        /// The temp file path, the original title and both file names are all delegated to the
        /// native comparison manager.
        /// </summary>
        public void SetTempFilePath(string path)
        {
            compmgrCli.SetTempFilePath(path);
        } // SetTempFilePath

        public string GetOrgTitle()
        {
            return compmgrCli.GetOrgTitle();
        } // GetOrgTitle

        public string GetSrcFileName()
        {
            return compmgrCli.GetSrcFileName();
        } // GetSrcFileName

        public string GetTgtFileName()
        {
            return compmgrCli.GetTgtFileName();
        } // GetTgtFileName
		#endregion
		#endregion
    } // HwpCompManager : IHwpFrameCompMgrSite
} //namespace Hwp
