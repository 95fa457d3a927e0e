namespace HclAppModule
{
    /// <summary>
    /// The ids of the window parameter sets the format panes hand to the engine. Values follow declaration order.
    /// </summary>
    public enum WindowType
    {
        FillWindow,
        FillGradientStopWindow,
        FillHatchWindow,
        FillPictureWindow,
        FillPictureStretchWindow,
        GeneralPictureWindow,
        PictureColorWindow,
        LinesWindow,
        LinesLineWindow,
        LinesGradientStopWindow,
        EffectReflectionWindow
    }
}
