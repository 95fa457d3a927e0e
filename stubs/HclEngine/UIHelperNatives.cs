// Stand-in for the native UI helper of the spreadsheet engine (HclEngine) that HclAppModule's
// UIHelper builds on a frame to ask what the selection shows (shape, text, chart, picture and
// table formatting indexes). It answers from the values the frame holds; the stand-in loads no
// shapes, charts or pictures, so a new frame holds none and each query finds nothing.
using System;
using System.Collections.Generic;
using HclEngine;
using TalretecOfficeUtil;

namespace HclUIWrapper
{
public unsafe class CHclUIHelper
{
    readonly FrameState m_Frame;

    public CHclUIHelper(CHclFrame* frame)
    {
        m_Frame = HclNatives.Frame(frame);
    }

    /// <summary>A sheet view flag (gridlines, headings, frozen panes), else the toggle's state.</summary>
    public bool IsCheckedAction(int actionId) => m_Frame != null && (CHclFrame.ViewFlag(m_Frame.Doc, actionId) ?? m_Frame.Values.Get("IsCheckedAction" + ":" + actionId, false));
    public int ACellTypeUpdateUI() => m_Frame?.Values.Get("ACellTypeUpdateUI", -1) ?? -1;
    public int GetGeometryShapeType(int groupIndex, int itemIndex) => m_Frame?.Values.Get("GetGeometryShapeType" + ":" + groupIndex + ":" + itemIndex, -1) ?? -1;
    public int GetSelectionMode() => m_Frame?.Values.Get("GetSelectionMode", -1) ?? -1;
    public int GetShapeStyleIndex() => m_Frame?.Values.Get("GetShapeStyleIndex", -1) ?? -1;
    public int GetTextStyleIndex() => m_Frame?.Values.Get("GetTextStyleIndex", -1) ?? -1;
    public int GetTextBrushType(bool isPen) => m_Frame?.Values.Get("GetTextBrushType" + ":" + isPen, -1) ?? -1;
    public int GetGradientGroupType() => m_Frame?.Values.Get("GetGradientGroupType", -1) ?? -1;
    public int GetGradientBrushCount() => m_Frame?.Values.Get("GetGradientBrushCount", -1) ?? -1;
    public int GetChartMarkerGradientStyle(bool isPen) => m_Frame?.Values.Get("GetChartMarkerGradientStyle" + ":" + isPen, -1) ?? -1;
    public int GetHatchBrushIndex() => m_Frame?.Values.Get("GetHatchBrushIndex", -1) ?? -1;
    public int GetTextHatchBrushIndex() => m_Frame?.Values.Get("GetTextHatchBrushIndex", -1) ?? -1;
    public int GetMarkerHatchBrushIndex() => m_Frame?.Values.Get("GetMarkerHatchBrushIndex", -1) ?? -1;
    public int GetFillOverlayCount(int groupIndex) => m_Frame?.Values.Get("GetFillOverlayCount" + ":" + groupIndex, -1) ?? -1;
    public int GetDashStyleIndex() => m_Frame?.Values.Get("GetDashStyleIndex", -1) ?? -1;
    public int GetThicknessIndex() => m_Frame?.Values.Get("GetThicknessIndex", -1) ?? -1;
    public int GetArrowInfoIndex() => m_Frame?.Values.Get("GetArrowInfoIndex", -1) ?? -1;
    public int GetCameraType() => m_Frame?.Values.Get("GetCameraType", -1) ?? -1;
    public int GetShapeEffectUIIndex(int actionID) => m_Frame?.Values.Get("GetShapeEffectUIIndex" + ":" + actionID, -1) ?? -1;
    public int GetTextDashStyleIndex() => m_Frame?.Values.Get("GetTextDashStyleIndex", -1) ?? -1;
    public int GetTextThicknessIndex() => m_Frame?.Values.Get("GetTextThicknessIndex", -1) ?? -1;
    public int GetTextEffectUIIndex(int actionID) => m_Frame?.Values.Get("GetTextEffectUIIndex" + ":" + actionID, -1) ?? -1;
    public int GetTextGradientGroupType(bool isOutline) => m_Frame?.Values.Get("GetTextGradientGroupType" + ":" + isOutline, -1) ?? -1;
    public int GetPictureArtEffect() => m_Frame?.Values.Get("GetPictureArtEffect", -1) ?? -1;
    public int GetImageEffectPresetIndex(int actionID) => m_Frame?.Values.Get("GetImageEffectPresetIndex" + ":" + actionID, -1) ?? -1;
    public bool ContainsImage() => m_Frame?.Values.Get("ContainsImage", false) ?? false;
    public int GetChartStyleCount() => m_Frame?.Values.Get("GetChartStyleCount", -1) ?? -1;
    public int GetChartStyleIndex() => m_Frame?.Values.Get("GetChartStyleIndex", -1) ?? -1;
    public int GetChartPanelType() => m_Frame?.Values.Get("GetChartPanelType", -1) ?? -1;
    public bool IsVtChart() => m_Frame?.Values.Get("IsVtChart", false) ?? false;
    public int GetChartLayoutCount() => m_Frame?.Values.Get("GetChartLayoutCount", -1) ?? -1;
    public int GetChartLayoutGroupIndex() => m_Frame?.Values.Get("GetChartLayoutGroupIndex", -1) ?? -1;
    public int GetSelectedChartForm() => m_Frame?.Values.Get("GetSelectedChartForm", -1) ?? -1;
    public bool Is3DChart() => m_Frame?.Values.Get("Is3DChart", false) ?? false;
    public int GetChartRecommendationCount() => m_Frame?.Values.Get("GetChartRecommendationCount", -1) ?? -1;
    public bool IsSelectedTextArtContentsForm() => m_Frame?.Values.Get("IsSelectedTextArtContentsForm", false) ?? false;
    public bool IsEnableMathEditor() => m_Frame?.Values.Get("IsEnableMathEditor", false) ?? false;
    public int GetCurrentFontSize() => m_Frame?.Values.Get("GetCurrentFontSize", -1) ?? -1;
    public int GetCurrentLineSpacing() => m_Frame?.Values.Get("GetCurrentLineSpacing", -1) ?? -1;
    public void SetRecentBrush(CTalretecParameterSet* set, bool isPen) { m_Frame?.Values.Set("SetRecentBrush" + ":" + isPen, true); }
    public bool IsSupportedBevel() => m_Frame?.Values.Get("IsSupportedBevel", false) ?? false;
    public bool IsEnableSp3D() => m_Frame?.Values.Get("IsEnableSp3D", false) ?? false;
    public bool IsEmptyShape3DSet() => m_Frame?.Values.Get("IsEmptyShape3DSet", false) ?? false;
    public bool ContainsInnerShadow(HclEngineWrapper.HclParameterType type) => m_Frame?.Values.Get("ContainsInnerShadow" + ":" + type, false) ?? false;
    public bool IsSepia(CTalretecParameterSet* set) => m_Frame?.Values.Get("IsSepia", false) ?? false;
    public float GetFirstShapeWidth() => m_Frame?.Values.Get("GetFirstShapeWidth", 0f) ?? 0f;
    public float GetFirstShapeHeight() => m_Frame?.Values.Get("GetFirstShapeHeight", 0f) ?? 0f;
    public bool IsAllConnection() => m_Frame?.Values.Get("IsAllConnection", false) ?? false;
    public bool ContainsShape() => m_Frame?.Values.Get("ContainsShape", false) ?? false;
    public bool ContainsPicture() => m_Frame?.Values.Get("ContainsPicture", false) ?? false;
    public int GetObjectPosMode() => m_Frame?.Values.Get("GetObjectPosMode", -1) ?? -1;
    public bool IsPrintObjectMode() => m_Frame?.Values.Get("IsPrintObjectMode", false) ?? false;
    public int GetHorizontalAlign() => m_Frame?.Values.Get("GetHorizontalAlign", -1) ?? -1;
    public int GetVerticalAlign() => m_Frame?.Values.Get("GetVerticalAlign", -1) ?? -1;
    public bool IsCheckedSegmentEdtPoint(int actionId) => m_Frame?.Values.Get("IsCheckedSegmentEdtPoint" + ":" + actionId, false) ?? false;
    /// <summary>
    /// Undoes (UNDO_MENU, 35082) or redoes (REDO_MENU) the newest itemIndex + 1 entries: a cell
    /// edit gives its cell the text before it, or again the text after it.
    /// </summary>
    public void UndoRedo(int itemIndex, int baseIndex, int actionID)
    {
        if (m_Frame == null) return;
        bool redo = actionID != HclNatives.UndoMenu;
        List<UndoStep> from = UndoList(redo), to = UndoList(!redo);
        for (int i = 0; i <= itemIndex && from.Count > 0; i++)
        {
            UndoStep step = from[from.Count - 1];
            from.RemoveAt(from.Count - 1);
            step.Apply(redo);
            to.Add(step);
            m_Frame.Doc.Modified = true;
        }
    }
    /// <summary>Whether there is a last action to repeat.</summary>
    public bool GetLastAction() => UndoList(false).Count > 0;
    public bool IsSelectedTable(bool isPivotTable) => m_Frame?.Values.Get("IsSelectedTable" + ":" + isPivotTable, false) ?? false;
    public int CustomTableStyleNum(bool isPivotTable) => m_Frame?.Values.Get("CustomTableStyleNum" + ":" + isPivotTable, -1) ?? -1;
    public int APivotDataFuncUpdateUI() => m_Frame?.Values.Get("APivotDataFuncUpdateUI", -1) ?? -1;
    public int GetTextDirection() => m_Frame?.Values.Get("GetTextDirection", -1) ?? -1;
    public int GetCurrentPageMarginIndex() => m_Frame?.Values.Get("GetCurrentPageMarginIndex", -1) ?? -1;
    public int GetChartSeriesCount() => m_Frame?.Values.Get("GetChartSeriesCount", -1) ?? -1;
    public int GetChartCategoryCount() => m_Frame?.Values.Get("GetChartCategoryCount", -1) ?? -1;
    public bool GetTrendlineErrData() => m_Frame?.Values.Get("GetTrendlineErrData", false) ?? false;
    public int IsCustomTextObject() => m_Frame?.Values.Get("IsCustomTextObject", -1) ?? -1;
    public int IsOverflowTextObject() => m_Frame?.Values.Get("IsOverflowTextObject", -1) ?? -1;
    public int ColorMapping(int schemeStyle) => m_Frame?.Values.Get("ColorMapping" + ":" + schemeStyle, -1) ?? -1;
    public bool Is3DChartPenEnable() => m_Frame?.Values.Get("Is3DChartPenEnable", false) ?? false;
    public int GetDiagramColorsCount(int groupIndex) => m_Frame?.Values.Get("GetDiagramColorsCount" + ":" + groupIndex, -1) ?? -1;
    public int GetDiagramColorsIndex(int groupIndex) => m_Frame?.Values.Get("GetDiagramColorsIndex" + ":" + groupIndex, -1) ?? -1;
    public int GetDiagramStyleCount() => m_Frame?.Values.Get("GetDiagramStyleCount", -1) ?? -1;
    public int GetDiagramStyleIndex() => m_Frame?.Values.Get("GetDiagramStyleIndex", -1) ?? -1;
    public int GetDiagramLayoutIndex() => m_Frame?.Values.Get("GetDiagramLayoutIndex", -1) ?? -1;
    public IntPtr GetOleUIAddVerbMenu() => m_Frame?.Values.Get("GetOleUIAddVerbMenu", IntPtr.Zero) ?? IntPtr.Zero;
    public bool IsBackgroundRemovalNeedToResizeImage() => m_Frame?.Values.Get("IsBackgroundRemovalNeedToResizeImage", false) ?? false;
    public bool IsRecordAssistant() => m_Frame?.Values.Get("IsRecordAssistant", false) ?? false;

    // the sets of the selection the engine builds: a new frame has no selected object, so none
    static CTalretecParameterSet* Set(FrameState frame, string key) => (CTalretecParameterSet*)(frame?.Values.Get(key, System.IntPtr.Zero) ?? System.IntPtr.Zero);
    public CTalretecParameterSet* GetBrushSet(bool isPen) => Set(m_Frame, "BrushSet:" + isPen);
    public CTalretecParameterSet* GetTextBrushSet(bool isPen) => Set(m_Frame, "TextBrushSet:" + isPen);
    public CTalretecParameterSet* GetImageEffectSet() => Set(m_Frame, "ImageEffectSet");
    // ---- parameter sets of the selection and of the galleries
    public CTalretecParameterSet* GetSet(string key) => Set(m_Frame, key);
    /// <summary>The selection's set of the kind (none in a new frame), or a gallery preset: a set of the kind's id holding its group (item 1) and item (item 2).</summary>
    public CTalretecParameterSet* GetParameterSet(int type, int groupIndex, int itemIndex)
    {
        if (m_Frame == null) return null;
        if (groupIndex < 0 && itemIndex < 0) return Set(m_Frame, "ParameterSet:" + type);
        CTalretecParameterSet* set = HclNatives.ParameterSetCreate(type);
        HclNatives.bcp(set, 1, 4, groupIndex);
        HclNatives.bcp(set, 2, 4, itemIndex);
        return set;
    }
    public CTalretecParameterSet* GetRecentBrush(int index, bool isPen, bool isText) => Set(m_Frame, "RecentBrush:" + index + ":" + isPen + ":" + isText);
    public CTalretecParameterSet* GetDefaultGradientSet(int gradationType) => Set(m_Frame, "DefaultGradient:" + gradationType);

    // page margins (top, bottom, left, right in 0.1 mm) and papers (number, size in 0.1 mm)
    static readonly string[] s_Margins = { "Normal", "Wide", "Narrow" };
    static readonly int[][] s_MarginValues = { new[] { 191, 191, 178, 178 }, new[] { 254, 254, 254, 254 }, new[] { 191, 191, 64, 64 } };
    public static int[] NormalMargins => s_MarginValues[0];
    public CTalretecParameterSet* GetPageMarginSet(int index)
    {
        if (m_Frame == null || index < 0 || index >= s_Margins.Length) return null;
        CTalretecParameterSet* set = HclNatives.ParameterSetCreate(index);
        for (int i = 0; i < 4; i++) HclNatives.bcp(set, (uint)(i + 1), 4, s_MarginValues[index][i]);
        return set;
    }
    public ushort* GetPageMarginDesc(int index) => m_Frame == null || index < 0 || index >= s_Margins.Length ? null : HclNatives.Str(s_Margins[index]);
    static readonly (string Name, int Number, int Width, int Height)[] s_Papers = { ("Letter", 1, 2159, 2794), ("Legal", 5, 2159, 3556), ("A3", 8, 2970, 4200), ("A4", 9, 2100, 2970), ("B5", 13, 1820, 2570) };
    /// <summary>The paper of the number; A4 for one not listed.</summary>
    public static (string Name, int Number, int Width, int Height) Paper(int number)
    {
        int i = Array.FindIndex(s_Papers, p => p.Number == number);
        return s_Papers[i < 0 ? 3 : i];
    }
    public int GetPaperCount() => m_Frame == null ? 0 : s_Papers.Length;
    public ushort* GetPaper(int i, int* number, int* width, int* height)
    {
        if (i < 0 || i >= s_Papers.Length) return null;
        *number = s_Papers[i].Number; *width = s_Papers[i].Width; *height = s_Papers[i].Height;
        return HclNatives.Str(s_Papers[i].Name);
    }
    public int GetCurrentPaperNumber() => m_Frame?.Doc.Values.Get("Paper:" + m_Frame.Doc.ActiveSheet, 9) ?? 9;

    // ---- gallery indexes (group in the high half, item in the low half), values and texts
    public long GetIndexPair(string gallery) => m_Frame?.Values.Get("Index:" + gallery, -1L) ?? -1L;
    /// <summary>The active sheet's zoom on the status bar's slider, else a value the frame holds.</summary>
    public bool GetValue(int id, float* value)
    {
        if (m_Frame != null && id == CHclFrame.SliderWidget) { *value = m_Frame.Doc.Active.Zoom; return true; }
        if (m_Frame == null || !(m_Frame.Values.Get("Value:" + id, (object)null) is float v)) return false;
        *value = v;
        return true;
    }
    public ushort* GetText(string key) => HclNatives.Str(m_Frame?.Values.Get("Text:" + key, (string)null));
    public ushort* GetCurrentFont() => m_Frame == null ? null : HclNatives.Str(m_Frame.Doc.Values.Get("Font", "Arial"));
    /// <summary>Fonts every system has, which a document may name without embedding.</summary>
    static readonly string[] s_SafeFonts = { "Arial", "Courier New", "Georgia", "Tahoma", "Times New Roman", "Verdana" };
    public bool IsSafeFont(ushort* name) => Array.IndexOf(s_SafeFonts, HclNatives.Text(name)) >= 0;
    public int GetChartFormCount() => m_Frame?.Values.Get("ChartForms", new List<KeyValuePair<int, string>>()).Count ?? 0;
    public ushort* GetChartForm(int i, int* id)
    {
        List<KeyValuePair<int, string>> forms = m_Frame?.Values.Get("ChartForms", (List<KeyValuePair<int, string>>)null);
        if (forms == null || i < 0 || i >= forms.Count) return null;
        *id = forms[i].Key;
        return HclNatives.Str(forms[i].Value);
    }

    // ---- undo and redo: the workbook's entries, newest first
    List<UndoStep> UndoList(bool redo) => m_Frame == null ? new List<UndoStep>() : redo ? m_Frame.Doc.Redo : m_Frame.Doc.Undo;
    public int GetUndoRedoCount(bool redo) => UndoList(redo).Count;
    public ushort* GetUndoRedoItem(bool redo, int i) { List<UndoStep> list = UndoList(redo); return i < 0 || i >= list.Count ? null : HclNatives.Str(list[list.Count - 1 - i].Text); }
    public ushort* GetLastActionDesc() { List<UndoStep> list = UndoList(false); return list.Count == 0 ? null : HclNatives.Str(list[list.Count - 1].Text); }

    /// <summary>The mark colours exist while the background removal editor is open.</summary>
    public bool GetBackgroundRemovalMarkColor(int type, uint* color)
    {
        if (m_Frame == null || !m_Frame.Doc.Values.Get("BackgroundRemovalEditor", false)) return false;
        *color = m_Frame.Values.Get("MarkColor:" + type, type == 0 ? 0x00FF00u : 0xFF00FFu);
        return true;
    }
    /// <summary>Name, version, language; the product id is empty: no licence is installed.</summary>
    public ushort* GetProductInfo(int i)
    {
        string[] info = { "HCellViewer", typeof(CHclUIHelper).Assembly.GetName().Version.ToString(), "en-US", "" };
        return i < 0 || i >= info.Length ? null : HclNatives.Str(info[i]);
    }
    /// <summary>
    /// The formula bar's controls (CONTROLSTATE_BIT, VISIBILITY_BIT): the name box and expand
    /// button always; function, dialog and edit box unless the workbook is read-only; cancel and
    /// confirm while a cell is edited.
    /// </summary>
    public void GetEqBarControlsState(int* enable, int* visible)
    {
        if (m_Frame == null) return;
        DocState d = m_Frame.Doc;
        int e = 0x01 | 0x20, v = 0x01 | 0x02 | 0x10;
        if (!d.ReadOnly) e |= 0x02 | 0x10 | 0x40;
        if (d.Editing) { e |= 0x04 | 0x08; v |= 0x04 | 0x08; }
        *enable = e;
        *visible = m_Frame.EqBarVisible ? v : 0;
    }
    public bool GetColorRef(int actionId, uint* color)
    {
        if (m_Frame == null || !(m_Frame.Values.Get("Color:" + actionId, (object)null) is uint c)) return false;
        *color = c;
        return true;
    }
    public ushort* GetPictureEffectPresetItemInfo(int* width, int* height)
    {
        string id = m_Frame?.Values.Get("PictureId", (string)null);
        if (id == null) return null;
        *width = m_Frame.Values.Get("PictureWidth", 0);
        *height = m_Frame.Values.Get("PictureHeight", 0);
        return HclNatives.Str(id);
    }
    /// <summary>The original size is read from a picture's data, which the stand-in does not load.</summary>
    public bool GetOriginalSize(CTalretecParameterSet* set, double* width, double* height) => false;
    /// <summary>Runs the combo's action with its item; a zoom combo's "NN%" text sets the zoom.</summary>
    public bool OnComboBoxSelChange(int actionId, int index, ushort* text)
    {
        if (m_Frame == null || m_Frame.Closed) return false;
        string value = HclNatives.Text(text) ?? "";
        m_Frame.Values.Set("Combo:" + actionId, value);
        if (value.EndsWith("%") && int.TryParse(value.TrimEnd('%').Trim(), out int zoom))
            CHclFrame.SetZoom(m_Frame.Doc, zoom);
        return true;
    }
    /// <summary>The text a widget of the action shows: the active sheet's zoom on the preview's zoom list; null for others.</summary>
    public ushort* GetActionUIText(int actionId) => m_Frame != null && actionId == CHclFrame.ZoomListWidget ? HclNatives.Str(m_Frame.Doc.Active.Zoom + "%") : null;
    /// <summary>Bit 1: enabled (the frame is open; unfreezing only a frozen sheet); bit 2: checked.</summary>
    public int GetActionUIState(int actionId, bool preview)
    {
        if (m_Frame == null || m_Frame.Closed) return 0;
        return (actionId != CHclFrame.UnFreezePanes || m_Frame.Doc.Active.Frozen ? 1 : 0) | (IsCheckedAction(actionId) ? 2 : 0);
    }
}
}
