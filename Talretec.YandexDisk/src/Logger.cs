using System;
using System.Diagnostics;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 로그 출력 클래스: writes the component's diagnostic lines to the trace listeners.
    /// </summary>
    internal static class Logger
    {
        public static void LogInfo(string format, params object[] args)
        {
            Trace.WriteLine("[Talretec.YandexDisk] " + string.Format(format, args));
        }

        public static void LogException(Exception e)
        {
            Trace.WriteLine("[Talretec.YandexDisk] " + e.ToString());
        }
    }
}
