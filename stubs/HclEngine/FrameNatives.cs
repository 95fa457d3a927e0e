// Stand-in for the document commands of the native spreadsheet engine's frame (HclEngine)
// behind HclAppModule.HclFrameProxy: new, open, save, close, print, the view panes and idle
// processing. The stand-in reads and writes no spreadsheet format: it saves the workbook's
// cell texts as its own plain listing (a header line, then sheet, row, column and text by tabs)
// and opens such a listing or a CSV file; any other file, or a protected one (starting with
// "DRM\0"), fails to open, and PDF export fails.
// An opened file goes first in the app's recent list. Save or Save As of a workbook without a
// path calls the app back (SiteNatives.cs). A print from the shell queues a print job of the
// used pages (FrameActions.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using HclEngine;
using TalretecOfficeUtil;

public unsafe partial struct CHclFrame
{
    public const string ListingHeader = "#HclEngine workbook listing 1";

    /// <summary>0 when the new workbook was made.</summary>
    public int NewDocument(int fromOtherInstance)
    {
        FrameState f = S;
        if (f == null) return -1;
        AppState app = HclNatives.App((CHclApp*)f.App);
        f.Doc.Reset("Book" + (app?.Values.Get("NewCount", 1) ?? 1));
        app?.Values.Set("NewCount", (app.Values.Get("NewCount", 1)) + 1);
        f.Closed = false;
        return 0;
    }

    public int OpenDocument(ushort* path_, uint openType, uint openAttr, ushort* arg_)
    {
        FrameState f = S;
        string path = HclNatives.Text(path_);
        if (f == null || string.IsNullOrEmpty(path) || !File.Exists(path)) return 0;
        // A protected workbook is refused and the frame keeps its own workbook.
        if (DocumentDrm.IsProtectedFile(path)) return 0;
        var sheets = new List<SheetState>();
        string[] lines = File.ReadAllLines(path);
        if (lines.Length > 0 && lines[0] == ListingHeader)
        {
            for (int i = 1; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split(new[] { '\t' }, 3);
                if (parts.Length == 2 && parts[0] == "sheet") { sheets.Add(new SheetState { Name = parts[1] }); continue; }
                if (parts.Length < 3 || sheets.Count == 0 || !int.TryParse(parts[0], out int row) || !int.TryParse(parts[1], out int col)) return 0;
                sheets[sheets.Count - 1].Cells[SheetState.Key(row, col)] = Unescape(parts[2]);
            }
        }
        else if (Path.GetExtension(path).Equals(".csv", StringComparison.OrdinalIgnoreCase))
        {
            var sheet = new SheetState { Name = Path.GetFileNameWithoutExtension(path) };
            for (int row = 0; row < lines.Length; row++)
            {
                string[] cells = lines[row].Split(',');
                for (int col = 0; col < cells.Length; col++)
                    if (cells[col].Length > 0) sheet.Cells[SheetState.Key(row, col)] = cells[col].Trim('"');
            }
            sheets.Add(sheet);
        }
        else return 0;
        if (sheets.Count == 0) return 0;
        DocState d = f.Doc;
        d.Reset(Path.GetFileName(path));
        d.Sheets.Clear();
        d.Sheets.AddRange(sheets);
        d.Sheets[0].Selected = true;
        d.Path = path;
        d.Attached = true;
        d.ReadOnly = (openAttr & 0x40) != 0;
        f.Closed = false;
        AddRecentFile(f, path);
        return 1;
    }

    /// <summary>
    /// Puts an opened file first in the app's recent list, through the office framework site the
    /// app handed over.
    /// </summary>
    static void AddRecentFile(FrameState f, string path)
    {
        AppState s = HclNatives.App((CHclApp*)f.App);
        if (s == null) return;
        (OfficeFrameworkSiteProxy.ManagedSite(s.OfficeFrameworkSite) as BrineVo.IOfficeFrameworkSiteCli)?.AddRecentFile(path);
    }

    /// <summary>Writes the listing (file type 1); PDF (2) cannot be made by the stand-in.</summary>
    public int SaveDocument(ushort* path_, int fileType, uint saveAttr)
    {
        FrameState f = S;
        if (f == null) return 0;
        DocState d = f.Doc;
        string path = HclNatives.Text(path_);
        // PDF export (saveAttr 2) cannot be made by the stand-in.
        if (saveAttr == 2) return 0;
        // Save As (saveAttr 1), and a save of a workbook that has no path yet, ask the frame's site for the path.
        if (string.IsNullOrEmpty(path) && (saveAttr == 1 || string.IsNullOrEmpty(d.Path)) && !HclNatives.AskSaveAsPath(f, ref path, ref fileType, ref saveAttr)) return 0;
        if (string.IsNullOrEmpty(path)) path = d.Path;
        if (string.IsNullOrEmpty(path) || fileType == 2) return 0;
        if (d.ReadOnly && path == d.Path) return 0;
        var text = new StringBuilder(ListingHeader).Append('\n');
        foreach (SheetState sheet in d.Sheets)
        {
            text.Append("sheet\t").Append(sheet.Name).Append('\n');
            var keys = new List<long>(sheet.Cells.Keys);
            keys.Sort();
            foreach (long key in keys)
                text.Append(key >> 32).Append('\t').Append((int)(uint)key).Append('\t')
                    .Append(sheet.Cells[key].Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n")).Append('\n');
        }
        File.WriteAllText(path, text.ToString());
        d.Path = path;
        d.Title = Path.GetFileName(path);
        d.Attached = true;
        d.Modified = false;
        HclNatives.UpdateCaptionBySite(f);
        return 1;
    }

    static string Unescape(string text)
    {
        var result = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\\' && i + 1 < text.Length)
            {
                char next = text[++i];
                result.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
            }
            else result.Append(text[i]);
        }
        return result.ToString();
    }

    public int CloseDocument()
    {
        FrameState f = S;
        if (f == null) return 0;
        f.Doc.Reset(f.Doc.Title);
        f.Doc.Valid = false;
        f.Closed = true;
        return 1;
    }

    /// <summary>Queues a print job of the used pages on the printer (FrameActions.cs).</summary>
    public void PrintDocFromShell(ushort* printer, ushort* driver, ushort* port)
    {
        if (S != null) Print(S, HclNatives.Text(printer));
    }

    public void OnCommandAction(int actionId, bool* result)
    {
        fixed (CHclFrame* self = &this) *result = HclNatives.HclExecuteAction(self, actionId, null);
    }

    /// <summary>The stand-in holds no embedded objects, so there is no verb to run.</summary>
    public bool DoVerbOleClient(int index) => S != null && S.Values.Get("OleObjectSelected", false);
    public void SetFocusMainView() { S?.Values.Set("FocusMainView", true); }
    public bool IsActiveViewFocused() => S?.Values.Get("FocusMainView", false) ?? false;
    /// <summary>True once after the split changed.</summary>
    public bool IsNeedRelocationView()
    {
        FrameState f = S;
        if (f == null) return false;
        int split = GetSplitStatus();
        bool changed = f.Values.Get("LaidOutSplit", 0) != split;
        f.Values.Set("LaidOutSplit", split);
        return changed;
    }
    public int GetSplitStatus() => S == null ? 0 : (S.SplitY > 0 ? 1 : 0) | (S.SplitX > 0 ? 2 : 0);
    public int GetActiveViewPane() => S?.ActivePane ?? 0;
    public void OnIdle() { S?.Values.Set("IdleCount", (S.Values.Get("IdleCount", 0)) + 1); }
}
