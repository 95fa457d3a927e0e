using System.Globalization;
using System.Windows;

namespace EvriLor
{
    /// <summary>
    /// Starts the updater: the strings follow the user's UI culture, and MainWindow passes
    /// "/update" on to UpdatePage.IsUpdateCalled.
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            EvriLor.Properties.Resources.Culture = CultureInfo.CurrentUICulture;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new MainWindow().Show();
        }
    }
}
