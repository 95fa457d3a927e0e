/*
 * Attaches extra property XML to commands that already exist. Load finds the command by the
 * element's name attribute in the given dictionary and stores the element's outer XML; it ignores
 * empty names and names not in the dictionary. LoadAttr later parses that text and overrides the
 * description, help image and help URL only where the attribute is present. IsCustom takes the
 * CommandManager's forced value when there is one, otherwise the IsCustom attribute, and is
 * unchanged when neither exists.
 */
using System.Collections.Generic;
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class CommandPropertyLoader : Loader
    {
        public CommandPropertyLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public void Load(Dictionary<string, Command> commands, XmlNode node)
        {
            if (commands == null || node == null || ElementName.Command != node.Name)
                return;

            string name = ConvertString(node.Attributes[AttributeName.Name]);

            if (string.IsNullOrEmpty(name))
                return;

            Command command = null;

            // The dictionary lookup is case-sensitive if the caller built it with the default
            // comparer.
            if (!commands.TryGetValue(name, out command))
                return;

            command.CommandPropertyOuterXml = node.OuterXml;
        }

        public void LoadAttr(string outerXml, Command command)
        {
            XmlNode root = XmlUtil.CreateXmlNodeByText(outerXml);

            if (root.Attributes[AttributeName.Desc] != null)
                command.Desc = GetCaption(root.Attributes[AttributeName.Desc]
                    , ContainerType.HelpToolTip);

            string strHelpImage = ConvertString(root.Attributes[AttributeName.HelpImage]);

            if (strHelpImage != null)
                command.HelpImage = strHelpImage;

            string strHelpUrl = ConvertString(root.Attributes[AttributeName.Help]);

            if (strHelpUrl != null)
                command.HelpUrl = strHelpUrl;

            bool? isForcedCustom = this.FrameEngine.CommandManager.GetForcedIsCustom(command.Name);

            // A forced value wins and ends the method, so the IsCustom attribute is not read in
            // that case.
            if (isForcedCustom != null)
            {
                command.IsCustom = (bool)isForcedCustom;
                return;
            }
            bool? isCustom = ConvertNullableBool(root.Attributes[AttributeName.IsCustom]);

            if (isCustom != null)
                command.IsCustom = (bool)isCustom;
        }
    }
}
