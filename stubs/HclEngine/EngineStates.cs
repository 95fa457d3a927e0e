// Stand-in for the plain state the native spreadsheet engine (HclEngine) keeps per object: the
// app and its frames, a frame's workbook (path, sheets with their cells as text and view state,
// selection, the preview's page), its print jobs, its translate manager and the values other
// engine objects were told.
using System;
using System.Collections.Generic;
using TalretecOfficeUtil;

namespace HclEngine
{
    public class AppState
    {
        public readonly List<IntPtr> Frames = new List<IntPtr>();
        public IntPtr OfficeFrameworkSite;
        public bool Initialized, DelayInitialized, Embedded, Automated, ViewerMode, Suspended;
        public int AutomationMode;
        public string Caption = "";
        public bool RangePickerRunning, PostInitialized;
        public IntPtr Site;
        public readonly List<IntPtr> ClipboardSites = new List<IntPtr>();
        public readonly ActionHistoryState History = new ActionHistoryState();
        public IntPtr ActionHistory, FuncParamDlg;
        public readonly Values Values = new Values();
    }

    /// <summary>The actions run, each with the order it last ran in and how often it ran.</summary>
    public class ActionHistoryState
    {
        public class Entry { public int ActionId, Time, Count; }
        public readonly List<Entry> Entries = new List<Entry>();
        public int SortType = 1, Clock;
        public bool Reverse;

        public void Record(int actionId)
        {
            Entry entry = Entries.Find(e => e.ActionId == actionId);
            if (entry == null) Entries.Add(entry = new Entry { ActionId = actionId });
            entry.Count++;
            entry.Time = ++Clock;
        }

        /// <summary>The entries in the sort order: by time (1) or by count (2), newest or most first unless reversed.</summary>
        public List<Entry> Sorted()
        {
            var list = new List<Entry>(Entries);
            list.Sort((a, b) => SortType == 2 ? b.Count.CompareTo(a.Count) : b.Time.CompareTo(a.Time));
            if (Reverse) list.Reverse();
            return list;
        }
    }

    /// <summary>A pivot table: its fields (source columns), the area each is in and its index there.</summary>
    public class PivotState
    {
        public class Field { public string Name, UniqueName; public int Area, Index; public bool Visible = true; }
        public readonly List<Field> Fields = new List<Field>();
        public bool Olap, DelayedUpdate, Modifying;
        public int ModifyType, SrcField = -1, DstArea = -1, DstIndex = -1;
        public IntPtr FieldList;
    }

    /// <summary>
    /// An entry of a workbook's undo or redo list: an action run, or a committed cell edit with
    /// the cell's text before and after it (null: the cell was empty).
    /// </summary>
    public class UndoStep
    {
        public string Text, Before, After;
        public SheetState Sheet;
        public long Cell;

        /// <summary>Gives a cell edit's cell its text before it (undo) or after it (redo).</summary>
        public void Apply(bool redo)
        {
            string text = redo ? After : Before;
            if (Sheet == null) return;
            if (text == null) Sheet.Cells.Remove(Cell);
            else Sheet.Cells[Cell] = text;
        }
    }

    public class SheetState
    {
        public string Name;
        public bool Visible = true, Selected, AutoColor = true, RightToLeft;
        public uint Color = 0xFFFFFFFF;
        /// <summary>The sheet's view: zoom (10-400), frozen panes (WindowFixed), gridlines and row and column headings shown.</summary>
        public int Zoom = 100;
        public bool Frozen, Gridlines = true, Headings = true;
        public readonly Dictionary<long, string> Cells = new Dictionary<long, string>();
        public static long Key(int row, int col) => ((long)row << 32) | (uint)col;
    }

    /// <summary>A frame's workbook.</summary>
    public class DocState
    {
        public string Path = "", Title = "";
        public bool Attached, Modified, ReadOnly, Valid = true, MacroRecording, MacroPaused, PageLayoutView;
        /// <summary>The undo and redo lists, newest last.</summary>
        public readonly List<UndoStep> Undo = new List<UndoStep>(), Redo = new List<UndoStep>();
        public readonly List<SheetState> Sheets = new List<SheetState>();
        public int ActiveSheet;
        /// <summary>The selected range: first and last row and column, zero based.</summary>
        public int SelRow1, SelCol1, SelRow2, SelCol2;
        /// <summary>The page the print preview shows, from 0; -1 outside the preview.</summary>
        public int PreviewPage = -1;
        public bool Editing, EditingInCell;
        public string EditText = "";
        public int EditSelStart, EditSelEnd;
        public int SheetTabRatio = 60;
        public readonly List<PivotState> Pivots = new List<PivotState>();
        /// <summary>The pivot table the selection is in; -1 for none.</summary>
        public int SelectedPivot = -1;
        public bool PivotWorkSpace;
        public IntPtr PivotLayoutMgr;
        public readonly Values Values = new Values();

        public SheetState Sheet(int index) => index >= 0 && index < Sheets.Count ? Sheets[index] : null;
        public SheetState Active => Sheet(ActiveSheet);

        /// <summary>Writes a cell's text as an edit: kept in the undo list with the cell's old text, and the workbook is modified.</summary>
        public void Write(int row, int col, string text, string what)
        {
            long key = SheetState.Key(row, col);
            Active.Cells.TryGetValue(key, out string before);
            Undo.Add(new UndoStep { Text = what, Sheet = Active, Cell = key, Before = before, After = text });
            Redo.Clear();
            Active.Cells[key] = text;
            Modified = true;
        }

        /// <summary>A new workbook: one sheet, nothing to undo or redo.</summary>
        public void Reset(string title)
        {
            Sheets.Clear();
            Undo.Clear();
            Redo.Clear();
            PreviewPage = -1;
            Sheets.Add(new SheetState { Name = "Sheet1", Selected = true });
            ActiveSheet = 0;
            SelRow1 = SelCol1 = SelRow2 = SelCol2 = 0;
            Path = "";
            Title = title;
            Attached = false;
            Modified = false;
            ReadOnly = false;
        }
    }

    public class FrameState
    {
        public IntPtr App;
        public readonly DocState Doc = new DocState();
        public bool Active, EqBarVisible = true, StatusBarVisible = true, SheetTabsVisible = true, HScrollVisible = true, VScrollVisible = true;
        public int Width, Height, SplitX, SplitY, ActivePane, ShortCutMode;
        public bool Closed, XllRegistered, PluginActionsRegistered, PluginWorkspacesRegistered;
        public IntPtr ActiveAppView, UIImageManager, TranslateManager, DocTempleteManager;
        /// <summary>The frame's site and formula bar site (native site objects of the wrapper).</summary>
        public IntPtr Site, EqEditSite;
        /// <summary>The frame site's entry points: CloseFrame, GetSaveAsFilename, UpdateCaption and SetStatusBarText.</summary>
        public IntPtr CloseFrameEntry, GetSaveAsFilenameEntry, UpdateCaptionEntry, SetStatusBarTextEntry;
        /// <summary>The print jobs queued from the workbook.</summary>
        public readonly List<PrintJob> PrintJobs = new List<PrintJob>();
        public readonly Values Values = new Values();
    }

    /// <summary>A queued print job: the workbook (its path, else its title), the printer (null: the default one) and its page count.</summary>
    public class PrintJob
    {
        public string Document, PrinterName;
        public int Pages;
    }
}
