/*
 * Builds a SmartTag from XML with the same two-pass scheme as the context menu and floating
 * toolbar loaders. A normal call creates the tag, applies the common view attributes and the two
 * auto-behaviour flags, and stores the element's OuterXml as lazy-load information when it has
 * children. A call whose args hold exactly one ILazyView instead loads every child element into
 * that object's Children with the caller's container type. LoadId reads only the id attribute,
 * without creating a control.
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
    /// SmartTagローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class SmartTagLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public SmartTagLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // Any args other than a single ILazyView fall through to creating a new SmartTag.
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView lazyView = args[0] as ILazyView;
                if (HasChildNodes(node))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        // Children are loaded in document order through UxXmlLoader, and each
                        // result is added as returned.
                        lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(child, containerType));
                    }
                }
                return lazyView as View;
            }


            SmartTag smartTag = new SmartTag(this.FrameEngine.ControlEngine);

            SetViewAttrs(smartTag, node);

            // Both flags are nullable, so a missing attribute leaves the SmartTag's own value in
            // place instead of forcing false.
            bool? isAutoPosition = ConvertNullableBool(node.Attributes[AttributeName.IsAutoPosition]);
            bool? isAutoClosed = ConvertNullableBool(node.Attributes[AttributeName.IsAutoClosed]);

            if (isAutoPosition.HasValue)
            {
                smartTag.IsAutoPosition = isAutoPosition.Value;
            }

            if (isAutoClosed.HasValue)
            {
                smartTag.IsAutoClosed = isAutoClosed.Value;


            }

            //XMLに中身が入っている場合は遅延読み込み情報として保存しておく
            if (HasChildNodes(node))
            {
                // An element without children stores nothing for a later lazy load.
                SetLazyViewInfo(smartTag, node.OuterXml);
            }

            return smartTag;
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
            // The method is static, so an id can be taken from an element without building a
            // SmartTag or a loader.
            return ConvertId(node.Attributes[AttributeName.Id]);
        }
    }
}
