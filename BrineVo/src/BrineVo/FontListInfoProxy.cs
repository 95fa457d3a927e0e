/*
 * Exposes the native font manager to managed code. The proxy takes the manager's shared instance
 * in its constructor, and callers walk fonts by category index and then by font index within that
 * category. ManagedFontData holds a font name with its language byte, and ManagedCategory holds a
 * named list of such fonts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using TalretecOfficeUtil;
using AlbeNia;

namespace BrineVo
{
    public class ManagedFontData
    {
        public ManagedFontData(String name, Byte type)
        {
            this.FontName = name;
            this.FontType = type;
        }

        public String FontName;
        public Byte FontType;
    }

    public class ManagedCategory
    {
        public ManagedCategory(String categoryName)
        {
            this.Datas = new List<ManagedFontData>();
            this.CategoryName = categoryName;
        }

        public List<ManagedFontData> Datas;
        public string CategoryName;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned.
        /// </summary>
        public int Type;
    }

    public class FontListInfoProxy : IDisposable
    {
        /// <summary>
        /// Set to true right after the manager instance is fetched, so it reflects construction and
        /// not the result of Initialize.
        /// </summary>
        public bool isInitialized = false;
        unsafe TalretecFontManager* nativePointer;

        public unsafe FontListInfoProxy()
        {
            this.isInitialized = false;
            nativePointer = TalretecFontManager.GetInstance();
            isInitialized = true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Initialize()
        {
            return nativePointer->Init();
        }

        public unsafe void SetFontListInfo(System.IntPtr intPtr)
        {
            // The IntPtr is reinterpreted as a native list-info pointer without any check, so it
            // must point to a live object of that interface.
            nativePointer->SetFontListInfo((ITalretecFontListInfo*)intPtr.ToPointer());
        }

        public unsafe int GetCategoryCount()
        {
            return nativePointer->GetCategoryCount();
        }
        public unsafe int GetFontListCount(int index)
        {
            return nativePointer->GetFontFacelistItemCount(index);
        }
        /// <summary>
        /// Fills the three ref arguments from the font entry at the given indexes. When the native
        /// lookup returns null, they keep the values the caller passed in. isSafe is true for any
        /// nonzero forceLoad byte, and fontType is the language value cast to a byte.
        /// </summary>
        public unsafe void GetFontList(ref String fontName, ref Byte fontType, ref Boolean isSafe, int categoryIndex, int fontIndex)
        {
            tagHNCFONTFACE* font = nativePointer->GetFontFacelistItem(categoryIndex, fontIndex);
            if (font != null)
            {
                fontName = MarshalUtil.ToNetString(font->faceName);
                fontType = (byte)font->lang;
                isSafe = font->forceLoad != Convert.ToByte(0);
                return;
            }
        }
        public unsafe void ResetList()
        {
            nativePointer->ResetList();
        }

        public unsafe String FontTypeToString(Byte type)
        {
            return MarshalUtil.ToNetString(nativePointer->GetLanguageTypeToString(type));
        }

        public unsafe int GetDefaultCategoryType()
        {
            return nativePointer->GetDefaultCategoryType();
        }

        public unsafe void SetDefaultCategoryType(int nCategoryType)
        {
            nativePointer->SetDefaultCategoryType(nCategoryType);
        }


        public unsafe void SetSelectedCategoryTypeInvalid([MarshalAs(UnmanagedType.U1)] bool isInvalid)
        {
            nativePointer->SetSelectedCategoryTypeInvalid(isInvalid);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsSelectedCategoryTypeInvalid()
        {
            return nativePointer->IsSelectedCategoryTypeInvalid();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsShowSafeFont()
        {
            return nativePointer->IsShowSafeFont();
        }

        /// <summary>
        /// Releases nothing: the manager comes from its shared instance and is not deleted here.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
