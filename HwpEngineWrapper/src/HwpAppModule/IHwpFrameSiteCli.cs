/*
 * Declares the callbacks the engine makes into an app frame, on top of the update callbacks
 * inherited from IFrameUpdateSite. HwpFrameProxy hands an implementation to the engine when it
 * creates its native frame and returns it from GetSite. Because of this, members can be reached
 * from engine code as well as from the app.
 */
using System;
using System.Collections.Generic;
using BriraTor;
using HwpEngineWrapper;

namespace HwpAppModule
{
    /// <summary>
    /// What the engine calls on an app frame (HwpFrame): its window and modes, its tabs and views,
    /// opening and closing, layout, UI updates (OnUpdateUI, which the engine calls after a move
    /// or a zoom), progress, messages and owner-drawn items.
    /// </summary>
    public interface IHwpFrameSiteCli : HwpEngineNative.IFrameUpdateSite
    {
        bool OnOpenDocument(string path, uint openType, uint openAttr);
        IntPtr OnGetWindowHandle();
        int OnGetFrameMode();
        int OnGetViewMode();
        int OnGetActiveTabSplitStatus();
        void OnMergeColumn();
        void OnMergeRow();
        void OnMergeMemo();
        void OnSplitColumn();
        void OnSplitRow();
        void OnSplitMemo();
        HwpAppViewProxy OnGetActiveTabAppView(int dir);
        HwpAppDocProxy GetDiffFrameAppDoc();
        HwpAppDocProxy GetFrameAppDoc(int i);
        int GetTabCount();
        void SetActiveTab(int i);
        /// <summary>
        /// Takes a raw native view pointer, the same kind HwpFrameProxy.SetActiveView stores from
        /// GetNativeAppView.
        /// </summary>
        void SetActiveTabView(IntPtr pNativeAppView);
        HwpFrameProxy OnDiffDocs(string srcpath, string targetpath, bool splitview, bool diffDoc);
        void ShowWorkSpace(int aid, bool show);
        bool OnCloseFrame(uint option, bool isCloseFrame);
        /// <summary>
        /// Paired with OnEndPreviewFrameMode; RestoreNormalFrameMode and IsPreviewFrameMode cover
        /// the same mode.
        /// </summary>
        void OnStartPreviewFrameMode(TalretecParameterSet set, bool isMailMerge, HwpDocProxy docProxy);
        void OnEndPreviewFrameMode();
        void OnStartViewerFrameMode();
        void OnEndViewerFrameMode();
        bool IsPreviewFrameMode();
        void RestoreNormalFrameMode();
        bool OnIsShowWorkspaceItem(int aid);
        string OnGetCurrentThemeName();
        bool OnCreateNewTab();
        void OnShowWindow(bool show);
        void OnUpdateLayout();
        void OnUpdateUI(int flags, bool sync);
        void OnUpdateRuler();
        string GetFrameId();
        void SetProgressEnabled(bool Enabled);
        void ProgressStatus(int value, string text);
        bool OnGetEmbeddingStyle();
        void OnSetEmbeddingStyle(bool embedding);
        bool OnIsDocTabArea();
        void OnSetDocTabAres(bool visible);
        bool OnIsShowLauncher();
        bool NotifyMessage(int msg, string args);
        bool NotifyMessageExternal(string umsg, string args);
        void ExecuteCommand_SetHwpCtrl(int type, object module, List<string> values);
        /// <summary>
        /// Returns the helper that reaches the engine's shared parameter sets and widget items;
        /// HwpUIHelper is built around a frame proxy.
        /// </summary>
        HwpUIHelper GetUIHelper();
        void PopupMenu(int contextId, IntPtr addMenu);
        bool IsShowPopupMenu();
        bool IsEasterEgg();
        bool IsChangedColorScheme(TalretecParameterSet colorSchemeSet);
        /// <summary>
        /// GetOwnerDrawItem and IsResetOwnerDraw take the same key of control, group, item, image
        /// size and hash, so both refer to the same drawn entry.
        /// </summary>
        IntPtr GetOwnerDrawItem(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int hash);
        bool IsResetOwnerDraw(int ctrlId, int groupIndex, int itemIndex, int imageWidth, int imageHeight, int hash);
        bool SelectToolBoxTab(int index);
        string GetOwnerDrawItemCaption(int ctrlId, int groupIndex, int itemIndex);
    }
}
