// Stand-in for the native UI helper of the presentation engine (HslEngine) behind
// HslAppModule.HslUIHelper: the ribbon and gallery states of the current selection (indexes,
// counts, flags). It keeps the values it was told in plain state; with nothing selected and no
// theme or catalog data installed, indexes read -1 (none), counts 0 and flags false. The zoom and
// fit-zoom state are those of the frame's slide view.
using System;
using TalretecOfficeUtil;

namespace HslEngine
{
    public unsafe partial class HslNatives
    {
        static Values UI(CHslUIHelper* p) => NativeState.Of<Values>(p);

        /// <summary>The frame's UI helper, created on first use.</summary>
        public static CHslUIHelper* dmj(CHslBaseFrame* frame)
        {
            FrameState f = Frame(frame);
            return f == null ? null : NativeState.Owned<CHslUIHelper>(ref f.UIHelper, () => { Values v = new Values(); v.Set("Frame", (IntPtr)FrameOf(frame)); return v; });
        }

        /// <summary>The frame whose UI helper this is.</summary>
        static FrameState UIFrame(CHslUIHelper* p) => Frame((CHslFrame*)(UI(p)?.Get("Frame", IntPtr.Zero) ?? IntPtr.Zero));

        /// <summary>GetExternalAddInCommandValue</summary>
        public static bool dlu(CHslUIHelper* p, HslExternalAddinType a1, int a2, CTalretecParameterSet* a3) => UI(p)?.Get("ExternalAddInCommandValue" + ":" + a1 + ":" + a2, false) ?? false;

        /// <summary>IsUseOriginTheme</summary>
        public static bool dlv(CHslUIHelper* p) => UI(p)?.Get("UseOriginTheme", false) ?? false;

        /// <summary>Is3DChartPenEnable</summary>
        public static bool dmc(CHslUIHelper* p) => UI(p)?.Get("3DChartPenEnable", false) ?? false;

        /// <summary>IsTextParaRTL</summary>
        public static bool dmd(CHslUIHelper* p) => UI(p)?.Get("TextParaRTL", false) ?? false;

        /// <summary>IsEnableMathEditor</summary>
        public static bool dmf(CHslUIHelper* p) => UI(p)?.Get("EnableMathEditor", false) ?? false;

        /// <summary>IsEnableOutlineEditor</summary>
        public static bool dmg(CHslUIHelper* p, int a1) => UI(p)?.Get("EnableOutlineEditor" + ":" + a1, false) ?? false;

        /// <summary>ContainsPicture</summary>
        public static bool dmm(CHslUIHelper* p) => UI(p)?.Get("ContainsPicture", false) ?? false;

        /// <summary>ContainsImage</summary>
        public static bool dmn(CHslUIHelper* p) => UI(p)?.Get("ContainsImage", false) ?? false;

        /// <summary>IsEnableFillOverlay</summary>
        public static bool dmo(CHslUIHelper* p) => UI(p)?.Get("EnableFillOverlay", false) ?? false;

        /// <summary>IsSlideTranslate</summary>
        public static bool dmp(CHslUIHelper* p) => UI(p)?.Get("SlideTranslate", false) ?? false;

        /// <summary>IsCheckedSegmentEdtPoint</summary>
        public static bool dmt(CHslUIHelper* p, int a1) => UI(p)?.Get("CheckedSegmentEdtPoint" + ":" + a1, false) ?? false;

        /// <summary>IsFitZoom</summary>
        public static bool dna(CHslUIHelper* p) => UIFrame(p) is FrameState f && SlideView(f)?.ZoomMode == ZoomModeFit;

        /// <summary>IsAutoCorrect</summary>
        public static bool dng(CHslUIHelper* p) => UI(p)?.Get("AutoCorrect", false) ?? false;

        /// <summary>IsViewSoftKeyboard</summary>
        public static bool dnh(CHslUIHelper* p) => UI(p)?.Get("ViewSoftKeyboard", false) ?? false;

        /// <summary>IsObjectSelected</summary>
        public static bool dnl(CHslUIHelper* p, int a1) => UI(p)?.Get("ObjectSelected" + ":" + a1, false) ?? false;

        /// <summary>ContainsInnerShadow</summary>
        public static bool dnr(CHslUIHelper* p, HslParameterType a1) => UI(p)?.Get("ContainsInnerShadow" + ":" + a1, false) ?? false;

        /// <summary>IsSepia</summary>
        public static bool dns(CHslUIHelper* p, CTalretecParameterSet* a1) => UI(p)?.Get("Sepia", false) ?? false;

        /// <summary>IsEmptyShape3DSet</summary>
        public static bool dnz(CHslUIHelper* p) => UI(p)?.Get("EmptyShape3DSet", false) ?? false;

        /// <summary>IsEnableSp3D</summary>
        public static bool doa(CHslUIHelper* p) => UI(p)?.Get("EnableSp3D", false) ?? false;

        /// <summary>IsSupportedBevel</summary>
        public static bool dob(CHslUIHelper* p) => UI(p)?.Get("SupportedBevel", false) ?? false;

        /// <summary>IsInk</summary>
        public static bool dom(CHslUIHelper* p) => UI(p)?.Get("Ink", false) ?? false;

        /// <summary>IsMediaAutoPlay</summary>
        public static bool doo(CHslUIHelper* p) => UI(p)?.Get("MediaAutoPlay", false) ?? false;

        /// <summary>IsBackgroundRemovalNeedToResizeImage</summary>
        public static bool doq(CHslUIHelper* p) => UI(p)?.Get("BackgroundRemovalNeedToResizeImage", false) ?? false;

        /// <summary>IsPreviewRunning</summary>
        public static bool dor(CHslUIHelper* p) => UI(p)?.Get("PreviewRunning", false) ?? false;

        /// <summary>IsPlayMedia</summary>
        public static bool dos(CHslUIHelper* p) => UI(p)?.Get("PlayMedia", false) ?? false;

        /// <summary>IsCheckedTextVAlignAnchorCenter</summary>
        public static bool doz(CHslUIHelper* p) => UI(p)?.Get("CheckedTextVAlignAnchorCenter", false) ?? false;

        /// <summary>IsShowAutoTransition</summary>
        public static bool dpe(CHslUIHelper* p) => UI(p)?.Get("ShowAutoTransition", false) ?? false;

        /// <summary>IsShowMediaCtrls</summary>
        public static bool dpf(CHslUIHelper* p) => UI(p)?.Get("ShowMediaCtrls", false) ?? false;

        /// <summary>IsTable</summary>
        public static bool dph(CHslUIHelper* p) => UI(p)?.Get("Table", false) ?? false;

        /// <summary>IsVtChart</summary>
        public static bool dpj(CHslUIHelper* p) => UI(p)?.Get("VtChart", false) ?? false;

        /// <summary>Is3DChart</summary>
        public static bool dpk(CHslUIHelper* p) => UI(p)?.Get("3DChart", false) ?? false;

        /// <summary>GetTrendlineErrData</summary>
        public static bool dps(CHslUIHelper* p) => UI(p)?.Get("TrendlineErrData", false) ?? false;

        /// <summary>IsSelectedPictures</summary>
        public static bool dqo(CHslUIHelper* p) => UI(p)?.Get("SelectedPictures", false) ?? false;

        /// <summary>IsReloadUserCatalog</summary>
        public static bool drj(CHslUIHelper* p, int a1) => UI(p)?.Get("ReloadUserCatalog" + ":" + a1, false) ?? false;

        /// <summary>IsReloadColorScheme</summary>
        public static bool dsk(CHslUIHelper* p) => UI(p)?.Get("ReloadColorScheme", false) ?? false;

        /// <summary>ReloadColorScheme</summary>
        public static bool dsl(CHslUIHelper* p) => UI(p)?.Get("ReloadColorScheme", false) ?? false;

        /// <summary>LoadFontSchemes</summary>
        public static bool dsm(CHslUIHelper* p) => UI(p)?.Get("LoadFontSchemes", false) ?? false;

        /// <summary>LoadFormatSchemes</summary>
        public static bool dsn(CHslUIHelper* p) => UI(p)?.Get("LoadFormatSchemes", false) ?? false;

        /// <summary>IsCheckedAction: the show's ink visibility is the show's state, the others those kept.</summary>
        public static bool dsr(CHslUIHelper* p, int a1) =>
            UIFrame(p) is FrameState f && IsCheckedShowAction(f, a1) is bool chosen ? chosen : UI(p)?.Get("CheckedAction" + ":" + a1, false) ?? false;

        /// <summary>GetTextDirection</summary>
        public static int dnk(CHslUIHelper* p) => UI(p)?.Get("TextDirection", 0) ?? 0;

        /// <summary>GetUserCatalogThumbType</summary>
        public static int dri(CHslUIHelper* p, int a1, int a2) => UI(p)?.Get("UserCatalogThumbType" + ":" + a1 + ":" + a2, -1) ?? -1;

        /// <summary>GetOleUIAddVerbMenu: the stand-in builds no menu.</summary>
        public static void* dmr(CHslUIHelper* p) => null;

        /// <summary>GetSelectMediaTotalDuration</summary>
        public static float don(CHslUIHelper* p) => UI(p)?.Get("SelectMediaTotalDuration", 0f) ?? 0f;

        /// <summary>GetFirstShapeHeight</summary>
        public static float dql(CHslUIHelper* p) => UI(p)?.Get("FirstShapeHeight", 0f) ?? 0f;

        /// <summary>GetFirstShapeWidth</summary>
        public static float dqn(CHslUIHelper* p) => UI(p)?.Get("FirstShapeWidth", 0f) ?? 0f;

        /// <summary>GetDiagramLayoutIndex</summary>
        public static int dlw(CHslUIHelper* p) => UI(p)?.Get("DiagramLayoutIndex", -1) ?? -1;

        /// <summary>GetDiagramStyleIndex</summary>
        public static int dlx(CHslUIHelper* p) => UI(p)?.Get("DiagramStyleIndex", -1) ?? -1;

        /// <summary>GetDiagramStyleCount</summary>
        public static int dly(CHslUIHelper* p) => UI(p)?.Get("DiagramStyleCount", -1) ?? -1;

        /// <summary>GetDiagramColorsIndex</summary>
        public static int dlz(CHslUIHelper* p, int a1) => UI(p)?.Get("DiagramColorsIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetDiagramColorsCount</summary>
        public static int dma(CHslUIHelper* p, int a1) => UI(p)?.Get("DiagramColorsCount" + ":" + a1, 0) ?? 0;

        /// <summary>ColorMapping</summary>
        public static int dme(CHslUIHelper* p, int a1) => UI(p)?.Get("ColorMapping" + ":" + a1, 0) ?? 0;

        /// <summary>GetChartCategoryCount</summary>
        public static int dmh(CHslUIHelper* p) => UI(p)?.Get("ChartCategoryCount", 0) ?? 0;

        /// <summary>GetChartSeriesCount</summary>
        public static int dmi(CHslUIHelper* p) => UI(p)?.Get("ChartSeriesCount", 0) ?? 0;

        /// <summary>GetChartMarkerGradientStyle</summary>
        public static int dmk(CHslUIHelper* p, bool a1) => UI(p)?.Get("ChartMarkerGradientStyle" + ":" + a1, -1) ?? -1;

        /// <summary>GetStampIndex</summary>
        public static int dms(CHslUIHelper* p, int a1) => UI(p)?.Get("StampIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetTextBoxAutoFit</summary>
        public static int dmv(CHslUIHelper* p) => UI(p)?.Get("TextBoxAutoFit", 0) ?? 0;

        /// <summary>GetShowPreviewViewState</summary>
        public static int dmw(CHslUIHelper* p) => UI(p)?.Get("ShowPreviewViewState", 0) ?? 0;

        /// <summary>GetEmphasisColor</summary>
        public static int dmx(CHslUIHelper* p) => UI(p)?.Get("EmphasisColor", 0) ?? 0;

        /// <summary>GetZoom: the slide view's zoom, in percent (0 while the frame has no slide view).</summary>
        public static int dnb(CHslUIHelper* p) => UIFrame(p) is FrameState f && SlideView(f) is ViewState v ? (int)Math.Round(v.Zoom) : 0;

        /// <summary>GetCellMarginIndex</summary>
        public static int dnj(CHslUIHelper* p) => UI(p)?.Get("CellMarginIndex", -1) ?? -1;

        /// <summary>GetTextBrushType</summary>
        public static int dof(CHslUIHelper* p, bool a1) => UI(p)?.Get("TextBrushType" + ":" + a1, -1) ?? -1;

        /// <summary>GetGradientFaceDirectionIndex</summary>
        public static int doh(CHslUIHelper* p, CTalretecParameterSet* a1) => UI(p)?.Get("GradientFaceDirectionIndex", -1) ?? -1;

        /// <summary>GetGradientBrushCount</summary>
        public static int doi(CHslUIHelper* p) => UI(p)?.Get("GradientBrushCount", 0) ?? 0;

        /// <summary>GetGradientLinearDirectionIndex</summary>
        public static int doj(CHslUIHelper* p, float a1) => UI(p)?.Get("GradientLinearDirectionIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetLasterSlideMasterLayoutObject</summary>
        public static int dou(CHslUIHelper* p) => UI(p)?.Get("LasterSlideMasterLayoutObject", 0) ?? 0;

        /// <summary>GetCommentBGAlphaIndex</summary>
        public static int dov(CHslUIHelper* p) => UI(p)?.Get("CommentBGAlphaIndex", -1) ?? -1;

        /// <summary>GetCommentBGColorIndex</summary>
        public static int dow(CHslUIHelper* p) => UI(p)?.Get("CommentBGColorIndex", -1) ?? -1;

        /// <summary>GetBulletListIndex</summary>
        public static int dox(CHslUIHelper* p, int a1) => UI(p)?.Get("BulletListIndex" + ":" + a1, -1) ?? -1;

        /// <summary>ConvertBulletCode</summary>
        public static int doy(CHslUIHelper* p, int a1, int a2) => UI(p)?.Get("ConvertBulletCode" + ":" + a1 + ":" + a2, 0) ?? 0;

        /// <summary>GetMonitorSelectInfo</summary>
        public static int dpd(CHslUIHelper* p) => UI(p)?.Get("MonitorSelectInfo", 0) ?? 0;

        /// <summary>GetThemeShowType</summary>
        public static int dpg(CHslUIHelper* p) => UI(p)?.Get("ThemeShowType", -1) ?? -1;

        /// <summary>GetSelectedChartForm</summary>
        public static int dpl(CHslUIHelper* p) => UI(p)?.Get("SelectedChartForm", 0) ?? 0;

        /// <summary>GetChartLayoutGroupIndex</summary>
        public static int dpo(CHslUIHelper* p) => UI(p)?.Get("ChartLayoutGroupIndex", -1) ?? -1;

        /// <summary>GetChartLayoutCount</summary>
        public static int dpp(CHslUIHelper* p) => UI(p)?.Get("ChartLayoutCount", 0) ?? 0;

        /// <summary>GetChartStyleIndex</summary>
        public static int dpq(CHslUIHelper* p) => UI(p)?.Get("ChartStyleIndex", -1) ?? -1;

        /// <summary>GetChartStyleCount</summary>
        public static int dpr(CHslUIHelper* p) => UI(p)?.Get("ChartStyleCount", -1) ?? -1;

        /// <summary>ToBorderIndex</summary>
        public static int dpw(CHslUIHelper* p, int a1) => UI(p)?.Get("ToBorderIndex" + ":" + a1, -1) ?? -1;

        /// <summary>ToBorderStyle</summary>
        public static int dpx(CHslUIHelper* p, int a1) => UI(p)?.Get("ToBorderStyle" + ":" + a1, -1) ?? -1;

        /// <summary>GetTablePenWidthStyleIndex</summary>
        public static int dpy(CHslUIHelper* p) => UI(p)?.Get("TablePenWidthStyleIndex", -1) ?? -1;

        /// <summary>GetTableDashStyleIndex</summary>
        public static int dpz(CHslUIHelper* p) => UI(p)?.Get("TableDashStyleIndex", -1) ?? -1;

        /// <summary>GetPictrueArtEffectIndex</summary>
        public static int dqa(CHslUIHelper* p) => UI(p)?.Get("PictrueArtEffectIndex", -1) ?? -1;

        /// <summary>GetTextGradientGroupType</summary>
        public static int dqp(CHslUIHelper* p, bool a1) => UI(p)?.Get("TextGradientGroupType" + ":" + a1, -1) ?? -1;

        /// <summary>GetTextThicknessIndex</summary>
        public static int dqq(CHslUIHelper* p) => UI(p)?.Get("TextThicknessIndex", -1) ?? -1;

        /// <summary>GetTextDashStyleIndex</summary>
        public static int dqr(CHslUIHelper* p) => UI(p)?.Get("TextDashStyleIndex", -1) ?? -1;

        /// <summary>GetTextHatchBrushIndex</summary>
        public static int dqs(CHslUIHelper* p) => UI(p)?.Get("TextHatchBrushIndex", -1) ?? -1;

        /// <summary>GetTextStyleIndex</summary>
        public static int dqt(CHslUIHelper* p) => UI(p)?.Get("TextStyleIndex", -1) ?? -1;

        /// <summary>GetTextEffectUIIndex</summary>
        public static int dqu(CHslUIHelper* p, uint a1) => UI(p)?.Get("TextEffectUIIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetCameraType</summary>
        public static int dqw(CHslUIHelper* p) => UI(p)?.Get("CameraType", -1) ?? -1;

        /// <summary>GetShapeEffectUIIndex</summary>
        public static int dra(CHslUIHelper* p, uint a1) => UI(p)?.Get("ShapeEffectUIIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetArrowInfoIndex</summary>
        public static int drc(CHslUIHelper* p) => UI(p)?.Get("ArrowInfoIndex", -1) ?? -1;

        /// <summary>GetThicknessIndex</summary>
        public static int drd(CHslUIHelper* p) => UI(p)?.Get("ThicknessIndex", -1) ?? -1;

        /// <summary>GetDashStyleIndex</summary>
        public static int dre(CHslUIHelper* p) => UI(p)?.Get("DashStyleIndex", -1) ?? -1;

        /// <summary>GetUserCatalogCount</summary>
        public static int drk(CHslUIHelper* p, int a1, int a2) => UI(p)?.Get("UserCatalogCount" + ":" + a1 + ":" + a2, 0) ?? 0;

        /// <summary>GetUserCatalogGroupCount</summary>
        public static int drl(CHslUIHelper* p, bool a1, int a2) => UI(p)?.Get("UserCatalogGroupCount" + ":" + a1 + ":" + a2, 0) ?? 0;

        /// <summary>GetFillOverlayCount</summary>
        public static int drm(CHslUIHelper* p, int a1) => UI(p)?.Get("FillOverlayCount" + ":" + a1, 0) ?? 0;

        /// <summary>GetMarkerHatchBrushIndex</summary>
        public static int drn(CHslUIHelper* p) => UI(p)?.Get("MarkerHatchBrushIndex", -1) ?? -1;

        /// <summary>GetBackgroundHatchBrushIndex</summary>
        public static int dro(CHslUIHelper* p) => UI(p)?.Get("BackgroundHatchBrushIndex", -1) ?? -1;

        /// <summary>GetHatchBrushIndex</summary>
        public static int drp(CHslUIHelper* p) => UI(p)?.Get("HatchBrushIndex", -1) ?? -1;

        /// <summary>GetGradientGroupType</summary>
        public static int drw(CHslUIHelper* p) => UI(p)?.Get("GradientGroupType", -1) ?? -1;

        /// <summary>GetShapeStyleIndex</summary>
        public static int drx(CHslUIHelper* p) => UI(p)?.Get("ShapeStyleIndex", -1) ?? -1;

        /// <summary>GetSelectionMode</summary>
        public static int dry(CHslUIHelper* p) => UI(p)?.Get("SelectionMode", 0) ?? 0;

        /// <summary>GetCurrentThemeIndex</summary>
        public static int dse(CHslUIHelper* p, bool a1) => UI(p)?.Get("CurrentThemeIndex" + ":" + a1, -1) ?? -1;

        /// <summary>GetColorSchemeCount</summary>
        public static int dsg(CHslUIHelper* p, int a1) => UI(p)?.Get("ColorSchemeCount" + ":" + a1, 0) ?? 0;

        /// <summary>GetFontSchemeCount</summary>
        public static int dsh(CHslUIHelper* p, int a1) => UI(p)?.Get("FontSchemeCount" + ":" + a1, 0) ?? 0;

        /// <summary>GetFormatSchemeCount</summary>
        public static int dsi(CHslUIHelper* p, int a1) => UI(p)?.Get("FormatSchemeCount" + ":" + a1, 0) ?? 0;

        /// <summary>GetThemeCount</summary>
        public static int dsj(CHslUIHelper* p, int a1) => UI(p)?.Get("ThemeCount" + ":" + a1, 0) ?? 0;

        /// <summary>GetBackgroundStyleIndex</summary>
        public static int dsp(CHslUIHelper* p) => UI(p)?.Get("BackgroundStyleIndex", -1) ?? -1;

        /// <summary>GetGeometryShapeType</summary>
        public static int dsq(CHslUIHelper* p, int a1, int a2) => UI(p)?.Get("GeometryShapeType" + ":" + a1 + ":" + a2, -1) ?? -1;

        /// <summary>SetRecentBrush</summary>
        public static void dod(CHslUIHelper* p, bool a1) { UI(p)?.Set("RecentBrush:" + a1, true); }

        /// <summary>SetRecentBrush</summary>
        public static void dod(CHslUIHelper* p, CTalretecParameterSet* a1, bool a2) { UI(p)?.Set("RecentBrush:" + a2, true); }

        /// <summary>SetLasterSlideMasterLayoutObject</summary>
        public static void dot(CHslUIHelper* p, int a1) { UI(p)?.Set("LasterSlideMasterLayoutObject", a1); }

        /// <summary>SetMonitorSelectInfo</summary>
        public static void dpc(CHslUIHelper* p, int a1) { UI(p)?.Set("MonitorSelectInfo", a1); }

        /// <summary>UserCatalogClear</summary>
        public static void drf(CHslUIHelper* p, int a1) { UI(p)?.Remove("UserCatalogGroupCount:" + a1); }

        /// <summary>SetUserCatalogOpenStatus</summary>
        public static void drg(CHslUIHelper* p, int a1, bool a2, int a3) { UI(p)?.Set("UserCatalogOpenStatus:" + a1 + ":" + a3, a2); }

        /// <summary>ReloadUserCatalogComplete</summary>
        public static void drh(CHslUIHelper* p, int a1) { UI(p)?.Remove("ReloadUserCatalog:" + a1); }
    }
}
