namespace Talretec.Controls.Native
{
    /// <summary>
    /// The input helper an edit's hot key asks for (EditImplBase.HotKeyRun).
    /// </summary>
    public enum EditExtEventType
    {
        Symbol,
        HanjaInput,
        HanjaBusu,
        HanjaMean
    }
}
