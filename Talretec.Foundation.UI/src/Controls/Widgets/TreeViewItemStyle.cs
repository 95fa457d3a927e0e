namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// How a TreeViewItem draws itself.
    /// </summary>
    public enum TreeViewItemStyle
    {
        TextOnly,
        IconText,
        FreeIconText,
        CheckBox,
        CheckableTextOnly,
        Editable,
        Expanded,
        GroupHeader,
        Image,
        DiagramStyle,
        DocumentTreeItem,
    }
}
