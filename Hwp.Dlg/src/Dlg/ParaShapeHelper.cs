namespace Hwp.Dlg
{
    /// <summary>
    /// Paragraph shape changes the dialogs ask the native code for.
    /// </summary>
    public static class ParaShapeHelper
    {
        /// <summary>
        /// Makes the document's paragraphs snap to the line grid.
        /// </summary>
        public static bool SetSnapToGrid(NativeInvoker native)
        {
            return native.Invoke("SetSnapToGrid");
        }
    }
}
