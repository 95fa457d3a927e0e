/*
 * Builds a CommandGroup from a command-group element and returns null for a null node, a different
 * element name, or a missing name or caption. Each child that has attributes and a non-empty name
 * contributes that name to the group. The group therefore holds command names, not Command
 * objects. Children with no attributes, such as text or comment nodes, are skipped.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class CommandGroupLoader : Loader
    {
        private CommandLoader commandLoader;

        public CommandGroupLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
            this.commandLoader = new CommandLoader(frameEngine);
        }

        public CommandGroup Load(XmlNode node)
        {
            if (node == null || ElementName.CommandGroup != node.Name)
                return null;

            CommandGroup cg = new CommandGroup();

            string name = ConvertString(node.Attributes[AttributeName.Name]);
            string caption = GetCaption(node.Attributes[AttributeName.Caption]
                , ContainerType.None);

            if (!string.IsNullOrEmpty(name))
                cg.Name = name;
            else
            {
                // A rejected group is disposed before the null return, so the caller never
                // receives a partly built object.
                cg.Dispose();
                return null;
            }

            if (!string.IsNullOrEmpty(caption))
                cg.Caption = caption;
            else
            {
                cg.Dispose();
                return null;
            }

            if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.Attributes == null)
                        continue;

                    string str = ConvertString(child.Attributes[AttributeName.Name]);

                    if (!string.IsNullOrEmpty(str))
                        cg.Add(str);
                }
            }
            return cg;
        }
    }
}
