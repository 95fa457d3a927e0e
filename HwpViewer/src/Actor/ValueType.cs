using BriraTor;

namespace Hwp.Actor
{
    /// <summary>
    /// Value kinds of the actors' argument-to-item maps (OnGetItemMap): the item's type code.
    /// </summary>
    public enum ValueType
    {
        STRING = Def.PIT_BSTR,
    }
}
