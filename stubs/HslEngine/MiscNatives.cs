// Stand-in for the remaining entry points of the native presentation engine (HslEngine) that
// HslAppModule's Module1 calls: the animation catalogue (none installed), the direction bit
// sets of an effect, the show preview frame, the UI image manager (draws nothing), the workspace
// manager, printers, and the C runtime and container helpers the wrapper's inlined code uses.
using System;
using System.Runtime.InteropServices;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives
    {
        // ---- animation catalogue: no effect presets are installed with the stand-in
        public static uint GetHslEntranceAnimationCount() => 0;
        public static uint GetHslEmphasisAnimationCount() => 0;
        public static uint GetHslLeaveAnimationCount() => 0;
        public static uint GetHslMotionAnimationCount() => 0;
        public static uint GetHslEntranceAnimationCount(int groupIndex) => 0;
        public static uint GetHslEmphasisAnimationCount(int groupIndex) => 0;
        public static uint GetHslLeaveAnimationCount(int groupIndex) => 0;
        public static uint GetHslMotionAnimationCount(int groupIndex) => 0;
        public static uint GetHslAnimationSupportedDirs(uint animationID) => 0;

        /// <summary>The effect speeds, slowest first, in milliseconds.</summary>
        static readonly uint[] s_Speeds = { 5000, 3000, 2000, 1000, 500 };
        public static int GetSpeedIndexByHslDur(uint dur) => Array.IndexOf(s_Speeds, dur);
        public static uint GetDurBySpeedIndex(uint index) => index < s_Speeds.Length ? s_Speeds[index] : 0;

        // a direction set is a bit set of HslDirection flags
        public static uint GetDirectionsCount(uint directions)
        {
            uint count = 0;
            for (uint d = directions; d != 0; d &= d - 1) count++;
            return count;
        }

        public static uint GetDirectionInDirectionsByIndex(uint directions, uint index)
        {
            for (int bit = 0; bit < 32; bit++)
            {
                if ((directions & (1u << bit)) == 0) continue;
                if (index-- == 0) return 1u << bit;
            }
            return 0;
        }

        public static int GetIndexInDirections(uint directions, HslDirection dir)
        {
            int index = 0;
            for (int bit = 0; bit < 32; bit++)
            {
                if ((directions & (1u << bit)) == 0) continue;
                if ((uint)dir == 1u << bit) return index;
                index++;
            }
            return -1;
        }

        /// <summary>The dictionary data file is not installed with the stand-in.</summary>
        public static int IsExistTalretecDic() => 0;

        // ---- show preview frame
        static Values Preview(CHslShowPagePreviewFrame* p) => NativeState.Of<Values>(p);
        public static void diw(CHslShowPagePreviewFrame* p, int pageIndex) { Preview(p)?.Set("Page", pageIndex); }
        public static bool diu(CHslShowPagePreviewFrame* p, int pageIndex) => Preview(p)?.Get("DelayLoad:" + pageIndex, false) ?? false;
        public static bool dit(CHslShowPagePreviewFrame* p, int pageIndex) => Preview(p)?.Get("Hide:" + pageIndex, false) ?? false;
        public static bool dis(CHslShowPagePreviewFrame* p, int pageIndex) => Preview(p)?.Get("AnimationTransition:" + pageIndex, false) ?? false;
        public static bool diq(CHslShowPagePreviewFrame* p, int pageIndex) => Preview(p)?.Get("Edited:" + pageIndex, false) ?? false;
        public static int dik(CHslShowPagePreviewFrame* p) => Preview(p)?.Get("PageCount", 0) ?? 0;
        public static int dij(CHslShowPagePreviewFrame* p) => Preview(p)?.Get("Page", -1) ?? -1;
        public static void dii(CHslShowPagePreviewFrame* p, bool isFixed) { Preview(p)?.Set("Fixed", isFixed); }
        public static bool dih(CHslShowPagePreviewFrame* p, HWND__* child)
        {
            Values v = Preview(p);
            if (v == null) return false;
            v.Set("Child", (IntPtr)child);
            return child != null;
        }

        // ---- UI image manager: the stand-in renders no bitmap
        public static CHslUIImageManager* dki(CHslFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.Owned<CHslUIImageManager>(ref f.UIImageManager, () => new Values());
        }
        public static HBITMAP__* dkp(CHslUIImageManager* p, int pageIndex, int width, int height, bool isFrame) => null;
        public static HBITMAP__* dko(CHslUIImageManager* p, int activeIndex, int width, int height, bool isHeader, bool isFooter, bool isSlideNum, bool dateTime) => null;
        public static HBITMAP__* dkm(CHslUIImageManager* p, int width, int height) => null;
        public static bool dkk(CHslUIImageManager* p) => NativeState.Of<Values>(p)?.Get("BackgroundImage", false) ?? false;
        public static int dkj(CHslUIImageManager* p, uint actionID) => NativeState.Of<Values>(p)?.Get("PictureEffectPreset:" + actionID, -1) ?? -1;

        // ---- workspace manager
        static Values Workspace(CHslWorkspaceManager* p) => NativeState.Of<Values>(p);
        static IHslWSItem* WorkspaceItem(CHslWorkspaceManager* p, string name)
        {
            Values v = Workspace(p);
            if (v == null) return null;
            IntPtr item = v.Get(name, IntPtr.Zero);
            if (item == IntPtr.Zero) v.Set(name, item = (IntPtr)NativeState.New<IHslWSItem>(new Values()));
            return (IHslWSItem*)item;
        }
        public static IHslWSItem* dtv(CHslWorkspaceManager* p) => WorkspaceItem(p, "AnimationBase");
        public static IHslWSItem* dtu(CHslWorkspaceManager* p) => WorkspaceItem(p, "UserCatalog");
        public static IHslWSItem* dtt(CHslWorkspaceManager* p) => WorkspaceItem(p, "SelectObjectBase");
        public static IHslWSItem* dts(CHslWorkspaceManager* p) => WorkspaceItem(p, "CommentBase");
        public static void dtw(CHslWorkspaceManager* p, int site) { Workspace(p)?.Set("UISite", site); }
        public static void cgv(CHslWorkspaceUISite* site) { GcRootCell.Free(ref *((int*)site + 1)); }

        // ---- sites the wrapper frees
        public static void bzw(HslAppModule.HslShowPreviewSiteProxy* site) { GcRootCell.Free(ref site->site); }

        // ---- printers
        public static void HslPrinterManager_InitDevModes(CHslPrinterManager* manager) { NativeState.Of<Values>(manager)?.Set("DevModesReady", true); }

        // ---- C runtime and containers
        /// <summary>GetLocalTime of the Windows API.</summary>
        public static void GetLocalTime(_SYSTEMTIME* time)
        {
            DateTime now = DateTime.Now;
            time->wYear = (short)now.Year; time->wMonth = (short)now.Month; time->wDayOfWeek = (short)now.DayOfWeek;
            time->wDay = (short)now.Day; time->wHour = (short)now.Hour; time->wMinute = (short)now.Minute;
            time->wSecond = (short)now.Second; time->wMilliseconds = (short)now.Millisecond;
        }

        public static void memmove(void* dest, void* source, uint count) => Buffer.MemoryCopy(source, dest, count, count);

        /// <summary>
        /// The C runtime function of this name never returns and ends the process through its
        /// invalid-parameter path, while this stub throws an ArgumentException that callers can
        /// catch.
        /// </summary>
        public static void _invalid_parameter_noinfo_noreturn() => throw new ArgumentException("invalid parameter");
        public static void ReportInvalidParameter() => throw new ArgumentException("invalid parameter");
        public static void ThrowOutOfRange() => throw new ArgumentOutOfRangeException("_Pos", "invalid vector<T> subscript");
        public static void ThrowElementsTooLong() => throw new OutOfMemoryException("vector<T> too long");
        public static void ThrowDesignDataTooLong() => throw new OutOfMemoryException("vector<T> too long");
        public static void ThrowStringsTooLong() => throw new OutOfMemoryException("vector<T> too long");

        /// <summary>Frees a container block; blocks of 4096 bytes or more were aligned, with the raw pointer 4 bytes below.</summary>
        static void FreeBlock(int first, int end)
        {
            if (first == 0) return;
            void* block = (void*)first;
            if ((uint)(end - first) >= 4096u) block = (void*)*(int*)(first - 4);
            delete(block, (uint)(end - first));
        }

        static void Tidy(void* vector)
        {
            int* v = (int*)vector;
            FreeBlock(v[0], v[2]);
            v[0] = v[1] = v[2] = 0;
        }

        public static void TidyIntVector(std.IntVector* v) => Tidy(v);
        public static void TidyElementVector(std.ElementVector* v) => Tidy(v);
        public static void TidyDesignDataVector(std.DesignDataVector* v) => Tidy(v);
        public static void TidyStringVector(std.VectorStorage* v)
        {
            int* p = (int*)v;
            for (int item = p[0]; item != 0 && item != p[1]; item += 4) DestroyTalretecString((CTalretecStringW*)item);
            Tidy(v);
        }
        public static void bsx(VectorBuffer* v) => Tidy(v);
        public static void FreeBufferMemory(uint block) { if (block != 0) delete((void*)block, 0); }
        public static void FreeMemoryBlockStorage(Talretec.Memory.MemoryBlock* block) { if (*(int*)block != 0) delete((void*)*(int*)block, 0); *(int*)block = 0; }
        public static void FreeTreeHeadNode(std.TreeHead* head) { int node = *((int*)head); if (node != 0) delete((void*)node, 0); *((int*)head) = 0; }
        public static void ReleaseStringNodeList(std.StringNodeBlock* block) { *((int*)block + 1) = 0; }

        public static void DestroyTalretecString(CTalretecStringW* s) => cmg(s);
        public static void DestroyNativeString(CTalretecStringW* s) => cmg(s);
        public static void DestroyImage(Talretec.Shape.Render.Image* image) { }
        public static void DestroyImageBufferList(Talretec.Memory.ImageBufferList* list) { }
        public static void DestroyFont(CTalretecFont* font) { }
        public static void DestroyFontHelper(CHslFontHelper* helper) { NativeState.Detach(helper); }
        public static void DestroyColorEffect(Talretec.Shape.ColorEffect* effect) { }
        public static void ClearParam(tagHNCPARAM* param) { *(int*)param = 0; }
        public static void DestroyNativeCell(Talretec.Memory.NativeCell* cell) { *(int*)cell = 0; }
        public static void DestroyDesignDataItem(CHslDesignData* item) { NativeState.Detach(item); }
        public static void DestroyElementItem(std.ElementItem* item, uint flags) { }

        // ---- OLE view of a frame app view: the stand-in has no OLE container
        public static CTalretecOleFrame* GetOuterOleFrame(int view) => null;
        public static ITalretecOleFrame* GetOleFrameInterface(CTalretecOleFrame* frame) => frame == null ? null : (ITalretecOleFrame*)frame;
        public static uint OleViewQueryInterface(int view, _GUID* iid, void** ppvObj) { *ppvObj = null; return 0x80004002; }
        public static uint OleViewAddRef(int view) => 1;
        public static uint OleViewRelease(int view) => 0;

        public static bool CreateFrameAppViewCore(CHslFrameAppView* view, HWND__* parent, HslViewStyle viewStyle, tagRECT* rect, IHslView* hslView)
        {
            Values v = NativeState.Of<Values>(view);
            if (v == null) return false;
            v.Set("Parent", (IntPtr)parent);
            v.Set("ViewStyle", (int)viewStyle);
            v.Set("View", (IntPtr)hslView);
            return true;
        }

        public static CHslTooltip* caz(CHslTooltip* memory) => memory->Construct();
    }
}
