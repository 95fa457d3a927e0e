using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Item type codes of the button helpers' answers.
    /// </summary>
    public enum ParaDataType
    {
        HPARA_INT = Def.PIT_I4
    }
}
