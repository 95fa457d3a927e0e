using Talretec.Controls;

namespace Hcl.Updater
{
    /// <summary>
    /// Finds a command's updater by class name in this program, then in the framework; a
    /// command without an updater class gets the plain HclUpdater, which enables it from its
    /// engine action.
    /// </summary>
    internal class HclUpdaterFactory : UpdaterFactory
    {
        public override IUpdater Create(string updaterName)
        {
            IUpdater updater = base.Create(updaterName);
            if (updater == null)
            {
                return new HclUpdater();
            }
            return updater;
        }
    }
}
