/*
 * Each group of ids keeps its own high byte: sub set ids in 0x1xx, attribute items in 0x2xx and
 * tick label interval items in 0x3xx. So no id is shared between groups.
 */
namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Ids of the engine's chart option parameter set: TYPE names its sub sets, ATTRIBUTE and
    /// TICK_LABEL_INTERVAL the items inside them.
    /// </summary>
    internal static class CHART_OPTION
    {
        /// <summary>
        /// Ids of the sub sets, running 0x101 to 0x103.
        /// </summary>
        public static class TYPE
        {
            public const int CATEGORY_AXIS = 0x101;
            public const int DATE_AXIS = 0x102;
            public const int CHART_OPTION_USER = 0x103;
        }

        /// <summary>
        /// Item ids inside a sub set, running 0x201 to 0x20E, fourteen in all.
        /// </summary>
        public static class ATTRIBUTE
        {
            public const int CHART_COMMON_TYPE = 0x201;
            public const int AXIS_TYPE = 0x202;
            public const int HIDDEN = 0x203;
            public const int LABEL_POSITION = 0x204;
            public const int TICK_LABEL_POSITION = 0x205;
            public const int E_AXIS_CRSSS_COORD = 0x206;
            public const int E_AXIS_AT_MAX = 0x207;
            public const int E_AXIS_AT_VALUE = 0x208;
            public const int AXIS_MAX_MIN = 0x209;
            public const int LINE_MARKER_INFO = 0x20A;
            public const int CUR_SERIES_MARKER = 0x20B;
            public const int MARKER_SIZE = 0x20C;
            public const int USE_SECONDARY_AXIS_COUNT = 0x20D;
            public const int PLOT_SERIES_ON = 0x20E;
        }

        /// <summary>
        /// Three item ids, 0x301 to 0x303, kept apart from the attribute block.
        /// </summary>
        public static class TICK_LABEL_INTERVAL
        {
            public const int TICK_LABEL_INTERVAL_TYPE = 0x301;
            public const int TICK_LABEL_INTERVAL_UNIT = 0x302;
            public const int DISTANCE_FROM_THE_AXIS = 0x303;
        }
    }
}
