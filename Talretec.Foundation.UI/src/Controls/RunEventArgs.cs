using System;
using System.Collections.Generic;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

namespace Talretec.Controls
{
    /// <summary>
    /// What an actor gets to run with: the engine, the command, the widget or object that sent
    /// it, the kind of event, and any extra data.
    /// </summary>
    public class RunEventArgs : EventArgs
    {
        /// <summary>
        /// The sender may be the Command itself or a widget; a widget gives its CommandRef.
        /// </summary>
        public RunEventArgs(Engine engine, object sender, CommandType commandType, Dictionary<string, string> argDic = null)
        {
            this.Engine = engine;
            this.Sender = sender;
            this.CommandType = commandType;
            this.ArgDic = argDic;
            this.AddedDatas = new List<object>();

            if (sender is Command)
            {
                this.Command = (Command)sender;
            }
            else if (sender is Widget)
            {
                this.Command = ((Widget)sender).CommandRef;
            }
        }

        public RunEventArgs(Engine engine, object sender, Dictionary<string, string> argDic, CommandType commandType = CommandType.None)
            : this(engine, sender, commandType, argDic)
        {
        }

        public Engine Engine { get; private set; }

        public Command Command { get; set; }

        public object Sender { get; set; }

        public CommandType CommandType { get; set; }

        /// <summary>
        /// Named arguments, e.g. from a chat command ("FilePath" -> path).
        /// </summary>
        public Dictionary<string, string> ArgDic { get; set; }

        /// <summary>
        /// Extra values the sender adds, in order (e.g. the selected index).
        /// </summary>
        public List<object> AddedDatas { get; private set; }

        /// <summary>
        /// Values of a preview run; null when the run is not a preview.
        /// </summary>
        public List<object> PreviewDatas { get; set; }

        /// <summary>
        /// Where the run came from; ActorManager sets it from SetRunningSourceType.
        /// </summary>
        public ActorManager.RunningSourceType RunningSourceType { get; set; }
    }
}
