namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Value enums of the chart engine's items.
    /// </summary>
    internal static class TalretecChartModuleInterface
    {
        /// <summary>
        /// Values of the chart engine's chart text writing mode.
        /// </summary>
        public enum CHART_TEXT_WRITING_MODE
        {
            ENUM_DOC_CHART_TEXT_WRITING_MODE_LR_TB = 0,
            ENUM_DOC_CHART_TEXT_WRITING_MODE_SIDE_STACKED = 1,
        }

        /// <summary>
        /// Values of the chart engine's pie chart separate type.
        /// </summary>
        public enum PIE_CHART_SEPARATE_TYPE
        {
            ENUM_PIE_CHART_SEPARATOR_CATEGORY_NAME = 0,
            ENUM_PIE_CHART_SEPARATOR_VALUE_IN_SECONDARY_PLOT = 1,
            ENUM_PIE_CHART_SEPARATOR_PERCENTAGE_IN_SECONDARY_PLOT = 2,
            ENUM_PIE_CHART_SEPARATOR_COUNT = 3,
        }

        /// <summary>
        /// Values of the chart engine's data label position type.
        /// </summary>
        public enum DATA_LABEL_POSITION_TYPE
        {
            ENUM_DATA_LABEL_POSITION_TYPE_BEST_FIT = 0,
            ENUM_DATA_LABEL_POSITION_TYPE_BOTTOM = 1,
            ENUM_DATA_LABEL_POSITION_TYPE_CENTER = 2,
            ENUM_DATA_LABEL_POSITION_TYPE_INSIDE_BASE = 3,
            ENUM_DATA_LABEL_POSITION_TYPE_INSIDE_END = 4,
            ENUM_DATA_LABEL_POSITION_TYPE_LEFT = 5,
            ENUM_DATA_LABEL_POSITION_TYPE_OUTSIDE_END = 6,
            ENUM_DATA_LABEL_POSITION_TYPE_RIGHT = 7,
            ENUM_DATA_LABEL_POSITION_TYPE_TOP = 8,
        }

        /// <summary>
        /// Values of the chart engine's chart text view direction type.
        /// </summary>
        public enum CHART_TEXT_VIEW_DIRECTION_TYPE
        {
            ENUM_CHART_TEXT_VIEW_DIRECTION_HORIZONTAL = 0,
            ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_DOWN = 1,
            ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_STACKED = 2,
            ENUM_CHART_TEXT_VIEW_DIRECTION_VERTICAL_UP = 3,
        }
    }
}
