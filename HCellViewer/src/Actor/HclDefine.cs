namespace Hcl.Actor
{
    /// <summary>
    /// Ids the actors share with the engine and the frame layout.
    /// </summary>
    internal static class HclDefine
    {
        /// <summary>
        /// Parameter set ids the engine reserves; the number is the set id.
        /// </summary>
        public enum SetId
        {
            SET_RESERVED_2150 = 2150,
            SET_RESERVED_32969 = 32969,
        }

        /// <summary>
        /// Item ids inside the diagram, text and link parameter sets.
        /// </summary>
        public enum ParamId
        {
            IDP_CHANGE_TEXT_TYPE = 1,
            IDP_COLOR_GROUP_ID = 2,
            IDP_COLOR_INDEX = 3,
            IDP_DATA_ARRAY = 4,
            IDP_LAYOUT_INDEX = 5,
            IDP_LINK_EXTERN_DOC_INDEX_ARRAY = 6,
            IDP_LINK_EXTERN_DOC_PATH_ARRAY = 7,
            IDP_OBJECT_INDEX = 8,
            IDP_STYLE_INDEX = 9,
            IDP_TEXT2 = 10,
            IDP_TEXT_OBJECT_INDEX = 11,
        }

        /// <summary>
        /// Action ids of the undo and redo lists.
        /// </summary>
        public enum EditorId
        {
            REDO_MENU = 35081,
            UNDO_MENU = 35082,
        }

        /// <summary>
        /// Engine action ids the actors run directly.
        /// </summary>
        public enum ActionId
        {
            IDA_CLIPBOARD_TOGGLE = 35201,
            IDA_EXECUTE_SELECT_OBJECT_PROPERTY_TREE_INDEX = 35202,
            IDA_LINK_EXTERN_DOC_BREAK = 35203,
            IDA_LINK_EXTERN_DOC_CHANGE_SOURCE = 35204,
            IDA_LINK_EXTERN_DOC_CHECK_STATE = 35205,
            IDA_LINK_EXTERN_DOC_UPDATE_VALUE = 35206,
        }

        /// <summary>
        /// What a diagram text change replaces.
        /// </summary>
        public enum ChgTextType
        {
            CHANGE_CONTENT_TEXT = 0,
        }

        /// <summary>
        /// Ids of the frame's workspace panes and controls, as the frame layout names them.
        /// </summary>
        public static class CtrlId
        {
            public const string IDC_CLIPBOARD_WORKSPACE = "IDC_Clipboard";
            public const string IDC_DIAGRAM_COLORS_LIST0 = "IDC_DiagramColorsList0";
            public const string IDC_DIAGRAM_COLORS_LIST1 = "IDC_DiagramColorsList1";
            public const string IDC_DIAGRAM_COLORS_LIST2 = "IDC_DiagramColorsList2";
            public const string IDC_DIAGRAM_COLORS_LIST3 = "IDC_DiagramColorsList3";
            public const string IDC_DIAGRAM_COLORS_LIST4 = "IDC_DiagramColorsList4";
            public const string IDC_DIAGRAM_COLORS_LIST5 = "IDC_DiagramColorsList5";
            public const string IDC_DIAGRAM_TEXT_TREE = "IDC_DiagramTextTree";
            public const string IDC_OBJECT_PROPERTY = "IDC_ObjectProperty";
            public const string IDC_PIVOT_WORKSPACE = "IDC_PivotWorkspace";
            public const string IDC_SHAPE_PROPERTY = "IDC_ShapeProperty";
        }
    }
}
