using Talretec.Controls;

namespace Hcl.Actor
{
    /// <summary>
    /// Finds a command's actor by class name in this program, then in the framework; a command
    /// with no actor class of its own (one served by an updater only) runs its engine action
    /// through a plain HclParamActor.
    /// </summary>
    internal class HclActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            IActor actor = base.Create(actorName);
            if (actor == null)
            {
                return new HclParamActor();
            }
            return actor;
        }
    }
}
