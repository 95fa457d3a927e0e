namespace Hcl.Actor.Shape
{
    /// <summary>
    /// Value type codes of shadow set items.
    /// </summary>
    internal enum HclParamType
    {
        FLOAT = 10,
    }
}
