namespace Hwp.Dlg
{
    /// <summary>
    /// Item types that the dialogs store values with.
    /// </summary>
    public enum EUnit
    {
        HwpUnit = BriraTor.Def.PIT_I4,
        Int = BriraTor.Def.PIT_I
    }
}
