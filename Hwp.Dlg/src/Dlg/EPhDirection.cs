namespace Hwp.Dlg
{
    /// <summary>
    /// The radio index of the paper direction.
    /// </summary>
    public enum EPhDirection
    {
        Portrait = 0,
        Landscape = 1
    }
}
