/*
 * Builds a Scroll container from XML that holds at most one child view. The element name decides
 * the direction: a VertScroll element gets Vert set to true. Size, border, scroll space and
 * vertical scrollbar visibility are copied only when present, and a vertical scroll inside a
 * submenu gets a default scrollbar setting. The caller's container type is stored on the scroll
 * and passed on unchanged when its single child is loaded.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// Widgetローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class ScrollLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public ScrollLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            Scroll scroll = new Scroll(this.FrameEngine.ControlEngine);

            bool? hasScrollSpace = ConvertNullableBool(node.Attributes[AttributeName.HasScrollSpace]);
            bool? hasBorder = ConvertNullableBool(node.Attributes[AttributeName.HasBorder]);
            double? defaultWidth = ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            double? defaultHeight = ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            System.Windows.Controls.ScrollBarVisibility? vertScrollBarVisibility = ConvertScrollBarVisibility(node.Attributes[AttributeName.VertScrollBarVisibility]);

            // SetWidgetAttrs is used here rather than SetViewAttrs, so the scroll receives the
            // widget-level attributes.
            SetWidgetAttrs(scroll, node);
            
            // Vert is only ever set to true here. Any other element name leaves the Scroll's own
            // default direction.
            if (ElementName.VertScroll == node.Name)
            {
                scroll.Vert = true;
            }

            if (defaultWidth.HasValue)
            {
                // DefaultWidth and DefaultHeight receive the nullable value as is. The HasValue
                // checks only keep an existing value from being overwritten with null.
                scroll.DefaultWidth = defaultWidth;
            }
            if (defaultHeight.HasValue)
            {
                scroll.DefaultHeight = defaultHeight;
            }
            if (hasBorder.HasValue)
            {
                scroll.BorderVisibility = hasBorder.Value;
            }
            if (hasScrollSpace.HasValue)
            {
                scroll.HasScrollSpace = hasScrollSpace.Value;
            }

            // An explicit VertScrollBarVisibility attribute always wins. Only when it is absent
            // does a VertScroll inside a submenu fall back to a Visible bar; every other case
            // keeps the Scroll's default.
            if (vertScrollBarVisibility.HasValue)
            {
                scroll.VerticalScrollBarVisibility = vertScrollBarVisibility.Value;
            }
            else if ((node.Name == ElementName.VertScroll) && (containerType == ContainerType.Submenu))
            {
                scroll.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            }

            // The stored container type is the same one handed to the child below.
            scroll.ContainerType = containerType;

            if (HasChildNodes(node))
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    // Only the first child node is loaded, because the break leaves the loop after
                    // one pass. For example, three child elements give a Scroll whose Child is the
                    // view built from the first; the other two are ignored.
                    scroll.Child = this.FrameEngine.UxXmlLoader.LoadView(child, containerType);
                    break;
                }
            }

            return scroll;
        }
    }
}
