using System;

namespace HslAppModule
{
    public partial class HslLogProfiler
    {
        /// <summary>Writes a time-stamped line to the native profiler log.</summary>
        public unsafe void Log(string message)
        {
            if (message == null)
                return;

            fixed (char* text = message)
            {
                Module1.HslProfilerLog((ushort*)text);
            }
        }
    }
}
