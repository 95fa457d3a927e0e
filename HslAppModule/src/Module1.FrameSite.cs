/*
 * Connects native frame, notifier and presenter proxies to managed site objects. Each proxy keeps
 * a 32-bit slot 4 bytes in that holds a GCHandle. The Get methods turn that slot back into a
 * GCHandle and cast its Target to the managed interface. The wrappers forward their arguments to
 * that object only when the target is non-null, and otherwise return false, 0.0f or null. Set
 * methods replace the target inside an existing handle, Copy methods allocate a new handle to the
 * same target, and Free methods release a handle and zero its slot, so a slot must hold a live
 * handle before it is read and is freed once per allocation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Diagnostics;

unsafe partial class Module1
{
    /// <summary>
    /// Copy step for a frame-site slot. It reads the source slot's handle, allocates a new GCHandle
    /// to the same managed target and writes it into the destination slot. The two slots never
    /// share a handle, so each one must be freed separately. Returns the destination pointer so the
    /// call can be chained.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    static internal NativeValueA* CopyFrameSiteHandle(NativeValueA* handle, NativeValueA* source)
    {
        IntPtr sourcePointer = new IntPtr(*(int*)source);
        IntPtr copyPointer;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle) sourcePointer;
        // Alloc with no handle type gives a normal handle, which keeps the target reachable until
        // this handle is freed, whatever happens to the source handle.
        copyPointer = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)handle = copyPointer.ToInt32();
        return handle;
    }
    static internal void ReleaseStdHandle(VectorBuffer* buffer)
    {
        bsx(buffer);
    }
    /// <summary>
    /// Every frame-site wrapper that follows works the same way: take the slot 4 bytes into the
    /// proxy, resolve its handle to the managed site, and call through only when the site is
    /// non-null. Converting a zero slot to a GCHandle throws InvalidOperationException instead of
    /// returning null, so the null check only covers a live handle whose target has been cleared.
    /// </summary>
    static internal void SetFrameVisible(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isShow)
    {
        NativeValueA* site;
        // Offset 4 is the frame-site handle slot. In this class offset 8 is read as the
        // automation-site pointer and offset 12 as the tooltip pointer.
        site = (NativeValueA*)((byte*)proxy + 4);
        // The site is resolved twice, once for the check and once for the call, so the handle's
        // target is read fresh each time.
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).ShowWindow(isShow);
        }
    }
    static internal void ActivateFrame(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).Activate();
        }
    }
    /// <summary>
    /// Returns false both when no site is attached and when the site reports itself inactive, so a
    /// caller cannot tell these cases apart. The result is marshalled as a one-byte bool for the
    /// native caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsFrameActive(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            return GetFrameSite(site).IsActivate();
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Calls Destroy on the managed site but leaves the handle slot untouched, so later wrappers
    /// still resolve the same target.
    /// </summary>
    static internal void DestroyFrame(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).Destroy();
        }
    }
    /// <summary>
    /// Checks through GetFrameSiteIfPresent, which resolves the slot exactly as GetFrameSite does,
    /// then forwards the layout type and attach flag. Returns false when no site is attached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool InitFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, int layoutType, [MarshalAs(UnmanagedType.U1)] bool isAttach)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            return GetFrameSite(site).InitLayout(layoutType, isAttach);
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Forwards the layout type and the right-to-left flag unchanged. Does nothing when no site is
    /// attached.
    /// </summary>
    static internal void SetActiveFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, int layoutType, [MarshalAs(UnmanagedType.U1)] bool isRTLView)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).SetActiveLayout(layoutType, isRTLView);
        }
    }
    static internal void UpdateFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, int layoutType, [MarshalAs(UnmanagedType.U1)] bool isRTLView)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).UpdateLayout(layoutType, isRTLView);
        }
    }
    static internal void SetCurrentFrameNoActivate2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetCurrentFrameNoActivate();
        }
    }
    /// <summary>
    /// The width is passed through without a range check; any limits are left to the site.
    /// </summary>
    static internal void SetThumbnailWidth(HslAppModule.HslFrameSiteProxy* proxy, int layoutType, int width)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).SetThumbnailViewWidth(layoutType, width);
        }
    }
    /// <summary>
    /// The isSave flag picks the direction of serialization on the site. Nothing happens without a
    /// site.
    /// </summary>
    static internal void SerializeFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isSave)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).SerializeLayout(isSave);
        }
    }
    /// <summary>
    /// Returns false when no site is attached, so a caller that checks this first will skip
    /// RestoreFrameLayout in that case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool CanRestoreLayout(HslAppModule.HslFrameSiteProxy* proxy, int layoutType)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            return GetFrameSite(site).IsRestoreLayout(layoutType);
        }
        else
        {
            return false;
        }
    }
    static internal void RestoreFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, int layoutType)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).RestoreLayout(layoutType);
        }
    }
    static internal void ResetFrameLayout(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isInit)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).ResetLayout(isInit);
        }
    }
    /// <summary>
    /// The ratio goes through unchecked, so a value such as 1.5f or a negative number reaches the
    /// site as is.
    /// </summary>
    static internal void ChangeSplitter(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool vert, float ratio)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).OnChangedSplitter(vert, ratio);
        }
    }
    /// <summary>
    /// Yields 0.0f when no site is attached, which a caller cannot tell apart from a real ratio of
    /// zero.
    /// </summary>
    static internal float GetSplitterRatio2(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool vert)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            return GetFrameSite(site).GetSplitterRatio(vert);
        }
        else
        {
            return 0.0f;
        }
    }
    static internal void ToggleNoteTextView(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).ToggleShowHideNoteTextView();
        }
    }
    /// <summary>
    /// Returns the site's result, or false when no site is attached. Both flags are one-byte bools
    /// on the native side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool ShowRehearsalToolbar2(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isShow, [MarshalAs(UnmanagedType.U1)] bool isRehearsal)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            return GetFrameSite(site).ShowRehearsalToolbar(isShow, isRehearsal);
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The left and top coordinates are passed unchanged. False comes back when no site is attached
    /// as well as when the site reports failure.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool MoveRehearsalToolbar2(HslAppModule.HslFrameSiteProxy* proxy, int left, int top, [MarshalAs(UnmanagedType.U1)] bool isRehearsal)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            return GetFrameSite(site).MoveRehearsalToolbar(left, top, isRehearsal);
        }
        else
        {
            return false;
        }
    }
    static internal void NotifyAttachDocTemplate2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSiteIfPresent(site) != null)
        {
            GetFrameSite(site).NotifyAttachDocTemplate();
        }
    }
    /// <summary>
    /// Returns the site's verdict for the key. With no site the result is false, the same value the
    /// site would give for a key it does not process.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool ProcessShortcut(HslAppModule.HslFrameSiteProxy* proxy, int mode, int nChar, int scanCode)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            return GetFrameSite(site).ProcessShortCut(mode, nChar, scanCode);
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// The timer key is the value StopTimer2 later takes to stop the same timer. The period is
    /// forwarded unchanged. Returns false when no site is attached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool StartTimer2(HslAppModule.HslFrameSiteProxy* proxy, int timerKey, int period)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            return GetFrameSite(site).StartTimer(timerKey, period);
        }
        else
        {
            return false;
        }
    }
    static internal void StopTimer2(HslAppModule.HslFrameSiteProxy* proxy, int timerKey)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).StopTimer(timerKey);
        }
    }
    /// <summary>
    /// Both flags are forwarded as one-byte bools. The paired DestroyShowPreview2 uses the same
    /// null-site guard.
    /// </summary>
    static internal void CreateShowPreview2(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool bRTL, [MarshalAs(UnmanagedType.U1)] bool bFixed)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).CreateShowPreview(bRTL, bFixed);
        }
    }
    static internal void DestroyShowPreview2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).DestroyShowPreview();
        }
    }
    static internal void CreatePresentator2(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isRTLView)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).CreatePresentator(isRTLView);
        }
    }
    static internal void DestroyPresentator2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).DestroyPresentator();
        }
    }
    /// <summary>
    /// Resolves the slot inline instead of through a local variable. The site returns the window as
    /// an IntPtr, which is turned into a native window pointer. IntPtr.Zero becomes null, the same
    /// value returned when no site is attached.
    /// </summary>
    static internal HWND__* ShowPresenterFrame2(HslAppModule.HslFrameSiteProxy* proxy, int left, int top, int right, int bottom)
    {
        if(GetFrameSite((NativeValueA*)((byte*)proxy + 4)) != null)
        {
            IntPtr frameHandle;
            frameHandle = GetFrameSite((NativeValueA*)((byte*)proxy + 4)).ShowPresenterFrame(left, top, right, bottom);
            return (HWND__*) frameHandle.ToPointer();
        }
        return null;
    }
    /// <summary>
    /// The show mode and the four rectangle edges are forwarded in left, top, right, bottom order.
    /// </summary>
    static internal void CreateWebShowFrame2(HslAppModule.HslFrameSiteProxy* proxy, int showMode, int left, int top, int right, int bottom)
    {
        if(GetFrameSite((NativeValueA*)((byte*)proxy + 4)) != null)
        {
            GetFrameSite((NativeValueA*)((byte*)proxy + 4)).CreateWebShowFrame(showMode, left, top, right, bottom);
        }
    }
    static internal void DestroyWebShowFrame2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).DestroyWebShowFrame();
        }
    }
    /// <summary>
    /// The caption pointer is turned into a managed string by the marshal helper before the site is
    /// called.
    /// </summary>
    static internal void SetWebShowFrameCaption2(HslAppModule.HslFrameSiteProxy* proxy, ushort* caption)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetWebShowFrameCaption(AlbeNia.MarshalUtil.ToNetString(caption));
        }
    }
    static internal void CreateRecordShowFrame2(HslAppModule.HslFrameSiteProxy* proxy, int showMode, int left, int top, int right, int bottom, int isRTLView)
    {
        if(GetFrameSite((NativeValueA*)((byte*)proxy + 4)) != null)
        {
            // This wrapper takes the right-to-left flag as an int, not a one-byte bool. Any
            // nonzero value becomes true, so 2 and -1 both select right-to-left.
            bool isRtl = isRTLView != 0;
            GetFrameSite((NativeValueA*)((byte*)proxy + 4)).CreateRecordShowFrame(showMode, left, top, right, bottom, isRtl);
        }
    }
    static internal void DestroyRecordShowFrame2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).DestroyRecordShowFrame();
        }
    }
    static internal void ExecuteShowFinishByDispatcher2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).ExecuteShowFinishByDispatcher();
        }
    }
    /// <summary>
    /// The type, tab mask and selection flag are forwarded unchanged; this wrapper does not
    /// interpret them.
    /// </summary>
    static internal void UpdateToolboxObjectTab2(HslAppModule.HslFrameSiteProxy* proxy, int type, int showTabs, [MarshalAs(UnmanagedType.U1)] bool isSelect)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).UpdateToolboxObjectTab(type, showTabs, isSelect);
        }
    }
    /// <summary>
    /// SetCaption2 and SetAppCaption2 convert their caption the same way but go to different site
    /// members.
    /// </summary>
    static internal void SetCaption2(HslAppModule.HslFrameSiteProxy* proxy, ushort* caption)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetCaption(AlbeNia.MarshalUtil.ToNetString(caption));
        }
    }
    static internal void SetAppCaption2(HslAppModule.HslFrameSiteProxy* proxy, ushort* caption)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetAppCaption(AlbeNia.MarshalUtil.ToNetString(caption));
        }
    }
    /// <summary>
    /// Reads the raw interface pointer stored 8 bytes into the proxy, with no null check and no
    /// handle involved. An empty slot simply comes back as null.
    /// </summary>
    static internal TalretecFrameAutomation.IFrameAutomationSite* GetAutomationSite(HslAppModule.HslFrameSiteProxy* proxy)
    {
        return ((TalretecFrameAutomation.IFrameAutomationSite**)((byte*)proxy + 8))[0];
    }
    static internal void SetFocusNextView2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetFocusNextView();
        }
    }
    static internal void SetFocusPrevView2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).SetFocusPrevView();
        }
    }
    /// <summary>
    /// Returns false both when no site is attached and when the site reports that no context menu
    /// is shown.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsShowContextMenu2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            return GetFrameSite(site).IsShowContextMenu();
        }
        else
        {
            return false;
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsOpenAnimationDialog2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            return GetFrameSite(site).IsOpenAnimationDialog();
        }
        else
        {
            return false;
        }
    }
    static internal void ShowProgressStatus(HslAppModule.HslFrameSiteProxy* proxy, int value, ushort* text)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            // A null pointer and a string whose first character is 0 both go through as
            // String.Empty, so the converter is only called on non-empty text. For example, a
            // pointer to a lone terminator produces an empty status text.
            if(text != null && *text != 0)
            {
                GetFrameSite(site).ProgressStatus(value, AlbeNia.MarshalUtil.ToNetString(text));
            }
            else
            {
                GetFrameSite(site).ProgressStatus(value, String.Empty);
            }
        }
    }
    static internal void ResetPropertyCache2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).ResetPropertyCache();
        }
    }
    static internal void ResetBackgroundPropertyCache2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).ResetBackgroundPropertyCache();
        }
    }
    /// <summary>
    /// The cast runs unchecked by default, so IDs above int.MaxValue arrive negative; for example
    /// 4294967295 becomes -1.
    /// </summary>
    static internal void UpdateTranslateData2(HslAppModule.HslFrameSiteProxy* proxy, uint shapeID)
    {
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            GetFrameSite(site).UpdateTranslateData((int) shapeID);
        }
    }
    static internal void QueueCommand(HslAppModule.HslFrameSiteProxy* proxy, uint commandFlags, [MarshalAs(UnmanagedType.U1)] bool delay)
    {
    }
    static internal void OpenDocumentPath(HslAppModule.HslFrameSiteProxy* proxy, int type, ushort* path, int length)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool TryOpenPath(HslAppModule.HslFrameSiteProxy* proxy, CTalretecStringW* path)
    {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool FindText(HslAppModule.HslFrameSiteProxy* proxy, CTalretecStringW* findString)
    {
        return false;
    }
    static internal void ClearSelectionState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void* CreateCanvasContext(HslAppModule.HslFrameSiteProxy* proxy, int width, int height)
    {
        return null;
    }
    static internal void ReleaseCanvasContext(HslAppModule.HslFrameSiteProxy* proxy, void* contextRef)
    {
    }
    static internal void SetPasswordHash(HslAppModule.HslFrameSiteProxy* proxy, uint algSid, uint spinCount, ushort* base64Salt, uint saltLength, ushort* base64Hash, uint hashLength)
    {
    }
    static internal void SetWritePassword(HslAppModule.HslFrameSiteProxy* proxy, ushort* writePasswd)
    {
    }
    static internal void UpdatePageCount(HslAppModule.HslFrameSiteProxy* proxy, uint totalPageCount, [MarshalAs(UnmanagedType.U1)] bool isUpdate)
    {
    }
    static internal void ChangePageNumber(HslAppModule.HslFrameSiteProxy* proxy, int pageNumber)
    {
    }
    static internal void ClearPageState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal int ShowMessageBox(HslAppModule.HslFrameSiteProxy* proxy, ushort* lpText, ushort* lpCaption, uint uType)
    {
        return - 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsHangulCheck(HslAppModule.HslFrameSiteProxy* proxy, CTalretecStringW* hangul, int bIsHangulCheck)
    {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool CopyUrlFile(HslAppModule.HslFrameSiteProxy* proxy, ushort* urlFilePath, ushort* tempFilePath)
    {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsUrlPath(HslAppModule.HslFrameSiteProxy* proxy, ushort* urlPath)
    {
        return false;
    }
    static internal void KeepShowState(HslAppModule.HslFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool isKeepShow)
    {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    static internal bool IsModified(HslAppModule.HslFrameSiteProxy* proxy)
    {
        return false;
    }
    static internal void ClearModifiedFlag(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void RefreshViews(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void SetBeginIndex(HslAppModule.HslFrameSiteProxy* proxy, uint beginIndex)
    {
    }
    static internal void ClearBeginIndex(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void ReleaseViewState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void ResetViewState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void CloseDocumentState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void ClearDocumentState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void ReleaseDocumentState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    static internal void ResetDocumentState(HslAppModule.HslFrameSiteProxy* proxy)
    {
    }
    /// <summary>
    /// Creates the tooltip on first use and caches it at offset 12 of the proxy, so later calls
    /// return the same pointer. For example, the first call finds the slot null, allocates 4 bytes,
    /// constructs the object and stores it; the second call goes straight to the return.
    /// </summary>
    static internal IHslToolTipCtrl* GetTooltipControl(HslAppModule.HslFrameSiteProxy* proxy)
    {
        IHslToolTipCtrl** tooltipSlot;
        tooltipSlot = (IHslToolTipCtrl**)((byte*)proxy + 12);
        if(tooltipSlot[0] == null)
        {
            CHslTooltip* memory;
            memory = (CHslTooltip*) @new(4u);
            bool constructed = false;
            CHslTooltip* tooltip;
            try
            {
                // If allocation returns null, no construction runs and null is stored, so the next
                // call tries again.
                if(memory != null)
                {
                    tooltip = caz(memory);
                }
                else
                {
                    tooltip = null;
                }
                // The flag is still false only if caz threw. In that case the finally block frees
                // the 4 bytes before the exception propagates, and the slot stays null.
                constructed = true;
            }
            finally
            {
                if(!constructed)
                {
                    delete(memory, 4u);
                }
            }
            tooltipSlot[0] = (IHslToolTipCtrl*) tooltip;
        }
        // Re-reads the slot instead of returning the local variable; both paths yield the stored
        // pointer.
        return ((IHslToolTipCtrl**)((byte*)proxy + 12))[0];
    }
    static internal HWND__* GetWebShowHandle2(HslAppModule.HslFrameSiteProxy* proxy)
    {
        IntPtr webShowHandle;
        NativeValueA* site;
        site = (NativeValueA*)((byte*)proxy + 4);
        if(GetFrameSite(site) != null)
        {
            webShowHandle = GetFrameSite(site).GetWebShowHandle();
            // A zero window handle from the site is returned as null, the same result as having no
            // site, so callers see a single "no window" value.
            if(webShowHandle == IntPtr.Zero)
            {
                return null;
            }
            return (HWND__*) webShowHandle.ToPointer();
        }
        return null;
    }
    /// <summary>
    /// Decodes the slot the same way as GetFrameSite, but for the automation site. A cleared target
    /// gives null; a target of a different type makes the cast throw InvalidCastException.
    /// </summary>
    [SecuritySafeCritical]
    static internal BrineVo.IFrameAutomationSiteCli GetFrameAutomationSiteCli(NativeValueB* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        return (BrineVo.IFrameAutomationSiteCli) gcHandle.Target;
    }
    /// <summary>
    /// Converts the slot's 32-bit value back into a GCHandle and returns its target cast to the
    /// frame-site interface. A cleared target gives null, which the wrappers check for. A zero slot
    /// throws on conversion.
    /// </summary>
    [SecuritySafeCritical]
    static internal HslAppModule.IHslFrameSiteCli GetFrameSite(NativeValueA* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        return (HslAppModule.IHslFrameSiteCli) gcHandle.Target;
    }
    /// <summary>
    /// Same steps and results as GetFrameSite, including the exception on a zero slot and null for
    /// a cleared target.
    /// </summary>
    [SecuritySafeCritical]
    static internal HslAppModule.IHslFrameSiteCli GetFrameSiteIfPresent(NativeValueA* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        return (HslAppModule.IHslFrameSiteCli) gcHandle.Target;
    }
    /// <summary>
    /// Replaces the target of the handle already in the slot instead of allocating a new one, so
    /// the slot must first hold a live handle, for example one written by CopyFrameSiteHandle.
    /// Setting null makes every null-checked wrapper skip its call.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    static internal NativeValueA* SetFrameSite(NativeValueA* handle, HslAppModule.IHslFrameSiteCli frameSite)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        gcHandle.Target = frameSite;
        return handle;
    }
    /// <summary>
    /// Notifier proxies also keep their handle slot 4 bytes in. The change type is passed to the
    /// managed side as its int value.
    /// </summary>
    static internal void NotifyPropertyChange(CHslNotifyPropertyChanged* notifier, HslPropertyChangeType type)
    {
        NativeValueC* site;
        site = (NativeValueC*)((byte*)notifier + 4);
        if(GetNotifyPropertyChangedCli(site) != null)
        {
            GetNotifyPropertyChangedCli(site).NotifyChangeProperty((int) type);
        }
    }
    /// <summary>
    /// The slide-section wrappers forward no arguments; the managed notifier works out what changed
    /// on its own.
    /// </summary>
    static internal void SetSlideSections2(CHslNotifyPropertyChanged* notifier)
    {
        NativeValueC* site;
        site = (NativeValueC*)((byte*)notifier + 4);
        if(GetNotifyPropertyChangedCli(site) != null)
        {
            GetNotifyPropertyChangedCli(site).SetSlideSections();
        }
    }
    static internal void AddSlideSection2(CHslNotifyPropertyChanged* notifier)
    {
        NativeValueC* site;
        site = (NativeValueC*)((byte*)notifier + 4);
        if(GetNotifyPropertyChangedCli(site) != null)
        {
            GetNotifyPropertyChangedCli(site).AddSlideSection();
        }
    }
    static internal void InsertSlideSection2(CHslNotifyPropertyChanged* notifier)
    {
        NativeValueC* site;
        site = (NativeValueC*)((byte*)notifier + 4);
        if(GetNotifyPropertyChangedCli(site) != null)
        {
            GetNotifyPropertyChangedCli(site).InsertSlideSection();
        }
    }
    static internal void RemoveSlideSection2(CHslNotifyPropertyChanged* notifier)
    {
        NativeValueC* site;
        site = (NativeValueC*)((byte*)notifier + 4);
        if(GetNotifyPropertyChangedCli(site) != null)
        {
            GetNotifyPropertyChangedCli(site).RemoveSlideSection();
        }
    }
    /// <summary>
    /// Resolves a notifier slot exactly as GetFrameSite resolves a frame slot, casting the target
    /// to the notifier interface.
    /// </summary>
    [SecuritySafeCritical]
    static internal HslAppModule.IHslNotifyPropertyChangedCli GetNotifyPropertyChangedCli(NativeValueC* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        return (HslAppModule.IHslNotifyPropertyChangedCli) gcHandle.Target;
    }
    /// <summary>
    /// Changes only the target of the existing handle. All copies made earlier by CopyNotifyHandle
    /// keep their own handles and still point at the old target.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    static internal NativeValueC* SetNotifyPropertyChangedCli(NativeValueC* handle, HslAppModule.IHslNotifyPropertyChangedCli notifier)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        gcHandle.Target = notifier;
        return handle;
    }
    /// <summary>
    /// Frees the handle so its target can be collected, then zeroes the slot. After that, any Get
    /// on this slot throws during conversion, and a second Free throws the same way instead of
    /// freeing twice.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    static internal void FreeNotifyHandle(NativeValueC* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// Gives the destination its own new handle to the source's target, so each copy must be
    /// released through FreeNotifyHandle separately.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    static internal NativeValueC* CopyNotifyHandle(NativeValueC* handle, NativeValueC* source)
    {
        IntPtr sourcePointer = new IntPtr(*(int*)source);
        IntPtr copyPointer;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle) sourcePointer;
        copyPointer = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)handle = copyPointer.ToInt32();
        return handle;
    }
    /// <summary>
    /// Same release-and-zero sequence as FreeNotifyHandle, applied to a presenter slot.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    static internal void FreePresenterHandle(NativeValueD* handle)
    {
        IntPtr handlePointer = new IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) handlePointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// Same copy scheme as the frame and notifier slots: a new normal handle to the same target,
    /// written as 32 bits.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    static internal NativeValueD* CopyPresenterHandle(NativeValueD* handle, NativeValueD* source)
    {
        IntPtr sourcePointer = new IntPtr(*(int*)source);
        IntPtr copyPointer;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle) sourcePointer;
        copyPointer = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)handle = copyPointer.ToInt32();
        return handle;
    }
    /// <summary>
    /// Presenter proxies also keep their handle slot at offset 4 and resolve it through
    /// GetPresenterSite. Each presenter wrapper skips its call when that returns null.
    /// </summary>
    static internal void ChangePage2(HslAppModule.HslPresenterSiteProxy* proxy, int pageIndex)
    {
        NativeValueD* site;
        site = (NativeValueD*)((byte*)proxy + 4);
        if(GetPresenterSite(site) != null)
        {
            GetPresenterSite(site).ChangePage(pageIndex);
        }
    }
    static internal void UpdateTime2(HslAppModule.HslPresenterSiteProxy* proxy)
    {
        NativeValueD* site;
        site = (NativeValueD*)((byte*)proxy + 4);
        if(GetPresenterSite(site) != null)
        {
            GetPresenterSite(site).UpdateTime();
        }
    }
    /// <summary>
    /// The width is forwarded unchanged; the presenter site decides how to use it.
    /// </summary>
    static internal void UpdateControl2(HslAppModule.HslPresenterSiteProxy* proxy, int width)
    {
        NativeValueD* site;
        site = (NativeValueD*)((byte*)proxy + 4);
        if(GetPresenterSite(site) != null)
        {
            GetPresenterSite(site).UpdateControl(width);
        }
    }
    static internal void UpdateZoomControl2(HslAppModule.HslPresenterSiteProxy* proxy)
    {
        NativeValueD* site;
        site = (NativeValueD*)((byte*)proxy + 4);
        if(GetPresenterSite(site) != null)
        {
            GetPresenterSite(site).UpdateZoomControl();
        }
    }
    /// <summary>
    /// Takes no arguments beyond the proxy; it only forwards the focus request when a presenter
    /// site is attached.
    /// </summary>
    static internal void SetFocusMainView2(HslAppModule.HslPresenterSiteProxy* proxy)
    {
        NativeValueD* site;
        site = (NativeValueD*)((byte*)proxy + 4);
        if(GetPresenterSite(site) != null)
        {
            GetPresenterSite(site).SetFocusMainView();
        }
    }
}
