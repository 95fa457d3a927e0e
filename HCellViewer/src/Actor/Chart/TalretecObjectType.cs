namespace Hcl.Actor.Chart
{
    /// <summary>
    /// Value type codes of the chart legend items: a flag (UInt 0 or 1) or a real number.
    /// </summary>
    internal enum TalretecObjectType
    {
        basetype_boolean = 6,
        basetype_real = 10,
    }
}
