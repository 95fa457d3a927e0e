using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Item type codes of the sets that the owner-drawn controls send with their bitmap requests.
    /// </summary>
    public enum ParameterDataType
    {
        Integer32 = Def.PIT_I4
    }
}
