namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Value type codes of the chart set items.
    /// </summary>
    internal enum EnumOpCode
    {
        en_bool = 6,
        en_int = 4,
        en_long = 5,
        en_float = 10,
        en_double = 11,
        en_doubleP = 1,
        en_writing_mode = 2,
        en_chart_dlg_text_view_direction = 3,
    }
}
