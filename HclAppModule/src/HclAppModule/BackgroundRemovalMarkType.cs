namespace HclAppModule
{
    /// <summary>
    /// The marks of the background removal editor: the areas to keep and the areas to remove.
    /// </summary>
    public enum BackgroundRemovalMarkType
    {
        FOREGROUND,
        BACKGROUND
    }
}
