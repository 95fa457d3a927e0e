// Stand-in for the flat native entry points of the office utility engine (TalretecOfficeUtil)
// that the BrineVo proxies call as NativeMethods.Xxx: construction and plain state of the
// ini, printer-list, search-history, speller, hanja, symbol-map and auto-fill helpers.
using System;
using TalretecOfficeUtil;
using TalretecOfficeUtil.Dictionary;
using N = TalretecOfficeUtil.Natives;

internal static unsafe partial class NativeMethods
{
    public static void* @new(uint size) => N.@new(size);
    public static void delete(void* p, uint size) => N.delete(p, size);

    /// <summary>Serial-number validation keeps no state until asked; this stand-in validates nothing.</summary>
    public static CValidateSN90* CValidateSN90_Construct(CValidateSN90* p) { *p = default; return p; }
    public static void CValidateSN90_Destruct(CValidateSN90* p) { *p = default; }

    /// <summary>Add-in fonts are a purchased extra: the stand-in never grants them.</summary>
    public static bool FontUtil_IsUsableAddInFont() => false;

    /// <summary>No add-in modules are installed here.</summary>
    public static uint AddonManagerUtil_GetEnabledModuleCount(int programType) => 0;

    /// <summary>No clip-art keyword index is installed here.</summary>
    public static int KeySearch_Init(int pid) => 0;

    // ---- printer list
    public static void PrinterListHelper_Init(PrinterListHelper* p, HWND__* owner, int load) { p->owner = owner; p->loaded = load; }
    public static void PrinterListHelper_RunAddPrintWizard(PrinterListHelper* p) { p->loaded = 0; }
    public static bool PrinterListHelper_ExecuteContextMenu(PrinterListHelper* p, int index, int ctrlId) => false;
    public static uint PrinterListHelper_GetPrinterType(PrinterListHelper* p, int index) => index >= 0 && index < PrinterListHelper.MaxPrinters ? p->types[index] : 0;
    public static void* PrinterListHelper_CreateSystemPrinterMenu(PrinterListHelper* p, int index) => null;
    public static int PrinterListHelper_GetVirtualIndex(PrinterListHelper* p, int index) => index >= p->realCount && index < p->realCount + p->virtualCount ? index - p->realCount : -1;
    public static void PrinterListHelper_Refresh(PrinterListHelper* p, int index) { p->loaded = 0; }
    public static void PrinterListHelper_DeleteVirtualPrinter(PrinterListHelper* p, int index, bool show) { if (PrinterListHelper_GetVirtualIndex(p, index) >= 0) p->virtualCount--; }
    public static void PrinterListHelper_SetDMDefaultSource(PrinterListHelper* p, int target, short source, short old)
    {
        if (target >= 0 && target < PrinterListHelper.MaxPrinters && p->defaultSource[target] == old) p->defaultSource[target] = source;
    }
    public static int PrinterListHelper_IsHaveVirtualPrinter(PrinterListHelper* p, int index) => p->virtualCount > 0 && index >= 0 && index < p->realCount ? 1 : 0;
    public static void PrinterListHelper_ClearVirtualPrinterPLCInfo(PrinterListHelper* p) { p->virtualCount = 0; }
    public static int PrinterListHelper_GetVirtualPrinterCount(PrinterListHelper* p) => p->virtualCount;
    public static void PrinterListHelper_SetVirtualPrinterCount(PrinterListHelper* p, int count) { p->virtualCount = count; }
    public static int PrinterListHelper_GetRealPrinterCount(PrinterListHelper* p) => p->realCount;
    public static void PrinterListHelper_ClearOrderedNativeNameList(PrinterListHelper* p) { for (int i = 0; i < PrinterListHelper.MaxPrinters; i++) p->types[i] = 0; }
    public static void PrinterListHelper_SetOrderedPrinterType(PrinterListHelper* p, int index, uint type) { if (index >= 0 && index < PrinterListHelper.MaxPrinters) p->types[index] = type; }
    public static void PrinterListHelper_SetLoaded(PrinterListHelper* p, int loaded) { p->loaded = loaded; }
    public static void PrinterListHelper_InitList(PrinterListHelper* p, int index) { p->realCount = Math.Max(p->realCount, index + 1); }
    public static void PrinterListHelper_InitPLCInfo(PrinterListHelper* p) { p->virtualCount = 0; }
    public static void PrinterListHelper_Destruct(PrinterListHelper* p) { p->owner = null; }

    // ---- search history removal: counts what is registered and what a run removes
    public static RemoveSearchHistory* RemoveSearchHistory_Create() => N.Alloc<RemoveSearchHistory>();
    public static int RemoveSearchHistory_Init(RemoveSearchHistory* p, ushort* workRegKey, HKEY__* root) { p->rootKey = (IntPtr)root; return 1; }
    public static int RemoveSearchHistory_Cleanup(RemoveSearchHistory* p) { *p = default; return 1; }
    public static int RemoveSearchHistory_Add(RemoveSearchHistory* p, uint id, ushort* name, int needRestart, ushort* iniPath, ushort* section, ushort* itemFmt, int check) => Add(p, check);
    public static int RemoveSearchHistory_Add(RemoveSearchHistory* p, uint id, ushort* name, int needRestart, ushort* regKey, HKEY__* root, ushort* itemFmt, int check) => Add(p, check);
    static int Add(RemoveSearchHistory* p, int check)
    {
        p->itemCount++;
        if (check != 0) p->checkedCount++;
        return 1;
    }
    public static int RemoveSearchHistory_ExcuteRemoveHistorySet(RemoveSearchHistory* p, void* set)
    {
        p->removedCount += p->checkedCount;
        p->checkedCount = 0;
        return p->removedCount;
    }

    /// <summary>Meanings of a hangul/hanja pair, one sector per field; only an opened dictionary has any.</summary>
    public static int HanjaDicManager_SearchMeaning(HanjaDicManager* p, ushort* hangul, ushort* hanja, std.StringVector* result) => p->opened != 0 && hangul != null ? (int)p->count : 0;
    /// <summary>Words of the hanja dictionary that match the source; none without the dictionary.</summary>
    public static int HanjaUtil_SearchMatchWord(ushort* source, int count, int inputType, std.WideString* result) => N.cwy() && source != null ? count : 0;

    // ---- roman / hanja managers (no dictionary file: opening fails)
    public static CTalretecRomanManager* RomanManager_Create() => N.Alloc<CTalretecRomanManager>();
    public static void RomanManager_Destruct(CTalretecRomanManager* p) { p->opened = 0; }
    public static bool RomanManager_IsSpellerDll(CTalretecRomanManager* p) => p->opened != 0;
    public static void RomanManager_Close(CTalretecRomanManager* p) { p->opened = 0; }
    public static ToHanjaManager* ToHanjaManager_Create() => N.Alloc<ToHanjaManager>();
    public static void ToHanjaManager_Destruct(ToHanjaManager* p) { p->opened = 0; }
    public static bool ToHanjaManager_Open(ToHanjaManager* p, int a, int b, bool c, bool d) => p->opened != 0;
    public static void ToHanjaManager_Close(ToHanjaManager* p) { p->opened = 0; }
    public static bool ToHanjaManager_IsOpened(ToHanjaManager* p) => p->opened != 0;
    public static void ToHanjaManager_UpdateUserDic(ToHanjaManager* p) { p->userDicVersion++; }
    /// <summary>Hanja of the national character set lie in the unified ideograph blocks.</summary>
    public static bool ToHanjaManager_IsKsHanja(ushort hanja) => N.cwi(hanja) != 0;
    public static ushort ToHanjaManager_GetOutcastKsHanja() => 0;
    public static ToHanjaNamesManager* ToHanjaNamesManager_Create() => N.Alloc<ToHanjaNamesManager>();
    public static void ToHanjaNamesManager_Destruct(ToHanjaNamesManager* p) { p->opened = 0; }
    public static bool ToHanjaNamesManager_Open(ToHanjaNamesManager* p, int a, bool b) => p->opened != 0;
    public static void ToHanjaNamesManager_Close(ToHanjaNamesManager* p) { p->opened = 0; }
    public static bool ToHanjaNamesManager_IsOpened(ToHanjaNamesManager* p) => p->opened != 0;

    // ---- spell managers
    public static SpellManager* SpellManager_Construct(SpellManager* p) { *p = default; return p; }
    public static void SpellManager_Destruct(SpellManager* p) { *p = default; }
    public static int SpellManager_SetCurrentItem(SpellManager* p, int item) { p->currentItem = item; return 1; }
    public static SpellOptionManager* SpellOptionManager_Construct(SpellOptionManager* p) { *p = default; return p; }
    public static void SpellOptionManager_Destruct(SpellOptionManager* p) { *p = default; }
    public static int SpellOptionManager_SetOption(SpellOptionManager* p, int index, int value)
    {
        if (index < 0 || index >= SpellOptionManager.OptionCount) return 0;
        p->options[index] = value;
        return 1;
    }
    public static int SpellOptionManager_GetWarnStringCount(SpellOptionManager* p, int index) => index >= 0 && index < SpellOptionManager.OptionCount ? p->warnStringCount[index] : -1;

    // ---- symbol code maps: one user code table manager, the other tables are not installed
    static UserCodeMapManager* s_UserCodeMap;
    public static bool SurrogateEnabled;
    public static void SymbolCodeMap_SetSurrogateEnabled(bool enabled) { SurrogateEnabled = enabled; }
    public static int SymbolMap_CreateHead(MapInitArgs* args) => args->head + 1;
    public static void* SymbolMap_GetAccessMgr(SymbolMapNative* map, int type)
    {
        if (type != 0) return null;
        if (s_UserCodeMap == null) s_UserCodeMap = N.Alloc<UserCodeMapManager>();
        return s_UserCodeMap;
    }
    public static void UserCodeMapManager_RemoveUserCodeTable(UserCodeMapManager* p, int index) { if (index >= 0 && index < p->tableCount) p->tableCount--; }
    public static void UserCodeMapManager_SaveUserCodeMap(UserCodeMapManager* p) { p->saved = p->tableCount; }

    // ---- table auto fill (its list file is not installed)
    public static TableAutoFillUtil* TableAutoFillUtil_Construct(TableAutoFillUtil* p) { *p = default; return p; }
    public static void TableAutoFillUtil_Destruct(TableAutoFillUtil* p) { *p = default; }
    public static bool TableAutoFillUtil_LoadData(TableAutoFillUtil* p) => p->loaded != 0;
}
