// Stand-in for the workbook side of the native spreadsheet engine's frame (HclEngine), behind
// HclAppModule.HclDocProxy: sheets, the selection, the cell being edited (its text goes into
// the active cell when the edit ends), defined names, the macro recorder, memo and object
// names, pasting the office clipboard's items and the recent functions of committed formulas.
// It keeps plain state (EngineStates.cs); nothing is drawn or calculated, and an open workbook
// has every DRM right (a protected one never opens). Files are read and written by
// FrameNatives.cs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HclEngine;
using TalretecOfficeUtil;

public unsafe partial struct CHclFrame
{
    /// <summary>The object kind of a selected picture (HclDocProxy.GetSelectedObjectType).</summary>
    const int PictureObject = 3;

    static string Cell(DocState d)
    {
        SheetState sheet = d.Active;
        return sheet != null && sheet.Cells.TryGetValue(SheetState.Key(d.SelRow1, d.SelCol1), out string text) ? text : "";
    }

    static string Column(int col) => col < 26 ? ((char)('A' + col)).ToString() : Column(col / 26 - 1) + (char)('A' + col % 26);
    static string CellName(int row, int col) => Column(col) + (row + 1);
    static string RangeName(DocState d) =>
        d.SelRow1 == d.SelRow2 && d.SelCol1 == d.SelCol2 ? CellName(d.SelRow1, d.SelCol1) : CellName(d.SelRow1, d.SelCol1) + ":" + CellName(d.SelRow2, d.SelCol2);

    /// <summary>Records one macro line while the recorder runs (and is not paused).</summary>
    static void Record(DocState d, string property, object value)
    {
        if (!d.MacroRecording || d.MacroPaused) return;
        List<string> lines = d.Values.Get<List<string>>("Macro", null) ?? new List<string>();
        lines.Add("Selection.ShapeRange." + property + " = " + value);
        d.Values.Set("Macro", lines);
    }

    /// <summary>
    /// Ends the edit; a committed text goes into the active cell, kept in the undo list with the
    /// cell's old text, and its functions become recent.
    /// </summary>
    static bool EndEdit(DocState d, bool commit)
    {
        if (!d.Editing) return true;
        if (commit && d.Active != null)
        {
            d.Write(d.SelRow1, d.SelCol1, d.EditText, "Edit " + CellName(d.SelRow1, d.SelCol1));
            if (d.EditText.StartsWith("="))
            {
                List<string> recent = d.Values.Get<List<string>>("RecentFuncs", null) ?? new List<string>();
                foreach (Match m in Regex.Matches(d.EditText.ToUpperInvariant(), @"([A-Z][A-Z0-9\.]*)\("))
                {
                    recent.Remove(m.Groups[1].Value);
                    recent.Insert(0, m.Groups[1].Value);
                }
                if (recent.Count > 10) recent.RemoveRange(10, recent.Count - 10);
                d.Values.Set("RecentFuncs", recent);
            }
        }
        d.Editing = d.EditingInCell = false;
        d.EditText = "";
        return true;
    }

    /// <summary>A formula of the selected shape or camera picture; only with one object selected.</summary>
    static bool Objects(DocState d, string kind, string formula)
    {
        int selected = d.Values.Get("ObjectSelected", -1);
        if (selected < 0 || formula == null) return false;
        d.Values.Set(kind + ":" + selected, formula);
        d.Modified = true;
        return true;
    }

    /// <summary>Cycles the reference just before the caret: A1, $A$1, A$1, $A1.</summary>
    static string ChangeAbsRel(string text)
    {
        Match m = Regex.Match(text, @"(\$?)([A-Z]+)(\$?)(\d+)$");
        if (!m.Success) return text;
        bool c = m.Groups[1].Length > 0, r = m.Groups[3].Length > 0;
        string next = !c && !r ? "$" + m.Groups[2] + "$" + m.Groups[4] : c && r ? m.Groups[2] + "$" + m.Groups[4] : !c ? "$" + m.Groups[2] + m.Groups[4] : m.Groups[2].Value + m.Groups[4];
        return text.Substring(0, m.Index) + next;
    }

    static bool IsImage(string path)
    {
        string ext = System.IO.Path.GetExtension(path ?? "").ToLowerInvariant();
        return ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".bmp" || ext == ".gif" || ext == ".tif" || ext == ".tiff";
    }

    static bool Select(DocState d, int objectId)
    {
        d.Values.Set("ObjectSelected", objectId);
        d.Values.Set("SelectedObjects", 1);
        return true;
    }

    static List<string> Names(DocState d) => d.Values.Get<List<string>>("Names", null) ?? new List<string>();

    /// <summary>Goes to a defined name or a cell reference (A1 or A1:B2; row 0 is none, refused); an unknown text defines a name for the selection where define is set, else is refused.</summary>
    static bool GotoName(DocState d, string name, bool extend, bool define = true)
    {
        if (string.IsNullOrEmpty(name)) return false;
        Match m = Regex.Match(name.ToUpperInvariant(), @"^([A-Z]+)(\d+)(?::([A-Z]+)(\d+))?$");
        if (!m.Success && d.Values.Get("Name:" + name, (string)null) is string target) m = Regex.Match(target, @"^([A-Z]+)(\d+)(?::([A-Z]+)(\d+))?$");
        if (!m.Success)
        {
            if (!define) return false;
            List<string> names = Names(d);
            if (!names.Contains(name)) names.Add(name);
            d.Values.Set("Names", names);
            d.Values.Set("Name:" + name, RangeName(d));
            return true;
        }
        int Col(string s) { int c = 0; foreach (char ch in s) c = c * 26 + (ch - 'A' + 1); return c - 1; }
        int row1 = int.Parse(m.Groups[2].Value) - 1, col1 = Col(m.Groups[1].Value);
        int row2 = m.Groups[3].Success ? int.Parse(m.Groups[4].Value) - 1 : row1, col2 = m.Groups[3].Success ? Col(m.Groups[3].Value) : col1;
        if (row1 < 0 || row2 < 0) return false;
        if (extend) { d.SelRow2 = row2; d.SelCol2 = col2; }
        else { d.SelRow1 = row1; d.SelCol1 = col1; d.SelRow2 = row2; d.SelCol2 = col2; }
        d.Values.Set("ObjectSelected", -1);
        return true;
    }

    static void SetActive(DocState d, int sheet, bool clearSelection)
    {
        if (d.Sheet(sheet) == null) return;
        d.ActiveSheet = sheet;
        if (clearSelection) foreach (SheetState s in d.Sheets) s.Selected = false;
        d.Sheets[sheet].Selected = true;
    }

    static string NewSheetName(DocState d)
    {
        for (int i = d.Sheets.Count + 1; ; i++)
            if (!d.Sheets.Exists(s => s.Name == "Sheet" + i)) return "Sheet" + i;
    }

    static void InsertSheets(DocState d, int position, int count, bool activate)
    {
        position = Math.Max(0, Math.Min(position, d.Sheets.Count));
        for (int i = 0; i < count; i++) d.Sheets.Insert(position + i, new SheetState { Name = NewSheetName(d) });
        if (activate) SetActive(d, position, true);
        d.Modified = true;
    }

    /// <summary>Copies (or moves, within one workbook) the selected sheets to the position of the target workbook.</summary>
    static void CopySheets(DocState d, CHclFrame* target, int position, bool move)
    {
        DocState t = HclNatives.Frame(target)?.Doc ?? d;
        List<SheetState> selected = d.Sheets.FindAll(s => s.Selected);
        position = Math.Max(0, Math.Min(position, t.Sheets.Count));
        foreach (SheetState s in selected)
        {
            SheetState copy = s;
            if (move && t == d) { int from = d.Sheets.IndexOf(s); d.Sheets.RemoveAt(from); if (from < position) position--; }
            else
            {
                copy = new SheetState { Name = s.Name + " (2)", Visible = s.Visible, AutoColor = s.AutoColor, Color = s.Color, RightToLeft = s.RightToLeft };
                foreach (KeyValuePair<long, string> cell in s.Cells) copy.Cells[cell.Key] = cell.Value;
                if (move) d.Sheets.Remove(s);
            }
            t.Sheets.Insert(position++, copy);
        }
        if (d.Sheets.Count == 0) d.Reset(d.Title);
        d.ActiveSheet = Math.Min(d.ActiveSheet, d.Sheets.Count - 1);
        t.ActiveSheet = Math.Min(t.ActiveSheet, t.Sheets.Count - 1);
        t.Modified = d.Modified = true;
    }

    /// <summary>Pastes every item of the office clipboard, one a row from the active cell down; false when it is empty.</summary>
    static bool Paste(DocState d)
    {
        List<string> items = HclNatives.s_ClipboardItems;
        if (items.Count == 0 || d.Active == null) return false;
        for (int i = 0; i < items.Count; i++)
            d.Active.Cells[SheetState.Key(d.SelRow1 + i, d.SelCol1)] = items[i];
        d.Modified = true;
        return true;
    }

    static readonly string[] s_ValueFormats = { "General", "0", "0.00", "#,##0", "#,##0.00", "0%", "0.00%", "0.00E+00", "yyyy-mm-dd", "hh:mm:ss", "@" };
    static string DefValueFormat(int index) => index >= 0 && index < s_ValueFormats.Length ? s_ValueFormats[index] : "";

    /// <summary>A cell's size on the screen, in pixels.</summary>
    const int CellWidth = 64, CellHeight = 20;

    static void CellRect(FrameState f, ref int left, ref int top, ref int right, ref int bottom)
    {
        left = f.Doc.SelCol1 * CellWidth;
        top = f.Doc.SelRow1 * CellHeight;
        right = left + CellWidth;
        bottom = top + CellHeight;
    }

    // ---- members that hand over lists, sets and objects
    public int GetSelectionTextPos(int* positions, int capacity)
    {
        DocState d = S?.Doc;
        if (d == null) return 0;
        int[] pos = { d.SelRow1, d.SelCol1, d.SelRow2, d.SelCol2 };
        int n = Math.Min(capacity, pos.Length);
        for (int i = 0; i < n; i++) positions[i] = pos[i];
        return n;
    }
    public int GetSelectedObjectList(int* objects, int capacity)
    {
        DocState d = S?.Doc;
        int selected = d?.Values.Get("ObjectSelected", -1) ?? -1;
        if (selected < 0 || capacity < 1) return 0;
        objects[0] = selected;
        return 1;
    }
    public int GetCellNameCount() => S == null ? 0 : Names(S.Doc).Count;
    public ushort* GetCellName(int index)
    {
        List<string> names = S == null ? null : Names(S.Doc);
        return names == null || index < 0 || index >= names.Count ? null : HclNatives.Str(names[index]);
    }
    /// <summary>Puts the recent functions of the workbook into the set as an array of names.</summary>
    public void LoadRecentFuncList(CTalretecParameterSet* set)
    {
        DocState d = S?.Doc;
        if (d == null || set == null) return;
        List<string> recent = d.Values.Get<List<string>>("RecentFuncs", null) ?? new List<string>();
        CTalretecParameterArray* array = HclNatives.ParameterArrayCreate(recent.Count);
        for (int i = 0; i < recent.Count; i++)
            fixed (char* name = recent[i]) HclNatives.ParameterSetString(array, (uint)i, (ushort*)name);
        HclNatives.ParameterSetObject(set, (uint)HclEngineWrapper.TalretecParId.TALRETEC_RECENT_FUNC, ParameterItems.PIT_ARRAY, array);
        HclNatives.ParameterRelease(array);
    }
    /// <summary>Keeps the format set of the selected object (apply) or gives back the one kept.</summary>
    public void OnFormatObject(CTalretecParameterSet* set, bool apply)
    {
        DocState d = S?.Doc;
        if (d == null || set == null) return;
        string key = "Format:" + d.Values.Get("ObjectSelected", -1);
        if (apply)
        {
            CTalretecParameterSet* kept = HclNatives.ParameterSetCreate(HclNatives.ParameterSetGetId(set));
            HclNatives.ParameterCopy(set, kept);
            d.Values.Set(key, (IntPtr)kept);
            d.Modified = true;
        }
        else if (d.Values.Get(key, IntPtr.Zero) is IntPtr kept && kept != IntPtr.Zero)
            HclNatives.ParameterCopy((void*)kept, set);
    }
    public CHclPivotLayoutMgr* GetPivotLayoutManager()
    {
        DocState d = S?.Doc;
        if (d == null) return null;
        if (d.PivotLayoutMgr == IntPtr.Zero) d.PivotLayoutMgr = (IntPtr)NativeState.New<CHclPivotLayoutMgr>(d);
        return (CHclPivotLayoutMgr*)d.PivotLayoutMgr;
    }

    // ---- members with plain state
    public bool IsMacroRecord() { DocState D = S?.Doc; if (D == null) return false; return D.MacroRecording && !D.MacroPaused; }
    public void PauseRecord(bool pause) { DocState D = S?.Doc; if (D == null) return; D.MacroPaused = pause; }
    public bool IsObjectSelected(int objectId, bool includeText) { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ObjectSelected", -1) >= 0 && (objectId < 0 || D.Values.Get("ObjectSelected", -1) == objectId); }
    public bool IsRangeSelected() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ObjectSelected", -1) < 0; }
    public bool IsEditingInCell() { DocState D = S?.Doc; if (D == null) return false; return D.EditingInCell; }
    public void SetEditingInCell(bool inCell) { DocState D = S?.Doc; if (D == null) return; D.EditingInCell = inCell; }
    public bool IsEditing() { DocState D = S?.Doc; if (D == null) return false; return D.Editing; }
    public bool IsEditingMode() { DocState D = S?.Doc; if (D == null) return false; return D.Editing; }
    public int GetActiveSheet() { DocState D = S?.Doc; if (D == null) return -1; return D.ActiveSheet; }
    public int GetSelectedObjectType() { DocState D = S?.Doc; if (D == null) return 0; return D.Values.Get("ObjectSelected", -1) < 0 ? 0 : D.Values.Get("ObjectSelected", -1); }
    public bool GetEnableSheetProtection(int allow) { DocState D = S?.Doc; if (D == null) return false; return (D.Values.Get("SheetProtection:" + D.ActiveSheet, 0) & allow) != 0; }
    public bool GetEnableBookProtection() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("BookProtection", false); }
    public bool IsPageLayoutViewMode() { DocState D = S?.Doc; if (D == null) return false; return D.PageLayoutView; }
    public void SetStartLongPressKey(bool start) { DocState D = S?.Doc; if (D == null) return; D.Values.Set("LongPressKey", start); }
    public void RecordSetWidthMacro(double width) { DocState D = S?.Doc; if (D == null) return; Record(D, "Width", width); }
    public void RecordSetHeightMacro(double height) { DocState D = S?.Doc; if (D == null) return; Record(D, "Height", height); }
    public void RecordSetWidthRatioMacro(double ratio) { DocState D = S?.Doc; if (D == null) return; Record(D, "ScaleWidth", ratio); }
    public void RecordSetHeightRatioMacro(double ratio) { DocState D = S?.Doc; if (D == null) return; Record(D, "ScaleHeight", ratio); }
    public void RecordAngleChangeMacro(double angle) { DocState D = S?.Doc; if (D == null) return; Record(D, "Rotation", angle); }
    public void RecordLockAspectRatioMacro(int locked) { DocState D = S?.Doc; if (D == null) return; Record(D, "LockAspectRatio", locked); }
    public void RecordSetShadowTypeMacro(int shadowType) { DocState D = S?.Doc; if (D == null) return; Record(D, "Shadow.Type", shadowType); }
    public void RecordSetGlowEffectMacro(bool none, int red, int green, int blue, double transparency, double size) { DocState D = S?.Doc; if (D == null) return; Record(D, "Glow", none ? "none" : red + "," + green + "," + blue + "," + transparency + "," + size); }
    public void RecordSetReflectionMacro(bool none, double alpha, double size, double distance, double blur) { DocState D = S?.Doc; if (D == null) return; Record(D, "Reflection", none ? "none" : alpha + "," + size + "," + distance + "," + blur); }
    public void RecordSetShadowEffectMacro(int shadowType, ushort* styleName_, double blur, double offsetX, double offsetY, int red, int green, int blue, double alpha, int radius) { DocState D = S?.Doc; string styleName = HclNatives.Text(styleName_); if (D == null) return; Record(D, "Shadow", shadowType + "," + styleName + "," + blur + "," + offsetX + "," + offsetY + "," + red + "," + green + "," + blue + "," + alpha + "," + radius); }
    public bool EndEditMode(bool commit, bool moveNext, bool keepFocus) { DocState D = S?.Doc; if (D == null) return true; return EndEdit(D, commit); }
    public bool EndEdit(bool commit, bool moveNext, bool keepFocus) { DocState D = S?.Doc; if (D == null) return true; return EndEdit(D, commit); }
    public void EndEditModeByActiveEqEdit() { DocState D = S?.Doc; if (D == null) return; EndEdit(D, true); }
    public void StartEdit(bool inCell, bool keepText, bool selectAll) { DocState D = S?.Doc; if (D == null) return; D.Editing = true; D.EditingInCell = inCell; D.EditText = keepText ? Cell(D) : ""; D.EditSelStart = selectAll ? 0 : D.EditText.Length; D.EditSelEnd = D.EditText.Length; }
    public bool CanEdit() { DocState D = S?.Doc; if (D == null) return false; return !D.ReadOnly && (D.Values.Get("SheetProtection:" + D.ActiveSheet, 0) == 0); }
    public ushort* GetEditText() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.EditText); }
    public void ModifyEditText(int start, int end, ushort* text_) { DocState D = S?.Doc; string text = HclNatives.Text(text_); if (D == null) return; D.Editing = true; D.EditText = text ?? ""; D.EditSelStart = start; D.EditSelEnd = end; }
    public void SetEditSel(int start, int end) { DocState D = S?.Doc; if (D == null) return; D.EditSelStart = start; D.EditSelEnd = end; }
    public bool InsertShapeFomula(ushort* formula_) { DocState D = S?.Doc; string formula = HclNatives.Text(formula_); if (D == null) return false; return Objects(D, "ShapeFormula", formula); }
    public bool ChangeCameraFormula(ushort* formula_) { DocState D = S?.Doc; string formula = HclNatives.Text(formula_); if (D == null) return false; return Objects(D, "CameraFormula", formula); }
    public void ChangeAbsRel() { DocState D = S?.Doc; if (D == null) return; D.EditText = ChangeAbsRel(D.EditText); }
    public void ChangeCalcFormula() { DocState D = S?.Doc; if (D == null) return; if (D.EditText.StartsWith("=")) D.Values.Set("CalcFormula", D.EditText); }
    public bool IsOpTableCellsActive() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("OpTable:" + D.ActiveSheet + ":" + D.SelRow1 + ":" + D.SelCol1, false); }
    public bool IsArrayCellsActive() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("Array:" + D.ActiveSheet + ":" + D.SelRow1 + ":" + D.SelCol1, false); }
    public bool IsOneEditableShapeSelected() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ObjectSelected", -1) >= 0 && D.Values.Get("SelectedObjects", 0) == 1; }
    public void MoveActiveCell(int virtualKey) { DocState D = S?.Doc; if (D == null) return; EndEdit(D, true); if (virtualKey == 9) D.SelCol1 = D.SelCol2 = D.SelCol1 + 1; else D.SelRow1 = D.SelRow2 = D.SelRow1 + 1; }
    public bool RelayKeyDownToACList(int virtualKey) { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("AutoCompleteOpen", false); }
    public void MoveAutoCompleteList() { DocState D = S?.Doc; if (D == null) return; D.Values.Set("AutoCompleteMoved", true); }
    public bool GetSelectRangeWithArrowKey() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("SelectRangeWithArrowKey", false); }
    public void SetSelectRangeWithArrowKey(bool select) { DocState D = S?.Doc; if (D == null) return; D.Values.Set("SelectRangeWithArrowKey", select); }
    public int GetDramezaDocsFileFilterIndex(bool save) { DocState D = S?.Doc; if (D == null) return 1; return D.Values.Get("DocsFilterIndex:" + save, 1); }
    public ushort* GetDocumentTitle() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Title); }
    public ushort* GetDocumentPath() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Path); }
    public ushort* GetDocumentFullName() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Path.Length > 0 ? D.Path : D.Title); }
    public bool CheckDocumentEmpty() { DocState D = S?.Doc; if (D == null) return true; return !D.Modified && D.Path.Length == 0 && D.Sheets.TrueForAll(s => s.Cells.Count == 0); }
    public bool IsSupportImageType(ushort* path_) { DocState D = S?.Doc; string path = HclNatives.Text(path_); if (D == null) return false; return IsImage(path); }
    public void SetValid(bool valid) { DocState D = S?.Doc; if (D == null) return; D.Valid = valid; }
    public bool IsOpenedFile(ushort* path_) { DocState D = S?.Doc; string path = HclNatives.Text(path_); if (D == null) return false; return HclNatives.IsOpened(path); }
    public int GetSelectedSheets() { DocState D = S?.Doc; if (D == null) return 0; return D.Sheets.FindAll(s => s.Selected).Count; }
    public bool IsXlsCompatible() { DocState D = S?.Doc; if (D == null) return false; return D.Path.EndsWith(".xls", StringComparison.OrdinalIgnoreCase); }
    public bool IsReadOnlyFile() { DocState D = S?.Doc; if (D == null) return false; return D.ReadOnly; }
    public bool FReadOnly() { DocState D = S?.Doc; if (D == null) return false; return D.ReadOnly; }
    public bool IsScriptRunning() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ScriptRunning", false); }
    public int GetScriptType() { DocState D = S?.Doc; if (D == null) return 0; return D.Values.Get("ScriptType", 0); }
    public void SetSelection(int row1, int col1, int row2, int col2) { DocState D = S?.Doc; if (D == null) return; D.SelRow1 = row1; D.SelCol1 = col1; D.SelRow2 = row2; D.SelCol2 = col2; D.Values.Set("ObjectSelected", -1); }
    public void InitSelection() { DocState D = S?.Doc; if (D == null) return; D.SelRow1 = D.SelCol1 = D.SelRow2 = D.SelCol2 = 0; D.Values.Set("ObjectSelected", -1); }
    public ushort* GetSelection(bool address) { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(address ? RangeName(D) : Cell(D)); }
    public int GetSelectedObjects() { DocState D = S?.Doc; if (D == null) return 0; return D.Values.Get("SelectedObjects", 0); }
    public bool IsSelectedPictures() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ObjectSelected", -1) == PictureObject; }
    public bool IsPivotTableSelected() { DocState D = S?.Doc; if (D == null) return false; return D.SelectedPivot >= 0; }
    public bool IsSmartTableSelected() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("SmartTable:" + D.ActiveSheet + ":" + D.SelRow1 + ":" + D.SelCol1, false); }
    public bool IsInsertShapeMode() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("InsertShapeMode", false); }
    public bool CheckBackgroundRemovalEditor() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("BackgroundRemovalEditor", false); }
    public bool IsEnableShortCut() { DocState D = S?.Doc; if (D == null) return true; return !D.Editing || !D.EditingInCell; }
    public bool IsExistInvokeKey(ushort* key_) { DocState D = S?.Doc; string key = HclNatives.Text(key_); if (D == null) return false; return D.Values.Get("InvokeKey:" + key, false); }
    public bool GotoDefinedNameForShape(ushort* name_) { DocState D = S?.Doc; string name = HclNatives.Text(name_); if (D == null) return false; return D.Values.Get("ShapeName:" + name, -1) >= 0 && Select(D, D.Values.Get("ShapeName:" + name, -1)); }
    /// <summary>With Shift (MK_SHIFT 0x4) held the selection is extended to the name's range.</summary>
    public bool EnterDefinedName(ushort* name_, int keyState) { DocState D = S?.Doc; string name = HclNatives.Text(name_); if (D == null) return false; return GotoName(D, name, (keyState & 0x4) != 0); }
    public void GotoDefinedName(ushort* name_) { DocState D = S?.Doc; string name = HclNatives.Text(name_); if (D == null) return; GotoName(D, name, false); }
    public ushort* FindCellName() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(RangeName(D)); }
    public ushort* GetMemoName() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Values.Get("MemoName:" + RangeName(D), "")); }
    public void SetMemoName(ushort* name_) { DocState D = S?.Doc; string name = HclNatives.Text(name_); if (D == null) return; D.Values.Set("MemoName:" + RangeName(D), name); }
    public ushort* GetObjectName() { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Values.Get("ObjectName:" + D.Values.Get("ObjectSelected", -1), "")); }
    public void SetObjectName(ushort* name_) { DocState D = S?.Doc; string name = HclNatives.Text(name_); if (D == null) return; D.Values.Set("ObjectName:" + D.Values.Get("ObjectSelected", -1), name); }
    public bool IsSheetDirectionRTL(int sheet) { DocState D = S?.Doc; if (D == null) return false; return D.Sheet(sheet)?.RightToLeft ?? false; }
    public int GetSheets() { DocState D = S?.Doc; if (D == null) return 0; return D.Sheets.Count; }
    public ushort* GetSheetName(int sheet) { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(D.Sheet(sheet)?.Name ?? ""); }
    public bool IsVisibleSheet(int sheet) { DocState D = S?.Doc; if (D == null) return false; return D.Sheet(sheet)?.Visible ?? false; }
    public bool IsSelectedSheet(int sheet) { DocState D = S?.Doc; if (D == null) return false; return D.Sheet(sheet)?.Selected ?? false; }
    public void SetSelectedSheet(int sheet, bool select) { DocState D = S?.Doc; if (D == null) return; if (D.Sheet(sheet) != null) D.Sheet(sheet).Selected = select; }
    public void SetActiveSheet(int sheet, bool clearSelection, int flag) { DocState D = S?.Doc; if (D == null) return; SetActive(D, sheet, clearSelection); }
    public bool IsSheetAutoColor(int sheet) { DocState D = S?.Doc; if (D == null) return true; return D.Sheet(sheet)?.AutoColor ?? true; }
    public uint GetSheetColor(int sheet, bool selected) { DocState D = S?.Doc; if (D == null) return 0xFFFFFFFF; return D.Sheet(sheet)?.Color ?? 0xFFFFFFFF; }
    public void InsertSheets(int position, int count, bool activate) { DocState D = S?.Doc; if (D == null) return; InsertSheets(D, position, count, activate); }
    public void CopySelectedSheets(CHclFrame* target, int position, bool move) { DocState D = S?.Doc; if (D == null) return; CopySheets(D, target, position, move); }
    public void UpdateSmartTag(int sheet) { DocState D = S?.Doc; if (D == null) return; D.Values.Remove("SmartTag:" + sheet); }
    public int GetSheetTabRatio() { DocState D = S?.Doc; if (D == null) return 600; return D.SheetTabRatio; }
    public void SetSheetTabRatio(int ratio) { DocState D = S?.Doc; if (D == null) return; D.SheetTabRatio = ratio; }
    public bool IsWindowFixed() { DocState D = S?.Doc; if (D == null) return false; return D.Active?.Frozen ?? false; }
    public bool IsFindReplaceDXFAssigned(bool find) { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("FindReplaceFormat:" + find, false); }
    public bool IsPrintingExceptPreview() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("Printing", false); }
    public bool IsSelectionHasMemo() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("MemoName:" + RangeName(D), (string)null) != null; }
    public bool IsSelectedMemoLockAspectRatio() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("MemoLockAspectRatio", false); }
    public bool IsShapeEffectEnabled() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("ObjectSelected", -1) >= 0; }
    public bool IsSetSheetPicture() { DocState D = S?.Doc; if (D == null) return false; return D.Values.Get("SheetPicture:" + D.ActiveSheet, false); }
    /// <summary>The document's DRM rights: a protected workbook never opens (OpenDocument), so an open one is plain and has every right.</summary>
    public bool CheckDRMEnabled(int right) { DocState D = S?.Doc; if (D == null) return false; return true; }
    public int GetPageDirection() { DocState D = S?.Doc; if (D == null) return 1; return D.Values.Get("PageDirection:" + D.ActiveSheet, 1); }
    public bool PasteAllItems() { DocState D = S?.Doc; if (D == null) return false; return Paste(D); }
    /// <summary>The stand-in draws no objects, so there is no bitmap of the selection.</summary>
    public void* GetSelectedBitmapHandle() { DocState D = S?.Doc; if (D == null) return null; return (void*)(IntPtr.Zero); }
    public void SetCustomTextObject(bool custom) { DocState D = S?.Doc; if (D == null) return; D.Values.Set("CustomTextObject", custom); }
    public void SetOverflowTextObject(bool overflow) { DocState D = S?.Doc; if (D == null) return; D.Values.Set("OverflowTextObject", overflow); }
    public void SetCurrentBorderType(int borderType) { DocState D = S?.Doc; FrameState F = S; if (D == null) return; HclNatives.HclSetAppProperty((CHclApp*)F.App, 127, borderType); }
    public ushort* GetDefValueFormat(int index) { DocState D = S?.Doc; if (D == null) return HclNatives.Str(""); return HclNatives.Str(DefValueFormat(index)); }
    public void GetActiveCellScreenRect(int* left_, int* top_, int* right_, int* bottom_) { DocState D = S?.Doc; FrameState F = S; int left = *left_; int top = *top_; int right = *right_; int bottom = *bottom_; if (D == null) return; CellRect(F, ref left, ref top, ref right, ref bottom); *left_ = left; *top_ = top; *right_ = right; *bottom_ = bottom;}}
