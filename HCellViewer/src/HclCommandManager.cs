using System;
using System.Collections.Generic;
using System.Xml;
using HclAppModule;
using Hcl.Updater;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;

namespace Hcl
{
    /// <summary>
    /// Fills each command with its engine action from the command table and answers the
    /// framework's DRM questions. The table is the app's commands UX XML: a command element may
    /// carry actionId, setId, dlg, updateFlag and focusToMain; each action id is registered in
    /// HclUpdaterMap under the command's updater, so a command without its own entry takes the
    /// action of the updater it shares.
    /// </summary>
    internal sealed class HclCommandManager : IAppCommandManager, IAppDRMManager
    {
        private readonly FrameEngine frameEngine;

        /// <summary>The commands whose table entry was read, so the delayed pass reads only the new ones.</summary>
        private readonly HashSet<Command> read = new HashSet<Command>();

        public HclCommandManager(FrameEngine frameEngine)
        {
            this.frameEngine = frameEngine;
        }

        public void InitCommands()
        {
            SetAll();
        }

        public void InitDelayCommands()
        {
            SetAll();
        }

        /// <summary>
        /// The first command whose action is the id; null when none has it.
        /// </summary>
        public Command GetCommand(int actionId)
        {
            foreach (Command command in frameEngine.CommandManager.Commands.Values)
            {
                HclCommand hclCommand = command as HclCommand;
                if (hclCommand != null && hclCommand.ActionId == actionId)
                {
                    return hclCommand;
                }
            }
            return null;
        }

        public bool CheckExecute(Command command, FrameWindow currentFrame)
        {
            HclCommand hclCommand = command as HclCommand;
            return hclCommand != null && hclCommand.IsDRMCheckExecute();
        }

        /// <summary>
        /// Commands without an action are not restricted by DRM; the others as the module says.
        /// </summary>
        public bool CheckEnable(Command command, int flag, FrameWindow currentFrame)
        {
            HclCommand hclCommand = command as HclCommand;
            if (hclCommand == null || hclCommand.ActionId <= 0)
            {
                return true;
            }
            return HclDRMManagerProxy.Instance.CheckActionEnable(hclCommand.ActionId);
        }

        public bool CheckInsertEnabled(string filename)
        {
            return HclDRMManagerProxy.Instance.CheckInsertEnabled(filename);
        }

        /// <summary>
        /// Caption of the command behind an action, for the action history; the id itself when
        /// no command has it.
        /// </summary>
        public static string GetCommandCaption(int actionId)
        {
            Command command = HclApp.CommandManager.GetCommand(actionId);
            return command != null ? command.Caption : actionId.ToString();
        }

        public static Talretec.Controls.Image GetCommandSmallImage(int actionId)
        {
            Command command = HclApp.CommandManager.GetCommand(actionId);
            if (command == null || string.IsNullOrEmpty(command.SmallImage))
            {
                return null;
            }
            return HclApp.ImageManager.GetImage(command.SmallImage);
        }

        /// <summary>
        /// Gives each command not read before its own table entry and registers it in the map
        /// (once per updater name), then gives each command without its own entry the action of
        /// its updater.
        /// </summary>
        private void SetAll()
        {
            IDictionary<string, Command> commands = frameEngine.CommandManager.Commands;
            foreach (Command command in commands.Values)
            {
                HclCommand hclCommand = command as HclCommand;
                if (hclCommand == null || string.IsNullOrEmpty(hclCommand.OuterXml) || !read.Add(hclCommand))
                {
                    continue;
                }

                XmlElement element = ToElement(hclCommand.OuterXml);
                if (element == null)
                {
                    continue;
                }

                int actionId = GetInt(element, "actionId", -1);
                int flag = GetInt(element, "updateFlag", HclUpdateFlag.AllUpdate);
                string updater = hclCommand.Updater;
                if (actionId != -1)
                {
                    hclCommand.ActionId = actionId;
                    hclCommand.UpdateFlag = flag;
                }
                if (actionId != -1 && !string.IsNullOrEmpty(updater) && !HclUpdaterMap.map.ContainsKey(updater))
                {
                    HclUpdaterMap.ADD(updater, actionId, flag);
                }

                hclCommand.ParameterSetId = GetInt(element, "setId", hclCommand.ParameterSetId);
                string dlg = element.GetAttribute("dlg");
                if (!string.IsNullOrEmpty(dlg))
                {
                    hclCommand.DlgName = dlg;
                }
                string focus = element.GetAttribute("focusToMain");
                if (!string.IsNullOrEmpty(focus))
                {
                    hclCommand.IsFocusToMain = bool.Parse(focus);
                }
            }

            foreach (Command command in commands.Values)
            {
                HclCommand hclCommand = command as HclCommand;
                KeyValuePair<int, int> entry;
                if (hclCommand != null && hclCommand.ActionId == -1 && hclCommand.Updater != null && HclUpdaterMap.map.TryGetValue(hclCommand.Updater, out entry))
                {
                    hclCommand.ActionId = entry.Key;
                    hclCommand.UpdateFlag = entry.Value;
                }
            }
        }

        private static XmlElement ToElement(string outerXml)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(outerXml);
            }
            catch (XmlException)
            {
                return null;
            }
            return doc.DocumentElement;
        }

        /// <summary>
        /// Decimal or 0x-hexadecimal; the default when the attribute is absent.
        /// </summary>
        private static int GetInt(XmlElement element, string name, int defaultValue)
        {
            string text = element.GetAttribute(name);
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return unchecked((int)Convert.ToUInt32(text.Substring(2), 16));
            }
            return int.Parse(text);
        }
    }
}
