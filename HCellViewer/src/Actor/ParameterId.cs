/*
 * Holds the integer ids that keep shape, picture and chart parameter set items apart, one id per
 * named value. Apart from WidgetGlowSize, the ids rise by one in list order from 61441 to 61507,
 * grouped by name prefix. As internal const fields they are visible only inside this assembly, and
 * each use takes the number in at compile time.
 */
namespace Hcl.Actor
{
    /// <summary>
    /// Item ids of the parameter sets that the shape, picture and chart actors send to the engine; each id names one value inside a set.
    /// </summary>
    internal static class ParameterId
    {
        /// <summary>
        /// The three bar-of-pie ids take 61441 to 61443, so the separator value is 61441 + 2.
        /// </summary>
        public const int BAR_OF_PIE_CHART_GAP_WIDTH = 61441;
        public const int BAR_OF_PIE_CHART_SEPARATOR_SIZE = 61442;
        public const int BAR_OF_PIE_CHART_SEPARATOR_VALUE = 61443;
        /// <summary>
        /// The bevel ids span 61444 to 61448, with the bottom pair before the preset and the top
        /// pair.
        /// </summary>
        public const int Bevel3DBottomHeight = 61444;
        public const int Bevel3DBottomWidth = 61445;
        public const int Bevel3DPresetType = 61446;
        public const int Bevel3DTopHeight = 61447;
        public const int Bevel3DTopWidth = 61448;
        /// <summary>
        /// The chart dialog text ids are the view angle at 61449 and the view direction at 61450.
        /// The view direction is the item that ChartTextEditDlg binds its direction combo to.
        /// </summary>
        public const int CHART_DLG_TEXT_VIEW_ANGLE = 61449;
        public const int CHART_DLG_TEXT_VIEW_DIRECTION = 61450;
        public const int CHART_INVERT_IFNEGATIVE = 61451;
        public const int CHART_NEGATIVE_VALUE_BUBBLE = 61452;
        public const int CHART_TEMPLATE_INDEX = 61453;
        /// <summary>
        /// The data label ids run from 61454 to 61464, eleven values in a row.
        /// </summary>
        public const int DATA_LABEL_ANGLE = 61454;
        public const int DATA_LABEL_LINE_SPACING = 61455;
        public const int DATA_LABEL_POSITION = 61456;
        public const int DATA_LABEL_SEPERATOR = 61457;
        public const int DATA_LABEL_SHOW_BUBBLE_SIZE = 61458;
        public const int DATA_LABEL_SHOW_CATEGORY_NAME = 61459;
        public const int DATA_LABEL_SHOW_PERCENT_VALUE = 61460;
        public const int DATA_LABEL_SHOW_SERIES_NAME = 61461;
        public const int DATA_LABEL_SHOW_VALUE = 61462;
        public const int DATA_LABEL_TEXT_RESET = 61463;
        public const int DATA_LABEL_VIEWDIRECTION = 61464;
        /// <summary>
        /// The 3D effect ids run from 61465 to 61471, and the extrusion height comes next at 61472.
        /// </summary>
        public const int Effect3DFieldOfView = 61465;
        public const int Effect3DLightAngle = 61466;
        public const int Effect3DLightDepth = 61467;
        public const int Effect3DPresetType = 61468;
        public const int Effect3DRotationX = 61469;
        public const int Effect3DRotationY = 61470;
        public const int Effect3DRotationZ = 61471;
        public const int Extrusion3DHeight = 61472;
        /// <summary>
        /// Three format-code ids follow, from 61473 to 61475.
        /// </summary>
        public const int FORMATCODE_FORMATCODE = 61473;
        public const int FORMATCODE_LINKSOURCE = 61474;
        public const int FORMAT_CODE = 61475;
        public const int PIE_CHART_HOLE_SIZE_WITH_PERCENT = 61476;
        public const int PIE_CHART_PLOT_SEPARATE_TYPE = 61477;
        public const int PIE_CHART_SEPARATION_BETWEEN_PLOTS_WITH_PERCENT = 61478;
        /// <summary>
        /// The picture adjustment ids span 61479 to 61485, and the picture effect ids follow from
        /// 61486 to 61505.
        /// </summary>
        public const int PctPicBrightness = 61479;
        public const int PctPicContrast = 61480;
        public const int PctPicTransBrightness = 61481;
        public const int PctPicTransContrast = 61482;
        public const int PctPicTransSaturation = 61483;
        public const int PctPicTransSharpenSoftenReduction = 61484;
        public const int PicTransColorTemperature = 61485;
        public const int PictureEffectAngle = 61486;
        public const int PictureEffectBrushSize = 61487;
        public const int PictureEffectDetail = 61488;
        public const int PictureEffectDistance = 61489;
        public const int PictureEffectFilmGrainSize = 61490;
        public const int PictureEffectFrequency = 61491;
        public const int PictureEffectIntensity = 61492;
        public const int PictureEffectMarkerSize = 61493;
        public const int PictureEffectPaintBrushSize = 61494;
        public const int PictureEffectPatchWorkBlur = 61495;
        public const int PictureEffectPatchWorkGridSize = 61496;
        public const int PictureEffectPrintOutFrequency = 61497;
        public const int PictureEffectRadius = 61498;
        public const int PictureEffectScaling = 61499;
        public const int PictureEffectSketchBrushSize = 61500;
        public const int PictureEffectSmoothness = 61501;
        public const int PictureEffectSoftness = 61502;
        public const int PictureEffectTransparency = 61503;
        public const int PictureEffectWarmth = 61504;
        public const int PictureEffectWaterColorRadius = 61505;
        /// <summary>
        /// The widget ids close the list, and WidgetGlowTransparency at 61507 is the highest value
        /// here.
        /// </summary>
        public const int WidgetEdgeSftSize = 61506;
        public const int WidgetGlowSize = 49152;
        public const int WidgetGlowTransparency = 61507;
    }
}
