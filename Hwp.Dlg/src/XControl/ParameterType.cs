using BriraTor;

namespace Hwp.XControl
{
    /// <summary>
    /// Item type codes that the control helpers write into a parameter set.
    /// </summary>
    public static class ParameterType
    {
        public const int Int = Def.PIT_I4;
        public const int Int4 = Def.PIT_I4;
        public const int PARAMETER_INT = Def.PIT_I4;
        public const int PARAMETER_UINT16_T = Def.PIT_UI2;
    }
}
