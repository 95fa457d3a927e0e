using System.Reflection;
using Talretec.Controls;

namespace Hsl.Actor
{
	class HslActorFactory : ActorFactory
	{
		public override IActor Create(string actorName)
		{
			// Actor types are looked up by name in this assembly, then in the framework.
			return base.Create(Assembly.GetExecutingAssembly(), actorName);
		}
	}
}
