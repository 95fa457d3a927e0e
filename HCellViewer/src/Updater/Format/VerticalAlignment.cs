namespace Hcl.Updater.Format
{
    /// <summary>
    /// Vertical text alignments, as the engine stores them.
    /// </summary>
    internal enum VerticalAlignment
    {
        VAL_UP,
        VAL_MIDDLE,
        VAL_DOWN,
    }
}
