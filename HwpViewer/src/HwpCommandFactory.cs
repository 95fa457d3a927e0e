/*
 * Lets the framework create commands by name; each one is an HwpCommand built through
 * HwpCommand.Create.
 */
using Talretec.Controls;
using Talretec.Frame;
using HwpEngineWrapper;

namespace Hwp
{
    internal sealed class HwpCommandFactory : ICommandFactory
    {
        public Command Create(string commandName)
        {
            return HwpCommand.Create(commandName);
        }
    }
}
