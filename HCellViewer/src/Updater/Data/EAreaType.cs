namespace Hcl.Updater.Data
{
    /// <summary>
    /// Areas of the pivot table layout.
    /// </summary>
    internal enum EAreaType
    {
        eAreaType_Row,
        eAreaType_Column,
        eAreaType_Data,
        eAreaType_Page,
    }
}
