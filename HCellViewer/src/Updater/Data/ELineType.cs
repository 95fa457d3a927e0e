namespace Hcl.Updater.Data
{
    /// <summary>
    /// Line kinds of a pivot table layout item.
    /// </summary>
    internal enum ELineType
    {
        eLineType_Column,
        eLineType_Row,
    }
}
