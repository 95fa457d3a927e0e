/*
 * Fills an existing WorkspaceManager from XML instead of producing a view. Load acts only when
 * args hold exactly one WorkspaceManager. It then walks the element's children, loads each
 * WorkspaceItem element through the frame engine's UxXmlLoader with ContainerType.None, links the
 * item back to the manager and hands it to AddWorkspaceItem. Load returns null in every case, so
 * callers get their results through the manager they passed in.
 */
using System.Xml;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using Talretec.Controls.Manager;

namespace Talretec.Frame.Loader
{
    //***********************************************************
    //-----------------------------------------------------------
    /// <summary>
    /// WorkspaceManagerローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class WorkspaceLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public WorkspaceLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // Any other args, including none, leave everything untouched.
            if (args.Length == 1 && args[0] is WorkspaceManager)
            {
                LoadChildren(args[0] as WorkspaceManager, node);
            }

            return null;
        }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// 子要素を読み込む
        /// </summary>
        /// <param name="workspaceManager">WorkspaceManager</param>
        /// <param name="node">設定情報</param>
        //-----------------------------------------------------------
        //***********************************************************
        private void LoadChildren(WorkspaceManager workspaceManager, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Child elements with any other name are skipped without notice.
                if (child.Name == ElementName.WorkspaceItem)
                {
                    // The item is loaded with ContainerType.None, and a result that is not a
                    // WorkspaceItem becomes null through the as-cast.
                    WorkspaceItem item = this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.None) as WorkspaceItem;
                    if (item != null)
                    {
                        // The back-reference is set before AddWorkspaceItem, so the item already
                        // knows its manager when it is added.
                        item.WorkspaceManager = workspaceManager;
                    }
                    workspaceManager.AddWorkspaceItem(item);
                }
            }
        }
    }
}
