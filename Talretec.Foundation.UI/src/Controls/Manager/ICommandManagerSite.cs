using System.Collections.Generic;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the control engine asks of the frame's command manager (through FrameSite).
    /// </summary>
    public interface ICommandManagerSite
    {
        IDictionary<string, Command> Commands { get; }

        Command GetCommand(string commandName);

        Command GetCommand(int actionId);

        string GetActorName(string commandName);

        bool IsEnabled(string commandName);

        bool CheckDRMExecute(Command command, FrameWindow currentFrame);

        bool CheckDRMEnable(Command command, int flag, FrameWindow currentFrame);

        bool CheckDRMInsertEnabled(string filename);
    }
}
