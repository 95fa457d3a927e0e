namespace Hcl.Actor.Shape
{
    /// <summary>
    /// How a picture or texture fills a shape: repeated as tiles, or stretched to the shape.
    /// </summary>
    internal enum FillMethod
    {
        Tile = 0,
        Clip = 1,
    }
}
