/*
 * Builds a TabPanel from an XML element. It applies the common widget attributes to the tab panel
 * itself, then loads each panel child through the engine's UxXmlLoader and adds it as a tab in
 * document order.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using static Talretec.Foundation.Interface.AttrType;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// Widgetローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class TabPanelLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public TabPanelLoader(FrameEngine frameEngine) : base(frameEngine) { }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// ローダ
        /// </summary>
        /// <param name="node">読み込み対象Xml</param>
        /// <param name="containerType">格納先コンテナの種類</param>
        /// <returns>Widgetのデータモデル</returns>
        //-----------------------------------------------------------
        //***********************************************************
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // A new tab panel is created on each call, and the args array is not read.
            TabPanel tabPanel = new TabPanel(this.FrameEngine.ControlEngine);

            // Only the widget-level attribute setter is applied here. The panel attribute setter
            // that the other panel loaders use is not called.
            SetWidgetAttrs(tabPanel, node);

            // An element with no children yields an empty tab panel.
            if (HasChildNodes(node))
            {
                // Tabs keep the order of their panel elements in the XML.
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Only panel children become tabs, and other elements are skipped. The content
                    // is loaded at once rather than deferred.
                    if (IsPanel(child))
                    {
                        // The caller's container type is passed on unchanged, so each tab's
                        // content loads as if it sat directly in that container.
                        Widget widget = this.FrameEngine.UxXmlLoader.LoadView(child, containerType) as Widget;
                        // A result that is not a Widget is added as null.
                        tabPanel.Add(widget);
                    }
                }
            }

            // The tab panel is returned with every tab's content already built.
            return tabPanel;
        }        
        
    }
}
