/*
 * Managed facade over a native frame object. Most methods check m_Native and forward to it,
 * converting bool arguments and results to and from native integer or char flags. When m_Native is
 * null, the bar visibility getters and setters, OnClosingFrame and OnBeforeClose return true. The
 * split, merge, editing and registration calls return false, and GetShortCutMode returns -1. The
 * proxy also hands out the managed helpers it holds and the raw native frame pointer, which
 * UIImageManager uses to reach the native image manager.
 */
using BrineVo;
using TalretecOfficeUtil;
using System;

// Framework API
using System.Windows;
using Talretec.Shape;
using Talretec.Shape.UI;
using Talretec.Shape.Editor;
using Talretec.Shape.Table;
using Talretec.Shape.Chart;
using Talretec.Shape.Diagram;

namespace HclAppModule
{
public partial class HclFrameProxy : IDisposable
{
    /// <summary>
    /// Native frame; when it is null, every forwarding method returns its fallback value instead of
    /// calling native code.
    /// </summary>
    unsafe CHclFrame * m_Native;

    /// <summary>
    /// Managed frame site returned by GetFrameSite; its native counterpart is kept as a raw pointer
    /// beside it.
    /// </summary>
    IHclFrameSiteCli m_Site;
    unsafe HclFrameSiteProxy * m_NativeSite;

    IHclEqEditSiteCli m_EqEditSite;
    unsafe HclEqEditSiteProxy * m_NativeEqEditSite;

    HclDocProxy m_Doc;
    HclMarker m_Marker;

    UIImageManager m_UIImageManager;
    UIHelper m_UIHelper;
    TranslateManager m_TranslateManager;

    // +++ +++ +++
    #region Dispose Pattern..

    protected virtual void Dispose(bool disposing)
    {
        // Both branches call DisposeManaged, so explicit and finalizer-driven disposal behave the
        // same.
        if (disposing)
            DisposeManaged();
        else
        {
            DisposeManaged();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion
    // --- --- ---

    #region GET/SET/ADD
    public IHclFrameSiteCli GetFrameSite()
    {
        return m_Site;
    }

    /// <summary>
    /// Exposes the raw pointer so other wrappers such as UIImageManager can reach native
    /// sub-objects; the result may be null.
    /// </summary>
    unsafe public CHclFrame * GetNativeFrame()
    {
        return m_Native;
    }

    unsafe public bool LoadAutoSaveFiles(bool bLoadAutoSaveSkip)
    {
        if (m_Native == null)
            return false;
        // The flag is sent as a char of 1 or 0, and any non-zero native result counts as success.
        return m_Native->LoadAutoSaveFiles((char)(bLoadAutoSaveSkip ? 1 : 0)) != 0;
    }

    unsafe public void OnActivate(bool bActive)
    {
        if (m_Native != null)
        {
            // The native call takes an int, so the flag becomes 1 or 0.
            int value = bActive ? 1 : 0;
            m_Native->OnActivate(value);
        }
    }

    /// <summary>
    /// Without a native frame this returns true; otherwise any non-zero native result means true.
    /// </summary>
    unsafe public bool OnClosingFrame(int option)
    {
        if (m_Native != null)
            return m_Native->OnClosingFrame(option) != 0;
        
        return true;
    }
    unsafe public bool OnBeforeClose()
    {
        if (m_Native != null)
            return m_Native->OnBeforeClose() != 0;

        return true;
    }
    unsafe public bool GetEqBarVisibleFlag()
    {
        // All visibility getters and setters default to true without a native frame, and the
        // setters otherwise return what the native call reports.
        return m_Native != null ? m_Native->GetEqBarVisibleFlag() : true;
    }
    unsafe public bool SetEqBarVisibleFlag(bool visible)
    {
        return m_Native != null ? m_Native->SetEqBarVisibleFlag(visible) : true;
    }
    unsafe public bool GetStatusBarVisibleFlag()
    {
        return m_Native != null ? m_Native->GetStatusBarVisibleFlag() : true;
    }
    unsafe public bool SetStatusBarVisibleFlag(bool visible)
    {
        return m_Native != null ? m_Native->SetStatusBarVisibleFlag(visible) : true;
    }
    unsafe public bool GetSheetTabsVisibleFlag()
    {
        return m_Native != null ? m_Native->GetSheetTabsVisibleFlag() : true;
    }
    unsafe public bool SetSheetTabsVisibleFlag(bool visible)
    {
        return m_Native != null ? m_Native->SetSheetTabsVisibleFlag(visible) : true;
    }

    unsafe public bool GetHScrollBarVisibleFlag()
    {
        return m_Native != null ? m_Native->GetHScrollBarVisibleFlag() : true;
    }
    unsafe public bool SetHScrollBarVisibleFlag(bool visible)
    {
        return m_Native != null ? m_Native->SetHScrollBarVisibleFlag(visible) : true;
    }
    unsafe public bool GetVScrollBarVisibleFlag()
    {
        return m_Native != null ? m_Native->GetVScrollBarVisibleFlag() : true;
    }
    unsafe public bool SetVScrollBarVisibleFlag(bool visible)
    {
        return m_Native != null ? m_Native->SetVScrollBarVisibleFlag(visible) : true;
    }
    public UIHelper GetUIHelper()
    {
        return m_UIHelper;
    }
    public UIImageManager GetUIImageManager()
    {
        return m_UIImageManager;
    }
    public TranslateManager GetTranslateManager()
    {
        return m_TranslateManager;
    }

    public HclDocProxy GetDocProxy()
    {
        return m_Doc;
    }
    public HclMarker GetMarker()
    {
        return m_Marker;
    }

    unsafe public void SetActiveAppView(CHclFrameAppView * pView)
    {
        if (m_Native != null)
            m_Native->SetActiveAppView(pView);
    }

    unsafe public void InvalidateView()
    {
        if (m_Native != null)
            m_Native->InvalidateView();
    }

    unsafe public void OnSizeChanged(int width, int height)
    {
        if (m_Native != null) 
            m_Native->OnSizeChanged(width, height);
    }

    unsafe public bool OnSplitVert(int x)
    {
        // Split and merge calls return false without a native frame and otherwise treat any
        // non-zero result as true.
        return m_Native != null ? m_Native->OnSplitVert(x) != 0 : false;
    }
    unsafe public bool OnSplitHorz(int y)
    {
        return m_Native != null ? m_Native->OnSplitHorz(y) != 0 : false;
    }
    unsafe public bool OnMergeHorz()
    {
        return m_Native != null ? m_Native->OnMergeHorz() != 0 : false;
    }

    unsafe public bool OnMergeVert()
    {
        return m_Native != null ? m_Native->OnMergeVert() != 0 : false;
    }

    unsafe public bool GetRunningPickRangeDialog(bool bIncludeFuncParamsDlg)
    {
        // The flag is passed as 1 or 0, and the native result is returned unchanged.
        return m_Native != null ? m_Native->GetRunningPickRangeDialog(bIncludeFuncParamsDlg ? 1 : 0) : false;
    }
    unsafe public bool IsEditingCell()
    {
        return m_Native != null ? m_Native->IsEditingCell() : false;
    }
    unsafe public int GetShortCutMode()
    {
        // -1 is returned only when no native frame exists; any other value comes straight from
        // native code.
        return m_Native != null ? m_Native->GetShortCutMode() : -1;
    }
    unsafe public void LayoutUpdated()
    {
        if (m_Native != null)
            m_Native->CTalretecOleFrame.LayoutUpdated();
    }
    unsafe public bool OleCloseInplaceItem()
    {
        // Only a native result of exactly 1 counts as true, unlike the calls above that accept any
        // non-zero value.
        return m_Native != null ? (m_Native->OleCloseInplaceItem() == 1) : false;
    }
    #endregion
    // --- --- ---

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    [System.Security.SecurityCritical]
    unsafe public bool RegisterStartPluginActionModule()
    {
        // The null check sits outside the try, so a missing frame returns false before any native
        // call.
        if (m_Native == null)
            return false;
        // With HandleProcessCorruptedStateExceptions this catch also receives corrupted-state
        // exceptions such as access violations raised in native code, and every caught exception
        // becomes false.
        try
        {
            return m_Native->RegisterStartPluginActionModule();
        }
        catch (Exception)
        { return false; }
    }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    [System.Security.SecurityCritical]
    unsafe public bool RegisterStartPluginWorkspaceModule()
    {
        if (m_Native == null)
            return false;

        try
        {
            // Uses the same handling as RegisterStartPluginActionModule, so any failure inside
            // native code is reported as false.
            return m_Native->RegisterStartPluginWorkspaceModule();
        }
        catch (Exception)
        { return false; }
    }

    unsafe public void OnMenuTabChanged()
    {
        if (m_Native != null)
            m_Native->OnMenuTabChanged();
    }

    unsafe public bool RegisterXllActionModule()
    {
        // The Xll registration calls have no try block, so native exceptions reach the caller.
        return m_Native != null ? m_Native->RegisterXllActionModule() : false;
    }
    unsafe public bool UnRegisterXllActionModule()
    {
        return m_Native != null ? m_Native->UnRegisterXllActionModule() : false;
    }
}
}
