/*
 * Callback for an executed command, given the command and an ActorManager.RunningSourceType value.
 */
using Talretec.Controls.Manager;
using Talretec.Foundation.Interface;

namespace Talretec.Foundation.UI.Addin
{
    public interface ICommandObserver
    {

        void OnCommandExecuted(ITalretecCommand command,
            ActorManager.RunningSourceType runningSourceType);
    }
}
