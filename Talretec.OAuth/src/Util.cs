using System;
using System.Diagnostics;

namespace Talretec.OAuth
{
	internal static class Util
	{
		/// <summary>
		/// Writes one time-stamped line to the trace listeners.
		/// </summary>
		public static void WriteLog(string message)
		{
			Trace.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
		}
	}
}
