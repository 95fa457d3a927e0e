/*
 * Keeps the frame's Ux XML (menu bar, tool boxes and tool bars) editable in memory and turns it
 * into view objects. After either load path, every MenuBar, ToolBoxes and ToolBar subtree is given
 * Guid attributes, and several editing methods find their nodes by those Guid values through the
 * base class's XPath helpers. A menu tab is a CommandItem whose ToolBoxId attribute equals the Id
 * of a ToolBox element. InsertUserMenuTab creates both halves, AppendToolBoxChild follows the
 * link, and GenerateCommandList walks it when it writes a tab's commands. Edits set IsModified,
 * which Save clears after writing the document.
 */
namespace Talretec.Frame.UxXml
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Xml;
    using Talretec.Controls;
    using Talretec.Controls.Views;
    using Talretec.Frame.Loader;
    using Talretec.Controls.Widgets;
    using Talretec.Util;

    /// <summary>
    /// Adds to the generic handler the operations on menu tabs, tool boxes and tool bars, and
    /// builds MenuBar, ToolBox and ToolBar views through the control engine's FrameSite.
    /// </summary>
    internal sealed class FrameUxXmlHandler : UxXmlHandler
    {
        #region 构造函数

        /// <summary>
        /// 初始化<see cref="FrameUxXmlHandler"/>类的新实例.
        /// </summary>
        /// <param name="engine">The frame engine.</param>
        public FrameUxXmlHandler(FrameEngine engine)
            : base(engine)
        {
        }

        #endregion 构造函数

        #region 公共方法

        /// <summary>
        /// 读取Ux.xml文件
        /// </summary>
        /// <param name="sourceFilePath"></param>
        public override void Load(string sourceFilePath)
        {
            // Guids are assigned after the base load has replaced the document, because the
            // selection and edit methods below find nodes by Guid; with a null path the old
            // document stays and only nodes still lacking a Guid receive one.
            base.Load(sourceFilePath);
            GenerateGuid();
        }
        /// <summary>
        /// 从Assembly中加载Ux Xml
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourceName"></param>
        public override void LoadFromAssembly(Assembly assembly, string resourceName)
        {
            // Runs even when the base call swallowed a load failure, so GenerateGuid then works on
            // whatever Doc holds; nodes that already have a Guid keep it.
            base.LoadFromAssembly(assembly, resourceName);
            GenerateGuid();
        }

        /// <summary>
        /// 启用菜单项或禁用菜单项
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        /// <returns></returns>
        public bool EnableMenuTab(string guid, bool isEnabled)
        {
            // Only CommandItem elements are searched, so a guid belonging to any other element
            // type returns false and changes nothing.
            XmlNode node = SelectNodeByGuid(ElementName.CommandItem, guid);
            if (node == null)
            {
                return false;
            }

            // The attribute is overwritten when present and created on this document when absent;
            // either way the stored value is AttributeValue.True or AttributeValue.False.
            if (node.Attributes[AttributeName.IsEnabled] != null)
            {
                if (isEnabled)
                {
                    node.Attributes[AttributeName.IsEnabled].Value = AttributeValue.True;
                }
                else
                {
                    node.Attributes[AttributeName.IsEnabled].Value = AttributeValue.False;
                }
            }
            else
            {
                var attr = Doc.CreateAttribute(AttributeName.IsEnabled);
                if (isEnabled)
                {
                    attr.Value = AttributeValue.True;
                }
                else
                {
                    attr.Value = AttributeValue.False;
                }
                node.Attributes.Append(attr);
            }
            // IsModified is set even when the value written equals the one already there.
            IsModified = true;
            return true;
        }
        /// <summary>
        /// 重置工具箱
        /// </summary>
        /// <param name="originUxXmlHandler"></param>
        /// <returns></returns>
        public bool ResetToolBox(FrameUxXmlHandler originUxXmlHandler)
        {
            // Both sections are dropped first, so every local MenuBar and ToolBoxes element is
            // replaced rather than merged with the copies from originUxXmlHandler.
            RemoveNodeByName(ElementName.MenuBar);
            RemoveNodeByName(ElementName.ToolBoxes);

            var originMenuTab = originUxXmlHandler.SelectSingleNode(ElementName.MenuBar);
            if (originMenuTab != null)
            {
                // Guids are added in the origin document before import, and the import copies
                // attributes deeply, so the nodes in both documents share the same Guid values;
                // origin nodes that already had a Guid keep it.
                AddGuidAttr(originMenuTab, originUxXmlHandler.Doc);
                // AppendChildNodeByName imports a deep copy, so the origin gains only the added
                // Guids; if this document has no Frame element, the copy is not appended.
                AppendChildNodeByName(ElementName.Frame, originMenuTab);
            }
            var originToolBoxes = originUxXmlHandler.SelectSingleNode(ElementName.ToolBoxes);
            if (originToolBoxes != null)
            {
                AddGuidAttr(originToolBoxes, originUxXmlHandler.Doc);
                AppendChildNodeByName(ElementName.Frame, originToolBoxes);
            }
            // Returns true in every case, including when the origin lacked either section.
            return true;
        }
        /// <summary>
        /// 重置工具栏
        /// </summary>
        /// <param name="originUxXmlHandler"></param>
        /// <returns></returns>
        public bool ResetToolBar(FrameUxXmlHandler originUxXmlHandler)
        {
            // Same pattern as ResetToolBox for the ToolBars section: every local ToolBars element
            // is removed, then the origin's first one is imported with Guids assigned in the
            // origin.
            RemoveNodeByName(ElementName.ToolBars);

            var originToolBars = originUxXmlHandler.SelectSingleNode(ElementName.ToolBars);
            if (originToolBars != null)
            {
                AddGuidAttr( originToolBars, originUxXmlHandler.Doc);
                AppendChildNodeByName(ElementName.Frame, originToolBars);
            }
            return true;
        }
        /// <summary>
        /// 插入用户菜单
        /// </summary>
        /// <param name="prevNodeGuid">The previous node unique identifier.</param>
        /// <param name="caption">The caption.</param>
        /// <returns></returns>

        public XmlNode InsertUserMenuTab(string prevNodeGuid, string caption)
        {
            // The new tab goes directly after prevNode in prevNode's parent; a guid that matches
            // nothing, or a node without a parent, returns null before anything is created.
            var prevNode = SelectNodeByGuid(prevNodeGuid);
            if (prevNode == null)
            {
                return null;
            }
            var parentNode = prevNode.ParentNode;
            if (parentNode == null)
            {
                return null;
            }

            // One fresh guid serves as the link: it becomes the tab's ToolBoxId and both the Id
            // and Guid of the new ToolBox, while the tab's own Id comes from a second NewGuid
            // call. Example: id g1 gives a CommandItem with ToolBoxId g1 and a ToolBox with Id g1
            // and Guid g1.
            var id = Guid.NewGuid().ToString();
            // CreateNode also gives the tab its own random Guid attribute, which callers can pass
            // to the guid-based methods.
            var menuTabNode = CreateNode(ElementName.CommandItem, new string[] { AttributeName.Id, AttributeName.Caption, AttributeName.ToolBoxId, AttributeName.ItemStyle }, new string[] { Guid.NewGuid().ToString(), caption, id, AttributeValue.User });
            if (menuTabNode.Attributes[AttributeName.ToolBoxId] == null)
            {
                return null;
            }
            parentNode.InsertAfter(menuTabNode, prevNode);
 
            // AddGuidAttr inside CreateNode keeps an existing Guid, so this ToolBox keeps a Guid
            // equal to id instead of receiving a random one.
            var toolBoxNode = CreateNode(ElementName.ToolBox, new string[] { AttributeName.Id, AttributeName.Guid }, new string[] { id, id });
            // Only the first ToolBoxes element is used; if none exists, null is returned after the
            // tab has already been inserted, and IsModified is not set.
            var toolBoxesNode = SelectSingleNode(ElementName.ToolBoxes);
            if (toolBoxesNode == null)
            {
                return null;
            }
            toolBoxesNode.AppendChild(toolBoxNode);
            IsModified = true;
            return menuTabNode;
        }
        /// <summary>
        /// Appends the tool box child.
        /// </summary>
        /// <param name="menuTabGuid">The menu tab unique identifier.</param>
        /// <param name="newNode">The new node.</param>
        /// <returns></returns>
        public XmlNode AppendToolBoxChild(string menuTabGuid, XmlNode newNode)
        {
            // Resolves tab, then ToolBoxId, then the element whose Id equals it, then that
            // element's Guid, and appends there; any missing link returns null.
            var menuTabNode = SelectNodeByGuid(menuTabGuid);
            if (menuTabNode == null)
            {
                return null;
            }

            if (menuTabNode.Attributes[AttributeName.ToolBoxId] == null)
            {
                return null;
            }
            var id = menuTabNode.Attributes[AttributeName.ToolBoxId].Value;
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }

            // SelectNodeByAttrValue matches an element of any name, so the first element in
            // document order with this Id value is taken.
            var toolBoxNode = SelectNodeByAttrValue(AttributeName.Id, id);
            if (toolBoxNode != null && toolBoxNode.Attributes[AttributeName.Guid] != null)
            {
                // AppendChildNode imports a deep copy of newNode into this document and returns
                // that copy, not the argument.
                return AppendChildNode(toolBoxNode.Attributes[AttributeName.Guid].Value, newNode);
            }
            return null;
        }
        /// <summary>
        /// Removes the menu tab.
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <returns></returns>
        public bool RemoveMenuTab(string guid)
        {
            // Returns false only when the guid matches no element; a tab without ToolBoxId, or
            // whose ToolBoxId matches no ToolBox, returns true.
            var menuTabNode = SelectNodeByGuid(guid);
            if (menuTabNode == null)
            {
                return false;
            }
            if (menuTabNode.Attributes[AttributeName.ToolBoxId] != null)
            {
                var id = menuTabNode.Attributes[AttributeName.ToolBoxId].Value;
                xPathBuilder.Clear();
                // This XPath is limited to ToolBox elements whose Id equals the tab's ToolBoxId,
                // and only the first match is used.
                xPathBuilder.AppendFormat("{0}[@{1}='{2}']", UxXmlDef.RootPrefix + ElementName.ToolBox, AttributeName.Id, id);
                var toolBoxes = Doc.SelectNodes(xPathBuilder.ToString());
                if (toolBoxes != null && toolBoxes.Count > 0)
                {
                    if (toolBoxes[0].Attributes[AttributeName.Guid] != null)
                    {
                        // The ToolBox is removed through its Guid, so a ToolBox lacking one is
                        // left in place and true is returned.
                        return RemoveNode(toolBoxes[0].Attributes[AttributeName.Guid].Value);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gets the menu tab items.
        /// </summary>
        /// <returns></returns>
        public IList<MenuItemBase> GetMenuTabItems()
        {
            // The view is built from the first MenuBar element only; null is returned when there
            // is none or FrameSite does not produce a MenuBar.
            var menuBarNode = SelectSingleNode(ElementName.MenuBar);
            if (menuBarNode == null)
            {
                return null;
            }

            var menuBar = engine.FrameSite.LoadView(menuBarNode) as MenuBar;
            if (menuBar == null)
            {
                return null;
            }

            var list = new List<MenuItemBase>();
            // The foreach casts each child to MenuItemBase, so every child of the MenuBar view
            // must be one; the returned list is a new list, so adding to or removing from it
            // leaves menuBar.Children as it is.
            foreach (MenuItemBase item in menuBar.Children)
            {
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// Gets the tool boxes.
        /// </summary>
        /// <returns></returns>
        public IDictionary<string, ToolBox> GetToolBoxes()
        {
            var dictToolBoxes = new Dictionary<string, ToolBox>();
            // Every ToolBox element under the root prefix is loaded; elements whose view is not a
            // ToolBox are skipped.
            var toolBoxNodes = SelectNodes(ElementName.ToolBox);
            if (toolBoxNodes != null && toolBoxNodes.Count > 0)
            {
                foreach (XmlNode toolBoxNode in toolBoxNodes)
                {
                    var view = engine.FrameSite.LoadView(toolBoxNode) as ToolBox;

                    if (view != null)
                    {
                        view.LoadChildren(Talretec.Controls.ContainerType.ToolBar);
                        // Keyed by the view's Id: two ToolBoxes with the same Id make
                        // Dictionary.Add throw ArgumentException.
                        dictToolBoxes.Add(view.Id, view);
                    }
                }
            }
            return dictToolBoxes;
        }

        /// <summary>
        /// 获取工具栏
        /// </summary>
        /// <returns></returns>
        public IList<ToolBar> GetToolBars()
        {
            var lstToolBars = new List<ToolBar>();
            var toolBarNodes = SelectNodes(ElementName.ToolBar);
            if (toolBarNodes != null && toolBarNodes.Count > 0)
            {
                foreach (XmlNode toolBarNode in toolBarNodes)
                {
                    var view = engine.FrameSite.LoadView(toolBarNode) as ToolBar;
                    if (view != null)
                    {
                        // Tool bars keep document order in the list, and each loads its children
                        // with no container type, unlike the ToolBox views.
                        view.LoadChildren();
                        lstToolBars.Add(view);
                    }
                }
            }
            return lstToolBars;
        }

        /// <summary>
        /// 初始化操作 产生成套GUID xml node
        /// </summary>
        public void GenerateGuid()
        {
            // AddGuidAttr descends the whole subtree and never replaces an existing Guid, so
            // calling this again only fills in nodes added since.
            var menuBar = SelectSingleNode(ElementName.MenuBar);
            if (menuBar != null)
            {
                AddGuidAttr(menuBar);
            }
            var toolBoxes = SelectSingleNode(ElementName.ToolBoxes);
            if (toolBoxes != null)
            {
                AddGuidAttr(toolBoxes);
            }

            // Every ToolBar element found gets guids here.
            var toolBarNodes = SelectNodes(ElementName.ToolBar);
            if (toolBarNodes != null)
            {
                foreach (XmlNode toolBar in toolBarNodes)
                {
                    AddGuidAttr(toolBar);
                }
            }
        }

        /// <summary>
        /// 保存文件
        /// </summary>
        /// <param name="targetFilePath">The target file path.</param>
        public void Save(string targetFilePath)
        {
            // A null path skips writing but still clears IsModified.
            if (targetFilePath != null)
            {
                Doc.Save(targetFilePath);
            }

            this.IsModified = false;
        }
        #region Writes the command list of the menu bar and its tool boxes

        /// <summary>
        /// Generates the command list.
        /// </summary>
        /// <param name="uxXmlName">Name of the ux file.</param>
        public void GenerateCommandList(string uxXmlName)
        {
            // Without a MenuBar no file is created; otherwise each child of the MenuBar that is
            // not a comment or Separator becomes one CommandGroup block.
            var menuBarNode = SelectSingleNode(ElementName.MenuBar);
            if (menuBarNode == null)
            {
                return;
            }

            // The path is built from the engine's AppName and uxXmlName in the root of drive C,
            // and this StreamWriter constructor overwrites an existing file of that name.
            using (var file = new StreamWriter(string.Format("C:\\{0}_commands_property_{1}.xml", this.engine.PathManager.AppName, uxXmlName)))
            {
                // Shared across all groups and both passes of each group, so a command name is
                // written at most once in the whole file, under the first group where it gets a
                // caption.
                List<string> addedCommandNames = new List<string>();
                //写MenuBar的ITem
                foreach (XmlNode itemNode in menuBarNode.ChildNodes)
                {
                    if (itemNode.NodeType == XmlNodeType.Comment)
                    {
                        continue;
                    }
                    if (itemNode.Name == ElementName.Separator)
                    {
                        continue;
                    }
                    var itemName = ConvertString(itemNode.Attributes[AttributeName.Id]);
                    var caption = ConvertString(itemNode.Attributes[AttributeName.Caption]);
                    file.WriteLine("<!--*******************************-->");
                    file.WriteLine("<!--{0}-->", GetCaption(caption, ContainerType.None));
                    file.WriteLine("<!--*******************************-->");
                    file.WriteLine("<CommandGroup name=\"{0}\" caption=\"{1}\">", itemName, caption);
                    // First pass: the CommandItem elements under the menu item itself, following
                    // each command's own XmlText into its sub items.
                    WriteChildCommandItem(itemNode, file, addedCommandNames);
                    // Second pass: the tool box linked by ToolBoxId, written into the same
                    // CommandGroup with includeSubItem false.
                    var toolBoxId = ConvertString(itemNode.Attributes[AttributeName.ToolBoxId]);
                    if (!string.IsNullOrEmpty(toolBoxId))
                    {
                        var toolBox = SelectNodeByAttrValue(AttributeName.Id, toolBoxId);
                        if (toolBox != null)
                        {
                            WriteChildCommandItem(toolBox, file, addedCommandNames, false);
                        }
                    }
                    file.WriteLine("</CommandGroup>\r\n");
                }
            }
        }


        /// <summary>
        /// Writes the child command item.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="file">The file.</param>
        /// <param name="addedCommandNames">The names of the commands already written.</param>
        /// <param name="includeSubItem">if set to <c>true</c> the sub items of a command are written too.</param>
        private void WriteChildCommandItem(XmlNode root, StreamWriter file,List<string> addedCommandNames ,bool includeSubItem=true)
        {
            // The .// XPath returns every CommandItem descendant, not just the direct children, in
            // document order.
            var childNodes = root.SelectNodes(".//" + UxXmlDef.Prefix + ElementName.CommandItem, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (childNodes != null && childNodes.Count > 0)
            {
                foreach (XmlNode node in childNodes)
                {
                    if (node.NodeType == XmlNodeType.Comment)
                    {
                        continue;
                    }
                    if (node.Name == ElementName.Separator)
                    {
                        continue;
                    }
                    var commandName = ConvertString(node.Attributes[AttributeName.Command]);
                    // Empty command names and names already written are skipped, but the node's
                    // own children are still visited below.
                    if ( !string.IsNullOrEmpty(commandName) && !addedCommandNames.Contains(commandName))
                    {
                        // The caption comes from the command itself, or, when that is null or
                        // still an IDS_ key, from the command named by the Command attribute in
                        // this command's XmlText, provided that caption is non-empty and does not
                        // start with IDS_.
                        var command = engine.FrameSite.GetCommand(commandName);
                        var commandCaption = command != null ? command.Caption : null;

                        //标题未翻译时，取其引用命令的标题
                        if (commandCaption == null || commandCaption.StartsWith("IDS_"))
                        {
                            if (command != null && !string.IsNullOrEmpty(command.XmlText))
                            {
                                var commandNode = XmlUtil.CreateXmlNodeByText(command.XmlText);
                                var refCommandName = ConvertString(commandNode.Attributes[AttributeName.Command]);
                                if (refCommandName != null)
                                {
                                    var refCommand = engine.FrameSite.GetCommand(refCommandName);
                                    if (refCommand != null && !string.IsNullOrEmpty(refCommand.Caption) && !refCommand.Caption.StartsWith("IDS_"))
                                    {
                                        commandCaption = refCommand.Caption;
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(commandCaption))
                        {
                            file.WriteLine("\t<!--{0}-->", commandCaption);
                            file.WriteLine("\t<Command name=\"{0}\" custom=\"true\"/>", commandName);
                            // A name is recorded only when a caption was written, so a command
                            // without a caption is examined again wherever it reappears.
                            addedCommandNames.Add(commandName);
                        }

                        //查找其儿子
                        if (includeSubItem && command != null && !string.IsNullOrEmpty(command.XmlText))
                        {
                            // The command's XmlText is parsed into a standalone node and searched
                            // the same way; this call, like the one below, uses the default
                            // includeSubItem of true, whatever was passed in.
                            var newNode = XmlUtil.CreateXmlNodeByText(command.XmlText);
                            this.WriteChildCommandItem(newNode, file, addedCommandNames);
                        }
                    }


                    // Recursing into every node with children visits descendant CommandItems that
                    // the .// query already returned; addedCommandNames keeps captioned commands
                    // from being written twice.
                    if (node.HasChildNodes)
                    {
                        this.WriteChildCommandItem(node, file,addedCommandNames);
                    }
                }
            }
        }
        #endregion Writes the command list of the menu bar and its tool boxes

        #endregion
    }
}
