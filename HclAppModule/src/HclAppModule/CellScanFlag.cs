using System;

namespace HclAppModule
{
    /// <summary>
    /// What a cell scan reads from each cell: numbers, text, and whether the text is normalized
    /// (trimmed, one line).
    /// </summary>
    [Flags]
    public enum CellScanFlag
    {
        Num = 1,
        Text = 2,
        Normalized = 4
    }
}
