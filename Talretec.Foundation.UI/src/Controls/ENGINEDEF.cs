namespace Talretec.Controls
{
    /// <summary>
    /// Constants the document engines share with the framework.
    /// </summary>
    public static class ENGINEDEF
    {
        /// <summary>
        /// What the caret of a document view is in (the engine's layout context).
        /// </summary>
        public enum LAYOUT_CONTEXT_TYPE
        {
            CONTEXT_NONE = 0,
            CONTEXT_TABLE_CELL = 1,
            CONTEXT_PICTURE = 9,
            CONTEXT_DRAW_OBJECT_GENERAL = 11,
            CONTEXT_DRAW_OBJECT_EDIT_BOX,
            CONTEXT_DRAW_OBJECT_STEP_3D,
            CONTEXT_DRAW_OBJECT_DRAWTEXT_BOX,
            CONTEXT_DRAWTEXT,
            CONTEXT_EMBEDDED_EQUATION
        }
    }
}
