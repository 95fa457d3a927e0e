using System.Reflection;
using Talretec.Controls;

namespace Hsl.Actor
{
	class HslActorFactory : ActorFactory
	{
		public override IActor Create(string actorName)
		{
			// Actor types are looked up by name in this assembly, then in the framework; a command
			// with no actor class of its own runs its engine action through a plain HslActor.
			return base.Create(Assembly.GetExecutingAssembly(), actorName) ?? new HslActor();
		}
	}
}
