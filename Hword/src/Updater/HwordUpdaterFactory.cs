/*
 * Returns the base factory's updater for the name, or a plain HwordUpdater when the base returns
 * null, so the result is never null.
 */
using Talretec.Controls;
using Talretec.Foundation.UI;

namespace Hword.Updater
{
    public class HwordUpdaterFactory : UpdaterFactory
    {
        public override IUpdater Create(string updaterName)
        {
            IUpdater instance = null;
            instance = base.Create(updaterName);
            if (instance != null)
                return instance;

            return new HwordUpdater();
        }
    }
}
