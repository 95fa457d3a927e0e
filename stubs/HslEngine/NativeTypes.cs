// Stand-in for the native object types of the presentation engine (HslEngine) that HslAppModule
// holds by pointer: the app, its frames and the managers a frame owns, the engine's interfaces
// (IHsl*) and the handles and records it passes along. Each keeps, in a managed state object it
// finds through its first field, the plain state the wrapper's calls read and write.
using System.Runtime.InteropServices;
using HslEngine;
using TalretecOfficeUtil;

public struct HBITMAP__ { public int unused; }
public unsafe struct _GUID { public uint Data1; public ushort Data2, Data3; public fixed byte Data4[8]; }
/// <summary>
/// Win32's SYSTEMTIME declares all eight members as WORD, which is unsigned 16-bit, but this stub
/// makes them signed short. The size and layout are the same, 16 bytes, but any value above 32767
/// reads negative here.
/// </summary>
public struct _SYSTEMTIME { public short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; }
public struct _HSLSYSTEMTIME { public short wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond, wMilliseconds; }
public struct CTalretecFont { public int unused; }
public struct CTalretecParam { public int unused; }
public struct tagHNCPARAM { public int unused; }
public struct tagFONTDESC { public int unused; }
public struct tagAX_ATTR_ITEM { public int unused; }
public struct ITalretecOleFrame { public int unused; }
public struct CTalretecOleFrame { public int unused; }
public struct IClipboardSite { public int unused; }
public struct VectorBuffer { public int unused; }
public struct NativeVector
{
    public int m_First, m_Last, m_End;
    /// <summary>Elements are pointers, 4 bytes each.</summary>
    public uint Size() => (uint)(m_Last - m_First) / 4;
}

// gcroot cells: a GCHandle kept as a 32-bit value
public struct NativeValueA { public int handle; }
public struct NativeValueB { public int handle; }
public struct NativeValueC { public int handle; }
public struct NativeValueD { public int handle; }
public struct NativeValueE { public int handle; }
public struct NativeValueF { public int handle; }
public struct NativeValueG { public int handle; }
public struct NativeValueH { public int handle; }
public struct NativeValueI { public int handle; }
public struct NativeValueJ { public int handle; }
public struct NativeValueK { public int handle; }
public struct NativeValueL { public int handle; }
public struct NativeValueM { public int handle; }
public struct NativeValueHolderA { public int handle; }
public struct NativeValueHolderB { public int handle; }
public struct NativeHandleValue { public int handle; }
public struct NativeSlotValue { public int handle; }
public struct NativeObjectRef { public int handle; }

// engine interfaces
public struct IHslFrame { public int vtable; }
public struct IHslAppSite { public int vtable; }
public struct IHslFrameSite { public int vtable; }
public struct IHslView { public int vtable; }
public struct IHslViewUI { public int vtable; }
public struct IHslViewScroll { public int vtable; }
public struct IHslViewUpdate { public int vtable; }
public struct IHslViewZoomSite { public int vtable; }
public struct IHslRuler { public int vtable; }
public struct IHslRulerUpdate { public int vtable; }
public struct IHslNotifyPropertyChanged { public int vtable; }
public struct IHslEditorViewSite { public int vtable; }
public struct IHslToolTipCtrl { public int vtable; }
public unsafe struct IHslMarker
{
    public int state;
    Values V { get { fixed (IHslMarker* p = &this) return NativeState.Of<Values>(p); } }
    public void ChgViewShowStyle(HslViewShowStyle style, uint value) { V?.Set("ViewShowStyle:" + style, value); }
}
public struct IHslAxObjectManager { public int vtable; }
public struct IHslRehearsalManager { public int vtable; }
public struct IHslWSItem { public int vtable; }
public struct IHslDocTemplate { public int vtable; }
public struct IHslFrameShowManager { public int vtable; }

// engine objects
[StructLayout(LayoutKind.Sequential, Size = 140)] public struct CHslFrame { public int state; }
public struct CHslBaseFrame { public int vtable; }
public struct CHslApp { public int state; }
public struct CHslUIHelper { public int state; }
public struct CHslRulerUpdate { public int vtable; }
public struct CHslSmartTagCtrl { public int vtable; }
public unsafe struct CHslAxAttrItem
{
    public int state;
    Values V { get { fixed (CHslAxAttrItem* p = &this) return NativeState.Of<Values>(p); } }
    public int GetAttrItemType() => V?.Get("Type", 0) ?? 0;
    public void SetValueInt(int value) { V?.Set("Value", value); }
    public void SetValueFloat(double value) { V?.Set("Value", value); }
    public void SetValueBool(int value) { V?.Set("Value", value != 0); }
    public void SetValueEnum(int value) { V?.Set("Value", value); }
    public void SetValueFont(tagFONTDESC* font) { V?.Set("Font", (System.IntPtr)font); }
    /// <summary>The stand-in shows no font dialog, so no font is chosen.</summary>
    public bool ChooseCommonFont(HWND__* parent) => false;
}
public unsafe struct CHslAxAttrItems
{
    public int state;
    System.Collections.Generic.List<System.IntPtr> Items { get { fixed (CHslAxAttrItems* p = &this) return NativeState.Of<System.Collections.Generic.List<System.IntPtr>>(p); } }
    public int GetCount() => Items?.Count ?? 0;
    public tagAX_ATTR_ITEM* GetAxAttrItem(int index)
    {
        var items = Items;
        return items != null && index >= 0 && index < items.Count ? (tagAX_ATTR_ITEM*)items[index] : null;
    }
}
public unsafe struct CHslAxPropertyContainer
{
    public int state;
    public CHslAxAttrItems* m_Items;
    public CHslAxAttrItems* GetAttrItems()
    {
        if (m_Items == null) m_Items = NativeState.New<CHslAxAttrItems>(new System.Collections.Generic.List<System.IntPtr>());
        return m_Items;
    }
    public void ClearAxAttrItems() { NativeState.Of<System.Collections.Generic.List<System.IntPtr>>(m_Items)?.Clear(); }
}
public struct CHslShowPagePreviewFrame { public int state; }
public unsafe struct CHslFramePresentator
{
    public int state;
    public IHslMarker* m_Marker;
    public IHslFrameShowManager* m_ShowManager;
    public void* m_Site;
    public IHslMarker* GetMarker()
    {
        if (m_Marker == null) m_Marker = NativeState.New<IHslMarker>(new Values());
        return m_Marker;
    }
    public IHslFrameShowManager* GetShowManager()
    {
        if (m_ShowManager == null) m_ShowManager = NativeState.New<IHslFrameShowManager>(new Values());
        return m_ShowManager;
    }
    public void SetPresentatorSite(void* site) { m_Site = site; }
}
public unsafe struct CHslPrinter
{
    public System.IntPtr m_PrinterName, m_DriverName, m_PortName, m_Comment;
    public uint m_Status;
    public short m_DefaultOrientation, m_DefaultSource;
    public short m_Copies;
    public bool m_Collate;
    public int m_PDFView;
    public int m_Virtual, m_VirtualIndex;
    public bool m_DevModeCommitted;
    /// <summary>The stand-in shows no driver dialog: cancelled.</summary>
    public int DoPrinterPropertyDlg(HWND__* parent) => 0;
    public void SetVirtualPrinter(int isVirtual, int index, short defaultSource) { m_Virtual = isVirtual; m_VirtualIndex = index; m_DefaultSource = defaultSource; }
    public short GetMaxCopies() => 9999;
    public void CommitDevMode() { m_DevModeCommitted = true; }
    public void SetPDFView(int isPDF) { m_PDFView = isPDF; }
    public void SetCollate(bool collate) { m_Collate = collate; }
    public void SetCopies(short copies) { m_Copies = copies; }
}
public struct CHslPrinterManager { public int state; }
public unsafe struct CHslShowControlManager
{
    public int state;
    Values V { get { fixed (CHslShowControlManager* p = &this) return NativeState.Of<Values>(p); } }
    public bool IsShowRunning() => V?.Get("Running", false) ?? false;
    public int GetPageCount() => V?.Get("PageCount", 0) ?? 0;
    public int GetShowBeginIndex() => V?.Get("BeginIndex", 0) ?? 0;
    public int GetViewSize(bool isWidth) => V?.Get(isWidth ? "Width" : "Height", 0) ?? 0;
    public int GetWorkingPageIndex() => V?.Get("WorkingPage", 0) ?? 0;
    /// <summary>Remote events: the stand-in keeps the last one.</summary>
    public void DispatchEvent(int type, int data1, int data2) { V?.Set("LastEvent", type); }
    public void SetSiteShowControlManager(void* site) { V?.Set("Site", (System.IntPtr)site); }
}
public unsafe struct CHslThemeManager
{
    public enum ThemeType { }
    public int state;
    System.Collections.Generic.Dictionary<ThemeType, System.Collections.Generic.List<string>> Themes
    { get { fixed (CHslThemeManager* p = &this) return NativeState.Of<System.Collections.Generic.Dictionary<ThemeType, System.Collections.Generic.List<string>>>(p); } }
    System.Collections.Generic.List<string> List(ThemeType type) =>
        Themes != null && Themes.TryGetValue(type, out var l) ? l : new System.Collections.Generic.List<string>();
    public int GetDefaultThemeIndex() => 0;
    /// <summary>No theme files are installed with the stand-in; the list stays empty.</summary>
    public void OnFlagLoadTheme(ThemeType type) { if (Themes != null && !Themes.ContainsKey(type)) Themes[type] = new System.Collections.Generic.List<string>(); }
    public uint GetThemeCount(ThemeType type) => (uint)List(type).Count;
    public System.IntPtr GetThemeName(ThemeType type, uint index) => index < List(type).Count ? (System.IntPtr)TalretecOfficeUtil.Natives.Str(System.IO.Path.GetFileNameWithoutExtension(List(type)[(int)index])) : System.IntPtr.Zero;
    public System.IntPtr GetThemePath(ThemeType type, uint index) => index < List(type).Count ? (System.IntPtr)TalretecOfficeUtil.Natives.Str(List(type)[(int)index]) : System.IntPtr.Zero;
    public void Destroy() { Themes?.Clear(); }
}
public struct CHslEditorViewSite { public int vtable; }
public struct CHslDesignList
{
    public int m_CategoryType;
    public int m_SelectedIndex;
    public bool m_CategoryChanged;
    public bool m_UpdateUserCategory;
    public int GetCategoryType() => m_CategoryType;
    public void SetCategoryType(int type) { m_CategoryType = type; }
    public int GetSelectedIndex() => m_SelectedIndex;
    public void SetSelectedIndex(int index) { m_SelectedIndex = index; }
    public bool IsCategoryChanged() => m_CategoryChanged;
    public void SetCategoryChanged(bool changed) { m_CategoryChanged = changed; }
    public bool IsUpdateUserCategory() => m_UpdateUserCategory;
    public void ResetUpdateUserCategory() { m_UpdateUserCategory = false; }
}
[StructLayout(LayoutKind.Sequential, Size = 36)] public struct CHslDesignData { public int state; }
public unsafe struct CHslTooltip
{
    public int vtable;
    public CHslTooltip* Construct() { vtable = 0; fixed (CHslTooltip* p = &this) return p; }
}
public struct CHslWorkspaceManager { public int state; }
public struct CHslWorkspaceUISite { public int vtable; }
public struct CHslUserSoundList
{
    public int m_Count;
    public bool m_Changed;
    public uint GetUserSoundCount() => (uint)m_Count;
    public bool IsChangedUserSoundList() => m_Changed;
    public void SetChangedUserSoundList(bool changed) { m_Changed = changed; }
}
public struct CHslUIImageManager { public int state; }
public struct CHslNotifyPropertyChanged { public int vtable; }
public struct CHslFontHelper { public int state; }
public struct CHslTextFontHelper { public int state; }
public struct CHslTextFontNames { public int state; }
public struct CHslNewPresentatorNoteView
{
    public int m_ScrollX, m_ScrollY, m_Zoom;
    /// <summary>The note view scrolls vertically (bar 1) only.</summary>
    public int SupportScroll(byte bar) => bar == 1 ? 1 : 0;
    public void OnScroll(uint code, uint pos, int bar) { if (bar == 1) m_ScrollY = (int)pos; else m_ScrollX = (int)pos; }
    public int GetZoomValue() => m_Zoom == 0 ? 100 : m_Zoom;
}
public struct CHslPresentatorMainView
{
    public int m_TransitionDelay;
    public int IsTransitionDelay() => m_TransitionDelay;
}
public struct CHslDrawTemplateMgr { public int state; }
public unsafe struct CHslCommonTemplateMgr
{
    public int state;
    public int m_Downloaded;
    public void Destroy() { m_Downloaded = 0; }
    /// <summary>The stand-in has no download store, so no content is loaded.</summary>
    public int LoadDownloadContents() => m_Downloaded;
}
public struct CHslFrameAppView { public int state; }
public struct CHslLayoutManager { public int state; }
public struct CHslViewUpdate { public int vtable; }
public struct CHslViewZoomSite { public int vtable; }
public struct HslViewSite { public int vtable; }
public struct CUSS { public NativeVector m_VectorWSItem; }
public unsafe struct CUSSHolder
{
    public CUSS m_USS;
    static CUSSHolder* s_Instance;
    /// <summary>The process-wide user sound store.</summary>
    public static CUSSHolder* GetInstance()
    {
        if (s_Instance == null) s_Instance = (CUSSHolder*)TalretecOfficeUtil.Natives.@new((uint)sizeof(CUSSHolder));
        return s_Instance;
    }
    public CUSS* Get() { fixed (CUSS* p = &m_USS) return p; }
}
public struct FrameAppView
{
    public int state;
    public struct XTalretecOleView { public int vtable; }
}

namespace Show
{
    public struct CHslShowNavigator
    {
        public int m_PageCount, m_CurrentPage;
        public uint GetPageCount() => (uint)m_PageCount;
        public uint GetCurrentPageIndex() => (uint)m_CurrentPage;
    }
}

/// <summary>The private clipboard formats the engine registers, numbered in the registered-format range.</summary>
public static class AppModuleGlobals
{
    static uint s_Next = 0xC100;
    static uint Register() => s_Next++;
    public static readonly uint CHSL_CLIPBOARD_ALIGNLEFT = Register(), CHSL_CLIPBOARD_ALIGNRIGHT = Register(),
        CHSL_CLIPBOARD_ALIGNTOP = Register(), CHSL_CLIPBOARD_ALIGNBOTTOM = Register(), CHSL_CLIPBOARD_HORZCENTER = Register(),
        CHSL_CLIPBOARD_VERTCENTER = Register(), CHSL_CLIPBOARD_WIDTHASIS = Register(), CHSL_CLIPBOARD_WIDTHFIT = Register(),
        CHSL_CLIPBOARD_HEIGHTASIS = Register(), CHSL_CLIPBOARD_HEIGHTFIT = Register(), CHSL_CLIPBOARD_DIST_HORZ = Register(),
        CHSL_CLIPBOARD_DIST_VERT = Register(), CHSL_CLIPBOARD_TOLEFT = Register(), CHSL_CLIPBOARD_TORIGHT = Register(),
        CHSL_CLIPBOARD_TOTOP = Register(), CHSL_CLIPBOARD_TOBOTTOM = Register();
}

namespace Show
{
    public struct IHslShowMarker { public int state; }
}
