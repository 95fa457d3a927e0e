using System;
using System.Collections.Generic;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Runs commands: creates the command's actor ("&lt;Command&gt;Actor" unless the UX XML names
    /// another) through the app's ActorFactory, runs it and reports the result.
    /// </summary>
    public sealed class ActorManager : IDisposable
    {
        /// <summary>
        /// Where the next run comes from; the value is used by one run and then reset.
        /// </summary>
        public enum RunningSourceType
        {
            None,
            Toolbar,
            Ribbon,
            ContextMenu,
            DefaultKeyMap,
            Mnemonic,
            Launcher,
        }

        private RunningSourceType runningSourceType = RunningSourceType.None;
        private bool disposed;

        public ActorManager(Engine engine)
        {
            this.Engine = engine;
            this.ActorFactory = new ActorFactory();
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// The app sets its own factory after the engine is created.
        /// </summary>
        public ActorFactory ActorFactory { get; set; }

        /// <summary>
        /// Raised after each actor that ran, whatever its result.
        /// </summary>
        public event ActorRunEventHandler AfterRunActor;

        public void SetRunningSourceType(RunningSourceType type)
        {
            this.runningSourceType = type;
        }

        /// <summary>
        /// Sets the source from the container the running widget sits in.
        /// </summary>
        public void SetRunningSourceType(ContainerType containerType)
        {
            switch (containerType)
            {
                case ContainerType.ToolBar:
                    this.runningSourceType = RunningSourceType.Toolbar;
                    break;
                case ContainerType.MenuBar:
                case ContainerType.ToolBox:
                case ContainerType.ToolBoxSmall:
                case ContainerType.ToolBoxHorizSmall:
                    this.runningSourceType = RunningSourceType.Ribbon;
                    break;
                case ContainerType.Submenu:
                case ContainerType.SubmenuPanel:
                    this.runningSourceType = RunningSourceType.ContextMenu;
                    break;
                case ContainerType.Launcher:
                    this.runningSourceType = RunningSourceType.Launcher;
                    break;
                default:
                    this.runningSourceType = RunningSourceType.None;
                    break;
            }
        }

        /// <summary>
        /// Creates the actor of the command; null when the factory knows none.
        /// </summary>
        public IActor Create(Command command, object sender)
        {
            if (command == null || this.ActorFactory == null)
                return null;

            return this.ActorFactory.Create(string.IsNullOrEmpty(command.Actor) ? command.Name + "Actor" : command.Actor);
        }

        public bool Run(string commandName, object sender = null)
        {
            Command command = this.Engine.FrameSite.GetCommand(commandName);
            if (command == null)
                return false;

            return Run(command, sender);
        }

        /// <summary>
        /// Runs the named command with named arguments (e.g. from the launcher or a chat command).
        /// </summary>
        public bool Run(string commandName, object sender, Dictionary<string, string> argDic)
        {
            Command command = this.Engine.FrameSite.GetCommand(commandName);
            if (command == null)
                return false;

            RunEventArgs args = new RunEventArgs(this.Engine, sender, CommandType.None, argDic);
            args.Command = command;
            return Run(args);
        }

        public bool Run(Command command, object sender = null)
        {
            if (command == null)
                return false;

            RunEventArgs args = new RunEventArgs(this.Engine, sender, CommandType.None);
            args.Command = command;
            return Run(args);
        }

        /// <summary>
        /// Runs the command of the widget, with the widget as sender unless another is given. An
        /// item of a context menu also hands on the widget the menu belongs to (AddedDatas[0]) and
        /// the one it was opened for (AddedDatas[1]).
        /// </summary>
        public bool Run(Widget widget, object sender = null)
        {
            if (widget == null || widget.CommandRef == null)
                return false;

            RunEventArgs args = new RunEventArgs(this.Engine, widget, CommandType.None);
            for (Foundation.Interface.ITalretecView view = widget.Parent; view != null; view = view.Parent)
            {
                Views.ContextMenu menu = view as Views.ContextMenu;
                if (menu != null)
                {
                    args.AddedDatas.Add(menu.Parent);
                    args.AddedDatas.Add(menu.CommandTarget);
                    break;
                }
            }
            return Run(args, sender);
        }

        /// <summary>
        /// Gives each actor its marker before it runs; set by apps that have markers.
        /// </summary>
        public IMarkerSetter MarkerSetter { get; set; }

        public bool Run(RunEventArgs args, object sender = null)
        {
            if (args == null || args.Command == null)
                return false;

            if (sender != null)
                args.Sender = sender;

            args.RunningSourceType = this.runningSourceType;
            this.runningSourceType = RunningSourceType.None;

            IActor actor = Create(args.Command, args.Sender);
            if (actor == null)
                return false;

            if (this.MarkerSetter != null)
                this.MarkerSetter.SetMarker(actor, args);

            bool result;
            try
            {
                result = actor.Run(args);
            }
            finally
            {
                actor.Dispose();
            }

            if (result && this.Engine.LogManager != null)
                this.Engine.LogManager.AddUsabilityLog(LogManager.UsabilityLogType.Actor_Executed, args.Command.Name, args.RunningSourceType.ToString());

            if (this.AfterRunActor != null)
                this.AfterRunActor(this, args);

            return result;
        }

        public void Dispose()
        {
            if (this.disposed)
                return;

            this.AfterRunActor = null;
            this.ActorFactory = null;
            this.MarkerSetter = null;
            this.Engine = null;
            this.disposed = true;
        }
    }
}
