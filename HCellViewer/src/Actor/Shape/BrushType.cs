namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Kinds of brush (art type) that fill a shape.
    /// </summary>
    internal enum BrushType
    {
        BRUSH_TYPE_EMPTY = 0,
        BRUSH_TYPE_GRADIENT = 1,
        BRUSH_TYPE_TEXTURE = 2,
    }
}
