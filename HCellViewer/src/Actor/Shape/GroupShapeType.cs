namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Groups of the insert-shape list, in the list's order.
    /// </summary>
    internal enum GroupShapeType
    {
        LINE_SHAPE = 0,
        GEOMETRY_SHAPE = 1,
        BASIC_TYPE_SHAPE = 2,
        BLOCK_ARROW_SHAPE = 3,
        MATH_SHAPE = 4,
        FLOWCHART_SHAPE = 5,
        STAR_BANNER_SHAPE = 6,
        BALLOON_TYPE_SHAPE = 7,
    }
}
