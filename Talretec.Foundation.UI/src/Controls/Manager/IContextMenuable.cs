namespace Talretec.Controls.Manager
{
    /// <summary>
    /// A text control that the edit context menu (cut, copy, paste, Hanja, symbols) acts on.
    /// </summary>
    public interface IContextMenuable
    {
        string Text { get; set; }

        string SelectedText { get; set; }

        int SelectionStart { get; }

        int SelectionLength { get; }

        int MaxLength { get; }

        bool IsNumeric { get; set; }

        bool IsEditable { get; set; }

        void Select(int start, int length);
    }
}
