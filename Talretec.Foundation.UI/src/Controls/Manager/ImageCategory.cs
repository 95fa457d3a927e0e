namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Which image set ImageManager looks a file name up in.
    /// </summary>
    public enum ImageCategory
    {
        Default,
        Help,
        Skin,
        Common,
        DeviceDependent,
        ResBundle,
        Word,
        Hsl,
    }
}
