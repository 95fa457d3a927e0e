/*
 * Creates a DataSource in two phases. Load sets the name, image source and item size from
 * attributes and keeps the element's outer XML. LoadChildren later parses that XML and adds one
 * item per child node through the shared DataLoader. The source stays empty until LoadChildren
 * runs. LoadName reads the name attribute on its own, because Load receives the name as a
 * parameter.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Frame.UxXml;
using Talretec.Util;

namespace Talretec.Frame.Loader
{
    internal sealed class DataSourceLoader : Loader
    {
        private DataLoader dataLoader;

        public DataSourceLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
            this.dataLoader = new DataLoader(this.FrameEngine);
        }

        public DataSource Load(XmlNode node, string name)
        {
            if (node == null || ElementName.DataSource != node.Name)
                return null;

            DataSource dataSource = new DataSource(this.FrameEngine.ControlEngine);

            string strImageSource = ConvertString(node.Attributes[AttributeName.ImageSource]);
            // Width and height are nullable, so a missing or unconverted attribute leaves those
            // properties untouched.
            int? itemWidth = ConvertInt(node.Attributes[AttributeName.ItemWidth]);
            int? itemHeight = ConvertInt(node.Attributes[AttributeName.ItemHeight]);

            if (name != null)
                dataSource.Name = name;

            if (strImageSource != null)
                dataSource.ImageSource = strImageSource;

            if (itemWidth != null)
                dataSource.ItemWidth = (int)itemWidth;

            if (itemHeight != null)
                dataSource.ItemHeight = (int)itemHeight;

            dataSource.XmlText = node.OuterXml;

            return dataSource;
        }

        public string LoadName(XmlNode node)
        {
            return ConvertString(node.Attributes[AttributeName.Name]);
        }

        public void LoadChildren(string xml, DataSource dataSource)
        {
            if (string.IsNullOrEmpty(xml))
                return;

            XmlNode root = XmlUtil.CreateXmlNodeByText(xml);

            if (root == null)
                return;

            if (root.HasChildNodes)
            {
                // Every child node is passed to dataLoader.Load, which returns null for non-data
                // elements; that null result is handed to Add unchanged.
                foreach (XmlNode child in root.ChildNodes)
                    dataSource.Add(dataLoader.Load(child));
            }
        }
    }
}
