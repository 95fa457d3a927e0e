/*
 * Each actor here overrides OnRun from HwordFrameActor and works on the active frame taken from
 * the HwordBaseFrameManager<HwordViewerFrame> singleton. The shared Run in HwordFrameActor calls
 * OnRun after its init, DRM and enabled checks, and then uses the return value: true lets it
 * update the frame and reset focus, and false skips the update. The toggles for scroll bars,
 * rulers and the status bar flip one frame flag and return true. The tool box toggle, the preview
 * print-option actors and the split actors change state directly, with the toggle and split actors
 * returning false. ZoomDlgActor converts zoom values between the engine's fractions and the
 * dialog's percentages, and it serves as the dialog's site for fit calculations.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using HwordAppModule;
using HwordDefine;
using HwordDefine.Default;
using Hword.Dlg;

namespace Hword.Actor.View
{
    //////////////////////////////////////////////////////////////////////////////////////////

    class ToggleToolBoxActor : HwordFrameActor
    {
        #region 실행 관련
        /// <summary>
        /// Shows the tool bar and tool box only when both are hidden; if either is visible, both
        /// are collapsed. Returns false, so no view update or focus follows.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The frame window belongs to the active frame, so with several documents open only
            // the current one is changed.
            Talretec.Controls.Views.FrameWindow frameWindow = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow;

            if (frameWindow == null || frameWindow.ToolBarPanel == null || frameWindow.ToolBoxPanel == null)
            {
                return (false);
            }
            // Despite the local names, statusBar holds the tool bar panel and scrollBar holds the
            // tool box panel.
            ToolBarPanel statusBar = frameWindow.ToolBarPanel;
            ToolBoxPanel scrollBar = frameWindow.ToolBoxPanel;
            // A check value of true means both panels will be shown; it stays true only if neither
            // panel is Show.
            bool check = true;
            // With the bar visible and the box hidden, the result is both collapsed.
            if (statusBar.Visibility == AttrType.Visibility.Show || scrollBar.Visibility == AttrType.Visibility.Show)
            {
                check = false;
            }
            statusBar.Visibility = (check == true) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            scrollBar.Visibility = (check == true) ? AttrType.Visibility.Show : AttrType.Visibility.Collapse;
            return (false);
        }
        #endregion 실행 관련
    }
    class HorizScrollBarActor : HwordFrameActor
    {
        #region 실행 관련
        /// <summary>
        /// Each toggle flips one frame flag and returns true so the frame updates.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Reading the current flag and writing its inverse makes two runs in a row return the
            // scroll bar to its first state.
            bool check = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzScroll;
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzScroll = !check;
            return (true);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// This works the same as HorizScrollBarActor, but on the vertical scroll bar flag.
    /// </summary>
    class VertScrollBarActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool check = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertScroll;
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertScroll = !check;
            return (true);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// With no override, the grid toggle runs HwordActionFrameActor.OnRun, which executes the
    /// action whose ActionId was captured from the first command this instance saw.
    /// </summary>
    class ToggleGridActor : HwordActionFrameActor
    {
        #region 실행 관련
        #endregion 실행 관련
    }
    /// <summary>
    /// Returning true lets Run update the frame with the Send priority from OnGetUpdatePriority, so
    /// the ruler change is redrawn.
    /// </summary>
    class HorizRulerActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool check = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzRuler;
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleHorzRuler = !check;

            return (true);
        }
        #endregion 실행 관련
    }
    class VertRulerActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool check = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertRuler;
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleVertRuler = !check;

            return (true);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// This follows the same pattern as the ruler toggles, on the frame's status bar flag.
    /// </summary>
    class ToggleStatusBarActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool check = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleStatusBar;
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.VisibleStatusBar = !check;

            return (true);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// Subclasses differ only in the mask they put in option, and OnRun reads the checked state of
    /// the sending Check to decide whether to set or clear that mask.
    /// </summary>
    class PreviewPrintOptionActor : HwordFrameActor
    {
        /// <summary>
        /// A print-option bit mask that is set by each subclass; 0 changes nothing.
        /// </summary>
        protected int option { get; set; }

        #region 초기화 관련
        public PreviewPrintOptionActor()
        {
            option = 0;
        }

        /// <summary>
        /// Each single flag is a distinct power of two, so flags can be combined with | without
        /// overlapping.
        /// </summary>
        public enum Option
        {
            INVISIBLE_SHAPE = 1,
            INVISIBLE_PICTURE = 2,
            INVISIBLE_COMMENT = 4,
            INVISIBLE_BALLOON_HELP = 8,
            INVISIBLE_HIGHILIGHT = 16,
            INVISIBLE_PAGE_OUTLINE = 32,
            /// <summary>
            /// This is the same mask as COMMENT | BALLOON_HELP, 12.
            /// </summary>
            INVISIBLE_MEMO = 4 + 8
        }
        #endregion 초기화 관련

        #region 실행 관련
        /// <summary>
        /// A checked box clears the bits, and an unchecked box sets them. A mask already fully set
        /// is only cleared; a partly set mask gets its missing bits set.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Only a Check sender has a checked state to read; any other sender returns false and
            // leaves the print option unchanged.
            Check check = args.Sender as Check;
            if (check == null)
            {
                return (false);
            }
            // If the active frame has no marker, the method returns false before the document's
            // print option is read.
            HwordMarkerProxy marker = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker;
            if (marker == null)
            {
                return (false);
            }
            // The print option is read fresh from the document on each run, so changes made
            // elsewhere are taken into account.
            int printOption = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetPrintOption();
            // For mask 12 with printOption 4, the test fails and an unchecked box sets bits 4 and
            // 8, giving 12. The subtraction path is safe because every bit is known to be set there.
            if ((printOption & option) == option)
            {
                // For option 1 and printOption 5, a checked box gives 5 - 1 = 4, and an unchecked
                // box leaves 5.
                printOption -= (check.IsChecked == true ? option : 0);
            }
            else
            {
                // A checked box with a partly set mask ORs 0, so nothing changes: for mask 12,
                // printOption 4 stays 4.
                printOption |= (check.IsChecked == true ? 0 : option);
            }
            // The new value is written back to the document before the redraw, so that the redraw
            // sees it.
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.SetPrintOption(printOption);
            // Forces a redraw so the preview shows the new option.
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy().SetDrawContent(true);
            // Returning true makes Run update the active frame after the redraw request.
            return (true);
        }
        #endregion 실행 관련
    }
    class PreviewDrawingObjectActor : PreviewPrintOptionActor
    {
        #region 초기화 관련
        public PreviewDrawingObjectActor()
        {
            option = (int)Option.INVISIBLE_SHAPE;
        }
        #endregion 초기화 관련
    }
    class PreviewPictureObjectActor : PreviewPrintOptionActor
    {
        #region 초기화 관련
        public PreviewPictureObjectActor()
        {
            option = (int)Option.INVISIBLE_PICTURE;
        }
        #endregion 초기화 관련
    }
    class PreviewTextMarkerColorActor : PreviewPrintOptionActor
    {
        #region 초기화 관련
        public PreviewTextMarkerColorActor()
        {
            option = (int)Option.INVISIBLE_HIGHILIGHT;
        }
        #endregion 초기화 관련
    }
    class PreviewCommentActor : PreviewPrintOptionActor
    {
        #region 초기화 관련
        public PreviewCommentActor()
        {
            // 4 | 8 gives 12, the same mask as Option.INVISIBLE_MEMO.
            option = (int)(Option.INVISIBLE_COMMENT | Option.INVISIBLE_BALLOON_HELP);
        }
        #endregion 초기화 관련
    }
    /// <summary>
    /// Split actors return false so no frame update or focus pass follows. Each merges or splits
    /// only when needed, so repeating one does nothing.
    /// </summary>
    class SplitScreenNoneActor : HwordFrameActor
    {
        #region 실행 관련
        /// <summary>
        /// Each merge runs only when its split exists, so the view ends with no splits whatever
        /// state it started in.
        /// </summary>
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameView frameView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView;
            if (frameView.IsColumnSplitted)
            {
                frameView.MergeColumn();
            }
            if (frameView.IsRowSplitted)
            {
                frameView.MergeRow();
            }
            return (false);
        }
        #endregion 실행 관련
    }
    class SplitScreenHorizActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameView frameView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView;
            // The column split is merged first, so the view ends with a row split only.
            if (frameView.IsColumnSplitted)
            {
                frameView.MergeColumn();
            }
            if (frameView.IsRowSplitted == false)
            {
                // 0.5 splits the view in half.
                frameView.SplitRow(0.5);
            }
            return (false);
        }
        #endregion 실행 관련
    }
    class SplitScreenVertActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameView frameView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView;
            // This mirrors SplitScreenHorizActor: the row split is merged, and a column split is
            // added if there is none.
            if (frameView.IsRowSplitted == true)
            {
                frameView.MergeRow();
            }
            if (frameView.IsColumnSplitted == false)
            {
                frameView.SplitColumn(0.5);
            }
            return (false);
        }
        #endregion 실행 관련
    }
    /// <summary>
    /// Nothing is merged here; any missing column or row split is added, so the view ends with
    /// both.
    /// </summary>
    class SplitScreenAllActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HwordFrameView frameView = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameView;
            if (frameView.IsColumnSplitted == false)
            {
                frameView.SplitColumn(0.5);
            }
            if (frameView.IsRowSplitted == false)
            {
                frameView.SplitRow(0.5);
            }
            return (false);
        }
        #endregion 실행 관련
    }
    //////////////////////////////////////////////////////////////////////////////////////////
    class ZoomDlgActor : HwordDlgActor, Talretec.Office.Dlg.ZoomDlg_Hword.IZoomDlgSite
    {
        /// <summary>
        /// This converter translates between the engine's zoom set and the dialog's set, mapping
        /// both the zoom type and the zoom value.
        /// </summary>
        class ZoomDlgParameterSetConverter : Talretec.Office.Dlg.IParameterSetConverter
        {
            /// <summary>
            /// The two fields hold the set ids given to the new sets built by ToDlgSet and
            /// ToEngineSet.
            /// </summary>
            private int dlgSetId;
            private int engineSetId;

            public ZoomDlgParameterSetConverter(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                // The dialog's zoom type comes from GetZoomIndex, so engine types it does not map
                // arrive as -1.
                dlgSet.SetUInt((int)HwordSetId.HWORDSETID_ZOOM_DLG.HWORD_ATTR_ZOOM_TYPE, Def.PIT_I4, GetZoomIndex(engineSet));

                // The engine keeps zoom as a fraction and the dialog as a percentage: 1.25 becomes
                // 125.
                float percent = Convert.ToSingle(Math.Round((double)(engineSet.GetFloat((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_VALUE) * 100)));
                dlgSet.SetFloat((int)HwordSetId.HWORDSETID_ZOOM_DLG.HWORD_ATTR_ZOOM_DLG_VALUE, Def.PIT_F, percent);

                return dlgSet;
            }

            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                // DQA_20452 tmep. percent setting
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);
                // Dialog index maps to engine type: 6 to 2, 7 to 1, 9 to 4, 8 to 3; any other
                // index maps to 0.
                engineSet.SetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_TYPE, Def.PIT_I4, GetZoomType(dlgSet));

                // 125 becomes 1.25. The round runs before dividing, so fractional percentages are
                // dropped.
                float percent = Convert.ToSingle(Math.Round(dlgSet.GetFloat((int)HwordSetId.HWORDSETID_ZOOM_DLG.HWORD_ATTR_ZOOM_DLG_VALUE)) / 100);
                engineSet.SetFloat((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_VALUE, Def.PIT_F, percent);

                //Checked
                engineSet.SetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_TEST_VALUE, Def.PIT_UI4, 4);
                // Item 3 of the dialog set replaces the 4 written just above, so the engine
                // receives the dialog's value.
                int check = dlgSet.GetUInt(3);
                engineSet.SetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_TEST_VALUE, Def.PIT_UI4, check);

                return engineSet;
            }

            /// <summary>
            /// This is the reverse of GetZoomType, but only the four fit types are mapped; the
            /// normal type, or any other, gives -1 rather than an index.
            /// </summary>
            private int GetZoomIndex(TalretecParameterSet engineSet)
            {
                int zoomType = engineSet.GetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_TYPE);
                // Unmapped engine types give -1.
                int retZoomIndex = -1;

                if (zoomType == (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_WIDTH)
                    retZoomIndex = (int)Talretec.Office.Dlg.ZoomType.ZoomFitWidth;
                else if (zoomType == (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_PAGE)
                    retZoomIndex = (int)Talretec.Office.Dlg.ZoomType.ZoomFitPage;
                else if (zoomType == (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_MULTI_PAGE)
                    retZoomIndex = (int)Talretec.Office.Dlg.ZoomType.ZoomMultiPage;
                else if (zoomType == (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_TEXT)
                    retZoomIndex = (int)Talretec.Office.Dlg.ZoomType.ZoomFitText;
                return retZoomIndex;
            }

            private int GetZoomType(TalretecParameterSet dlgSet)
            {
                int zoomIndex = dlgSet.GetUInt((int)HwordSetId.HWORDSETID_ZOOM_DLG.HWORD_ATTR_ZOOM_TYPE);

                if (zoomIndex == (int)Talretec.Office.Dlg.ZoomType.ZoomFitWidth)             //6 : 폭맞춤
                    return (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_WIDTH; //ZoomFitWidth = 0x02
                else if (zoomIndex == (int)Talretec.Office.Dlg.ZoomType.ZoomFitPage)    //7 : 폼맞춤
                    return (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_PAGE; //ZoomFitPage = 0x01
                else if (zoomIndex == (int)Talretec.Office.Dlg.ZoomType.ZoomMultiPage)      //9 : n페이지
                    return (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_MULTI_PAGE; //ZoomMultiPage = 0x04
                else if (zoomIndex == (int)Talretec.Office.Dlg.ZoomType.ZoomFitText)      //8 : 텍스트맞춤
                    return (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_FIT_TEXT; //ZoomFitText = 0x03
                else
                    return (int)HwordDefine.Default.HwordZoomType.HWORD_ZOOM_NORMAL;
            }
        }

        /// <summary>
        /// The dialog calls this through IZoomDlgSite with a dialog zoom index; for example, a
        /// fit-width result of 1.234 gives Math.Round(123.4) = 123.
        /// </summary>
        public int ComputeZoomFit(int zoomType)
        {
            // Falls back to 100 when there is no frame proxy or the type is not a fit type.
            int retPercentage = 100;

            // The frame proxy is looked up on every call, so the result reflects the active
            // frame's current layout.
            HwordFrameProxy frameProxy = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy;
            if (frameProxy == null)
                return retPercentage;

            // ZoomMultiPage and the non-fit indexes fall through every branch and return 100;
            // multi-page zoom is computed separately by ComputeZoomMultiPage.
            if (zoomType == (int)Talretec.Office.Dlg.ZoomType.ZoomFitPage)
                retPercentage = (int)Math.Round(frameProxy.ComputeZoomFitPage() * 100);
            else if (zoomType == (int)Talretec.Office.Dlg.ZoomType.ZoomFitWidth)
                retPercentage = (int)Math.Round(frameProxy.ComputeZoomFitWidth() * 100);
            else if (zoomType == (int)Talretec.Office.Dlg.ZoomType.ZoomFitText)
                retPercentage = (int)Math.Round(frameProxy.ComputeZoomFitText() * 100);

            return retPercentage;
        }

        /// <summary>
        /// Row and col are passed straight to the frame proxy, which computes the zoom that fits
        /// that page grid.
        /// </summary>
        public int ComputeZoomMultiPage(int row, int col)
        {
            HwordFrameProxy frameProxy = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy;
            if (frameProxy == null)
                return 100;

            // This truncates rather than rounds: 0.567 becomes 56.
            return (int)(frameProxy.ComputeZoomMultiPage(row, col) * 100);
        }

        /// <summary>
        /// The dialog site is assigned before the converter is returned, so that the dialog can
        /// call ComputeZoomFit and ComputeZoomMultiPage. The dlgSetId given is the dialog's
        /// zoom-type attribute id, and the engine set id is the SetId captured in OnInit.
        /// </summary>
        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            //설정 세트, 엔진으로부터 표시에 필요한 것을 가져오는 메써드 
            (this.Dlg as Talretec.Office.Dlg.ZoomDlg_Hword).DlgSite = this;
            return new ZoomDlgActor.ZoomDlgParameterSetConverter((int)HwordSetId.HWORDSETID_ZOOM_DLG.HWORD_ATTR_ZOOM_TYPE, SetId);
        }

        /// <summary>
        /// Without an action or a marker, the method returns false and does not execute.
        /// </summary>
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (Action == null)
            {
                return (false);
            }
            HwordMarkerProxy marker = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker;
            if (marker == null)
            {
                return (false);
            }
            bool isOK = Action.Execute(set);
            // After executing, the drawing cache is requested whatever the result.
            marker.RequestDrawingCache();
            return (isOK);
        }
    }
    /// <summary>
    /// The window list dialog is built on the shared control engine and shown modally.
    /// </summary>
    class WindowListDlgActor : HwordFrameActor
    {
        #region 실행 관련
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // ShowDialog blocks until the dialog closes, so Dispose runs only after the user has
            // finished with it.
            WindowListDlg dlg = new WindowListDlg(HwordApp.ControlEngine);
            dlg.ShowDialog();
            dlg.Dispose();
            // True is returned whatever the user did in the dialog, so Run always updates the
            // frame afterwards.
            return (true);
        }
        #endregion 실행 관련
    }
    //////////////////////////////////////////////////////////////////////////////////////////
}
