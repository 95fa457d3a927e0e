/*
 * Turns a context menu XML element into a ContextMenu in two passes. A normal call builds the menu
 * and applies the common view attributes. If the element has children, it stores the element's
 * whole OuterXml through SetLazyViewInfo instead of building the items. A call whose args hold a
 * single ILazyView skips construction and loads each child element into that object's Children
 * through the frame engine's UxXmlLoader. LoadId reads only the id attribute of an element,
 * without creating any control.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// ContextMenuローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class ContextMenuLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public ContextMenuLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // This is the second-pass path, taken only when args holds exactly one item and that
            // item is an ILazyView. Any other args, including an empty array, fall through and
            // create a new ContextMenu.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView lazyView = args[0] as ILazyView;
                if (HasChildNodes(node))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        // Each child goes through UxXmlLoader with the caller's containerType, so
                        // the loader registered for the child's element name decides what kind of
                        // view is added. Children are added in document order.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(child, containerType));
                    }
                }
                return lazyView as View;
            }
           
            // On the first pass a fresh menu is bound to the engine's ControlEngine, and child
            // elements are not turned into views here.
            ContextMenu contextMenu = new ContextMenu(this.FrameEngine.ControlEngine);

            SetViewAttrs(contextMenu, node);

            //XMLに中身が入っている場合は遅延読み込み情報として保存しておく
            if (HasChildNodes(node))
            {
                // Storing the raw OuterXml defers building the menu items until the lazy path
                // runs. An element without children stores nothing.
                SetLazyViewInfo(contextMenu, node.OuterXml);
            }

            return contextMenu;
        }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// idを読み込む
        /// </summary>
        /// <param name="node">対象ノード</param>
        /// <returns>id文字列</returns>
        //-----------------------------------------------------------
        //***********************************************************
        public static string LoadId(XmlNode node)
        {
            // The method is static, so a caller can get an element's id without a loader instance.
            // The attribute indexer gives null when the element has no id attribute, and that null
            // is passed on to ConvertId.
            return ConvertId(node.Attributes[AttributeName.Id]);
        }
    }
}
