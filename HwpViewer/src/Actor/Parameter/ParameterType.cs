using BriraTor;

namespace Hwp.Actor.Parameter
{
    /// <summary>
    /// Item type codes the status bar actors (FrameStatusBarActor) pass with a parameter set item (see Def for the codes).
    /// </summary>
    public static class ParameterType
    {
        /// <summary>
        /// A code (enumerated) item, stored unsigned.
        /// </summary>
        public const int Type_Code = Def.PIT_UI;
        public const int Type_UInt32 = Def.PIT_UI4;
    }
}
