/*
 * Resolves updater names against this assembly through the base Create overload.
 */
namespace HanPhoto.Updater
{
	using System.Reflection;

	using Talretec.Controls;

	class HanPhotoUpdaterFactory : UpdaterFactory
	{
		public override IUpdater Create(string updaterName)
		{
			return Create(Assembly.GetExecutingAssembly(), updaterName);
		}
	}
}
