/*
 * A process-wide profiler reached through the lazily created singleton p. Start and Stop time the
 * whole run on mainWatch, which is never reset, so repeated runs add up. Four independent block
 * stopwatches can time nested spans at once: each BeginBlockN restarts one, and the matching
 * EndBlockN records its ticks with a tag and depth. Stop writes a report of every record to Trace,
 * and since records are never removed, later reports repeat earlier entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Hwp
{
    public class TimeStamp
    {
        private Stopwatch mainWatch = new Stopwatch();
        private Stopwatch subWatch = new Stopwatch();
        private Stopwatch subWatch2 = new Stopwatch();
        private static TimeStamp inst = null;
        private List<TimeStampItem> items = new List<TimeStampItem>();
        public static void Start()
        {
            p.mainWatch.Start();
        }

        public static void Stop()
        {
            p.mainWatch.Stop();
            p.PrintLog();
        }

        public static void BeginBlock()
        {
            p.subWatch.Restart();
        }

        public static void EndBlock(string tag, int depth = 0)
        {
            p.subWatch.Stop();
            p.items.Add(new TimeStampItem(p.subWatch.ElapsedTicks, tag, depth));
        }

        public static void BeginBlock2()
        {
            p.subWatch2.Restart();
        }

        public static void EndBlock2(string tag, int depth = 0)
        {
            p.subWatch2.Stop();
            p.items.Add(new TimeStampItem(p.subWatch2.ElapsedTicks, tag, depth));
        }

        private Stopwatch subWatch3 = new Stopwatch();
        public static void BeginBlock3()
        {
            p.subWatch3.Restart();
        }
        public static void EndBlock3(string tag, int depth = 0)
        {
            p.subWatch3.Stop();
            p.items.Add(new TimeStampItem(p.subWatch3.ElapsedTicks, tag, depth));
        }

        private Stopwatch subWatch4 = new Stopwatch();
        public static void BeginBlock4()
        {
            p.subWatch4.Restart();
        }
        public static void EndBlock4(string tag, int depth = 0)
        {
            p.subWatch4.Stop();
            p.items.Add(new TimeStampItem(p.subWatch4.ElapsedTicks, tag, depth));
        }

        /// <summary>
        /// Converts ticks to seconds rounded to 3 places. With a Frequency of 10,000,000,
        /// 12,345,678 ticks gives "1.235 sec".
        /// </summary>
        private static string ToSecString(long ticks)
        {
            var sec = (double)ticks / Stopwatch.Frequency;
            sec = Math.Round(sec, 3);
            return sec.ToString() + " sec";
        }

        /// <summary>
        /// Each record is shown as its share of total time, rounded to 2 places. A 0.5 s block in a
        /// 2 s run prints "[25.00%] 0.5 sec = tag". Depth -1 prints "#" and depth n prints n
        /// asterisks. Only depth-0 records are summed into "main", and "others" is the total minus
        /// main. If mainWatch has no elapsed ticks, double division gives Infinity or NaN rather
        /// than throwing.
        /// </summary>
        void PrintLog()
        {
            var _totalMain = 0L;
            string text = "#########################\n";
            foreach (var item in p.items)
            {
                _totalMain = _totalMain + (item.depth == 0 ? item.ticks : 0);
                var weight = ((double)item.ticks / p.mainWatch.ElapsedTicks) * 100d;
                weight = Math.Round(weight, 2);
                if (item.depth == -1)
                {
                    text += "#";
                }
                else
                {
                    for (int i = 0; i < item.depth; i++)
                    {
                        text += "*";
                    }
                }
                text += "[" + $"{weight,2:F2}" + "%] ";
                text += ToSecString(item.ticks) + " = " + item.tag + "\n";
            }
            text += "========================\n";
            text += "total: " + ToSecString(p.mainWatch.ElapsedTicks) + "\n";
            text += "main: " + ToSecString(_totalMain) + "\n";
            text += "others: " + ToSecString(p.mainWatch.ElapsedTicks - _totalMain) + "\n";
            text += "#########################";
            Trace.Write(text);
        }

        private static TimeStamp p
        {
            get
            {
                if (inst == null)
                    inst = new TimeStamp();
                return inst;
            }
        }

    }
}
