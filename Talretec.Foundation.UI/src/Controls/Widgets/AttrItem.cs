namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A row of an AttributeGrid: a captioned value, in a group.
    /// </summary>
    public class AttrItem
    {
        public ItemType DataType { get; set; }

        public string Group { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// The value: a string, an int (0 or 1 for ITbool) or a double, by DataType.
        /// </summary>
        public object Data { get; set; }
    }
}
