using System.Reflection;
using Talretec.Controls;

namespace Hocr.Updater
{
    /// <summary>
    /// Creates the commands' updaters ("PrevImageUpdater"...) from this assembly, then from the
    /// framework.
    /// </summary>
    class HocrUpdaterFactory : UpdaterFactory
    {
        public override IUpdater Create(string updaterName)
        {
            return Create(Assembly.GetExecutingAssembly(), updaterName);
        }
    }
}
