/*
 * Loads commands in two phases. Load creates a Command through the engine's CommandManager and
 * stores only the element's outer XML. LoadAttr later re-parses that text to fill in the caption,
 * images, actor, updater, description, help data and inner XML. Attributes that are absent fall
 * back to values derived from the command name. LoadName reads only the name attribute, which Load
 * takes as a separate argument.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class CommandLoader : Loader
    {
        public CommandLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public Command Load(XmlNode node, string name)
        {
            if (node == null || ElementName.Command != node.Name)
                return null;

            // The command's name comes from the caller; the node's own name attribute is not read
            // here.
            Command c = this.FrameEngine.CommandManager.CreateCommand(name);
            c.OuterXml = node.OuterXml;

            return c;
        }

        public string LoadName(XmlNode node)
        {
            return ConvertString(node.Attributes[AttributeName.Name]);
        }

        public void LoadAttr(string outerXml, Command command)
        {
            XmlNode root = XmlUtil.CreateXmlNodeByText(outerXml);

            // With no caption attribute, the caption is resolved from a key built from the name.
            // For a command named Save, the key is "{IDS_Save}"; the doubled braces in the format
            // string produce literal braces.
            if (root.Attributes[AttributeName.Caption] == null)
                command.Caption =
                    GetCaption(string.Format("{{IDS_{0}}}", command.Name), ContainerType.None);
            else
                command.Caption = GetCaption(root.Attributes[AttributeName.Caption], ContainerType.None);

            string strLargeImage = ConvertString(root.Attributes[AttributeName.LargeImage]);

            // A default applies only when ConvertString yields null; any other value is assigned
            // as given. Default image names lower-case the command name, so Save becomes
            // "lg_save.png" here and "sm_save.png" for the small image.
            if (strLargeImage == null)
                command.LargeImage = string.Format("lg_{0}.png", command.Name.ToLower());
            else
                command.LargeImage = strLargeImage;

            string strSmallImage = ConvertString(root.Attributes[AttributeName.SmallImage]);

            if (strSmallImage == null)
                command.SmallImage = string.Format("sm_{0}.png", command.Name.ToLower());
            else
                command.SmallImage = strSmallImage;

            string strActor = ConvertString(root.Attributes[AttributeName.Actor]);

            // Actor and updater defaults keep the name's case and add a suffix, e.g. "SaveActor"
            // and "SaveUpdater".
            if (strActor == null)
                command.Actor = string.Format("{0}Actor", command.Name);
            else
                command.Actor = strActor;

            string strUpdater = ConvertString(root.Attributes[AttributeName.Updater]);

            if (strUpdater == null)
                command.Updater = string.Format("{0}Updater", command.Name);
            else
                command.Updater = strUpdater;

            string strWidget = ConvertString(root.Attributes[AttributeName.Widget]);

            // Widget, HelpImage and HelpUrl have no defaults and are left untouched when their
            // attributes are absent.
            if (strWidget != null)
                command.Widget = strWidget;

            // The default description key appends "_Desc", e.g. "{IDS_Save_Desc}". It is resolved
            // with ContainerType.HelpToolTip rather than None.
            if (root.Attributes[AttributeName.Desc] == null)
                command.Desc =
                    GetCaption(string.Format("{{IDS_{0}_Desc}}", command.Name), ContainerType.HelpToolTip);
            else
                command.Desc = GetCaption(root.Attributes[AttributeName.Desc], ContainerType.HelpToolTip);

            string strHelpImage = ConvertString(root.Attributes[AttributeName.HelpImage]);

            if (strHelpImage != null)
                command.HelpImage = strHelpImage;

            // Without an UndoRedo attribute, the undo/redo text reuses the caption set above, so
            // the caption step must run first.
            if (root.Attributes[AttributeName.UndoRedo] == null)
                command.UndoRedo = command.Caption;
            else
                command.UndoRedo = GetCaption(root.Attributes[AttributeName.UndoRedo]
                            , ContainerType.HelpToolTip);

            string strHelpUrl = ConvertString(root.Attributes[AttributeName.Help]);

            if (strHelpUrl != null)
                command.HelpUrl = strHelpUrl;

            if (root.InnerXml != null)
                command.XmlText = root.InnerXml;
        }
    }
}
