namespace Talretec.Base.Type
{
    using System;
    using System.Diagnostics;
    using Talretec.Controls;

    /// <summary>
    /// Debug output and argument checks of the framework.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Writes the message to the trace listeners (the debugger output), under the engine's app name.
        /// </summary>
        public static void OutputDebugString(Engine engine, string message)
        {
            string category = engine != null && engine.PathManager != null ? engine.PathManager.AppName : null;
            Trace.WriteLine(message, category);
        }

        /// <summary>
        /// Throws an ArgumentNullException naming the error code when the condition does not hold.
        /// </summary>
        public static void AssertThrow(bool condition, ErrorCode errorCode)
        {
            if (condition == false)
            {
                throw new ArgumentNullException(null, errorCode.ToString());
            }
        }
    }
}
