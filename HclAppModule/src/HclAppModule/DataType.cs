using BriraTor;

namespace HclAppModule
{
    /// <summary>
    /// The item type of a value the format panes write into a window parameter set.
    /// </summary>
    public enum DataType
    {
        UShort = Def.PIT_UI2
    }
}
