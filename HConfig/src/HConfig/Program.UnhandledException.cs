/*
 * Appends the sender's type and the unhandled exception's text to a UTF-8 log file under roaming
 * AppData, creating the file on first use so each crash adds a new entry.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace HConfig
{
	internal static partial class Program
	{
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			StreamWriter sw = new StreamWriter(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\TALRETEC\\User\\HConfig\\130\\CurrentDomain_UnhandledException.txt", true, Encoding.UTF8);
			sw.WriteLine("[Sender]");
			sw.WriteLine(sender.GetType().ToString());
			sw.WriteLine("");
			sw.WriteLine("[UnhandledExceptionEventArgs.ExceptionObject]");
			sw.WriteLine(e.ExceptionObject.ToString());
			sw.Close();
		}
	}
}
