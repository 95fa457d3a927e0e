/*
 * Actor factory that resolves actor names against the assembly that contains these actor classes.
 */
using System.Reflection;
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class HanPhotoActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            return base.Create(Assembly.GetExecutingAssembly(), actorName);
        }
    }
}
