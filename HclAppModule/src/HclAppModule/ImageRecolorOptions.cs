namespace HclAppModule
{
    /// <summary>
    /// How a picture is recoloured; kImageRecolorNone is zero and the default.
    /// </summary>
    public enum ImageRecolorOptions
    {
        kImageRecolorNone,
        kImageRecolorGrayscale,
        kImageRecolorBlackOrWhite,
        kImageRecolorSelectColor
    }
}
