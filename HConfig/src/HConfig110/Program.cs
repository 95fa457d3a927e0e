/*
 * Starts the configuration window with the command-line arguments and appends any unhandled
 * exception to a text file in the roaming application data folder.
 */
using System;
using System.Text;
using System.Windows.Forms;



namespace HConfig110
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // ThrowException stops Windows Forms from handling UI-thread exceptions itself, so
            // they reach the AppDomain handler registered next. It must be set before any control
            // is created.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(args));
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            file = file + "\\TALRETEC\\User\\HConfig\\CurrentDomain_UnhandledException.txt";
            // Opened in append mode with UTF-8, so each crash adds a record after earlier ones.
            System.IO.StreamWriter stream = new System.IO.StreamWriter(file, true, Encoding.UTF8);
            stream.WriteLine("[Sender]");
            stream.WriteLine(sender.GetType().ToString());
            stream.WriteLine("");
            stream.WriteLine("[UnhandledExceptionEventArgs.ExceptionObject]");
            stream.WriteLine(e.ExceptionObject.ToString());
            stream.Close();
        }

    }
}
