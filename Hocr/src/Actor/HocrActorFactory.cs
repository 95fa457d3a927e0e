using System.Reflection;
using Talretec.Controls;

namespace Hocr.Actor
{
    /// <summary>
    /// Creates the commands' actors ("OpenDlgActor"...) from this assembly, then from the framework.
    /// </summary>
    class HocrActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            return base.Create(Assembly.GetExecutingAssembly(), actorName);
        }
    }
}
