/*
 * Builds a WorkspaceItem from XML in two passes. A normal call may replace the element with one
 * read from the file in Source. It then gets the item from the optional Factory, keyed by the
 * element's id, or constructs one directly. It reads the caption, three images, dock side, size
 * limits and serializability, applies them, and stores the element's OuterXml as lazy-load
 * information when it has children. A call whose args hold exactly one ILazyView loads the content
 * into that object's Children, but only when the element has a single child that IsPanel accepts.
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
    /// WorkspaceLoaderItemローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class WorkspaceItemLoader : ViewLoader
    {
        /// <summary>
        /// The factory can be set from outside but read only inside this class. When it is null,
        /// Load constructs a WorkspaceItem itself.
        /// </summary>
        public IWorkspaceItemFactory Factory { private get; set; }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public WorkspaceItemLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            if (args.Length == 1 && args[0] is ILazyView)
            {
                ILazyView lazyView = args[0] as ILazyView;
                // This is stricter than the other lazy loaders: the content must be exactly one
                // child node that IsPanel accepts. Two children, or one that fails IsPanel, leave
                // Children untouched, and the ILazyView is still returned.
                if (HasChildNodes(node) && node.ChildNodes.Count == 1 && IsPanel(node.ChildNodes[0]))
                {
                    lazyView.Children.Add(this.FrameEngine.UxXmlLoader.LoadView(node.ChildNodes[0], containerType));
                }
                return lazyView as View;
            }
            
            if (node.Attributes[AttributeName.Source] != null)
            {
                // The replacement node supplies every attribute read below and the OuterXml stored
                // at the end.
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }
            
            // If no node comes back from Source, no item is created and null is returned.
            if (node == null)
            {
                return null;
            }
            
            WorkspaceItem workspaceItem;
            if (Factory != null)
            {
                // The id is read only on the factory path; the direct constructor path does not
                // use it here.
                string id = ConvertId(node.Attributes[AttributeName.Id]);
                workspaceItem = Factory.Create(id);
            }
            else
            {
                workspaceItem = new WorkspaceItem(this.FrameEngine.ControlEngine);
            }
            
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, null);
            bool UriError = false;
            // All three GetImage calls share the UriError flag by reference.
            Image contentImageLarge = GetImage(node.Attributes[AttributeName.Image], ref UriError, null);
            Image contentImageSelectedLarge = GetImage(node.Attributes[AttributeName.SelectedImage], ref UriError, null);
            Image contentImageSmall = GetImage(node.Attributes[AttributeName.SmallImage], ref UriError, null);
            Talretec.Foundation.Interface.AttrType.Dock dock = ConvertDock(node.Attributes[AttributeName.Dock]);
            double? dockingWorkspaceMinWidth = ConvertDouble(node.Attributes[AttributeName.DockingWorkspaceMinWidth]);
            int? contentMinWidth = ConvertInt(node.Attributes[AttributeName.ContentMinWidth]);
            int? contentMinHeight = ConvertInt(node.Attributes[AttributeName.ContentMinHeight]);
            bool? isSerializable = ConvertNullableBool(node.Attributes[AttributeName.IsSerializable]);

            SetViewAttrs(workspaceItem, node);

            //補足：WorkspaceItemにはWidget的な属性が設定できないので省略

            workspaceItem.ContentMinWidth = contentMinWidth;
            // ContentMinWidth, ContentMinHeight, IsSerializable and DockingWorkspaceMinWidth are
            // assigned even when their attribute is absent. A null from the converter therefore
            // replaces any value a factory-created item already held.
            workspaceItem.ContentMinHeight = contentMinHeight;
            workspaceItem.IsSerializable = isSerializable;

            // WorkspaceItemオブェクトのURI属性がない場合はWorkspaceItemクラスのプロパティを適応する
            if (caption != null)
            {
                // Caption and images are applied only when present, so an item from Factory keeps
                // its own values for any that are missing.
                workspaceItem.Caption = caption;
            }

            if (contentImageLarge != null)
            {
                workspaceItem.LargeImage = contentImageLarge;
            }

            if (contentImageSelectedLarge != null)
            {
                workspaceItem.SelectedImage = contentImageSelectedLarge;
            }

            if (contentImageSmall != null)
            {
                workspaceItem.Image = contentImageSmall;
            }

            // Only Left and Right are applied. Any other value from ConvertDock leaves the item's
            // Dock as it was.
            if (dock == Talretec.Foundation.Interface.AttrType.Dock.Left || dock == Talretec.Foundation.Interface.AttrType.Dock.Right)
            {
                workspaceItem.Dock = dock;
            }

            workspaceItem.DockingWorkspaceMinWidth = dockingWorkspaceMinWidth;
            
            //XMLに中身が入っている場合は遅延読み込み情報として保存しておく
            if (HasChildNodes(node))
            {
                // An element without children stores nothing, so a later lazy load has no content
                // to add.
                SetLazyViewInfo(workspaceItem, node.OuterXml);
            }

            return workspaceItem;
        }
    }
}
