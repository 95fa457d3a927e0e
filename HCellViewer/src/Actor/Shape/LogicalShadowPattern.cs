namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Shadow patterns: outer shadows by the side they fall to.
    /// </summary>
    internal enum LogicalShadowPattern
    {
        OUTER_BOTTOMRIGHT = 1,
    }
}
