// Stand-in for the native entry points of the office utility engine (TalretecOfficeUtil) that the
// BrineVo wrappers call as Module1.xyz(...): memory, string copies and the dictionary, value-format,
// hanja, auto-text, cloud-drive and trial helpers. Objects keep plain state in their own memory;
// no dictionary or drive data is installed here, so lookups find nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        protected Natives() { }

        static readonly Dictionary<string, IntPtr> s_Strings = new Dictionary<string, IntPtr>();

        /// <summary>Engine-owned copy of a text; lives as long as the process, like static native storage.</summary>
        public static ushort* Str(string text)
        {
            if (text == null) return null;
            lock (s_Strings)
            {
                if (!s_Strings.TryGetValue(text, out IntPtr p))
                    s_Strings[text] = p = Marshal.StringToHGlobalUni(text);
                return (ushort*)p;
            }
        }

        public static string Text(ushort* p) => p == null ? null : new string((char*)p);

        public static T* Alloc<T>() where T : unmanaged => (T*)@new((uint)sizeof(T));

        // ---- memory and module
        public static void* @new(uint size)
        {
            IntPtr p = Marshal.AllocHGlobal((int)Math.Max(size, 1u));
            // Unlike C++ operator new, which leaves a new block's contents indeterminate, this
            // stub zeroes every byte of the block it hands out.
            for (int i = 0; i < size; i++) ((byte*)p)[i] = 0;
            return (void*)p;
        }
        public static void delete(void* p, uint size) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
        public static void cmu(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ModuleHandle cki() => Assembly.GetCallingAssembly().ManifestModule.ModuleHandle;
        public static void bbd(void* target, void* source) { *(int*)target = *(int*)source; }
        public static void bbc(void* target) { *(int*)target = 0; }
        /// <summary>CTalretecStringW: its first field is the buffer; copying duplicates the text.</summary>
        public static void ckm(void* target, void* source)
        {
            string text = *(ushort**)source == null ? null : new string((char*)*(ushort**)source);
            cmg(target);
            *(ushort**)target = text == null ? null : (ushort*)Marshal.StringToHGlobalUni(text);
        }
        public static void cmg(void* target) { cmu(*(void**)target); *(void**)target = null; }

        // ---- DicManager
        public static DicManager* coq(DicManager* p) { *p = default; return p; }
        public static void cop(DicManager* p) { cmu(p->keyword); p->keyword = null; }
        public static ushort* com(DicManager* p, int index) => null;
        public static void coj(DicManager* p) { p->dicCount = 0; p->validDicDataCount = 0; }
        /// <summary>The caller frees the copy with delete.</summary>
        public static ushort* cog(DicManager* p) => (ushort*)Marshal.StringToHGlobalUni(p->keyword == null ? "" : new string((char*)p->keyword));
        public static int cof(DicManager* p) => p->nearlySearch;
        public static int coe(DicManager* p) => p->maxWordListCount;
        public static void coa(DicManager* p, int nearly) { p->nearlySearch = nearly; }
        public static void cnx(DicManager* p) { p->wildCardResultCount = 0; }
        public static int cnu(DicManager* p) => p->wildCardResultCount;
        public static int cnr(DicManager* p) => p->validDicDataCount;

        // ---- EtcHanjaManager
        public static EtcHanjaManager* cpa() { return Alloc<EtcHanjaManager>(); }
        public static void coz(EtcHanjaManager* p) { p->opened = 0; }
        public static uint coy(EtcHanjaManager* p) => p->dicCount;
        public static bool cow(EtcHanjaManager* p, uint index, bool useExt32)
        {
            if (index >= p->dicCount) return false;
            p->opened |= 1u << (int)index;
            return true;
        }
        public static void cov(EtcHanjaManager* p) { p->opened = 0; }
        public static bool cou(EtcHanjaManager* p, uint index) => index < 32 && (p->opened & (1u << (int)index)) != 0;

        // ---- HanjaDicManager / HanjaParaphraseManager (no dictionary file here: opening fails)
        public static HanjaDicManager* cvm() => Alloc<HanjaDicManager>();
        public static void cvl(HanjaDicManager* p) { p->opened = 0; }
        public static bool cvk(HanjaDicManager* p, int a, int b) => (p->opened = p->dicFound) != 0;
        public static void cvj(HanjaDicManager* p) { p->opened = 0; }
        public static bool cvi(HanjaDicManager* p) => p->opened != 0;
        public static uint cvg(HanjaDicManager* p) => p->count;
        public static uint cvb(HanjaDicManager* p) => p->sectorSize;
        public static void cux(HanjaDicManager* p, HanjaSearchType type) { p->searchType = (int)type; }
        public static HanjaParaphraseManager* cwb() => Alloc<HanjaParaphraseManager>();
        public static void cwa(HanjaParaphraseManager* p) { p->opened = 0; }
        public static void cvz(HanjaParaphraseManager* p, int a, int b) { p->opened = p->dicFound; }
        public static void cvy(HanjaParaphraseManager* p) { p->opened = 0; }
        public static bool cvx(HanjaParaphraseManager* p) => p->opened != 0;
        public static bool cvw(HanjaParaphraseManager* p, std.StringVector* list) => p->opened != 0;
        public static bool cvv(HanjaParaphraseManager* p, std.StringVector* list) => p->opened != 0;
        public static int cvn() => HanjaParaphraseManager.KeywordMax;
        public static void beb(std.StringVector* v) { std.StringVector.Destroy(v); }

        // ---- HanjaUtil: Unicode blocks are real; radical and stroke tables come with the dictionary
        static readonly Dictionary<int, bool> s_ToHanjaOptions = new Dictionary<int, bool>();
        public static bool cwy() => false;
        public static bool cwx(HanjaInputType type) => false;
        public static uint cww() => 0;
        public static uint cwv(int radicalNumber) => 0;
        public static uint cwt(uint radicalIndex) => 0;
        public static uint cws(uint strokes) => 0;
        public static int cwr(uint radicalIndex) => 0;
        public static int cwp(uint radicalIndex, uint strokesIndex) => 0;
        public static uint cwn() => 0;
        public static uint cwl(uint totalStrokesIndex) => 0;
        public static bool cwj(ushort ch) => cwi(ch) != 0;
        /// <summary>1 unified ideographs, 2 extension A, 3 compatibility ideographs, 0 none.</summary>
        public static int cwi(ushort ch) => ch >= 0x4E00 && ch <= 0x9FFF ? 1 : ch >= 0x3400 && ch <= 0x4DBF ? 2 : ch >= 0xF900 && ch <= 0xFAFF ? 3 : 0;
        public static int cwg(ToHanjaOptionType option) { lock (s_ToHanjaOptions) return s_ToHanjaOptions.TryGetValue((int)option, out bool on) && on ? 1 : 0; }
        public static bool cwf(ToHanjaOptionType option, bool value) { lock (s_ToHanjaOptions) s_ToHanjaOptions[(int)option] = value; return true; }

        // ---- auto text (CIdiomIME keeps its entry count at +12)
        public static void cwz(CIdiomIME* p) { p->saved = p->count; }
        public static int cxc(CIdiomIME* p, int index)
        {
            if (index < 0 || index >= p->count) return 0;
            p->count--;
            return 1;
        }

        // ---- trial dialog time and assistant
        public static ulong TrialDlgHideTime;
        public static void cxx(ulong time) { TrialDlgHideTime = time; }
        public static void cxw() { TrialDlgHideTime = 0; }
        public static bool cxn() => false;

        // ---- NetfficeUtil: the cloud-drive sign-in service; no server here, so no session comes up
        public static NetfficeUtil* czw(NetfficeUtil* p) { *p = default; return p; }
        public static void czx(NetfficeUtil* p) { p->session = 0; }
        public static int czv(NetfficeUtil* p) => p->session;
        public static int czq(NetfficeUtil* p, bool isConnected) => isConnected ? p->session : 0;
        public static ushort* czo(NetfficeUtil* p) => null;
        public static CTalretecTFDriveItem* czm(NetfficeUtil* p) => null;
        public static CTalretecTFDriveItem* czl(NetfficeUtil* p) => null;
        public static void czj(NetfficeUtil* p) { p->session = 0; }
        public static int czi(NetfficeUtil* p) => p->session;
        public static ushort* czh(NetfficeUtil* p) => null;
        public static ushort* czf(NetfficeUtil* p) => null;
        public static ushort* cze(NetfficeUtil* p) => null;
        public static int cyy(NetfficeUtil* p, ITalretecTFDriveItem* item) => 0;
        public static int cyx(NetfficeUtil* p, ITalretecTFDriveItem* item) => 0;
        public static int cyv(NetfficeUtil* p) => 0;
        public static bool cyu(NetfficeUtil* p) => p->session != 0;
        public static void cyt(NetfficeUtil* p) { p->session = 0; }
        public static int cys(NetfficeUtil* p, uint knownVfsId) => p->session;
        public static int cyr(NetfficeUtil* p) => p->session;
        public static bool cyq(NetfficeUtil* p) => true;
        public static int cyo(NetfficeUtil* p) => 0;
        public static int cyn(NetfficeUtil* p) => 1;
        public static bool cyl(NetfficeUtil* p, ITalretecTFDriveItem* item) => false;
        public static bool cyd(NetfficeUtil* p) => p->session != 0;
        public static int dhd(NetfficeUtil* p, ITalretecTFDriveItem* item) => item == null ? 0 : ((CTalretecTFDriveItem*)item)->childCount;
        /// <summary>1 when the drive holds the file; nothing is reachable without a session.</summary>
        public static int NetfficeFileExists(NetfficeUtil* p, ushort* driveLetter, ushort* path) => p->session != 0 && path != null ? 1 : 0;
        public static ushort* NetfficeDriveUrl(NetfficeUtil* p) => null;
        public static int dhc(NetfficeUtil* p, ITalretecTFDriveItem* item) => item == null ? 0 : ((CTalretecTFDriveItem*)item)->childCount;
    }
}
