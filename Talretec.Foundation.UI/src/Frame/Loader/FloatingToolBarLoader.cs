/*
 * Builds a FloatingToolBar from XML in two passes. A normal call can first swap the element for a
 * node read from the file named in the Source attribute. It then creates the toolbar, applies the
 * common view attributes and the caption, and stores the element's OuterXml as lazy-load
 * information when it has children. A call whose args hold a single ILazyView instead loads each
 * child element into that object's Children, using the caller's container type.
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
    /// FloatingToolBarローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class FloatingToolBarLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public FloatingToolBarLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // Only exactly one ILazyView argument selects this path; any other args build a new
            // toolbar.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView lazyView = args[0] as ILazyView;
                if (HasChildNodes(node))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        // Children are loaded in document order with the caller's containerType,
                        // and each result is added to Children as returned.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(child, containerType));
                    }
                }
                return lazyView as View;
            }

            if (node.Attributes[AttributeName.Source] != null)
            {
                // When Source is set, the element is replaced by the node read from that file.
                // Every later attribute, including Caption, and the stored OuterXml then come from
                // the file's node, and the referencing element's other attributes are ignored.
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            // If the Source file produced no node, the load ends here with null and no toolbar is
            // created.
            if (node == null)
            {
                return null;
            }

            FloatingToolBar floatingToolBar = new FloatingToolBar(this.FrameEngine.ControlEngine);
            // The caption is resolved with the caller's containerType, read from the possibly
            // replaced node.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType);

            SetViewAttrs(floatingToolBar, node);

            if (caption != null)
            {
                floatingToolBar.Caption = caption;
            }

            //XMLに中身が入っている場合は遅延読み込み情報として保存しておく
            if (HasChildNodes(node))
            {
                // Children are not built now; their XML is kept so the ILazyView path above can
                // load them later.
                SetLazyViewInfo(floatingToolBar, node.OuterXml);
            }

            return floatingToolBar;
        }

    }
}
