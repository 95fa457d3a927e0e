using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    public partial class TranslateManager
    {
        /// <summary>
        /// The states of the translate manager's state field: loading (items added), translate
        /// request (session created, connecting), in progress (3), error, complete (5, as the
        /// overwrite-all and insert-all updaters read it), abort.
        /// </summary>
        public enum TranslateState
        {
            None = 0,
            Loading = 1,
            TranslateRequest = 2,
            TRANSLATE_STATE_CONNECTING = TranslateRequest,
            InProgress = 3,
            Error = 4,
            Complete = 5,
            Abort = 6
        }

        /// <summary>The paid plans GetIsPaymentFlag is asked about.</summary>
        public enum PaymentFlag
        {
            Enterprise = HclAppModule.PaymentFlag.Enterprise,
            Combo_Team = HclAppModule.PaymentFlag.Combo_Team
        }

        static unsafe string Text(ushort* text)
        {
            return text != null ? Marshal.PtrToStringUni((IntPtr)text) : null;
        }

        unsafe TranslateData ItemAt(CHclTranslateManager* native, int index)
        {
            ushort* origin = null, translated = null, originTotal = null;
            int* values = stackalloc int[8];
            if (Module1._TranslateManager_GetItem(native, index, &origin, &translated, &originTotal, values) == 0)
                return null;
            return new TranslateData(origin, translated, originTotal, values[0], values[1], values[2], values[3], values[4], values[5], values[6], values[7] != 0, false);
        }

        /// <summary>Fills the list with the translated items of the document.</summary>
        public unsafe void GetTranslateList(ref List<TranslateData> list)
        {
            list = list ?? new List<TranslateData>();
            list.Clear();
            CHclTranslateManager* native = GetNative();
            if (native == null)
                return;
            int count = GetTranslateItemsSize();
            for (int i = 0; i < count; i++)
            {
                TranslateData data = ItemAt(native, i);
                if (data != null)
                    list.Add(data);
            }
        }

        /// <summary>Drops the items already applied to the document, from the engine and from the list.</summary>
        public unsafe void RemoveAppliedTranslate(ref List<TranslateData> list)
        {
            CHclTranslateManager* native = GetNative();
            if (native != null)
                Module1._TranslateManager_RemoveApplied(native);
            GetTranslateList(ref list);
        }

        /// <summary>Marks the items whose source text changed since they were translated; with remove they are dropped.</summary>
        public unsafe void CheckInvalidItem(ref List<TranslateData> list, bool remove)
        {
            CHclTranslateManager* native = GetNative();
            if (native == null)
                return;
            Module1._TranslateManager_CheckInvalid(native, remove ? 1 : 0);
            GetTranslateList(ref list);
        }

        /// <summary>Selects the item's place in the document (its cell, shape or memo).</summary>
        public unsafe void ActivateTranslateItem(TranslateData data)
        {
            CHclTranslateManager* native = GetNative();
            if (native == null || data == null)
                return;
            Module1._TranslateManager_ActivateItem(native, data.row, data.col, data.shapeId, data.memoId);
        }

        /// <summary>The languages a document may be translated from.</summary>
        public unsafe List<string> GetDocumentLanguage()
        {
            return Languages(-1);
        }

        /// <summary>The languages a document in the language (an index of GetDocumentLanguage) may be translated to.</summary>
        public unsafe List<string> GetTranslateLanguage(int documentLanguage)
        {
            return Languages(documentLanguage);
        }

        unsafe List<string> Languages(int from)
        {
            var list = new List<string>();
            CHclTranslateManager* native = GetNative();
            if (native == null)
                return list;
            int count = Module1._TranslateManager_GetLanguageCount(native, from);
            for (int i = 0; i < count; i++)
                list.Add(Text(Module1._TranslateManager_GetLanguage(native, from, i)));
            return list;
        }

        /// <summary>The message of the last error (GetLastErrorCode).</summary>
        public unsafe string GetLastErrorMessage()
        {
            CHclTranslateManager* native = GetNative();
            return native != null ? Text(Module1._TranslateManager_GetErrorMessage(native, GetLastErrorCode())) : null;
        }

        /// <summary>The file holding the previous translation of the document; empty when there is none.</summary>
        public unsafe string GetPreviousTempPath()
        {
            CHclTranslateManager* native = GetNative();
            return native != null ? Text(Module1._TranslateManager_GetPreviousTempPath(native)) ?? "" : "";
        }
    }
}
