/*
 * Builds one ShortCut from a shortcut element. It reads the command name, modifier keys and a
 * previous and next key from attributes; key parsing receives the engine's UxXmlLoader. These are
 * combined with the mode supplied by the caller. A null node or another element name gives null.
 */
using System.Xml;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class ShortCutLoader : Loader
    {
        public ShortCutLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        public ShortCut Load(ShortCutMode mode, XmlNode node)
        {
            if (node == null || ElementName.Shortcut != node.Name)
                return null;

            string cmd = ConvertString(node.Attributes[AttributeName.Command]);
            ModifierKeys mods = ConvertModifiers(node.Attributes[AttributeName.Modifiers]);
            Key prevKey = ConvertKey(node.Attributes[AttributeName.PrevKey],
                this.FrameEngine.UxXmlLoader);
            Key nextKey = ConvertKey(node.Attributes[AttributeName.NextKey],
                this.FrameEngine.UxXmlLoader);

            // A missing attribute is passed on as whatever the Convert helpers return for it.
            return new ShortCut(mode, cmd, mods, prevKey, nextKey);
        }
    }
}
