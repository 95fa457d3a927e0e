namespace Hwp.Dlg
{
    /// <summary>
    /// Items of the section set that hold its subsets.
    /// </summary>
    public enum ESetIDs
    {
        Set_PageDef = 16384
    }
}
