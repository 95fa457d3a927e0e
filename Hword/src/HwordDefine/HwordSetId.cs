namespace HwordDefine
{
    /// <summary>
    /// Ids of the engine's parameter sets and of the items in each.
    /// </summary>
    public static class HwordSetId
    {
        /// <summary>
        /// Items of the character shape set.
        /// </summary>
        public enum HWORDSETID_CHAR_SHAPE
        {
            HWORD_ATTR_TEXT_COLOR = 1,
            HWORD_ATTR_UNDERLINE_COLOR,
            HWORD_ATTR_SHADE_COLOR,
        }

        /// <summary>
        /// Items of the engine's zoom set.
        /// </summary>
        public enum HWORDSETID_ZOOM
        {
            HWORD_ATTR_ZOOM_TYPE = 512,
            HWORD_ATTR_ZOOM_VALUE,
            HWORD_ATTR_TEST_VALUE,
        }

        /// <summary>
        /// Items of the zoom dialog's set.
        /// </summary>
        public enum HWORDSETID_ZOOM_DLG
        {
            HWORD_ATTR_ZOOM_TYPE = 1,
            HWORD_ATTR_ZOOM_DLG_VALUE,
        }
    }
}
