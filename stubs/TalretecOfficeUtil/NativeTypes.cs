// Stand-in for the native object types of the office utility engine (TalretecOfficeUtil) that the
// BrineVo wrappers hold by pointer. Each keeps the plain state its calls read and write.
using System;
using System.Runtime.InteropServices;

/// <summary>Auto-text (idiom) store; the wrapper reads the entry count at +12.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct CIdiomIME { public int saved; public int reserved1; public int reserved2; public int count; }

public struct ITalretecTFDriveItem { public int unused; }

/// <summary>A drive item: its URL and the number of entries its folder holds.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct CTalretecTFDriveItem
{
    public int childCount;
    public ushort* urlPath;

    public ushort* GetUrlPath() => urlPath;
}

public struct PrinterListHelperSiteProxy { public int unused; }

[StructLayout(LayoutKind.Sequential)]
public struct MapInitArgs { public int head; public int count; }

[StructLayout(LayoutKind.Sequential)]
public struct SymbolMapNative { public int head; public int count; }

namespace Talretec
{
    public struct IProgressEngineSite { public int unused; }
    public struct IProgressOkEngineSite { public int unused; }
}

namespace TalretecOfficeUtil
{
    public enum HanjaSearchType { }
    public enum HanjaInputType { }
    public enum ToHanjaOptionType { }
    public enum CloudServiceType { Dropbox = 0, GoogleDrive = 1, YandexDisk = 2 }

    public unsafe struct DicManager
    {
        public int nearlySearch, maxWordListCount, wildCardResultCount, validDicDataCount, dicCount;
        public ushort* keyword;
    }

    public struct EtcHanjaManager { public uint dicCount; public uint opened; }

    public struct HanjaDicManager { public int dicFound, opened, searchType; public uint count, sectorSize; }

    public struct HanjaParaphraseManager
    {
        /// <summary>Longest keyword the paraphrase search takes, in characters.</summary>
        public const int KeywordMax = 20;
        public int dicFound, opened;
    }

    public struct NetfficeUtil { public int session; }

    public struct CValidateSN90 { public byte unused; }

    public struct SpellManager { public int currentItem; }

    public unsafe struct SpellOptionManager
    {
        public const int OptionCount = 64;
        public fixed int options[OptionCount];
        public fixed int warnStringCount[OptionCount];
    }

    public struct TableAutoFillUtil { public int loaded; }

    public struct ToHanjaManager { public int opened, userDicVersion; }

    public struct ToHanjaNamesManager { public int opened; }

    public struct UserCodeMapManager { public int tableCount, saved; }

    public struct RemoveSearchHistory { public int itemCount, checkedCount, removedCount; public IntPtr rootKey; }

    public unsafe struct PrinterListHelper
    {
        public const int MaxPrinters = 64;
        public HWND__* owner;
        public int realCount, virtualCount, loaded;
        public fixed uint types[MaxPrinters];
        public fixed short defaultSource[MaxPrinters];
    }

    namespace Dictionary
    {
        public struct CTalretecRomanManager { public int opened; }
    }

    public struct ITalretecFontListInfo { public int unused; }

    public struct ITalretecVfsShellPidl { public int unused; }

    public enum EParseType { PT_USA, PT_DOUBLE_X_OPEN }
}
