/*
 * Keeps a debug-only trace hook; its calls are dropped outside DEBUG builds, and its body is
 * empty.
 */
using System.Diagnostics;


namespace Talretec.Update.Util
{
    using System.Diagnostics;

    class TraceUtil
    {
        // Member Methods.(for Debug)
        [Conditional( "DEBUG" )]
        public static void OutLine( string format, params object[] args )
        {
        }

    }
}
