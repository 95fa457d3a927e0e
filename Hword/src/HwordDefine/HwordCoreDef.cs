namespace HwordDefine
{
    /// <summary>
    /// Ids the engine core uses in its events, properties, progress reports and parameter sets.
    /// </summary>
    public static class HwordCoreDef
    {
        /// <summary>
        /// Core events the engine reports to the frame (HwordFrame.OnCoreEvent) and that the frame
        /// passes to its updaters as update flags.
        /// </summary>
        public enum Event
        {
            EVENT_NONE = 0,
            EVENT_INVALIDATE_ALL,
            EVENT_ALL_RETYPE,
            EVENT_ALL_SCREEN_REMAKE,
            EVENT_DOCUMENT_MOVED_BY,
            EVENT_DOCUMENT_MOVED_TO,
            EVENT_V_RANGE_CHANGED,
            EVENT_ZOOM_CHANGED,
            EVENT_POSITION_SELECTED,
            EVENT_WORD_CHANGED,
            EVENT_WORD_COUNT_UPDATED,
            EVENT_LAYOUTING,
            EVENT_LAYOUT_ENDED,
            EVENT_SPELLCHECK_REMAKE,
            EVENT_INPUT_LANGUAGE_CHANGED,
        }

        /// <summary>
        /// Engine properties read through CHwordEngineSiteProxy.GetProperty.
        /// </summary>
        public enum Property
        {
            PROPERTY_OPENTYPE = 1,
            PROPERTY_PRIVATE_USE,
            PROPERTY_VFS_USE,
        }

        /// <summary>
        /// Flags of a progress report; PROGRESS_MAX ends the progress.
        /// </summary>
        public enum ProgressUpdateFlag
        {
            PROGRESS_STEP = 0,
            PROGRESS_MAX = 100,
        }

        /// <summary>
        /// Ids of the parameter sets that actions take.
        /// </summary>
        public enum ParameterSetID
        {
            ACTIONPARAMETERSETID_FILE_OPENPDF = 0x2001,
        }

        /// <summary>
        /// Gradient kinds of a fill.
        /// </summary>
        public enum GradientType
        {
            GRADIENT_LINEAR = 1,
            GRADIENT_RADIAL,
            GRADIENT_RECTANGULAR,
            GRADIENT_PATH,
        }

        /// <summary>
        /// Directions of a linear gradient.
        /// </summary>
        public enum GradientDirection
        {
            LINEAR_TOP = 0,
            LINEAR_BOTTOM,
            LINEAR_LEFT,
            LINEAR_RIGHT,
        }
    }
}
