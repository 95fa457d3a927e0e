using HclAppModule;

namespace Hcl
{
    /// <summary>
    /// Creates the app's commands for the command manager.
    /// </summary>
    internal sealed class HclCommandFactory : Talretec.Frame.ICommandFactory
    {
        public Talretec.Controls.Command Create(string commandName)
        {
            return HclCommand.Create(commandName);
        }
    }

    /// <summary>
    /// A command of the spreadsheet app: the engine action behind it, the parameter set the
    /// action takes, the dialog that edits that set, and whether focus goes back to the sheet.
    /// </summary>
    public sealed class HclCommand : Talretec.Controls.Command
    {
        /// <summary>
        /// -1 when no engine action stands behind the command.
        /// </summary>
        public int ActionId { get; set; }

        public int ParameterSetId { get; set; }

        public string DlgName { get; set; }

        public bool IsFocusToMain { get; set; }

        public bool IsCheckLayout { get; set; }

        public static HclCommand Create(string commandName)
        {
            HclCommand cmd = new HclCommand();
            cmd.Init(commandName);

            return cmd;
        }

        /// <summary>
        /// Until the command table gives them, a command has no action and no set, takes every
        /// update and sends focus back to the sheet.
        /// </summary>
        protected override void Init(string name)
        {
            base.Init(name);
            this.ActionId = -1;
            this.ParameterSetId = 0;
            this.UpdateFlag = HclUpdateFlag.AllUpdate;
            this.IsFocusToMain = true;
            this.IsCheckLayout = true;
        }

        /// <summary>
        /// No command is enabled without a frame; one without an action is enabled whenever a
        /// frame exists; otherwise the engine says whether the action can run now.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                HclFrame frame = HclApp.Instance.Current;
                if (frame == null)
                {
                    return false;
                }

                if (this.ActionId == -1)
                {
                    return true;
                }

                return frame.IsEnabledAction(this.ActionId);
            }
            set
            {
                base.IsEnabled = value;
            }
        }

        /// <summary>
        /// Asks the DRM module whether the action may run on the current document: by action id,
        /// or by command name for commands without one. Without a frame nothing may run.
        /// </summary>
        public bool IsDRMCheckExecute(int aID = -1)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            if (aID == -1)
            {
                aID = this.ActionId;
            }

            if (aID > 0)
            {
                return HclDRMManagerProxy.Instance.CheckActionExecute(aID);
            }
            return HclDRMManagerProxy.Instance.CheckActionExecute(this.Name, frame.FrameWindow.GetWindowHandle(true));
        }
    }
}
