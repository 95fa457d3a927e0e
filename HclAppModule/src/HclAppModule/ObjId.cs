namespace HclAppModule
{
    /// <summary>
    /// The kinds of objects HclDocProxy.IsObjectSelected asks about; Any matches every kind.
    /// </summary>
    public enum ObjId
    {
        Any = -1,
        Shape = 0,
        Memo = 1,
    }
}
