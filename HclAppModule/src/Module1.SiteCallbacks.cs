/*
 * Bridges native callers to managed site objects. Most callbacks take a native proxy pointer and
 * read the 32-bit GCHandle value stored 4 bytes into it. They recover the managed site interface
 * from that handle's Target and forward the call, converting bool results and UTF-16 strings at
 * the boundary. The handle slots follow a fixed lifecycle: a Set method retargets a handle already
 * in the slot, a Copy method allocates a fresh handle to the same Target, and a Free method
 * releases the handle and zeroes the slot. Alongside these sit allocation and growth helpers for a
 * vector of 24-byte elements, and COM-style entry points for preview, view-scroll and view sites
 * that report no interfaces and keep no reference count.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using HclAppModule;
using AlbeNia;
using BrineVo;

internal partial class Module1
{
    /// <summary>
    /// Reads the 32-bit value in the slot as a GCHandle and casts its Target to the app-site
    /// interface, so a null Target comes back as null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclAppSiteCli GetAppSiteCli(NativeCopyHandle* handle)
    {
        return (IHclAppSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Swaps the object that a live handle points at instead of allocating a new handle, so the
    /// slot must already hold an allocated handle. The same pointer is returned so calls can be
    /// chained.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeCopyHandle* SetAppSiteCli(NativeCopyHandle* handle, IHclAppSiteCli appSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = appSite;

        return handle;
    }

    /// <summary>
    /// Returns a null window handle in every case. The only effect is asking the managed edit site
    /// to take focus when one is attached.
    /// </summary>
    internal unsafe static HWND__* EqEditSetFocus(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        // The managed edit-site handle lives 4 bytes into the native proxy, and every EqEdit
        // callback below reads it from this same offset.
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        // When the slot's Target is null the call is skipped, so a proxy whose managed site has
        // been cleared turns these callbacks into no-ops.
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            ResolveEqEditSite((NativeSlotHandle*)site).SetFocus();
        }
        return (HWND__*)0;
    }

    /// <summary>
    /// Forwards the replacement text together with the selection range to apply after it.
    /// </summary>
    internal unsafe static void EqEditSetText(HclEqEditSiteProxy* proxy, ushort* lpszText, int nSelStart, int nSelEnd)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            string text;
            
            // Copies the native null-terminated UTF-16 text into a managed string before the call,
            // and the selection bounds pass through unchanged.
            text = new string((char*)lpszText);
            ResolveEqEditSite((NativeSlotHandle*)site).SetText(text, nSelStart, nSelEnd);
        }
    }

    internal unsafe static void EqEditSetSel(HclEqEditSiteProxy* proxy, int* nStart, int* nEnd)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            // The native side passes the selection bounds by pointer. They are read here and
            // passed by value, so nothing is written back through them.
            ResolveEqEditSite((NativeSlotHandle*)site).SetSel(*(int*)nStart, *(int*)nEnd);
        }
    }

    internal unsafe static void EqEditCopy(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            ResolveEqEditSite((NativeSlotHandle*)site).Copy();
        }
    }

    internal unsafe static void EqEditCut(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            ResolveEqEditSite((NativeSlotHandle*)site).Cut();
        }
    }

    internal unsafe static void EqEditPaste(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            ResolveEqEditSite((NativeSlotHandle*)site).Paste();
        }
    }

    /// <summary>
    /// Like the CanRedo, Undo, Redo and IsOverwriteMode callbacks below, this turns the managed
    /// bool into 1 or 0 for the native caller. It also reports 0 when no site is attached, so the
    /// caller cannot tell "no site" apart from "false".
    /// </summary>
    internal unsafe static int EqEditCanUndo(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).CanUndo())
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    internal unsafe static int EqEditCanRedo(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).CanRedo())
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    internal unsafe static int EqEditUndo(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).Undo())
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    internal unsafe static int EqEditRedo(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).Redo())
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    internal unsafe static int EqEditIsOverwriteMode(HclEqEditSiteProxy* proxy)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).IsOverwriteMode())
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Forwards a keyboard message to the managed site. A result of 1 means the site handled it,
    /// and 0 means it did not or no site is attached.
    /// </summary>
    internal unsafe static int EqEditRelayKeyMessage(HclEqEditSiteProxy* proxy, int uMsg, int wParam, int lParam)
    {
        HclEqEditSiteProxy* site;
        
        site = (HclEqEditSiteProxy*)((byte*)proxy + 4);
        if (TryResolveEqEditSite((NativeSlotHandle*)site) != null)
        {
            if (ResolveEqEditSite((NativeSlotHandle*)site).RelayKeyMessage(uMsg, wParam, lParam))
            {
                return 1;
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Performs the same handle-to-Target lookup as GetAppSiteCli, typed for the edit site.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclEqEditSiteCli ResolveEqEditSite(NativeSlotHandle* handle)
    {
        return (IHclEqEditSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Performs the identical lookup as ResolveEqEditSite. The callbacks use it for the presence
    /// test and then resolve again for the actual call.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclEqEditSiteCli TryResolveEqEditSite(NativeSlotHandle* handle)
    {
        return (IHclEqEditSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Only retargets the handle already in the slot, so it must follow allocation of that handle.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeSlotHandle* SetEqEditSiteCli(NativeSlotHandle* handle, IHclEqEditSiteCli eqEditSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = eqEditSite;

        return handle;
    }

    /// <summary>
    /// Frees the handle and then zeroes the slot, so later reads see 0 rather than the released
    /// handle value.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeEqEditHandle(NativeSlotHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Gives the target slot its own new GCHandle to the source's object instead of sharing the
    /// source handle, so source and target each need their own Free call. The target slot's
    /// previous value is overwritten, not freed.
    /// </summary>
    [SpecialName]
    internal unsafe static NativeSlotHandle* CopyEqEditHandle(NativeSlotHandle* target, NativeSlotHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    /// <summary>
    /// The Free and Copy pairs for the frame automation, frame site, view-scroll, preview and
    /// smart-tag slots follow the same pattern as the edit-site pair above.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeFrameAutomationHandle(NativeRefHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeRefHandle* CopyFrameAutomationHandle(NativeRefHandle* target, NativeRefHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void FreeFrameSiteHandle(NativeIntHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeIntHandle* CopyFrameSiteHandle(NativeIntHandle* target, NativeIntHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    /// <summary>
    /// Delegates all the work on the element vector to TidyElementVector.
    /// </summary>
    internal unsafe static void ReleaseDocumentHandle(std.ElementVector* vector)
    {
        TidyElementVector(vector);
    }

    /// <summary>
    /// The frame-site callbacks below resolve the managed frame site from offset 4 of the proxy and
    /// forward directly. They do not test the Target first, so they assume a frame site is
    /// attached.
    /// </summary>
    internal unsafe static void SetFrameLayoutType(HclFrameSiteProxy* proxy, int layoutType)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetActiveLayout(layoutType);
    }

    /// <summary>
    /// Converts the managed IntPtr window handle back to a native window pointer without changing
    /// its value.
    /// </summary>
    internal unsafe static HWND__* GetFrameWindowHandle(HclFrameSiteProxy* proxy)
    {
        return (HWND__*)GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetWindowHandle().ToPointer();
    }

    internal unsafe static void ActivateFrame(HclFrameSiteProxy* proxy)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).Activate();
    }

    /// <summary>
    /// The U1 marshalling returns the bool to native code as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CloseFrame2(HclFrameSiteProxy* proxy, int option)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).CloseFrame(option);
    }

    /// <summary>
    /// A null native name becomes an empty string, so the managed site receives a non-null
    /// workspace name.
    /// </summary>
    internal unsafe static void UpdateWorkspaceName(HclFrameSiteProxy* proxy, ushort* name)
    {
        string workspaceName;
        
        if (name == null)
        {
            workspaceName = "";
        }
        else
        {
            workspaceName = MarshalUtil.ToNetString(name);
        }
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).UpdateWorkspace(workspaceName);
    }

    internal unsafe static void SetFrameWindowState(HclFrameSiteProxy* proxy, int nWindowState)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetWindowState(nWindowState);
    }

    /// <summary>
    /// Maps a show command to one of three window states, then shows or hides the frame.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ApplyFrameShowCommand(HclFrameSiteProxy* proxy, int nCmdShow)
    {
        // Subtracting 1 makes the cases zero-based, so case 0 is nCmdShow 1, case 8 is nCmdShow 9,
        // and so on.
        switch (nCmdShow - 1)
        {
            // Values outside the listed cases leave the window state as it is. This includes
            // nCmdShow 0, which becomes case -1.
            default:
                break;
            // nCmdShow values 1, 9 and 10 select state 0.
            case 0:
            case 8:
            case 9:
                GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetWindowState(0);
                break;
            // nCmdShow values 2, 6, 7 and 11 select state 1. For example, nCmdShow 7 gives case 6,
            // sets state 1 and then shows the window.
            case 1:
            case 5:
            case 6:
            case 10:
                GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetWindowState(1);
                break;
            // Only nCmdShow 3 selects state 2.
            case 2:
                GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetWindowState(2);
                break;
            // nCmdShow values 4, 5 and 8 are listed but change no state. They still reach the show
            // call below with show set to true.
            case 3:
                break;
            case 4:
                break;
            case 7:
                break;
        }
        bool show;
        
        // Only 0 hides the window. Every other value shows it, including values with no state
        // mapping, and the managed ShowWindow result is returned.
        if (nCmdShow == 0)
        {
            show = false;
        }
        else
        {
            show = true;
        }
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).ShowWindow(show);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFrameWindowVisible(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).IsWindowVisible();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetFrameShowInPlaceActive(HclFrameSiteProxy* proxy, [MarshalAs(UnmanagedType.U1)] bool show)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetShowFrameInPlaceActive(show);
    }

    internal unsafe static void ArrangeFrameWindows(HclFrameSiteProxy* proxy, int type)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).ArrangeWindow(type);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool OpenDocumentFrame(HclFrameSiteProxy* proxy, uint openattr)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).OpenDocument(openattr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StartFrameFullScreen(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).StartFullScreen();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EndFrameFullScreen(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).EndFullScreen();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFrameFullScreen(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).IsFullScreen();
    }

    internal unsafe static void SetFrameHclView(HclFrameSiteProxy* proxy)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetHclView();
    }

    internal unsafe static void SetFramePageLayoutView(HclFrameSiteProxy* proxy)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetPageLayoutView();
    }

    internal unsafe static int GetEqBarHeight2(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetEqBarHeight();
    }

    internal unsafe static int GetEqBarVisibleLines2(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetEqBarVisibleLines();
    }

    internal unsafe static void SetEqBarVisibleLines2(HclFrameSiteProxy* proxy, int nLines)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetEqBarVisibleLines(nLines);
    }

    internal unsafe static int GetEqResizerHeight2(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetEqResizerHeight();
    }

    internal unsafe static void SetSplitPos2(HclFrameSiteProxy* proxy, int x, int y)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetSplitPos(x, y);
    }

    internal unsafe static void NeedsRecoverSplitHorz2(HclFrameSiteProxy* proxy, int height)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).NeedsRecoverSplitHorz(height);
    }

    internal unsafe static void NeedsRecoverSplitVert2(HclFrameSiteProxy* proxy, int width)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).NeedsRecoverSplitVert(width);
    }

    internal unsafe static void SetNameDefineText2(HclFrameSiteProxy* proxy, ushort* lpszText)
    {
        string text;
        
        text = MarshalUtil.ToNetString(lpszText);
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetNameDefineText(text);
    }

    internal unsafe static void SetStatusBarText2(HclFrameSiteProxy* proxy, ushort* lpszText)
    {
        string text;
        
        text = MarshalUtil.ToNetString(lpszText);
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).SetStatusBarText(text);
    }

    /// <summary>
    /// Unlike the other frame callbacks, this one checks that a frame site is attached and does
    /// nothing otherwise.
    /// </summary>
    internal unsafe static void SetProgressStatus(HclFrameSiteProxy* proxy, int value, ushort* text)
    {
        HclFrameSiteProxy* site;
        
        site = (HclFrameSiteProxy*)((byte*)proxy + 4);
        if (GetFrameSiteCli((NativeIntHandle*)site) != null)
        {
            // A null native string and an empty one both become String.Empty, so conversion runs
            // only when there is at least one character.
            if (text != null && *text != 0)
            {
                GetFrameSiteCli((NativeIntHandle*)site).ProgressStatus(value, MarshalUtil.ToNetString(text));
            }
            else
            {
                GetFrameSiteCli((NativeIntHandle*)site).ProgressStatus(value, String.Empty);
            }
        }
    }

    internal unsafe static void UpdateCaption2(HclFrameSiteProxy* proxy)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).UpdateCaption();
    }

    internal unsafe static void UpdateLayoutMode(HclFrameSiteProxy* proxy, EUpdateLayout layoutType)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).UpdateLayout((int)layoutType);
    }

    internal unsafe static void ShowWorkSpace2(HclFrameSiteProxy* proxy, int nID, [MarshalAs(UnmanagedType.U1)] bool show)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).ShowWorkSpace(nID, show);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsWorkSpaceVisible2(HclFrameSiteProxy* proxy, int nID)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).IsWorkSpaceVisible(nID);
    }

    /// <summary>
    /// Reads a raw native interface pointer stored 8 bytes into the proxy, directly after the
    /// managed handle slot. No GCHandle is involved and no reference is added.
    /// </summary>
    internal unsafe static TalretecFrameAutomation.IFrameAutomationSite* GetFrameAutomationSite(HclFrameSiteProxy* proxy)
    {
        return *(TalretecFrameAutomation.IFrameAutomationSite**)((byte*)proxy + 8);
    }

    internal unsafe static void ClearUserCatalog2(HclFrameSiteProxy* proxy)
    {
        GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).ClearUserCatalog();
    }

    internal unsafe static int GetDefaultPrecision2(HclFrameSiteProxy* proxy, int type, [MarshalAs(UnmanagedType.U1)] bool isShape)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).GetDefaultPrecision(type, isShape);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsInstalledAssistant2(HclFrameSiteProxy* proxy)
    {
        return GetFrameSiteCli((NativeIntHandle*)((byte*)proxy + 4)).IsInstalledAssistant();
    }

    /// <summary>
    /// Resolves a frame automation handle slot to its managed site interface.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IFrameAutomationSiteCli GetFrameAutomationSiteCli(NativeRefHandle* handle)
    {
        return (IFrameAutomationSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Resolves the frame-site slot that every frame callback above funnels through. It returns
    /// whatever Target the handle holds, including null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclFrameSiteCli GetFrameSiteCli(NativeIntHandle* handle)
    {
        return (IHclFrameSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Retargets the existing frame-site handle, so the slot must already hold an allocated handle.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeIntHandle* SetFrameSiteCli(NativeIntHandle* handle, IHclFrameSiteCli frameSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = frameSite;

        return handle;
    }

    /// <summary>
    /// The vector keeps three pointers: the first element at offset 0, the end of used elements at
    /// offset 4 and the end of storage at offset 8. Elements are 24 bytes each.
    /// </summary>
    internal unsafe static void AppendElement(std.ElementVector* vector, StringVector* element)
    {
        uint last;
        
        last = (uint)(*(int*)((byte*)vector + 4));
        // When the used end and the storage end differ there is room for one more element. The
        // element is built in place at the old end, and the end advances by one 24-byte element.
        if (*(int*)((byte*)vector + 8) != (int)last)
        {
            ConstructElement(last, element);
            *(int*)((byte*)vector + 4) += 24;
        }
        else
        {
            // A full vector goes through the growth path, which receives the current end as the
            // insertion point.
            AppendElementWithGrowth(vector, last, element);
        }
    }

    /// <summary>
    /// Picks a new capacity in elements: one and a half times the current storage, or _Newsize if
    /// that is larger.
    /// </summary>
    internal unsafe static uint GrowCapacity(std.ElementVector* vector, uint _Newsize)
    {
        // Capacity is the storage end minus the start, divided by the 24-byte element size.
        uint oldCapacity = (uint)(*(int*)((byte*)vector + 8) - *(int*)vector) / 24u;
        uint result;
        uint half = oldCapacity >> 1;
        // 178956970 is uint.MaxValue divided by 24, the largest element count whose byte size fits
        // in 32 bits, and the test keeps capacity plus half within it. For example, capacity 10
        // gives half 5 and result 15, so _Newsize 20 returns 20 and _Newsize 12 returns 15.
        if (oldCapacity <= 178956970u - half)
        {
            result = half + oldCapacity;
            if (result < _Newsize)
            {
                return _Newsize;
            }
            return result;
        }
        // When growing by half would pass the limit, the requested size is returned unchanged.
        return _Newsize;
    }

    /// <summary>
    /// Returns storage for _Count elements of 24 bytes each, or null when _Count is 0.
    /// </summary>
    internal unsafe static StringVector* AllocateElements(std.ElementAllocator* allocator, uint _Count)
    {
        uint byteCount = _Count * 24u;
        void* memory;
        // Counts above the 32-bit limit would make _Count * 24 wrap, so they request uint.MaxValue
        // bytes instead of the wrapped product.
        if (178956970u < _Count)
        {
            memory = AllocateBytes(uint.MaxValue);
        }
        else if (byteCount >= 4096u)
        {
            // Requests of 4096 bytes or more go through AllocateBytes, while smaller nonzero
            // requests use @new directly.
            memory = AllocateBytes(byteCount);
        }
        else if (byteCount != 0u)
        {
            memory = @new(byteCount);
        }
        else
        {
            memory = null;
        }
        return (StringVector*)memory;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void ReleaseViewScrollHandle(NativePreviewHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativePreviewHandle* CopyViewScrollHandle(NativePreviewHandle* target, NativePreviewHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void ReleasePreviewSiteHandle(NativeViewHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeViewHandle* CopyPreviewSiteHandle(NativeViewHandle* target, NativeViewHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void ReleasePreviewProxyHandle(NativeSiteHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeSiteHandle* CopyPreviewProxyHandle(NativeSiteHandle* target, NativeSiteHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    /// <summary>
    /// Clears the out pointer and returns a fixed negative status, so every interface query on this
    /// proxy fails.
    /// </summary>
    internal unsafe static int QueryPreviewSiteInterface(HclPreviewSiteProxy* proxy, _GUID* iid, void** ppObj)
    {
        *(int*)ppObj = 0;
        return -2147467262;
    }

    /// <summary>
    /// Returns a constant 1 and keeps no count, so the proxy's lifetime is not governed by AddRef
    /// and Release. The view-scroll and view-site pairs below behave the same way.
    /// </summary>
    internal unsafe static uint PreviewSiteAddRef(HclPreviewSiteProxy* proxy)
    {
        return 1u;
    }

    internal unsafe static uint PreviewSiteRelease(HclPreviewSiteProxy* proxy)
    {
        return 1u;
    }

    internal unsafe static void ClearPreviewState(HclPreviewSiteProxy* proxy)
    {
    }

    internal unsafe static void ApplyPreviewParameterSet(HclPreviewSiteProxy* proxy, ITalretecParameterSet* pSet)
    {
    }

    /// <summary>
    /// Retargets the preview-site handle, so as with the other setters the slot must already hold
    /// an allocated handle.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeViewHandle* SetPreviewSiteCli(NativeViewHandle* handle, IHclPreviewSiteCli previewSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = previewSite;

        return handle;
    }

    /// <summary>
    /// Retargets the preview proxy slot to a managed HclPreviewProxy object rather than to an
    /// interface.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeSiteHandle* SetPreviewProxy(NativeSiteHandle* handle, HclPreviewProxy previewProxy)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = previewProxy;

        return handle;
    }

    /// <summary>
    /// The smart-tag callbacks resolve the site from offset 4 and skip the call when no site is
    /// attached.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSmartTagOpen(HclSmartTagSiteProxy* proxy)
    {
        HclSmartTagSiteProxy* site;
        bool isOpen;
        
        // Defaults to false, so a proxy with no attached smart-tag site reports closed.
        isOpen = false;
        site = (HclSmartTagSiteProxy*)((byte*)proxy + 4);
        if (GetSmartTagSiteCli((NativeListHandle*)site) != null)
        {
            isOpen = GetSmartTagSiteCli((NativeListHandle*)site).IsOpen();
        }
        return isOpen;
    }

    internal unsafe static void HideSmartTag(HclSmartTagSiteProxy* proxy)
    {
        HclSmartTagSiteProxy* site;
        
        site = (HclSmartTagSiteProxy*)((byte*)proxy + 4);
        if (GetSmartTagSiteCli((NativeListHandle*)site) != null)
        {
            GetSmartTagSiteCli((NativeListHandle*)site).HideCtrl();
        }
    }

    internal unsafe static void DestroySmartTag(HclSmartTagSiteProxy* proxy)
    {
        HclSmartTagSiteProxy* site;
        
        site = (HclSmartTagSiteProxy*)((byte*)proxy + 4);
        if (GetSmartTagSiteCli((NativeListHandle*)site) != null)
        {
            GetSmartTagSiteCli((NativeListHandle*)site).DestroyCtrl();
        }
    }

    [SecuritySafeCritical]
    internal unsafe static IHclSmartTagSiteCli GetSmartTagSiteCli(NativeListHandle* handle)
    {
        return (IHclSmartTagSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativeListHandle* SetSmartTagSiteCli(NativeListHandle* handle, IHclSmartTagSiteCli smartTagSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = smartTagSite;

        return handle;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void ReleaseTagSiteHandle(NativeShapeHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeShapeHandle* CopyTagSiteHandle(NativeShapeHandle* target, NativeShapeHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static void ReleaseSmartTagHandle(NativeViewSiteHandle* handle)
    {
        ((GCHandle)new IntPtr(*(int*)handle)).Free();
        *(int*)handle = 0;
    }

    [SpecialName]
    internal unsafe static NativeViewSiteHandle* CopySmartTagHandle(NativeViewSiteHandle* target, NativeViewSiteHandle* source)
    {
        *(int*)target = ((IntPtr)GCHandle.Alloc(((GCHandle)new IntPtr(*(int*)source)).Target)).ToInt32();
        return target;
    }

    internal unsafe static int QueryViewScrollInterface(HclViewScrollSiteProxy* proxy, _GUID* iid, void** ppObj)
    {
        *(int*)ppObj = 0;
        return -2147467262;
    }

    internal unsafe static uint ViewScrollAddRef(HclViewScrollSiteProxy* proxy)
    {
        return 1u;
    }

    internal unsafe static uint ViewScrollRelease(HclViewScrollSiteProxy* proxy)
    {
        return 1u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSameViewScrollSite(HclViewScrollSiteProxy* proxy, IHclViewScrollSiteCli other)
    {
        // Compares by reference, so the result is true only when the slot's Target is the very
        // object passed in, or when both are null.
        return object.ReferenceEquals(TryGetViewScrollSiteCli((NativePreviewHandle*)((byte*)proxy + 4)), other);
    }

    /// <summary>
    /// Returns 1 only when a site is attached and its GetScrollInfo succeeds, and 0 otherwise.
    /// </summary>
    internal unsafe static int GetViewScrollInfo(HclViewScrollSiteProxy* proxy, int bar, tagSCROLLINFO* pInfo)
    {
        ScrollInfo scrollInfo;
        HclViewScrollSiteProxy* site;
        
        site = (HclViewScrollSiteProxy*)((byte*)proxy + 4);
        if (TryGetViewScrollSiteCli((NativePreviewHandle*)site) != null)
        {
            scrollInfo = new ScrollInfo();
            // The fields are copied into pInfo only when GetScrollInfo returns true. Offsets 8
            // through 24 hold nMin, nMax, nPage, nPos and nTrackPos of the Win32 SCROLLINFO
            // layout, and cbSize and fMask at offsets 0 and 4 are not touched.
            if (GetViewScrollSiteCli((NativePreviewHandle*)site).GetScrollInfo(bar, scrollInfo))
            {
                *(int*)((byte*)pInfo + 8) = scrollInfo.nMin;
                *(int*)((byte*)pInfo + 12) = scrollInfo.nMax;
                *(int*)((byte*)pInfo + 16) = scrollInfo.nPage;
                *(int*)((byte*)pInfo + 20) = scrollInfo.nPos;
                *(int*)((byte*)pInfo + 24) = scrollInfo.nTrackPos;
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Copies the same five SCROLLINFO fields from pInfo into a new ScrollInfo. The redraw argument
    /// is not passed to the managed site.
    /// </summary>
    internal unsafe static void SetViewScrollInfo(HclViewScrollSiteProxy* proxy, int bar, tagSCROLLINFO* pInfo, int redraw)
    {
        ScrollInfo scrollInfo;
        HclViewScrollSiteProxy* site;
        
        site = (HclViewScrollSiteProxy*)((byte*)proxy + 4);
        if (TryGetViewScrollSiteCli((NativePreviewHandle*)site) != null)
        {
            scrollInfo = new ScrollInfo();
            (scrollInfo).nMin = *(int*)((byte*)pInfo + 8);
            (scrollInfo).nMax = *(int*)((byte*)pInfo + 12);
            (scrollInfo).nPage = *(int*)((byte*)pInfo + 16);
            (scrollInfo).nPos = *(int*)((byte*)pInfo + 20);
            (scrollInfo).nTrackPos = *(int*)((byte*)pInfo + 24);
            GetViewScrollSiteCli((NativePreviewHandle*)site).SetScrollInfo(bar, scrollInfo);
        }
    }

    /// <summary>
    /// Builds the tooltip from the native null-terminated UTF-16 string, and only when a
    /// view-scroll site is attached.
    /// </summary>
    internal unsafe static void SetViewScrollTooltip(HclViewScrollSiteProxy* proxy, ushort* strTooltip)
    {
        HclViewScrollSiteProxy* site;
        
        site = (HclViewScrollSiteProxy*)((byte*)proxy + 4);
        if (TryGetViewScrollSiteCli((NativePreviewHandle*)site) != null)
        {
            string tooltip;
            
            tooltip = new string((char*)strTooltip);
            GetViewScrollSiteCli((NativePreviewHandle*)site).SetScrollTooltip(tooltip);
        }
    }

    /// <summary>
    /// Resolves the view-scroll slot for the actual calls made after the presence test.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclViewScrollSiteCli GetViewScrollSiteCli(NativePreviewHandle* handle)
    {
        return (IHclViewScrollSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Performs the identical lookup as GetViewScrollSiteCli, and callers use it for the presence
    /// test.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static IHclViewScrollSiteCli TryGetViewScrollSiteCli(NativePreviewHandle* handle)
    {
        return (IHclViewScrollSiteCli)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>
    /// Retargets the existing view-scroll handle in place rather than allocating one.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal unsafe static NativePreviewHandle* SetViewScrollSiteCli(NativePreviewHandle* handle, IHclViewScrollSiteCli viewScrollSite)
    {
        GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
        gcHandle.Target = viewScrollSite;

        return handle;
    }

    /// <summary>
    /// Fails every interface query with the same negative status as the preview and view-scroll
    /// stubs.
    /// </summary>
    internal unsafe static int QueryViewSiteInterface(HclViewSiteProxy* proxy, _GUID* iid, void** ppObj)
    {
        *(int*)ppObj = 0;
        return -2147467262;
    }

    internal unsafe static uint ViewSiteAddRef(HclViewSiteProxy* proxy)
    {
        return 1u;
    }

    internal unsafe static uint ViewSiteRelease(HclViewSiteProxy* proxy)
    {
        return 1u;
    }
}
