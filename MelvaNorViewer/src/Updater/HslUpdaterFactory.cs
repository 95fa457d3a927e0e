using System.Reflection;
using Talretec.Controls;

namespace Hsl.Updater
{
	class HslUpdaterFactory : UpdaterFactory
	{
		public override IUpdater Create(string updaterName)
		{
			// Updater types are looked up by name in this assembly, then in the framework; a command
			// with no updater class of its own is enabled from its engine action by a plain HslUpdater.
			return Create(Assembly.GetExecutingAssembly(), updaterName) ?? new HslUpdater();
		}
	}
}
