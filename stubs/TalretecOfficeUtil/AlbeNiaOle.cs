// Stand-in for the Windows OLE dialogs (oledlg.dll) behind AlbeNia.InsertOLEDlg and
// AlbeNia.PasteSpecialOLEDlg. Insert Object offers "create from file" only, through the plain
// Windows Forms open dialog (no OLE server list exists here). Paste Special lists the offered
// formats that the clipboard holds and lets the user pick one in a plain Windows Forms list.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// OLEUIINSERTOBJECTW with the fields the wrapper uses at their 32-bit offsets, except cchFile (the
/// characters the file buffer holds), which sits past the pointers so that 8-byte pointers fit;
/// the block is 112 bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 112)]
public unsafe struct tagOLEUIINSERTOBJECTW
{
    [FieldOffset(0)] public uint cbStruct;
    [FieldOffset(4)] public uint dwFlags;
    [FieldOffset(8)] public HWND__* hWndOwner;
    [FieldOffset(36)] public Guid clsid;
    [FieldOffset(52)] public ushort* lpszFile;
    [FieldOffset(60)] public uint cClsidExclude;
    [FieldOffset(64)] public Guid* lpClsidExclude;
    [FieldOffset(72)] public uint cchFile;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct CPasteSpecialDlg { public void* m_pImpl; }

namespace TalretecOfficeUtil
{
    /// <summary>The offered formats of one Paste Special dialog and the user's choice.</summary>
    public sealed class PasteSpecialState
    {
        public struct Format { public uint Id, Tymed; public string Description; public bool EnableIcon, Link; }
        public IntPtr Owner;
        public string Caption;
        public readonly List<Format> Formats = new List<Format>();
        public int Selected = -1;
    }

    public unsafe partial class Natives
    {
        public const uint OLEUI_OK = 1, OLEUI_CANCEL = 2;
        public const uint IOF_SELECTCREATENEW = 0x1, IOF_SELECTCREATEFROMFILE = 0x2;

        public static uint OleUIInsertObjectW(tagOLEUIINSERTOBJECTW* insert)
        {
            using (var dlg = new OpenFileDialog())
            {
                if (dlg.ShowDialog(OwnerOf(insert->hWndOwner)) != DialogResult.OK)
                    return OLEUI_CANCEL;
                string path = dlg.FileName.Length < insert->cchFile ? dlg.FileName : dlg.FileName.Substring(0, (int)insert->cchFile - 1);
                fixed (char* p = path)
                    Buffer.MemoryCopy(p, insert->lpszFile, insert->cchFile * 2, (path.Length + 1) * 2);
                insert->dwFlags = insert->dwFlags & ~IOF_SELECTCREATENEW | IOF_SELECTCREATEFROMFILE;
                insert->clsid = Guid.Empty;
                return OLEUI_OK;
            }
        }

        static PasteSpecialState Paste(CPasteSpecialDlg* dlg) => (PasteSpecialState)GCHandle.FromIntPtr((IntPtr)dlg->m_pImpl).Target;

        public static CPasteSpecialDlg* PasteSpecialCreate(HWND__* owner)
        {
            CPasteSpecialDlg* dlg = Alloc<CPasteSpecialDlg>();
            dlg->m_pImpl = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(new PasteSpecialState { Owner = (IntPtr)owner }));
            return dlg;
        }

        public static void PasteSpecialDestroy(CPasteSpecialDlg* dlg)
        {
            GCHandle.FromIntPtr((IntPtr)dlg->m_pImpl).Free();
            delete(dlg, (uint)sizeof(CPasteSpecialDlg));
        }

        public static void PasteSpecialSetCaption(CPasteSpecialDlg* dlg, ushort* caption) => Paste(dlg).Caption = Text(caption);

        public static void PasteSpecialAddFormat(CPasteSpecialDlg* dlg, uint id, uint tymed, ushort* description, bool enableIcon, bool link) =>
            Paste(dlg).Formats.Add(new PasteSpecialState.Format { Id = id, Tymed = tymed, Description = Text(description), EnableIcon = enableIcon, Link = link });

        /// <summary>Index of the chosen format in the order added, or -1.</summary>
        public static int PasteSpecialGetSelected(CPasteSpecialDlg* dlg) => Paste(dlg).Selected;

        public static uint PasteSpecialShow(CPasteSpecialDlg* dlg)
        {
            PasteSpecialState state = Paste(dlg);
            var offered = new List<int>();
            var list = new ListBox { Dock = DockStyle.Fill };
            for (int i = 0; i < state.Formats.Count; i++)
            {
                string name = DataFormats.GetFormat((int)state.Formats[i].Id).Name;
                if (!Clipboard.ContainsData(name)) continue;
                offered.Add(i);
                list.Items.Add((state.Formats[i].Description ?? "%s").Replace("%s", name));
            }
            if (offered.Count == 0) return OLEUI_CANCEL;
            list.SelectedIndex = 0;
            using (var form = new Form { Text = state.Caption ?? "", Width = 360, Height = 240, StartPosition = FormStartPosition.CenterParent })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(OwnerOf((void*)state.Owner)) != DialogResult.OK) return OLEUI_CANCEL;
            }
            state.Selected = offered[list.SelectedIndex];
            return OLEUI_OK;
        }
    }
}
