using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The app's site and caption, its idle processing and frames, the workbooks it holds (for
    /// the documents list of other parts), cloud paths and the clipboard sites the engine tells
    /// of clipboard changes.
    /// </summary>
    public partial class HclAppProxy
    {
        readonly Dictionary<object, IntPtr> m_ClipboardSiteObjects = new Dictionary<object, IntPtr>();

        /// <summary>Sets the managed app the engine calls back (to create frames and smart tags).</summary>
        unsafe public void SetSite(IHclAppSiteCli site)
        {
            if (m_Site != null)
            {
                if (m_Native != null)
                    m_Native->SetSite(null);
                Module1.FreeSiteHandle((NativeCopyHandle*)((byte*)m_Site + 4));
                Module1.delete(m_Site, (uint)sizeof(HclAppSiteProxy));
                m_Site = null;
            }
            if (site == null)
                return;
            HclAppSiteProxy* nativeSite = (HclAppSiteProxy*)Module1.@new((uint)sizeof(HclAppSiteProxy));
            if (nativeSite == null)
                return;
            *nativeSite = default(HclAppSiteProxy);
            nativeSite->site = ((IntPtr)GCHandle.Alloc(site)).ToInt32();
            m_Site = nativeSite;
            if (m_Native != null)
                m_Native->SetSite(m_Site);
        }

        /// <summary>Completes the start of the engine after the first frame exists.</summary>
        unsafe public bool PostInitInstance()
        {
            return m_Native != null && m_Native->PostInitInstance() != 0;
        }

        unsafe public string GetCaption()
        {
            ushort* caption = m_Native != null ? m_Native->GetCaption() : null;
            return caption != null ? Marshal.PtrToStringUni((IntPtr)caption) : "";
        }

        unsafe public void SetCaption(string caption)
        {
            if (m_Native == null)
                return;
            fixed (char* p = caption)
            {
                m_Native->SetCaption((ushort*)p);
            }
        }

        unsafe public bool IsRangePickerRunning()
        {
            return m_Native != null && Module1.HclIsRangePickerRunning(m_Native);
        }

        /// <summary>Lets the engine do its idle work; true while it wants more idle time.</summary>
        unsafe public bool OnIdle(int idleCount)
        {
            return m_Native != null && m_Native->OnIdle(idleCount) != 0;
        }

        /// <summary>Asks every frame to close; false when one refuses.</summary>
        unsafe public bool CloseAllFrames()
        {
            return m_Native == null || m_Native->CloseAllFrames() != 0;
        }

        unsafe public bool CanCreateNewFrame()
        {
            return m_Native != null && m_Native->CanCreateNewFrame() != 0;
        }

        /// <summary>Fills books with the title and id of each open workbook; returns their number.</summary>
        unsafe public int GetBookList(List<KeyValuePair<string, uint>> books)
        {
            books.Clear();
            if (m_Native == null)
                return 0;
            int count = m_Native->GetBookCount();
            for (int i = 0; i < count; i++)
            {
                uint id = 0;
                ushort* title = m_Native->GetBook(i, &id);
                books.Add(new KeyValuePair<string, uint>(title != null ? Marshal.PtrToStringUni((IntPtr)title) : "", id));
            }
            return books.Count;
        }

        /// <summary>Fills sheets with the sheet names of the workbook; returns their number.</summary>
        unsafe public int GetSheetList(int bookIndex, List<string> sheets)
        {
            sheets.Clear();
            if (m_Native == null)
                return 0;
            int count = m_Native->GetSheetCount(bookIndex);
            for (int i = 0; i < count; i++)
            {
                ushort* name = m_Native->GetSheetName(bookIndex, i);
                sheets.Add(name != null ? Marshal.PtrToStringUni((IntPtr)name) : "");
            }
            return sheets.Count;
        }

        /// <summary>The index of the named sheet in the workbook; -1 when it has none of that name.</summary>
        unsafe public int GetSheetIndex(int bookIndex, string sheetName)
        {
            if (m_Native == null || sheetName == null)
                return -1;
            fixed (char* p = sheetName)
            {
                return m_Native->GetSheetIndex(bookIndex, (ushort*)p);
            }
        }

        /// <summary>
        /// The local file of a cloud document path, with dualFlag telling how it is kept; other
        /// paths come back as they are.
        /// </summary>
        unsafe public string ConvertIfNetfficePath(string path, ref uint dualFlag)
        {
            if (m_Native == null || path == null)
                return path;
            uint flag = dualFlag;
            ushort* converted;
            fixed (char* p = path)
            {
                converted = m_Native->ConvertIfNetfficePath((ushort*)p, &flag);
            }
            if (converted == null)
                return path;
            dualFlag = flag;
            return Marshal.PtrToStringUni((IntPtr)converted);
        }

        /// <summary>Tells the clipboard widget of clipboard changes the engine sees.</summary>
        unsafe public void RegisterClipboardSite(Talretec.Office.Controls.Widgets.Clipboard clipboard)
        {
            if (clipboard == null || m_ClipboardSiteObjects.ContainsKey(clipboard))
                return;
            int* site = (int*)Module1.@new(8u);
            if (site == null)
                return;
            site[0] = 0;
            site[1] = ((IntPtr)GCHandle.Alloc(clipboard)).ToInt32();
            m_ClipboardSiteObjects[clipboard] = new IntPtr(site);
            if (m_Native != null)
                Module1.HclRegisterClipboardSite(m_Native, m_ClipboardSites, site);
        }

        unsafe public void UnregisterClipboardSite(Talretec.Office.Controls.Widgets.Clipboard clipboard)
        {
            IntPtr site;
            if (clipboard == null || !m_ClipboardSiteObjects.TryGetValue(clipboard, out site))
                return;
            m_ClipboardSiteObjects.Remove(clipboard);
            int* cell = (int*)site.ToPointer();
            if (m_Native != null)
                Module1.HclUnregisterClipboardSite(m_Native, m_ClipboardSites, cell);
            Module1.FreeObjFromPtr(cell[1]);
            Module1.delete(cell, 8u);
        }
    }
}
