// Stand-in for the translate manager of the native spreadsheet engine (HclEngine) behind
// HclAppModule.TranslateManager. The wrapper reads its fields at fixed offsets (amounts at
// +28..+40, progress at +144, state at +152, type at +156, last error at +168, lengths at
// +180/+184). Translation is a paid network service: the stand-in has no certified product, no
// payment and no service, so a translation never starts and ends in the error state.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HclEngine;
using TalretecOfficeUtil;

[StructLayout(LayoutKind.Explicit, Size = 192)]
public struct CHclTranslateManager
{
    [FieldOffset(0)] public int state;
    [FieldOffset(28)] public int TotalAmount;
    [FieldOffset(32)] public int RemainAmount;
    [FieldOffset(36)] public int TotalChargedAmount;
    [FieldOffset(40)] public int RemainChargedAmount;
    /// <summary>The translate items: a vector whose element count the wrapper reads at +4.</summary>
    [FieldOffset(48)] public int ItemsFirst;
    [FieldOffset(52)] public int ItemsCount;
    [FieldOffset(144)] public double Progress;
    [FieldOffset(152)] public int State;
    [FieldOffset(156)] public int Type;
    [FieldOffset(160)] public int DocumentLanguage;
    [FieldOffset(164)] public int TranslateLanguage;
    [FieldOffset(168)] public int LastErrorCode;
    [FieldOffset(172)] public int ErrorState;
    [FieldOffset(176)] public int UpdateResult;
    [FieldOffset(180)] public int TranslatedLength;
    [FieldOffset(184)] public int TranslatedLengthLimit;
}

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        /// <summary>The translate states: none, ready (items added), connecting (session created), translating, error, done, cancelling.</summary>
        public const int TranslateNone = 0, TranslateReady = 1, TranslateConnecting = 2, TranslateRunning = 3, TranslateError = 4, TranslateDone = 5, TranslateCanceling = 6;
        /// <summary>The error a refused translation reports: the product is not certified for the paid service.</summary>
        public const int TranslateErrorNotCertified = 3;

        public static void _TranslateManager_OnTranslateReady(CHclTranslateManager* p) { if (p != null) { p->State = TranslateReady; p->Progress = 0; } }
        public static void _TranslateManager_OnTranslateLanguageStart(CHclTranslateManager* p) { if (p != null) p->State = TranslateReady; }
        /// <summary>Starting needs the certified product and the paid service: refused.</summary>
        public static void _TranslateManager_OnTranslateStart(CHclTranslateManager* p)
        {
            if (p == null) return;
            if (_TranslateManager_CheckProductCertification(p) == 0 || _TranslateManager_CheckTranslateNetworkState(p) == 0)
            {
                p->State = TranslateError;
                p->ErrorState = 1;
                p->LastErrorCode = TranslateErrorNotCertified;
            }
        }
        public static void _TranslateManager_OnTranslateAbort(CHclTranslateManager* p) { if (p != null) { p->State = TranslateCanceling; p->Progress = 0; } }
        public static void _TranslateManager_OnTranslateReset(CHclTranslateManager* p)
        {
            if (p == null) return;
            p->State = TranslateNone;
            p->Progress = 0;
            p->ErrorState = 0;
            p->LastErrorCode = 0;
            p->ItemsCount = 0;
        }
        public static void _TranslateManager_OnTranslateHelp(CHclTranslateManager* p) { }
        public static void _TranslateManager_OnTranslateAction(CHclTranslateManager* p) { _TranslateManager_OnTranslateStart(p); }
        /// <summary>No earlier translation is kept: 0.</summary>
        public static int _TranslateManager_OnTranslatePreviousHistory(CHclTranslateManager* p) => 0;
        public static void _TranslateManager_SetDocumentLanguageCode(CHclTranslateManager* p, int code) { if (p != null) p->DocumentLanguage = code; }
        public static void _TranslateManager_SetTranslateLanguageCode(CHclTranslateManager* p, int code) { if (p != null) p->TranslateLanguage = code; }
        public static int _TranslateManager_IsErrorState(CHclTranslateManager* p) => p == null ? 0 : p->ErrorState;
        public static void _TranslateManager_SetErrorState(CHclTranslateManager* p, int error) { if (p != null) p->ErrorState = error; }
        public static int _TranslateManager_IsUpdateResult(CHclTranslateManager* p) => p == null ? 0 : p->UpdateResult;
        public static void _TranslateManager_ResetUpdateResult(CHclTranslateManager* p) { if (p != null) p->UpdateResult = 0; }
        /// <summary>No paid amount is bought: the remaining amounts are nothing.</summary>
        public static void _TranslateManager_RefreshPaidRemainAmount(CHclTranslateManager* p)
        {
            if (p == null) return;
            p->RemainAmount = 0;
            p->RemainChargedAmount = 0;
        }
        /// <summary>No payment of any kind was made: 0.</summary>
        public static int _TranslateManager_GetIsPaymentFlag(CHclTranslateManager* p, int flag) => 0;
        public static int _TranslateManager_CheckSelectedLanguagePair(CHclTranslateManager* p) =>
            p != null && p->DocumentLanguage != p->TranslateLanguage ? 1 : 0;
        /// <summary>The translation service is not reachable from here: 0.</summary>
        public static int _TranslateManager_CheckTranslateNetworkState(CHclTranslateManager* p) => 0;
        public static void* _TranslateManager_GetTranslateItems(CHclTranslateManager* p) => p == null ? null : &p->ItemsFirst;
        /// <summary>The product is not certified for the paid service: refused.</summary>
        public static int _TranslateManager_CheckProductCertification(CHclTranslateManager* p) => 0;

        /// <summary>A translated item: where it is and its texts. None is ever made, as no translation runs.</summary>
        public class TranslatedItem { public string Origin, Translated, OriginTotal; public int Row, Col, ShapeId, MemoId, Start, End, Type; public bool Modify, Applied, Invalid; }
        static List<TranslatedItem> Items(CHclTranslateManager* p)
        {
            Values v = NativeState.ByIndex<Values>(p->state);
            List<TranslatedItem> items = v?.Get<List<TranslatedItem>>("Items", null);
            if (v != null && items == null) v.Set("Items", items = new List<TranslatedItem>());
            return items ?? new List<TranslatedItem>();
        }
        static void Count(CHclTranslateManager* p) { p->ItemsCount = Items(p).Count; }
        public static int _TranslateManager_GetItem(CHclTranslateManager* p, int i, ushort** origin, ushort** translated, ushort** originTotal, int* values)
        {
            List<TranslatedItem> items = Items(p);
            if (i < 0 || i >= items.Count) return 0;
            TranslatedItem t = items[i];
            *origin = HclNatives.Str(t.Origin ?? "");
            *translated = HclNatives.Str(t.Translated ?? "");
            *originTotal = HclNatives.Str(t.OriginTotal ?? "");
            int[] v = { t.Row, t.Col, t.ShapeId, t.MemoId, t.Start, t.End, t.Type, t.Modify ? 1 : 0 };
            for (int k = 0; k < v.Length; k++) values[k] = v[k];
            return 1;
        }
        public static void _TranslateManager_RemoveApplied(CHclTranslateManager* p) { Items(p).RemoveAll(t => t.Applied); Count(p); }
        public static void _TranslateManager_CheckInvalid(CHclTranslateManager* p, int remove) { if (remove != 0) Items(p).RemoveAll(t => t.Invalid); Count(p); }
        public static void _TranslateManager_ActivateItem(CHclTranslateManager* p, int row, int col, int shapeId, int memoId)
        {
            NativeState.ByIndex<Values>(p->state)?.Set("Activated", row + ":" + col + ":" + shapeId + ":" + memoId);
        }
        /// <summary>The languages of the translation service (from: -1 all sources, else the targets of that source).</summary>
        static readonly string[] s_Languages = { "Korean", "English", "Japanese", "Chinese (Simplified)", "Chinese (Traditional)", "Spanish", "French", "German", "Russian" };
        static List<string> Languages(int from) { var list = new List<string>(s_Languages); if (from >= 0 && from < list.Count) list.RemoveAt(from); return list; }
        public static int _TranslateManager_GetLanguageCount(CHclTranslateManager* p, int from) => Languages(from).Count;
        public static ushort* _TranslateManager_GetLanguage(CHclTranslateManager* p, int from, int i) { List<string> list = Languages(from); return i < 0 || i >= list.Count ? null : HclNatives.Str(list[i]); }
        public static ushort* _TranslateManager_GetErrorMessage(CHclTranslateManager* p, int code) =>
            HclNatives.Str(code == 0 ? "" : code == TranslateErrorNotCertified ? "The product is not certified for the translation service." : "The translation failed (" + code + ").");
        /// <summary>No earlier translation is kept (OnTranslatePreviousHistory), so there is no file.</summary>
        public static ushort* _TranslateManager_GetPreviousTempPath(CHclTranslateManager* p) => null;
    }
}
