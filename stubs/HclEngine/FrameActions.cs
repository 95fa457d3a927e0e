// Stand-in for the native spreadsheet engine's (HclEngine) own actions that the viewer's commands
// reach on a frame's workbook: the search box's quick find and the find, replace and go-to
// dialogs, zoom (in, out, its dialog, the status bar's slider, the preview's steps), print and
// print preview (pages counted from each selected sheet's used range on A4 in the page direction
// the preview's direction buttons set), document information, copy, select all sheets, freeze
// panes and the gridline and heading toggles, undo and redo. The engine's own dialogs are plain
// Windows Forms forms (the app holds none of them).
// Any other action is only recorded. Only what changes cells is an undo entry and a modification.
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HclEngine;
using TalretecOfficeUtil;

public unsafe partial struct CHclFrame
{
    // The engine's action ids, as the app's command table and frame name them.
    const int QuickFind = 34263, FindDlg = 50490, FindReplaceDlg = 50492, GotoDlg = 50531, Copy = 50356, SelectAllSheets = 51069;
    const int ZoomDec = 51436, ZoomDlg = 51437, ZoomInc = 51438, SliderZoom = 53716, PreviewZoom100 = 50951, PreviewZoom400 = 50957, PreviewZoomDec = 50958, PreviewZoomInc = 50959;
    const int PrintDlg = 50973, Preview = 50932, PreviewClose = 53314, PreviewFirstPage = 50934, PreviewLastPage = 50936, PreviewNextPage = 50940, PreviewPrevPage = 50946, DocInfoDlg = 50430;
    const int PreviewDirectionHoriz = 50942, PreviewDirectionVert = 50943;
    public const int FreezePanes = 50517, UnFreezePanes = 51416, ToggleCellLine = 51376, ToggleRowColHeader = 51384;
    /// <summary>The widgets that show the active sheet's zoom: the status bar's slider and the preview's zoom list (CHclUIHelper).</summary>
    public const int SliderWidget = 51242, ZoomListWidget = 51439;
    /// <summary>Items of the sets: the text (searched, the reference, the printer, the zoom) and the replacement; the slider's zoom kind (9: a value) and value.</summary>
    const uint ItemText = 16385, ItemReplace = 16386, ItemZoomKind = 16388, ItemZoomValue = 16385;
    const int IdOk = 1, IdCancel = 2, ZoomStep = 10;
    static readonly int[] s_PreviewZooms = { 100, 125, 150, 200, 250, 300, 400 };

    /// <summary>The actions whose run shows the engine's own dialog first.</summary>
    public static bool HasDialog(int actionId) =>
        actionId == FindDlg || actionId == FindReplaceDlg || actionId == GotoDlg || actionId == ZoomDlg || actionId == PrintDlg || actionId == DocInfoDlg;

    /// <summary>A sheet view flag an updater reads as the action's checked state; null for another action.</summary>
    public static bool? ViewFlag(DocState d, int actionId) =>
        actionId == ToggleCellLine ? d.Active.Gridlines : actionId == ToggleRowColHeader ? d.Active.Headings : actionId == FreezePanes ? d.Active.Frozen : null;

    /// <summary>Runs the action on the frame's workbook with the values in set; false when it fails.</summary>
    public static bool RunAction(CHclFrame* frame, int actionId, CTalretecParameterSet* set)
    {
        FrameState f = HclNatives.Frame(frame);
        DocState d = f.Doc;
        SheetState sheet = d.Active;
        string text = HclNatives.Text(HclNatives.bcu(set, ItemText));
        switch (actionId)
        {
            case QuickFind: case FindDlg: return Find(d, text);
            case FindReplaceDlg:
                if (!Find(d, text)) return false;
                string replaced = Regex.Replace(Cell(d), Regex.Escape(text), (HclNatives.Text(HclNatives.bcu(set, ItemReplace)) ?? "").Replace("$", "$$"), RegexOptions.IgnoreCase);
                d.Write(d.SelRow1, d.SelCol1, replaced, "Replace " + CellName(d.SelRow1, d.SelCol1));
                return true;
            case GotoDlg: return GotoName(d, text, false, false);
            case ZoomDlg: return int.TryParse((text ?? "").Trim().TrimEnd('%'), out int zoom) && SetZoom(d, zoom);
            case ZoomInc: case PreviewZoomInc: return SetZoom(d, Math.Min(400, sheet.Zoom + ZoomStep));
            case ZoomDec: case PreviewZoomDec: return SetZoom(d, Math.Max(10, sheet.Zoom - ZoomStep));
            case SliderZoom: return HclNatives.bcx(set, ItemZoomKind) == 9 && SetZoom(d, (int)HclNatives.bcx(set, ItemZoomValue));
            case PrintDlg: return Print(f, text);
            case Preview: return MovePreview(f, 0, true);
            case PreviewClose: d.PreviewPage = -1; HclNatives.SetStatusBarTextBySite(f, ""); return true;
            case PreviewFirstPage: return MovePreview(f, 0, false);
            case PreviewPrevPage: return MovePreview(f, d.PreviewPage - 1, false);
            case PreviewNextPage: return MovePreview(f, d.PreviewPage + 1, false);
            case PreviewLastPage: return MovePreview(f, PreviewPages(d) - 1, false);
            case PreviewDirectionHoriz: case PreviewDirectionVert:
                d.Values.Set("PageDirection:" + d.ActiveSheet, actionId == PreviewDirectionHoriz ? 2 : 1);
                return d.PreviewPage < 0 || MovePreview(f, Math.Min(d.PreviewPage, PreviewPages(d) - 1), false);
            case Copy: return CopySelection(d);
            case SelectAllSheets: foreach (SheetState s in d.Sheets) s.Selected |= s.Visible; return true;
            case FreezePanes: case UnFreezePanes: sheet.Frozen = actionId == FreezePanes; return true;
            case ToggleCellLine: sheet.Gridlines = !sheet.Gridlines; return true;
            case ToggleRowColHeader: sheet.Headings = !sheet.Headings; return true;
            case HclNatives.UndoActionId: case HclNatives.RedoActionId:
                new HclUIWrapper.CHclUIHelper(frame).UndoRedo(0, -1, actionId == HclNatives.UndoActionId ? HclNatives.UndoMenu : HclNatives.RedoMenu);
                return true;
            default:
                if (actionId >= PreviewZoom100 && actionId <= PreviewZoom400) return SetZoom(d, s_PreviewZooms[actionId - PreviewZoom100]);
                return true;
        }
    }

    /// <summary>Selects the next cell of the active sheet, in row order from the cell after the active one and wrapping, whose text holds text (case ignored); none: the selection stays.</summary>
    static bool Find(DocState d, string text)
    {
        if (string.IsNullOrEmpty(text)) return false;
        d.Values.Set("FindText", text);
        List<long> keys = d.Active.Cells.Where(c => c.Value.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).Select(c => c.Key).OrderBy(k => k).ToList();
        if (keys.Count == 0) return false;
        long from = SheetState.Key(d.SelRow1, d.SelCol1);
        int next = keys.FindIndex(k => k > from);
        long key = keys[next < 0 ? 0 : next];
        d.SelRow1 = d.SelRow2 = (int)(key >> 32);
        d.SelCol1 = d.SelCol2 = (int)(uint)key;
        d.Values.Set("ObjectSelected", -1);
        return true;
    }

    /// <summary>The active sheet's zoom, 10 to 400.</summary>
    public static bool SetZoom(DocState d, int zoom)
    {
        if (zoom < 10 || zoom > 400) return false;
        d.Active.Zoom = zoom;
        return true;
    }

    /// <summary>Puts the selected cells on the clipboard and the office clipboard: a tab between cells, a line break after each row.</summary>
    static bool CopySelection(DocState d)
    {
        var text = new StringBuilder();
        for (int row = Math.Min(d.SelRow1, d.SelRow2); row <= Math.Max(d.SelRow1, d.SelRow2); row++)
        {
            for (int col = Math.Min(d.SelCol1, d.SelCol2); col <= Math.Max(d.SelCol1, d.SelCol2); col++)
            {
                if (col > Math.Min(d.SelCol1, d.SelCol2)) text.Append('\t');
                text.Append(d.Active.Cells.TryGetValue(SheetState.Key(row, col), out string cell) ? cell : "");
            }
            text.Append("\r\n");
        }
        Clipboard.SetText(text.ToString());
        HclNatives.ClipboardManagerAddItem(text.ToString());
        return true;
    }

    /// <summary>
    /// The printed pages of the selected sheets: each used range (to its last row and column) cut
    /// into the cells that fit the sheet's paper (A4, as nothing sets another) in its direction
    /// (portrait, or landscape as the preview's direction button sets) within normal margins.
    /// </summary>
    static int Pages(DocState d)
    {
        int pages = 0;
        for (int i = 0; i < d.Sheets.Count; i++)
        {
            SheetState sheet = d.Sheets[i];
            if (!sheet.Selected || sheet.Cells.Count == 0) continue;
            int rows = sheet.Cells.Keys.Max(k => (int)(k >> 32)) + 1, cols = sheet.Cells.Keys.Max(k => (int)(uint)k) + 1;
            var paper = HclUIWrapper.CHclUIHelper.Paper(d.Values.Get("Paper:" + i, 9));
            int[] margins = HclUIWrapper.CHclUIHelper.NormalMargins;
            bool landscape = d.Values.Get("PageDirection:" + i, 1) == 2;
            int width = (landscape ? paper.Height : paper.Width) - margins[2] - margins[3], height = (landscape ? paper.Width : paper.Height) - margins[0] - margins[1];
            // 0.1 mm at 96 dots an inch
            int across = Math.Max(1, width * 96 / 254 / CellWidth), down = Math.Max(1, height * 96 / 254 / CellHeight);
            pages += (rows + down - 1) / down * ((cols + across - 1) / across);
        }
        return pages;
    }

    /// <summary>The preview shows at least one page, an empty one when nothing is used.</summary>
    static int PreviewPages(DocState d) => Math.Max(1, Pages(d));

    /// <summary>Queues a print job of the used pages on the printer (empty: the default one); false when nothing is used.</summary>
    static bool Print(FrameState f, string printer)
    {
        int pages = Pages(f.Doc);
        if (pages == 0) return false;
        f.PrintJobs.Add(new PrintJob { Document = f.Doc.Path.Length > 0 ? f.Doc.Path : f.Doc.Title, PrinterName = string.IsNullOrEmpty(printer) ? null : printer, Pages = pages });
        return true;
    }

    /// <summary>Shows the preview's page (start: the preview opens on it); the frame's status bar tells the page.</summary>
    static bool MovePreview(FrameState f, int page, bool start)
    {
        DocState d = f.Doc;
        int pages = PreviewPages(d);
        if ((!start && d.PreviewPage < 0) || page < 0 || page >= pages) return false;
        d.PreviewPage = page;
        HclNatives.SetStatusBarTextBySite(f, string.Format(CultureInfo.InvariantCulture, "Page {0} / {1}", page + 1, pages));
        return true;
    }

    /// <summary>Shows the action's dialog on the set's values; on OK its answers go into the set.</summary>
    public static int PopupDlg(FrameState f, int actionId, CTalretecParameterSet* set)
    {
        DocState d = f.Doc;
        string text = HclNatives.Text(HclNatives.bcu(set, ItemText));
        string[] answers;
        switch (actionId)
        {
            case FindDlg: answers = Ask("Find", new[] { "Find what:" }, new[] { text ?? d.Values.Get("FindText", "") }); break;
            case FindReplaceDlg: answers = Ask("Replace", new[] { "Find what:", "Replace with:" }, new[] { text ?? d.Values.Get("FindText", ""), "" }); break;
            case GotoDlg: answers = Ask("Go To", new[] { "Reference:" }, new[] { RangeName(d) }); break;
            case ZoomDlg: answers = Ask("Zoom", new[] { "Zoom (10-400%):" }, new[] { d.Active.Zoom.ToString(CultureInfo.InvariantCulture) }); break;
            case PrintDlg:
                string[] printers = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
                answers = Ask("Print", new[] { "Printer:" }, new[] { printers.Length > 0 ? new PrinterSettings().PrinterName : "" }, printers);
                break;
            default:
                int cells = d.Sheets.Sum(s => s.Cells.Count);
                answers = Ask("Document Information", new[] { "Path:", "Sheets:", "Cells used:", "Modified:" },
                    new[] { d.Path.Length > 0 ? d.Path : d.Title, d.Sheets.Count.ToString(CultureInfo.InvariantCulture), cells.ToString(CultureInfo.InvariantCulture), d.Modified ? "Yes" : "No" }, null, true);
                return answers == null ? IdCancel : IdOk;
        }
        if (answers == null) return IdCancel;
        for (int i = 0; i < answers.Length && i < 2; i++)
            fixed (char* answer = answers[i]) HclNatives.ParameterSetString(set, i == 0 ? ItemText : ItemReplace, (ushort*)answer);
        return IdOk;
    }

    /// <summary>
    /// A plain form of labelled boxes: one a text (editable, or read-only for figures), the first
    /// a drop-down of choices where they are given. Their texts on OK, null on Cancel.
    /// </summary>
    static string[] Ask(string title, string[] labels, string[] texts, string[] choices = null, bool readOnly = false)
    {
        using (Form form = new Form { Text = title, Width = 380, Height = 110 + 30 * labels.Length, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = labels.Length };
            Control[] boxes = new Control[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                boxes[i] = i == 0 && choices != null ? new ComboBox { DropDownStyle = ComboBoxStyle.DropDown } : new TextBox { ReadOnly = readOnly };
                if (boxes[i] is ComboBox combo) combo.Items.AddRange(choices);
                boxes[i].Name = "Field" + i;
                boxes[i].Text = texts[i];
                boxes[i].Width = 220;
                table.Controls.Add(new Label { Text = labels[i], AutoSize = true }, 0, i);
                table.Controls.Add(boxes[i], 1, i);
            }
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            form.Controls.Add(table);
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            return form.ShowDialog() == DialogResult.OK ? boxes.Select(b => b.Text).ToArray() : null;
        }
    }
}
