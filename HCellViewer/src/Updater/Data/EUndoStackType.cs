namespace Hcl.Updater.Data
{
    /// <summary>
    /// Undo kinds of a pivot layout change.
    /// </summary>
    internal enum EUndoStackType
    {
        eUndoStack_Manual,
    }
}
