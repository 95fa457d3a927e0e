using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Talretec.Controls
{
    /// <summary>
    /// Start-up timing: Begin/End measure a named step, Current marks a moment since the process
    /// started. The lines go to the trace listeners ("[Profile] ...").
    /// </summary>
    public static class ProfileUtil
    {
        private static readonly Dictionary<string, Stopwatch> steps = new Dictionary<string, Stopwatch>();
        private static readonly object sync = new object();

        public static void Begin(string name)
        {
            lock (sync)
            {
                steps[name] = Stopwatch.StartNew();
            }
        }

        /// <summary>
        /// Writes the time since Begin of the same name; an End without Begin is ignored.
        /// </summary>
        public static void End(string name)
        {
            Stopwatch watch;
            lock (sync)
            {
                if (!steps.TryGetValue(name, out watch))
                    return;
                steps.Remove(name);
            }
            watch.Stop();
            Trace.WriteLine(string.Format("[Profile] {0}: {1} ms", name, watch.ElapsedMilliseconds));
        }

        public static void Current(string name)
        {
            TimeSpan sinceStart = DateTime.Now - Process.GetCurrentProcess().StartTime;
            Trace.WriteLine(string.Format("[Profile] {0}: {1} ms since start", name, (long)sinceStart.TotalMilliseconds));
        }

        /// <summary>
        /// Drops unfinished steps and flushes the trace.
        /// </summary>
        public static void Exit()
        {
            lock (sync)
            {
                steps.Clear();
            }
            Trace.Flush();
        }
    }
}
