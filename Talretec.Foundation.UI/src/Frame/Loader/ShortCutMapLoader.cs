/*
 * Reads a shortcut-map element into a ShortCutMap whose mode comes from its mode attribute. It
 * adds one ShortCut per qualifying child through the shared ShortCutLoader. A map whose mode
 * converts to Default is rejected with null.
 */
using System;
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class ShortCutMapLoader : Loader
    {
        private ShortCutLoader shortCutLoader;

        public ShortCutMapLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
            this.shortCutLoader = new ShortCutLoader(this.FrameEngine);
        }

        public ShortCutMap Load(XmlNode node)
        {
            if (node == null || ElementName.ShortcutMap != node.Name)
                return null;

            string caption = null;
            // Any exception from the caption lookup is swallowed and leaves the caption null, so a
            // bad caption never stops the map from loading.
            try
            {
                caption = GetCaption(node.Attributes[AttributeName.Caption], ContainerType.None);
            }
            catch (Exception)
            {
            }
            ShortCutMode mode = ConvertShortCutMode(node.Attributes[AttributeName.ShortcutMode]);

            if (mode == ShortCutMode.Default)
                return null;

            ShortCutMap sm = new ShortCutMap(mode);

            if (caption != null)
                sm.Caption = caption;

            if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Children marked Remove or Modify are skipped; a child without ChangeType, or
                    // with any other value, is added. The match is an exact, case-sensitive
                    // comparison with the enum names' text. Load returns null for non-shortcut
                    // elements, and that null is passed to Add as is.
                    if (child.Attributes[AttributeName.ChangeType] == null
                        || (child.Attributes[AttributeName.ChangeType].Value
                            != ShortCutChangeType.Remove.ToString() &&
                            child.Attributes[AttributeName.ChangeType].Value
                            != ShortCutChangeType.Modify.ToString()))
                        sm.Add(this.shortCutLoader.Load(mode, child));
                }
            }
            return sm;
        }
    }
}
