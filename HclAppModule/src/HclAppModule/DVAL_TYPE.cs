namespace HclAppModule
{
    /// <summary>
    /// The unit a value item of a parameter set is kept in. Values follow declaration order.
    /// </summary>
    public enum DVAL_TYPE
    {
        Amount,
        Percent,
        Point,
        Angle,
        Position,
        Length
    }
}
