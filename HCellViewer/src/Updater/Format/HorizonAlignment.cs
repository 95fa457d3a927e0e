namespace Hcl.Updater.Format
{
    /// <summary>
    /// Horizontal text alignments, as the engine stores them.
    /// </summary>
    internal enum HorizonAlignment
    {
        HAL_LEFT,
        HAL_CENTER,
        HAL_RIGHT,
        HAL_YUL,
        HAL_YUR,
        HAL_CELL_ALLIGN,
    }
}
