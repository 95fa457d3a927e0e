namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Form of the selected chart part; None when no chart part is selected.
    /// </summary>
    internal enum ChartForm
    {
        ChartForm_None = 0,
    }
}
