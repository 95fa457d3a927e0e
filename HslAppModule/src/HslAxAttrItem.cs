/*
 * Wraps a pointer to a native attribute item record and reads it at fixed byte offsets. A 16-bit
 * character name sits at offset 4. At offset 524 a 32-bit value is used as a pointer to the
 * CHslAxAttrItem that holds the typed value. The value-object methods re-read that pointer on
 * every call and forward the typed setters and the font dialog call to it. When a pointer they
 * need is null, they return null, None or false, or do nothing. Disposal only clears the stored
 * pointer and frees no native memory, so whoever created the record must keep it alive.
 */
using AlbeNia;
using BrineVo;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace HslAppModule
{
    public class HslAxAttrItem : IDisposable
    {
        /// <summary>
        /// Stores the pointer as given, which may be null; the wrapper takes no ownership of the
        /// record.
        /// </summary>
        public unsafe HslAxAttrItem(tagAX_ATTR_ITEM *native) { m_Native = native; }

        /// <summary>
        /// Clears the stored pointer without freeing anything; ReleaseNative and both Dispose
        /// branches do the same.
        /// </summary>
        private unsafe void Destroy()
        {
            if (m_Native != null)
            {
                this.m_Native = null;
            }
        }

        private unsafe void ReleaseNative()
        {
            if (this.m_Native != null)
            {
                this.m_Native = null;
            }
        }

        public unsafe tagAX_ATTR_ITEM *GetNative()
        {
            return this.m_Native;
        }
        
        /// <summary>
        /// Returns the value object pointer read from offset 524, or null when no record is
        /// wrapped; the result may itself be null.
        /// </summary>
        public unsafe CHslAxAttrItem *GetNativeData()
        {
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative == null)
            {
                return null;
            }
            // Reads four bytes at byte offset 524 of the record as an int and reinterprets that
            // number as the value object's address.
            return (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
        }
        
        /// <summary>
        /// Maps the native type code to HslAxAttrItemType, giving None when the record or its value
        /// object is missing.
        /// </summary>
        public unsafe HslAxAttrItemType GetItemType()
        {
            CHslAxAttrItem* nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative == null)
            {
                return HslAxAttrItemType.None;
            }
            nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
            if (nativeData == null)
            {
                return HslAxAttrItemType.None;
            }
            // Codes are shifted down by one before matching. Native 1 becomes case 0 and maps to
            // Int. Native 4 and native 9 become cases 3 and 8, and both map to Color. Native 0,
            // negative codes and codes above 9 fall to default and give None.
            switch ((int)nativeData->GetAttrItemType() - 1)
            {
                case 0:
                    return HslAxAttrItemType.Int;
                case 1:
                    return HslAxAttrItemType.Bool;
                case 2:
                    return HslAxAttrItemType.String;
                case 3:
                case 8:
                    return HslAxAttrItemType.Color;
                case 4:
                    return HslAxAttrItemType.Enum;
                case 5:
                    return HslAxAttrItemType.Font;
                case 6:
                    return HslAxAttrItemType.Float;
                case 7:
                    return HslAxAttrItemType.Picture;
                default:
                    return HslAxAttrItemType.None;
            }
        }
        
        public unsafe string GetName()
        {
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative == null)
            {
                return null;
            }

            // The name starts four bytes into the record and is passed to MarshalUtil.ToNetString
            // as a pointer to 16-bit characters.
            return MarshalUtil.ToNetString((ushort*)((IntPtr)hslAxAttrItemNative + 4));
        }
        
        /// <summary>
        /// Forwards the integer to the value object; a missing record or value object makes this a
        /// silent no-op with nothing reported to the caller.
        /// </summary>
        public unsafe void SetNumber(int value)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    nativeData->SetValueInt(value);
                }
            }
        }

        /// <summary>
        /// Same null handling as SetNumber, passing the double through SetValueFloat.
        /// </summary>
        public unsafe void SetFloat(double value)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    nativeData->SetValueFloat(value);
                }
            }
        }

        /// <summary>
        /// The parameter is marshalled as a single byte; the native setter receives the integer 1
        /// for true and 0 for false.
        /// </summary>
        public unsafe void SetBool([MarshalAs(UnmanagedType.U1)] bool value)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    nativeData->SetValueBool(value ? 1 : 0);
                }
            }
        }
        
        /// <summary>
        /// Same pattern as SetNumber, but through SetValueEnum.
        /// </summary>
        public unsafe void SetEnum(int value)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    nativeData->SetValueEnum(value);
                }
            }
        }

        /// <summary>
        /// Returns true once the descriptor's native pointer is handed to SetValueFont, without
        /// checking any result from it. Returns false when either pointer is null. fontDesc must be
        /// non-null, because GetNative is called on it unconditionally. The descriptor still owns
        /// its native memory, so disposing it deletes what was passed here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetFont(HslFontDesc fontDesc)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    nativeData->SetValueFont(fontDesc.GetNative());
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the window handle into an HWND pointer and returns whatever ChooseCommonFont
        /// reports, or false without calling it when the record or value object is null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ApplyChooseFont(IntPtr handle)
        {
            CHslAxAttrItem *nativeData;
            tagAX_ATTR_ITEM *hslAxAttrItemNative = this.m_Native;
            if (hslAxAttrItemNative != null)
            {
                nativeData = (CHslAxAttrItem *)*(int *)((IntPtr)hslAxAttrItemNative + 524);
                if (nativeData != null)
                {
                    return nativeData->ChooseCommonFont((HWND__ *)handle.ToPointer());
                }
            }
            return false;
        }

        /// <summary>
        /// Both branches only clear the stored pointer, so the item can be disposed any number of
        /// times, and afterwards every accessor takes its null path.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(
          [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
            else
            {
                if (this.m_Native != null)
                {
                    this.m_Native = null;
                }
            }
        }
        /// <summary>
        /// Clears the pointer through Dispose(true), then tells the garbage collector not to run a
        /// finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private HslAxAttrItemType m_Type;
        private unsafe tagAX_ATTR_ITEM *m_Native;
        private string m_Name;
        private object m_Data;
    }
}
