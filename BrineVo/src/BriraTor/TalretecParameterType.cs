namespace BriraTor
{
    /// <summary>
    /// Item type codes by name, for the type argument of the Set methods (see Def for the codes).
    /// </summary>
    public enum TalretecParameterType
    {
        /// <summary>
        /// The code callers pass with SetUInt for unsigned and bool items.
        /// </summary>
        ParameterType_UInt = 6
    }

    public enum TalretecParameterItemType
    {
        Integer = Def.PIT_I4
    }
}
