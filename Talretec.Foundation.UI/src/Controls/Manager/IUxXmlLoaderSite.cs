/*
 * Declares what the engine asks of the UX XML loader. It builds views from a file name or an XML
 * node for a container type, fills a dialog from its layout file, and reads shortcuts, shortcut
 * maps, context menus and smart tags. It also loads command attributes and data source children
 * from XML text.
 */
using System.Collections.Generic;
using System.Xml;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// What the control engine asks of the frame's UX XML loader (through FrameSite).
    /// </summary>
    public interface IUxXmlLoaderSite
    {
        View LoadView(string fileName, ContainerType containerType);

        View LoadView(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args);

        void LoadDialog(string dlgFileName, Dialog dialog);

        ShortCut LoadShortCut(ShortCutMode mode, XmlNode node);

        IList<ShortCutMap> LoadShortCutMaps();

        IDictionary<string, ContextMenu> LoadContextMenus();

        IDictionary<string, SmartTag> LoadSmartTags();

        void LoadCommandAttr(string outerXml, Command command);

        void LoadCommandPropertyAttr(string outerXml, Command command);

        void LoadDataSourceChildren(string xml, DataSource dataSource);
    }
}
