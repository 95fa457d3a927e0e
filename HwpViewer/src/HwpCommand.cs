/*
 * Defines the command type that the viewer creates by name. A command enables itself from an
 * action id, and it builds its sub-caption and sub-description from a localized string that it
 * looks up by SubStringKey and splits on newlines.
 */
using Talretec.Controls;
using Talretec.Frame.Loader;
using HwpDialogModule;
using HwpEngineWrapper;

namespace Hwp
{
    internal sealed class HwpCommand : Command
    {
        public int ActionId { get; set; }
        public string SubStringKey { get; set; }
        public int ActorFlag { get; set; }
        public int SendingUpdatFlag { get; set; }
        
        public static HwpCommand Create(string commandName)
        {
            HwpCommand command = new HwpCommand();
            command.Init(commandName);
            return command;
        }

        /// <summary>
        /// The getter works the value out on every read. An ActionId of zero or less means the
        /// command is always enabled; otherwise the action manager decides. The setter only passes
        /// the value on to the base class.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
				return this.ActionId <= 0 || TalretecActionManager.GetInstance().IsEnabledAction(this.ActionId);
            }
            set
            {
                base.IsEnabled = value;
            }
        }

        public override string GetSubCaption()
        {
            string caption = "";

            if(!string.IsNullOrEmpty(this.SubStringKey))
            {
                string name = HwpApp.ControlEngine.StringManager.GetString(this.SubStringKey, false);

                if(!string.IsNullOrEmpty(name))
                {
                    // Only the first newline-separated part is used. For example, "Save\nStores
                    // the file\nx" gives "Save", and a string with no newline is returned whole.
                    caption = name.Split('\n')[0];
                }
            }

            return caption;
        }

        public override string GetSubDesc()
        {
            string desc = "";

            if(!string.IsNullOrEmpty(this.SubStringKey))
            {
                string name = HwpApp.ControlEngine.StringManager.GetString(this.SubStringKey, false);

                if(!string.IsNullOrEmpty(name))
                {
                    string[] arr = name.Split('\n');

                    // The description is the second part, but only when there are at least three
                    // parts. For example, "Save\nStores\nx" gives "Stores", while "Save\nStores"
                    // gives an empty string.
                    if(arr.Length>2)
                    {
                        desc = arr[1];
                    }
                }
            }

            return desc;
        }		
    }
}
