/*
 * Integer codes of a document's text direction, used with the write-direction property.
 */
namespace HwpEngineWrapper
{
    /// <summary>
    /// Text directions of a document (ePROP_WRITE_DIRECTION).
    /// </summary>
    public static class HwpWriteDir
    {
        /// <summary>
        /// The codes start at 1; no constant names 0.
        /// </summary>
        public const int eVertAlphabetLeftColumn = 1;
        public const int VFlowEngDown = 2;
        public const int VFlowEngUppStand = 3;
        public const int VFlowEngUpp90Turn = 4;
        public const int VFlowMixEngDown = 5;
        public const int VFlowMixEngUppStand = 6;
        public const int VFlowMixEngUpp90Turn = 7;
    }
}
