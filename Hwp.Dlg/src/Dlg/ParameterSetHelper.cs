namespace Hwp.Dlg
{
    /// <summary>
    /// Ids of the sets the dialogs make for the native code.
    /// </summary>
    public static class ParameterSetHelper
    {
        public static class EPSetType
        {
            /// <summary>
            /// The arguments of a preview drawing.
            /// </summary>
            public const int SPSet_Preview = 0x7001;
        }
    }
}
