using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Item type codes of the event sets that a dialog sends to the native dialog code.
    /// </summary>
    public enum ScriptType
    {
        Bool = Def.PIT_UI1,
        Int32 = Def.PIT_I4,
        Unum = Def.PIT_UI4,
        Double = Def.PIT_D
    }
}
