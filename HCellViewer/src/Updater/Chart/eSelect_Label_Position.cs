namespace Hcl.Updater.Chart
{
    /// <summary>
    /// Rows of the tick label position list of the axis pane.
    /// </summary>
    internal enum eSelect_Label_Position
    {
        Low,
    }
}
