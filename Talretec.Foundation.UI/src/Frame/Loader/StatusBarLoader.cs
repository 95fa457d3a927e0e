/*
 * Builds a StatusBar from XML in two passes. A normal call may swap the element for one read from
 * the file named in Source. It then creates the bar, applies the view attributes and an optional
 * comma-separated priority list, and stores the element's OuterXml as lazy-load information when
 * it has children. When args hold exactly one StatusBar, the loader instead adds each child
 * element's view to that existing bar through LoadChildren and returns the same bar.
 */
using System;
using System.Collections.Generic;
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
    /// StatusBarローダ
    /// </summary>
    //-----------------------------------------------------------
    //***********************************************************
    internal sealed class StatusBarLoader : ViewLoader
    {
        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frameEngine">フレーム実体化エンジン</param>
        //-----------------------------------------------------------
        //***********************************************************
        public StatusBarLoader(FrameEngine frameEngine) : base(frameEngine) { }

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
            // Here the second pass is triggered by an existing StatusBar, not by an ILazyView as
            // in the other lazy loaders.
            if (args.Length == 1 && args[0] is StatusBar)
            {
                LoadChildren(args[0] as StatusBar, node);
                return args[0] as View;
            }

            if (node.Attributes[AttributeName.Source] != null)
            {
                // Attributes read after this point come from the replacement node, not from the
                // referencing element.
                node = CreateXmlNodeByFileName(node.Attributes[AttributeName.Source].Value);
            }

            StatusBar statusBar = new StatusBar(this.FrameEngine.ControlEngine);
            string priorities = ConvertString(node.Attributes[AttributeName.Priority]);

            SetViewAttrs(statusBar, node);

            if (priorities != null)
            {
                List<int> priorityList = new List<int>();
                char[] chars = new char[] { ',' };
                // Empty segments are dropped, so "1,,3," yields only the two entries "1" and "3".
                string[] split = priorities.Split(chars, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in split)
                {
                    // Each entry must parse as an int; any other text makes int.Parse throw
                    // FormatException and stops the load. For example, "3,1,2" becomes the list
                    // [3, 1, 2], in that order.
                    priorityList.Add(int.Parse(str));
                }
                // Priority is only replaced when the attribute is present; otherwise the bar keeps
                // its own value.
                statusBar.Priority = priorityList;
            }

            //XMLに中身が入っている場合は遅延読み込み情報として保存しておく
            if (HasChildNodes(node))
            {
                // Child XML is stored here and turned into widgets later by the StatusBar path
                // through LoadChildren.
                SetLazyViewInfo(statusBar, node.OuterXml);
            }

            return statusBar;
        }

        //***********************************************************
        //-----------------------------------------------------------
        /// <summary>
        /// 子要素を読み込む
        /// </summary>
        /// <param name="statusBar">StatusBar</param>
        /// <param name="node">設定情報</param>
        //-----------------------------------------------------------
        //***********************************************************
        private void LoadChildren(StatusBar statusBar, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                // Children are always loaded as StatusBar content, whatever containerType Load
                // received. Each result is cast to Widget and added in document order.
                statusBar.Add(this.FrameEngine.UxXmlLoader.LoadView(child, ContainerType.StatusBar) as Widget);
            }
        }
        
    }
}
