using System.Reflection;
using Talretec.Controls;

namespace Hsl.Updater
{
	class HslUpdaterFactory : UpdaterFactory
	{
		public override IUpdater Create(string updaterName)
		{
			// Updater types are looked up by name in this assembly, then in the framework.
			return Create(Assembly.GetExecutingAssembly(), updaterName);
		}
	}
}
