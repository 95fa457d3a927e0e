using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using HclUIWrapper;
using BriraTor;
using Talretec.Controls.Widgets;

namespace HclAppModule
{
    /// <summary>
    /// The UI helper's queries of the selection's parameter sets, gallery indexes, texts and
    /// widget states; each asks the native helper of the current frame and answers a neutral
    /// value (null, -1, false) when there is no frame.
    /// </summary>
    public unsafe partial class UIHelper
    {
        CHclUIHelper Native()
        {
            CHclFrame* frame = m_Frame != null ? m_Frame.GetNativeFrame() : null;
            return frame != null ? new CHclUIHelper(frame) : null;
        }

        static KeyValuePair<int, int> Pair(long value)
        {
            return new KeyValuePair<int, int>((int)(value >> 32), (int)value);
        }

        static string Take(ushort* text)
        {
            return text != null ? Marshal.PtrToStringUni((IntPtr)text) : null;
        }

        /// <summary>
        /// The set of the kind: with groupIndex and itemIndex -1 the selection's own set, otherwise
        /// the preset at that place of the kind's gallery.
        /// </summary>
        public TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            return FromNative(helper => helper.GetParameterSet((int)type, groupIndex, itemIndex));
        }

        public TalretecParameterSet GetParameterSet(ParameterType type)
        {
            return GetParameterSet(type, -1, -1);
        }

        public TalretecParameterSet GetParameterSet(int type, int groupIndex, int itemIndex)
        {
            return GetParameterSet((ParameterType)type, groupIndex, itemIndex);
        }

        public TalretecParameterSet GetObjectsFormatSet()
        {
            return FromNative(helper => helper.GetSet("ObjectsFormatSet"));
        }

        /// <summary>The effect (shadow, glow, reflection, soft edge) of the selection, cached until ResetCachedParameterSet.</summary>
        public TalretecParameterSet GetEffectSet(ParameterType type)
        {
            if (m_CachedEffectSet != null && m_CachedEffectSet.GetSetID() == (int)type)
                return m_CachedEffectSet;
            TalretecParameterSet set = FromNative(helper => helper.GetSet("EffectSet:" + (int)type));
            if (set != null)
                m_CachedEffectSet = set;
            return set;
        }

        public TalretecParameterSet GetTransformationSet()
        {
            return m_CachedTransformationSet ?? (m_CachedTransformationSet = FromNative(helper => helper.GetSet("TransformationSet")));
        }

        public TalretecParameterSet GetScene3DSet(ParameterType type)
        {
            return m_CachedScene3DSet ?? (m_CachedScene3DSet = FromNative(helper => helper.GetSet("Scene3DSet")));
        }

        public TalretecParameterSet GetSp3DSet(ParameterType type)
        {
            return m_CachedSp3DSet ?? (m_CachedSp3DSet = FromNative(helper => helper.GetSet("Sp3DSet")));
        }

        /// <summary>The top or bottom bevel of the selection.</summary>
        public TalretecParameterSet GetBevelSet(ParameterType type)
        {
            bool bottom = type == ParameterType.BevelBottom || type == ParameterType.kBevelBottom;
            return FromNative(helper => helper.GetSet(bottom ? "BevelBottomSet" : "BevelTopSet"));
        }

        public TalretecParameterSet GetFormatInfoSet()
        {
            return FromNative(helper => helper.GetSet("FormatInfoSet"));
        }

        public TalretecParameterSet GetNvPrSet()
        {
            return FromNative(helper => helper.GetSet("NvPrSet"));
        }

        public TalretecParameterSet GetDiagramModelSet()
        {
            return FromNative(helper => helper.GetSet("DiagramModelSet"));
        }

        /// <summary>The brush recently applied in the tab (index) of the fill or line (isPen) pane, of shapes or text.</summary>
        public TalretecParameterSet GetRecentBrush(int index, bool isPen, bool isText)
        {
            return FromNative(helper => helper.GetRecentBrush(index, isPen, isText));
        }

        /// <summary>The line brush recently applied in the tab (index) of the line pane.</summary>
        public TalretecParameterSet GetRecentBrush(int index)
        {
            return GetRecentBrush(index, true, false);
        }

        /// <summary>The default gradient of the gradient type, to start a new gradient fill from.</summary>
        public TalretecParameterSet GetDefaultGradientSet(int gradationType)
        {
            return FromNative(helper => helper.GetDefaultGradientSet(gradationType));
        }

        public TalretecParameterSet GetPageMarginSet(int index)
        {
            return FromNative(helper => helper.GetPageMarginSet(index));
        }

        public string GetPageMarginDesc(int index)
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetPageMarginDesc(index)) : null;
        }

        /// <summary>The gallery item of the selection's gradient and whether it is in the light group.</summary>
        public KeyValuePair<int, bool> GetGradientBrushIndex(ParameterType type)
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return new KeyValuePair<int, bool>(-1, false);
            KeyValuePair<int, int> index = Pair(helper.GetIndexPair("GradientBrushIndex:" + (int)type));
            return new KeyValuePair<int, bool>(index.Value, index.Key == 0);
        }

        /// <summary>A value of the selection (width, height, their ratios) and whether it is one value for all selected objects.</summary>
        public KeyValuePair<bool, float> GetValue(int id)
        {
            CHclUIHelper helper = Native();
            float value = 0f;
            bool valid = helper != null && helper.GetValue(id, &value);
            return new KeyValuePair<bool, float>(valid, value);
        }

        public KeyValuePair<int, int> GetChangeChartIndex() { return IndexPair("ChangeChartIndex"); }
        public KeyValuePair<int, int> GetCurrentAddShapeUIIndex() { return IndexPair("CurrentAddShapeUIIndex"); }
        public KeyValuePair<int, int> GetShape3DRoationIndex() { return IndexPair("Shape3DRotationIndex"); }
        public KeyValuePair<int, int> GetTextShadowIndex() { return IndexPair("TextShadowIndex"); }
        public KeyValuePair<int, int> GetShapeShadowIndex() { return IndexPair("ShapeShadowIndex"); }
        public KeyValuePair<int, int> GetPictrueBrightnessIndex() { return IndexPair("PictureBrightnessIndex"); }
        public KeyValuePair<int, int> GetPictrueContrastIndex() { return IndexPair("PictureContrastIndex"); }
        public KeyValuePair<int, int> GetImageEffectIndex() { return IndexPair("ImageEffectIndex"); }
        public KeyValuePair<int, int> GetShape3DLightIndex() { return IndexPair("Shape3DLightIndex"); }
        public KeyValuePair<int, int> GetShape3DMaterialIndex() { return IndexPair("Shape3DMaterialIndex"); }

        /// <summary>Group and item index of the selection in a gallery; (-1, -1) when it matches none.</summary>
        KeyValuePair<int, int> IndexPair(string gallery)
        {
            CHclUIHelper helper = Native();
            return helper != null ? Pair(helper.GetIndexPair(gallery)) : new KeyValuePair<int, int>(-1, -1);
        }

        public string GetCurrentFont()
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetCurrentFont()) : null;
        }

        public bool IsSafeFont(string name)
        {
            CHclUIHelper helper = Native();
            if (helper == null || name == null)
                return false;
            fixed (char* p = name)
                return helper.IsSafeFont((ushort*)p);
        }

        /// <summary>The chart forms the selected chart may change to, by form id.</summary>
        public Dictionary<int, string> GetChartFormsIndex()
        {
            var forms = new Dictionary<int, string>();
            CHclUIHelper helper = Native();
            if (helper == null)
                return forms;
            int count = helper.GetChartFormCount();
            for (int i = 0; i < count; i++)
            {
                int id = 0;
                ushort* name = helper.GetChartForm(i, &id);
                forms[id] = Take(name);
            }
            return forms;
        }

        /// <summary>The descriptions of the actions that can be undone (undo), or else redone, newest first.</summary>
        public List<string> GetUndoRedoItems(bool undo)
        {
            var items = new List<string>();
            CHclUIHelper helper = Native();
            if (helper == null)
                return items;
            int count = helper.GetUndoRedoCount(!undo);
            for (int i = 0; i < count; i++)
                items.Add(Take(helper.GetUndoRedoItem(!undo, i)));
            return items;
        }

        public string GetLastActionDesc()
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetLastActionDesc()) : null;
        }

        /// <summary>The colour of the removal editor's mark and whether the editor is open.</summary>
        public KeyValuePair<bool, uint> GetBackgroundRemovalMarkColor(BackgroundRemovalMarkType type)
        {
            CHclUIHelper helper = Native();
            uint color = 0;
            bool valid = helper != null && helper.GetBackgroundRemovalMarkColor((int)type, &color);
            return new KeyValuePair<bool, uint>(valid, color);
        }

        /// <summary>The engine's product information: name, version, language and product id.</summary>
        public string[] GetProductInfo()
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return null;
            var info = new string[4];
            for (int i = 0; i < info.Length; i++)
                info[i] = Take(helper.GetProductInfo(i)) ?? "";
            return info;
        }

        public void GetEqBarControlsState(ref int enable, ref int visible)
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return;
            int e = enable, v = visible;
            helper.GetEqBarControlsState(&e, &v);
            enable = e;
            visible = v;
        }

        public bool GetChartSeriesColorIndex(ref int typeIndex, ref int listIndex)
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return false;
            KeyValuePair<int, int> index = Pair(helper.GetIndexPair("ChartSeriesColorIndex"));
            if (index.Key < 0)
                return false;
            typeIndex = index.Key;
            listIndex = index.Value;
            return true;
        }

        public string APivotTableFieldUpdateUI()
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetText("PivotTableField")) : null;
        }

        public string APivotTableNameUpdateUI()
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetText("PivotTableName")) : null;
        }

        public string ASmartTableNameUpdateUI()
        {
            CHclUIHelper helper = Native();
            return helper != null ? Take(helper.GetText("SmartTableName")) : null;
        }

        /// <summary>The colour the action last applied (its colour button shows it); false when it has none.</summary>
        public bool GetColorRef(int actionId, ref uint color)
        {
            CHclUIHelper helper = Native();
            uint value = color;
            if (helper == null || !helper.GetColorRef(actionId, &value))
                return false;
            color = value;
            return true;
        }

        /// <summary>The size and id of the picture the effect preset gallery previews.</summary>
        public bool GetPictureEffectPresetItemInfo(ref int width, ref int height, ref string imageUniqueId)
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return false;
            int w = width, h = height;
            ushort* id = helper.GetPictureEffectPresetItemInfo(&w, &h);
            if (id == null)
                return false;
            width = w;
            height = h;
            imageUniqueId = Take(id);
            return true;
        }

        /// <summary>The original size of the picture the set describes, in EMU.</summary>
        public System.Windows.Size GetOriginalSize(TalretecParameterSet set)
        {
            CHclUIHelper helper = Native();
            if (helper == null || set == null)
                return System.Windows.Size.Empty;
            double width = 0, height = 0;
            if (!helper.GetOriginalSize(set.GetNative(), &width, &height))
                return System.Windows.Size.Empty;
            return new System.Windows.Size(width, height);
        }

        /// <summary>The paper sizes of the active sheet's printer, and which one the sheet uses.</summary>
        public List<PaperInfo> GetPaperInfos(ref bool isMainDocument, ref int curPaperNumber)
        {
            CHclUIHelper helper = Native();
            if (helper == null)
                return null;
            var papers = new List<PaperInfo>();
            int count = helper.GetPaperCount();
            for (int i = 0; i < count; i++)
            {
                int number = 0, width = 0, height = 0;
                ushort* name = helper.GetPaper(i, &number, &width, &height);
                papers.Add(new PaperInfo { name = Take(name), number = number, size = new System.Windows.Size(width, height) });
            }
            isMainDocument = true;
            curPaperNumber = helper.GetCurrentPaperNumber();
            return papers;
        }

        /// <summary>Runs the action of the combo with its selected item or typed text; false when the engine refuses it.</summary>
        public bool OnComboBoxSelChange(int actionId, Combo combo)
        {
            CHclUIHelper helper = Native();
            if (helper == null || combo == null)
                return false;
            string text = combo.Text ?? "";
            fixed (char* p = text)
                return helper.OnComboBoxSelChange(actionId, combo.SelectedIndex, (ushort*)p);
        }

        /// <summary>Shows the action's state (enabled, checked) on the widget.</summary>
        public void UpdateAction(int actionId, Widget widget)
        {
            ApplyState(actionId, widget, false);
        }

        /// <summary>Shows the state of the action's preview (the gallery item under the mouse) on the widget.</summary>
        public void UpdatePreviewAction(int actionId, Widget widget)
        {
            ApplyState(actionId, widget, true);
        }

        /// <summary>
        /// The engine sets the state through a UI object that holds the widget (its handle at
        /// +68), as it does for its own bars.
        /// </summary>
        void ApplyState(int actionId, Widget widget, bool preview)
        {
            CHclUIHelper helper = Native();
            if (helper == null || widget == null)
                return;
            int state = helper.GetActionUIState(actionId, preview);
            FrameUIObject* ui = (FrameUIObject*)Module1.@new((uint)sizeof(FrameUIObject));
            if (ui == null)
                return;
            *(int*)((byte*)ui + 68) = ((IntPtr)GCHandle.Alloc(widget)).ToInt32();
            Module1.FrameUIObjectSetEnabled(ui, state & 1);
            Module1.FrameUIObjectSetChecked(ui, (state & 2) != 0 ? 1 : 0);
            // the value and text the engine holds for the widget (the status bar slider's zoom, the preview zoom list's)
            float value;
            if (helper.GetValue(actionId, &value))
                Module1.SetSliderPosition(ui, (int)value);
            ushort* text = helper.GetActionUIText(actionId);
            if (text != null)
                Module1.wpf_GetTextInControl2(ui, text);
            Module1.FreeObjFromPtr(*(int*)((byte*)ui + 68));
            Module1.delete(ui, (uint)sizeof(FrameUIObject));
        }
    }
}
