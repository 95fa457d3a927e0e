namespace HwpAppModule
{
    /// <summary>
    /// The UI parameter sets the frame's widgets share through HwpUIHelper.
    /// </summary>
    public enum ParameterType
    {
        ID_DHD_PARA_HANDLED_COLOR = 1
    }
}
