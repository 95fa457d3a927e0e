namespace HclAppModule
{
    /// <summary>
    /// The item ids of the picture effect sets. Values follow declaration order.
    /// </summary>
    public enum ItemID
    {
        kPictureBrightnessContrast,
        kBrightness,
        kContrast,
        kImageRecolorType,
        kMinForegroundColor
    }
}
