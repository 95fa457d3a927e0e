namespace Hwp.Dlg
{
    /// <summary>
    /// The radio index of the gutter type.
    /// </summary>
    public enum EPhGutter
    {
        OneSideOnly = 0,
        AlternatePage = 1,
        UpperTop = 2
    }
}
