namespace HclAppModule
{
    /// <summary>
    /// The smart tags the sheet shows after a paste or an auto fill.
    /// </summary>
    public enum SmartTagType
    {
        PASETAG,
        AUTOFILL_TAG
    }
}
