namespace Talretec.Controls.Native
{
    /// <summary>
    /// Window message numbers the view hosts compare in their WndProc.
    /// </summary>
    public enum WM
    {
        MOUSEACTIVATE = 0x0021,
        LBUTTONDOWN = 0x0201
    }
}
