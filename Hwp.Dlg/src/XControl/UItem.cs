namespace Hwp.XControl
{
    /// <summary>
    /// Item ids of a control event set; menu item ids fill the slots from Item_0 on.
    /// </summary>
    public enum UItem
    {
        CtrlId = 1,
        Index = 2,
        Pos = 3,
        Dir = 4,
        KeyCode = 5,
        Count = 6,
        Item_0 = 7
    }
}
