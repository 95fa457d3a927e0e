/*
 * Declares what a frame needs from its document area, whatever layout holds it: the active view
 * and document, the tab count and selection, the view and split modes, splitting and merging of
 * row, column and memo panes, per-view scroll info, ruler visibility, closing the active tab,
 * updates and idle work.
 */
using Hwp.Dlg;
using HwpAppModule;

namespace Hwp
{
    /// <summary>
    /// What a frame asks of its document area: the tab layout (HwpDocumentTab) or the compare
    /// layout (HwpDocumentDiff).
    /// </summary>
    public interface IHwpFrameLayoutManager
    {
        IHwpAppView ActiveView { get; set; }
        HwpAppDocProxy ActiveAppDocProxy { get; }
        HwpDocumentTab DocTab { get; }
        HwpDocumentDiff DocDiff { get; }
        int DocCount { get; }
        int SelectedIndex { get; set; }
        HwpDef.ViewAreaMode ViewMode { get; set; }
        HwpDef.SplitViewState SplitState { get; set; }

        void SplitRow();
        void SplitColumn();
        void SplitMemo();
        void MergeRow();
        void MergeColumn();
        void MergeMemo();
        void SetScrollInfo(IHwpAppView appView, int bar, HwpEngineWrapper.ScrollInfo scInfo);
        void GetScrollInfo(IHwpAppView appView, int bar, HwpEngineWrapper.ScrollInfo scInfo);
        /// <summary>
        /// By default the active tab is closed with a title update and a save prompt, and the frame
        /// is kept.
        /// </summary>
        bool CloseActiveTab(bool updateTitle = true, bool askSave = true, bool closeFrame = false, HwpDocumentTabItem tabItem = null);
        void SetVisibleRuler(HwpDef.Orientation orientation, bool visible);
        bool IsVisibleRuler(HwpDef.Orientation orientation);
        void Update(int flag);
        void OnIdle();
    }
}
