using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Finds the finder's actors by command name in this assembly, then in the framework.
    /// </summary>
    class TalretecFinderActorFactory : ActorFactory
    {
    }
}
