// Stand-in for the engine services of the native spreadsheet engine (HclEngine) that
// HclAppModule's managers call: actions on a frame's workbook (FrameActions.cs) and the app's
// action history, the DRM checks (an open workbook is plain and has every right; inserting a
// protected file is refused), the app's property store and function parameter dialog, cell scans
// of a column, add-on action ids, pivot table layouts, the file dialog filters and the range
// picker. Objects keep plain state (EngineStates.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HclEngine;
using TalretecOfficeUtil;

namespace HclEngine
{
    public unsafe partial class HclNatives
    {
        /// <summary>Copies a string for the wrapper, which frees it with HclFreeString.</summary>
        public static ushort* NewString(string text) => text == null ? null : (ushort*)Marshal.StringToHGlobalUni(text);
        public static void HclFreeString(ushort* text) { if (text != null) Marshal.FreeHGlobal((IntPtr)text); }

        /// <summary>Whether a frame of the app holds the workbook of the path.</summary>
        public static bool IsOpened(string path)
        {
            if (string.IsNullOrEmpty(path) || s_App == null) return false;
            foreach (IntPtr frame in App(s_App).Frames)
                if (string.Equals(Frame((CHclFrame*)frame)?.Doc.Path, path, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        // ---- actions: the office utility's action objects, run on the frame's workbook
        /// <summary>
        /// An action created on a frame runs on its workbook (CHclFrame.RunAction); one with a
        /// dialog of the engine's own shows it first, unless its PopupDlg was just answered OK.
        /// </summary>
        public static CTalretecAction* HclCreateAction(CHclFrame* frame, int actionId)
        {
            CTalretecAction* action = ActionCreate(actionId, actionId);
            IntPtr f = (IntPtr)frame;
            if (Frame(frame) == null) return action;
            bool answered = false;
            if (CHclFrame.HasDialog(actionId))
                PopupHandlers[(IntPtr)action] = (a, set) => { int result = CHclFrame.PopupDlg(Frame((CHclFrame*)f), actionId, Values(a, set)); answered = result == 1; return result; };
            ActionHandlers[(IntPtr)action] = (a, set) =>
            {
                bool asked = answered || !CHclFrame.HasDialog(actionId) || ActionPopupDlg((CTalretecAction*)a, Values(a, set)) == 1;
                answered = false;
                return asked && Ran((CHclFrame*)f, actionId, Values(a, set));
            };
            return action;
        }

        /// <summary>The set an action runs with: the one given, else the values the action holds.</summary>
        static CTalretecParameterSet* Values(IntPtr action, IntPtr set) => set != IntPtr.Zero ? (CTalretecParameterSet*)set : ((CTalretecAction*)action)->m_pValues;

        /// <summary>The wrapper's action history, told of each action run recorded.</summary>
        public static Action<int> HclActionRecorded;

        /// <summary>Runs the action with the values given (or its defaults) on the frame's workbook.</summary>
        public static bool HclExecuteAction(CHclFrame* frame, int actionId, CTalretecParameterSet* set)
        {
            if (!HclIsEnabledAction(frame, actionId)) return false;
            CTalretecAction* action = HclCreateAction(frame, actionId);
            bool result = ActionExecute(action, set);
            ActionRelease(action);
            return result;
        }

        /// <summary>Runs the action's dialog and, when it is accepted (1), the action.</summary>
        public static int HclDoAction(CHclFrame* frame, int actionId)
        {
            if (!HclIsEnabledAction(frame, actionId)) return 0;
            CTalretecAction* action = HclCreateAction(frame, actionId);
            CTalretecParameterSet* set = ParameterSetCreate(actionId);
            ActionGetDefault(action, set);
            int result = ActionPopupDlg(action, set);
            if (result == 1) ActionExecute(action, set);
            ParameterRelease(set);
            ActionRelease(action);
            return result;
        }

        /// <summary>
        /// Runs the action on the frame's workbook; one that ran is recorded (the last action, the
        /// history, a toggle's checked state, the last cell border). A record is no edit: only
        /// what changes cells is an undo entry and a modification.
        /// </summary>
        static bool Ran(CHclFrame* frame, int actionId, CTalretecParameterSet* set)
        {
            FrameState f = Frame(frame);
            if (f == null || !CHclFrame.RunAction(frame, actionId, set)) return false;
            f.Values.Set("LastAction", actionId);
            f.Values.Set("IsCheckedAction:" + actionId, !f.Values.Get("IsCheckedAction:" + actionId, false)); // a toggle's state (CHclUIHelper.IsCheckedAction)
            if (actionId >= 53905 && actionId <= 53919) HclSetAppProperty((CHclApp*)f.App, 112, actionId); // the last cell border
            App((CHclApp*)f.App)?.History.Record(actionId);
            HclActionRecorded?.Invoke(actionId);
            return true;
        }

        /// <summary>The Undo and Redo commands' actions (HCellViewer_commands.xml) and the undo and redo lists' ids (CHclUIHelper.UndoRedo).</summary>
        public const int UndoActionId = 51421, RedoActionId = 50984, UndoMenu = 35082, RedoMenu = 35081;

        /// <summary>Every stand-in action is created with a parameter set of its own id (ActionCreate).</summary>
        public static bool HclActionHasParam(int actionId) => actionId > 0;
        /// <summary>An action runs on a frame that is open.</summary>
        public static bool HclIsEnabledAction(CHclFrame* frame, int actionId) => Frame(frame) != null && !Frame(frame).Closed;

        // ---- DRM is per workbook: no DRM module is registered (RegisterDRMModule refuses), so a
        // protected workbook never opens (CHclFrame.OpenDocument) and inserting one is refused;
        // every open workbook is plain and has every right, so its actions run.
        public static bool HclDRMCheckAction(int actionId, ushort* actionName, IntPtr hwnd, bool execute) => true;
        public static bool HclDRMCheckInsert(ushort* fileName) => !DocumentDrm.IsProtectedFile(Text(fileName));

        // ---- the app: visibility, property store, function parameter dialog
        /// <summary>The app shows its window unless it was started for automation.</summary>
        public static bool HclIsAppVisible(CHclApp* app) { AppState s = App(app); return s != null && s.Initialized && !s.Automated; }
        public static bool HclGetAppProperty(CHclApp* app, uint id, int* value)
        {
            AppState s = App(app);
            if (s == null || !s.Values.Get("Property:" + id + ":set", false)) return false;
            *value = s.Values.Get("Property:" + id, 0);
            return true;
        }
        public static void HclSetAppProperty(CHclApp* app, uint id, int value)
        {
            AppState s = App(app);
            if (s == null) return;
            s.Values.Set("Property:" + id, value);
            s.Values.Set("Property:" + id + ":set", true);
        }
        /// <summary>The function parameter dialog while it is open; it opens only from a function action, which the stand-in has none of.</summary>
        public static CHclFuncParamDlg* HclGetFuncParamDlg(CHclApp* app) { AppState s = App(app); return s == null ? null : (CHclFuncParamDlg*)s.FuncParamDlg; }

        // ---- cell scans of one column of the active sheet
        public static CHclCellScanManager* HclCreateCellScanManager(CHclFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.New<CHclCellScanManager>(new CellScan { Doc = f.Doc });
        }
        public static void HclDestroyCellScanManager(CHclCellScanManager* p) { NativeState.Free(p); }
        public class CellScan { public DocState Doc; public readonly List<string> Texts = new List<string>(); }
        /// <summary>Reads rows first..last of the column as text (flags: 1 numbers, 2 text, 4 trimmed); an empty cell reads as "".</summary>
        public static int HclCellScan(CHclCellScanManager* p, int first, int last, int column, int flags)
        {
            CellScan scan = NativeState.Of<CellScan>(p);
            SheetState sheet = scan?.Doc.Active;
            if (sheet == null || first < 0 || last < first || column < 0) return -1;
            scan.Texts.Clear();
            for (int row = first; row <= last; row++)
            {
                sheet.Cells.TryGetValue(SheetState.Key(row, column), out string text);
                text = text ?? "";
                bool number = double.TryParse(text, out _);
                if ((number && (flags & 1) == 0) || (!number && (flags & 2) == 0)) text = "";
                if ((flags & 4) != 0) text = text.Trim().Replace("\r", " ").Replace("\n", " ");
                scan.Texts.Add(text);
            }
            return scan.Texts.Count;
        }
        public static ushort* HclGetCellScanText(CHclCellScanManager* p, int index)
        {
            CellScan scan = NativeState.Of<CellScan>(p);
            if (scan == null || index < 0 || index >= scan.Texts.Count) return null;
            return HclNatives.Str(scan.Texts[index]);
        }

        // ---- add-on actions: ids from the start id on, given to the add-on modules installed (none)
        public const int AddonActionIdStart = 0xE000;
        public static int GetAddonActionIdStart(CHclAddonActionManager* p) => AddonActionIdStart;
        public static int GetAddonActionId(CHclAddonActionManager* p, ushort* aid) => NativeState.Of<Values>(p)?.Get("Aid:" + Text(aid), 0) ?? 0;

        // ---- the app's action history
        public static CHclActionHistory* HclGetActionHistory(CHclApp* app)
        {
            AppState s = App(app);
            if (s == null) return null;
            if (s.ActionHistory == IntPtr.Zero) s.ActionHistory = (IntPtr)NativeState.New<CHclActionHistory>(s.History);
            return (CHclActionHistory*)s.ActionHistory;
        }
        static ActionHistoryState History(CHclActionHistory* p) => NativeState.Of<ActionHistoryState>(p);
        public static int HclActionHistoryGetSortType(CHclActionHistory* p) => History(p)?.SortType ?? 1;
        public static void HclActionHistorySetSortType(CHclActionHistory* p, int sortType) { if (History(p) != null) History(p).SortType = sortType; }
        public static bool HclActionHistoryIsSortReverse(CHclActionHistory* p) => History(p)?.Reverse ?? false;
        public static void HclActionHistorySetSortReverse(CHclActionHistory* p, bool reverse) { if (History(p) != null) History(p).Reverse = reverse; }
        /// <summary>A position is the one-based index of the next entry in the sort order; null past the end.</summary>
        public static void* HclActionHistoryEnum(CHclActionHistory* p) => (History(p)?.Entries.Count ?? 0) > 0 ? (void*)1 : null;
        public static int HclActionHistoryNext(CHclActionHistory* p, void** position)
        {
            List<ActionHistoryState.Entry> sorted = History(p)?.Sorted();
            int index = (int)(long)*position - 1;
            if (sorted == null || index < 0 || index >= sorted.Count) { *position = null; return 0; }
            *position = index + 1 < sorted.Count ? (void*)(index + 2) : null;
            return sorted[index].ActionId;
        }
        public static void HclActionHistoryGetInfo(CHclActionHistory* p, int actionId, int* time, int* count)
        {
            ActionHistoryState.Entry entry = History(p)?.Entries.Find(e => e.ActionId == actionId);
            if (entry == null) return;
            *time = entry.Time;
            *count = entry.Count;
        }
        public static void HclActionHistoryRemoveAll(CHclActionHistory* p) { History(p)?.Entries.Clear(); }

        // ---- file dialog filters: the workbook format and PDF (HclFileType 1 and 2)
        public static ushort* HclGetFileFilter(bool save, bool cloud)
        {
            string filter = "Spreadsheet (*.cell)|*.cell";
            if (save && !cloud) filter += "|PDF (*.pdf)|*.pdf";
            if (!save) filter = "All spreadsheets (*.cell;*.xlsx;*.xls;*.csv)|*.cell;*.xlsx;*.xls;*.csv|" + filter;
            return NewString(filter);
        }
        /// <summary>The file type of a one-based save filter index; 0 (none) past the list.</summary>
        public static int HclGetSaveFileType(int filterIndex, bool cloud) => filterIndex == 1 ? 1 : (filterIndex == 2 && !cloud ? 2 : 0);

        // ---- the range picker (a dialog picking cells while a formula is edited)
        public static bool HclIsRangePickerRunning(CHclApp* app) => App(app)?.RangePickerRunning ?? false;
        public static void HclClearPickRange(CHclApp* app) { App(app)?.Values.Remove("PickRange"); }
        public static void HclEndPickRange(CHclApp* app) { AppState s = App(app); if (s != null) { s.RangePickerRunning = false; s.Values.Remove("PickRange"); } }
        /// <summary>Only a running picker takes keys.</summary>
        public static bool HclRelayKeyDownRangePicker(CHclApp* app, int virtualKey) => App(app)?.RangePickerRunning ?? false;
    }
}

public struct CHclFuncParamDlg
{
    public int state;
    public void UpdateDialog() { NativeState.ByIndex<Values>(state)?.Set("Updated", true); }
}

public struct CHclCellScanManager { public int state; }
public struct CHclActionHistory { public int state; }

/// <summary>A workbook's pivot table layout.</summary>
public unsafe struct CHclPivotLayoutMgr
{
    public int state;
    DocState S => NativeState.ByIndex<DocState>(state);
    PivotState Selected => S != null && S.SelectedPivot >= 0 && S.SelectedPivot < S.Pivots.Count ? S.Pivots[S.SelectedPivot] : null;

    public void SetSite(bool attached) { S?.Values.Set("PivotSite", attached); }
    public CHclPivotObj* GetSelectedPivotObj()
    {
        PivotState p = Selected;
        if (p == null) return null;
        return NativeState.New<CHclPivotObj>(p);
    }
    public bool IsEnableWorkSpace() => S?.PivotWorkSpace ?? false;
    public void SetWorkSpace(bool enable) { if (S != null) S.PivotWorkSpace = enable; }
    public void Start(int modifyType) { PivotState p = Selected; if (p != null) { p.Modifying = true; p.ModifyType = modifyType; } }
    /// <summary>Moves the source field to the destination area and index set since Start.</summary>
    public void End(bool update)
    {
        PivotState p = Selected;
        if (p == null || !p.Modifying) return;
        p.Modifying = false;
        if (p.SrcField >= 0 && p.SrcField < p.Fields.Count)
        {
            PivotState.Field f = p.Fields[p.SrcField];
            if (p.DstArea >= 0) f.Area = p.DstArea;
            if (p.DstIndex >= 0) f.Index = p.DstIndex;
            f.Visible = p.DstArea != 0;
        }
        p.SrcField = p.DstArea = p.DstIndex = -1;
        if (update && S != null) S.Modified = true;
    }
    public void SetSrcPivotField(int field, int orgField, int area, int index) { PivotState p = Selected; if (p != null) p.SrcField = field; }
    public void SetDstPivotField(int area, int index, int dataFunc) { PivotState p = Selected; if (p != null) { p.DstArea = area; p.DstIndex = index; } }
    public void ClearFieldAxis(int field)
    {
        PivotState p = Selected;
        if (p == null || field < 0 || field >= p.Fields.Count) return;
        p.Fields[field].Area = 0;
        p.Fields[field].Visible = false;
        S.Modified = true;
    }
    public void UpdatePivotRange() { if (S != null && Selected != null) S.Modified = true; }
    public void GetCurrentItemInfo(int* area, int* lineType, int* dataFunc, int* page)
    {
        PivotState p = Selected;
        if (p == null || S.SelCol1 < 0 || S.SelCol1 >= p.Fields.Count) return;
        *area = p.Fields[S.SelCol1].Area;
        *page = p.Fields[S.SelCol1].Index;
    }
}

public unsafe struct CHclPivotObj
{
    public int state;
    PivotState S => NativeState.ByIndex<PivotState>(state);
    public CHclPivotFieldList* GetPivotFieldList()
    {
        PivotState p = S;
        if (p == null) return null;
        if (p.FieldList == IntPtr.Zero) p.FieldList = (IntPtr)NativeState.New<CHclPivotFieldList>(p);
        return (CHclPivotFieldList*)p.FieldList;
    }
    public bool IsOLAP() => S?.Olap ?? false;
    public void MatchedFieldInfo(int* field, int* index)
    {
        PivotState p = S;
        if (p == null || *field < 0 || *field >= p.Fields.Count) return;
        *index = p.Fields[*field].Index;
    }
}

public unsafe struct CHclPivotFieldList
{
    public int state;
    PivotState S => NativeState.ByIndex<PivotState>(state);
    public bool IsDelayedUpdateMode() => S?.DelayedUpdate ?? false;
    public void SetDelayedUpdateMode(bool delayed) { if (S != null) S.DelayedUpdate = delayed; }
    List<PivotState.Field> In(int area) => S == null ? new List<PivotState.Field>() : S.Fields.FindAll(f => area == 0 || f.Area == area);
    public int GetFieldCount(int area) => In(area).Count;
    public void GetField(int area, int i, int* index, int* visible, ushort** uniqueName, ushort** name)
    {
        List<PivotState.Field> fields = In(area);
        if (i < 0 || i >= fields.Count) return;
        *index = S.Fields.IndexOf(fields[i]);
        *visible = fields[i].Visible ? 1 : 0;
        *uniqueName = HclNatives.Str(fields[i].UniqueName ?? fields[i].Name);
        *name = HclNatives.Str(fields[i].Name);
    }
}
