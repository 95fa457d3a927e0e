namespace HwordAppModule
{
    /// <summary>
    /// Kinds of parameter sets that the UI helper hands out.
    /// </summary>
    public enum ParameterType
    {
        NONE = 0,
        BRUSH = 1,
        PEN = 2,
    }
}
