/*
 * Keeps one Ux XML document in memory and offers XPath-based lookup, reordering, insertion,
 * removal and node creation on it. Each query is built in the shared xPathBuilder as
 * UxXmlDef.RootPrefix followed by an element name and an optional attribute predicate, then run
 * with UxXmlDef's namespace manager. Most edits locate their target through its Guid attribute, so
 * CreateNode and AddGuidAttr give nodes a Guid that these lookups can find after insertion. Grid
 * elements get special handling: cells live in Row children, and a cell is appended only to a Row
 * holding fewer cells than the grid has ColDef children. Loading clears IsModified and each
 * successful edit sets it.
 */
using Talretec.Controls;
using Talretec.Frame.Loader;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// Derives from Loader.Loader, passing the FrameEngine to it, and keeps that engine's
    /// ControlEngine for building views.
    /// </summary>
    internal class UxXmlHandler : Loader.Loader
    {
        #region Private defines

        /// <summary>
        /// Used by both load paths: comments and insignificant whitespace are dropped, and
        /// character checking is off.
        /// </summary>
        private XmlReaderSettings settings;

        #endregion Private defines

        #region Protected members

        protected XmlDocument doc;

        /// <summary>
        /// Reused by every query: each method clears it and builds a fresh XPath, so its contents
        /// hold only until the next query call.
        /// </summary>
        protected StringBuilder xPathBuilder;

        protected Talretec.Controls.Engine engine;

        #endregion Protected members

        #region Public properties

        /// <summary>
        /// 数据是否已修改
        /// </summary>
        public bool IsModified { get; protected set; }

        /// <summary>
        /// Xml文档
        /// </summary>
        public XmlDocument Doc
        {
            get
            {
                return doc;
            }
            // Replacing the document leaves IsModified as it was.
            set
            {
                doc = value;
            }
        }

        #endregion Public properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UxXmlHandler"/> class.
        /// </summary>
        /// <param name="engine">The frame engine.</param>
        public UxXmlHandler(FrameEngine engine)
            : base(engine)
        {
            // engine here is the control engine taken from the FrameEngine, not the FrameEngine
            // itself.
            this.engine = engine.ControlEngine;
            this.xPathBuilder = new StringBuilder();
            this.doc = new XmlDocument();
            this.settings = new XmlReaderSettings();
            // With CheckCharacters off, the reader does not reject characters that fall outside
            // the XML character range.
            this.settings.CheckCharacters = false;
            this.settings.IgnoreComments = true;
            this.settings.IgnoreWhitespace = true;
        }

        #endregion Constructors

        #region Public methods

        /// <summary>
        /// 加载Ux Xml文件
        /// </summary>
        /// <param name="sourceFilePath">The source file path.</param>
        public virtual void Load(string sourceFilePath)
        {
            // A null path leaves the current document untouched but still clears IsModified; a
            // missing or malformed file throws from the reader or from Doc.Load.
            if (sourceFilePath != null)
            {
                using (var reader = XmlReader.Create(sourceFilePath, settings))
                {
                    this.Doc.Load(reader);
                }
            }

            this.IsModified = false;
        }
        /// <summary>
        /// 从Assembly中加载Ux Xml
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="resourceName"></param>
        public virtual void LoadFromAssembly(Assembly assembly, string resourceName)
        {
            try
            {
                // Any exception is caught and ignored, such as the ArgumentNullException
                // XmlReader.Create raises for the null stream of an unknown resource name;
                // IsModified is cleared either way.
                using (var stream = assembly.GetManifestResourceStream(resourceName))
                {
                    using (var reader = XmlReader.Create(stream, settings))
                    {
                        this.Doc.Load(reader);
                    }
                }
            }
            catch (Exception)
            {
            }

            this.IsModified = false;
        }
        /// <summary>
        /// Returns the first element named nodeName, or, when guid is given, the first such element
        /// whose Guid attribute equals it; values sit inside single quotes, so a guid containing a
        /// quote makes the XPath invalid.
        /// </summary>
        public XmlNode SelectSingleNode(string nodeName, string guid=null)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }
            xPathBuilder.Clear();
            if (string.IsNullOrEmpty(guid))
                xPathBuilder.Append(UxXmlDef.RootPrefix + nodeName);
            else
                xPathBuilder.AppendFormat("{0}[@{1}='{2}']", UxXmlDef.RootPrefix + nodeName, AttributeName.Guid, guid);
            return this.Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }
        /// <summary>
        /// Uses the same prefix as SelectSingleNode but returns every match; null comes back only
        /// for an empty name, otherwise a list that may be empty.
        /// </summary>
        public XmlNodeList SelectNodes(string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return null;
            }
            xPathBuilder.Clear();
            xPathBuilder.Append(UxXmlDef.RootPrefix + nodeName);
            return this.Doc.SelectNodes(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
            
        }    
        /// <summary>
        /// Matches an element of any name that is a direct child of a parentNodeName element and
        /// has the given Guid; the first in document order wins.
        /// </summary>
        public XmlNode SelectChildNodeByGuid(string parentNodeName, string guid)
        {
            if (string.IsNullOrEmpty(parentNodeName) || string.IsNullOrEmpty(guid))
            {
                return null;
            }
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}/*[@{1}='{2}']", UxXmlDef.RootPrefix + parentNodeName, AttributeName.Guid, guid);
            return this.Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
           
        }

 
        /// <summary>
        /// Selects the node by attr value.
        /// </summary>
        /// <param name="attrName">Name of the attr.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public XmlNode SelectNodeByAttrValue(string attrName, string value)
        {
            // Matches an element of any name whose attrName attribute equals value; an empty name
            // or value returns null.
            if (string.IsNullOrEmpty(attrName) || string.IsNullOrEmpty(value))
            {
                return null;
            }
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}*[@{1}='{2}']", UxXmlDef.RootPrefix, attrName, value);
            return this.Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 通过GUID来选择节点
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public XmlNode SelectNodeByGuid(string guid)
        {
            // Searches every element under the root prefix; if two elements share a Guid, the
            // first in document order is returned.
            if (string.IsNullOrEmpty(guid))
            {
                return null;
            }
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}*[@{1}='{2}']", UxXmlDef.RootPrefix, AttributeName.Guid, guid);
            return this.Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// 通过GUID和nodeName来选择节点
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public XmlNode SelectNodeByGuid(string nodeName, string guid)
        {
            // Narrows the Guid search to elements named nodeName.
            if (string.IsNullOrEmpty(nodeName) || string.IsNullOrEmpty(guid))
            {
                return null;
            }
            xPathBuilder.Clear();
            xPathBuilder.AppendFormat("{0}[@{1}='{2}']", UxXmlDef.RootPrefix + nodeName, AttributeName.Guid, guid);
            return this.Doc.SelectSingleNode(xPathBuilder.ToString(), UxXmlDef.GetNsMgr(Doc.NameTable));
        }

        /// <summary>
        /// Moves the before.
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <returns></returns>
        public bool MoveBefore(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return false;
            }

            var node = this.SelectNodeByGuid(guid);
            if (node == null)
            {
                return false;
            }

            var parentNode = node.ParentNode;
            if (parentNode == null)
            {
                return false;
            }

            // The node trades places with its immediate previous sibling of any kind; at the first
            // position false is returned and nothing moves. Example: children A, B, C and the guid
            // of B give B, A, C.
            var previousNode = node.PreviousSibling;
            if (previousNode == null)
            {
                return false;
            }

            parentNode.RemoveChild(node);
            parentNode.InsertBefore(node, previousNode);

            this.IsModified = true;
            return true;
        }

        /// <summary>
        /// Moves the after.
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <returns></returns>
        public bool MoveAfter(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return false;
            }

            var node = this.SelectNodeByGuid(guid);
            if (node == null)
            {
                return false;
            }

            var parentNode = node.ParentNode;
            if (parentNode == null)
            {
                return false;
            }

            // Mirror of MoveBefore: children A, B, C and the guid of B give A, C, B; the last
            // child cannot move.
            var nextNode = node.NextSibling;
            if (nextNode == null)
            {
                return false;
            }

            parentNode.RemoveChild(node);
            parentNode.InsertAfter(node, nextNode);
            this.IsModified = true;
            return true;
        }
        /// <summary>
        /// 添加子节点在节点名上
        /// </summary>
        /// <param name="parentNodeName"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        protected XmlNode AppendChildNodeByName(string parentNodeName, XmlNode node)
        {
            // Only the first element named parentNodeName receives the copy.
            var parentNode = SelectSingleNode(parentNodeName);
            if (parentNode == null)
            {
                return null;
            }

            this.IsModified = true;
            // ImportNode with deep set to true copies node and its subtree into this document, so
            // node may come from another document; the copy is returned and the original stays
            // where it was.
            return parentNode.AppendChild(this.Doc.ImportNode(node, true));
        }

        /// <summary>
        /// 添加子节点在给定GUID的节点上
        /// </summary>
        /// <param name="parentGuid"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public XmlNode AppendChildNode(string parentGuid, XmlNode node)
        {
            var parentNode = SelectNodeByGuid(parentGuid);
            if (parentNode == null)
            {
                return null;
            }

            // IsModified is set before the Grid branch, so it stays true even when AppendGridChild
            // finds no Row with room and null is returned.
            this.IsModified = true;
            // A Grid parent does not take the node directly; the node goes into the first Row that
            // has room.
            if (parentNode.Name == ElementName.Grid)
            {
                return AppendGridChild(parentGuid, this.Doc.ImportNode(node, true));
            }

            return parentNode.AppendChild(this.Doc.ImportNode(node, true));
        }

        /// <summary>
        /// 向Grid插入子节点
        /// </summary>
        /// <param name="refGuid"></param>
        /// <param name="newNode"></param>
        /// <returns></returns>
        private XmlNode InsertGridChild(string refGuid, XmlNode newNode)
        {
            //引用节点
            var refNode = SelectNodeByGuid(refGuid);

            // refGuid must match a node in Doc. The node's grandparent must be a Grid with a Guid,
            // at least one ColDef and at least one Row, or null is returned with no changes.
            if (refNode.ParentNode == null || refNode.ParentNode.ParentNode == null || refNode.ParentNode.ParentNode.Name != ElementName.Grid)
            {
                return null;
            }

            //替换GRID
            var gridNode = refNode.ParentNode.ParentNode;
            string gridGuid = null;
            if (gridNode.Attributes[AttributeName.Guid] != null)
            {
                gridGuid = gridNode.Attributes[AttributeName.Guid].Value;
            }
            if (string.IsNullOrEmpty(gridGuid))
            {
                return null;
            }

            //替换GRID
            var childNodes = gridNode.SelectNodes(UxXmlDef.Prefix + ElementName.ColDef, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (childNodes == null || childNodes.Count < 1)
            {
                return null;
            }

            var rowNodes = gridNode.SelectNodes(UxXmlDef.Prefix + ElementName.Row, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (rowNodes == null || rowNodes.Count < 1)
            {
                return null;
            }

            // Collects every cell of every Row in order, placing newNode right after the reference
            // cell, then empties each Row. Each cell's Guid is read for the comparison, so every
            // cell must carry one; RemoveAll also clears each Row's own attributes.
            var newChildNodes = new List<XmlNode>();
            foreach (XmlNode rowNode in rowNodes)
            {
                if(rowNode.HasChildNodes)
                {
                    foreach (XmlNode node in rowNode.ChildNodes)
                    {
                        newChildNodes.Add(node);
                        if(node.Attributes[AttributeName.Guid].Value==refGuid)
                        {
                            newChildNodes.Add(newNode);
                        }
                    }
                    rowNode.RemoveAll();
                }

            }

            // Example with 2 columns and rows [a,b],[c]: inserting x after a gives the list
            // a,x,b,c and the rows [a,x],[b,c]; with rows [a,b],[c,d] the fifth cell needs a new
            // Row, giving [a,x],[b,c],[d], and that new Row gets its own Guid from CreateNode.
            foreach (XmlNode node in newChildNodes)
            {
                // Each call fills the first row that still has fewer cells than there are columns.
                // When every row is full, a new row is added to hold the cell.
                if (AppendGridChild( gridGuid, node) == null)
                {
                    gridNode.AppendChild(CreateNode(ElementName.Row));
                    AppendGridChild(gridGuid, node);
                }
            }
            return newNode;
        }
        /// <summary>
        /// Appends the grid child.
        /// </summary>
        /// <param name="gridGuid">The grid unique identifier.</param>
        /// <param name="newNode">The new node.</param>
        /// <returns></returns>
        private XmlNode AppendGridChild(string gridGuid, XmlNode newNode)
        {
            // gridGuid must match a node in Doc. The column count is the number of ColDef
            // children, and the node goes into the first Row in document order with fewer child
            // nodes than that. Example: 3 ColDefs and Rows holding 3 and 1 cells put it in the
            // second Row as its second cell. When no Row has room, null is returned and adding a
            // Row is left to the caller.
            var gridNode = SelectNodeByGuid(gridGuid);

            //替换GRID
            var childNodes = gridNode.SelectNodes(UxXmlDef.Prefix + ElementName.ColDef, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (childNodes == null || childNodes.Count < 1)
            {
                return null;
            }

            var rowNodes = gridNode.SelectNodes(UxXmlDef.Prefix + ElementName.Row, UxXmlDef.GetNsMgr(Doc.NameTable));
            if (rowNodes == null || rowNodes.Count < 1)
            {
                return null;
            }
            var colCount = childNodes.Count;
            foreach (XmlNode rowNode in rowNodes)
            {
                if (rowNode.ChildNodes.Count < colCount)
                {
                    rowNode.AppendChild(newNode);
                    this.IsModified = true;
                    return newNode;
                }
            }
            return null;
        }
        /// <summary>
        /// 后插入节点
        /// </summary>
        /// <param name="refChildGuid"></param>
        /// <param name="newChild"></param>
        /// <returns></returns>
        public XmlNode InsertAfter(string refChildGuid, XmlNode newChild)
        {
            // newChild is not imported, so it must already belong to Doc, for instance one made by
            // CreateNode; XmlNode.InsertAfter throws for a node from another document.
            if (string.IsNullOrEmpty(refChildGuid) || newChild == null)
            {
                return null;
            }
            //引用节点
            var refNode = SelectNodeByGuid(refChildGuid);
            if (refNode == null)
            {
                return null;
            }
            if (refNode.ParentNode == null)
            {
                return null;
            }
            // A reference inside a Grid row is handled by reflowing the grid. The result of
            // InsertGridChild is not checked, so newChild is returned and IsModified set even if
            // the grid lacked columns or rows.
            if (refNode.ParentNode.ParentNode != null && refNode.ParentNode.ParentNode.Name == ElementName.Grid)
            {
                InsertGridChild(refChildGuid, newChild);
            }
            else
            {
                refNode.ParentNode.InsertAfter(newChild, refNode);
            }
            this.IsModified = true;
            return newChild;
        }

        /// <summary>
        /// 插入子节点
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="guid"></param>
        /// <param name="index"></param>
        /// <param name="newNode"></param>
        /// <returns></returns>
        public XmlNode InsertNode(string nodeName, string guid, int index, XmlNode newNode)
        {
            if (string.IsNullOrEmpty(nodeName) || string.IsNullOrEmpty(guid) || newNode == null)
            {
                return null;
            }
            var node = SelectNodeByGuid(nodeName, guid);
            // index must name an existing child from 0 to Count-1, and newNode goes before it: an
            // element with 3 children accepts indexes 0 to 2, and an element without children
            // accepts none, so this never appends at the end.
            if (node == null || index < 0 || index > (node.ChildNodes.Count - 1))
            {
                return null;
            }
            var ret = node.InsertBefore(newNode, node.ChildNodes[index]);
            if (ret != null)
            {
                this.IsModified = true;
            }
            return ret;
        }

        /// <summary>
        /// 修改节点属性
        /// </summary>
        /// <param name="guid"></param>
        /// <param name="attrName"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateAttribute(string guid, string attrName, string value)
        {
            // A null or empty guid, or one matching nothing, returns false; otherwise the
            // attribute is overwritten, or created on this document when missing.
            XmlNode node = SelectNodeByGuid(guid);
            if (node == null)
            {
                return false;
            }
            var attr = node.Attributes[attrName];
            if (attr == null)
            {
                var attribute = Doc.CreateAttribute(attrName);
                attribute.Value = value;
                node.Attributes.Append(attribute);
            }
            else
            {
                attr.Value = value;
            }
            this.IsModified = true;
            return true;
        }

        /// <summary>
        /// 移除节点
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public bool RemoveNode(string guid)
        {
            if (string.IsNullOrEmpty(guid))
            {
                return false;
            }
            // Detaches the first element with this Guid together with its whole subtree.
            XmlNode node = SelectNodeByGuid(guid);
            if (node == null)
            {
                return false;
            }
            if (node.ParentNode != null)
            {
                node.ParentNode.RemoveChild(node);
            }
            this.IsModified = true;
            return true;
        }

        /// <summary>
        /// Removes the node.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="guid">The guid.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public bool RemoveNode(string nodeName, string guid, int index)
        {
            if (string.IsNullOrEmpty(nodeName)  ||  string.IsNullOrEmpty(guid))
            {
                return false;
            }
            XmlNode node = SelectNodeByGuid(nodeName, guid);
            // Removes the child at index, counting child nodes of every type; index must be from 0
            // to Count-1.
            if(node==null || index<0 || index> node.ChildNodes.Count-1)
            {
                return false;
            }
            node.RemoveChild(node.ChildNodes[index]);
            this.IsModified = true;
            return true;
        }
        /// <summary>
        /// Removes the name of the node by.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        public bool RemoveNodeByName(string nodeName)
        {
            if (string.IsNullOrEmpty(nodeName))
            {
                return false;
            }
            var nodes = SelectNodes(nodeName);
            if (nodes == null)
            {
                return false;
            }
            // The matches are copied to a list before removal, so detaching nodes cannot disturb
            // the enumeration of the XPath result; true is returned and IsModified set even when
            // nothing matched.
            foreach (XmlNode node in nodes.Cast<XmlNode>().ToList())
            {
                if (node.ParentNode != null)
                {
                    node.ParentNode.RemoveChild(node);
                }
            }
            this.IsModified = true;
            return true;
        }
        public bool RemoveAllChild(string nodeName, string guid=null)
        {
            var node = SelectSingleNode(nodeName, guid);
            if (node == null)
            {
                return false;
            }
            // RemoveAll drops the node's attributes along with its children, so its Guid goes too
            // and the node can no longer be found by guid.
            node.RemoveAll();
            this.IsModified = true;
            return true;
        }
        #endregion Public methods

        #region Public methods

        /// <summary>
        /// Creates the node.
        /// </summary>
        /// <param name="nodeName">Name of the node.</param>
        /// <param name="attrNames">The attribute names.</param>
        /// <param name="attrValues">The attribute values.</param>
        /// <returns></returns>
        public XmlNode CreateNode(string nodeName, string[] attrNames = null, string[] attrValues = null)
        {
            // The element is created in the namespace of the document element, so Doc must already
            // hold a loaded root; the new node is not attached anywhere.
            var newNode = Doc.CreateNode(XmlNodeType.Element, nodeName, Doc.DocumentElement.NamespaceURI);
            if (attrNames != null && attrValues != null)
            {
                // Arrays of different lengths return null; if only one of the arrays is null, no
                // attributes are set.
                if (attrNames.Length != attrValues.Length)
                    return null;
                for (int i = 0; i < attrNames.Length; i++)
                {
                    var attr = Doc.CreateAttribute(attrNames[i]);
                    attr.Value = attrValues[i];
                    newNode.Attributes.Append(attr);
                }
            }
            // The Guid is added last and only if attrNames did not already supply one.
            AddGuidAttr(newNode, null);
            return newNode;
        }

        /// <summary>
        /// 建立线性节点
        /// </summary>
        /// <param name="isVert"></param>
        /// <returns></returns>
        public XmlNode CreateLinearNode(bool isVert)
        {
            return CreateNode(ElementName.Linear, new string[] { AttributeName.IsVert }, new string[] { isVert ? AttributeValue.True : AttributeValue.False });
        }

        /// <summary>
        /// Creates the grid node.
        /// </summary>
        /// <param name="rowCount">The row count.</param>
        /// <param name="colCount">The col count.</param>
        /// <returns></returns>
        public XmlNode CreateGridNode(int rowCount, int colCount)
        {
            // Counts below 1 return null. ColDef nodes come first, then Rows, each with its own
            // Guid: CreateGridNode(2, 3) yields 3 ColDef followed by 2 empty Row elements, so
            // AppendGridChild later fills up to 3 cells per row.
            if (rowCount <= 0 || colCount <= 0)
            {
                return null;
            }

            var gridNode = CreateNode(ElementName.Grid);
            for (int i = 0; i < colCount; i++)
            {
                gridNode.AppendChild(CreateNode(ElementName.ColDef));
            }

            for (int j = 0; j < rowCount; j++)
            {
                gridNode.AppendChild(CreateNode(ElementName.Row));
            }

            return gridNode;
        }

        /// <summary>
        /// Creates the separator node.
        /// </summary>
        /// <returns></returns>
        public XmlNode CreateSeparatorNode()
        {
            return CreateNode(ElementName.Separator);
        }

        /// <summary>
        /// Creates the CommandItem node.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <returns></returns>
        public XmlNode CreateCommandItemNode(string commandName)
        {
            return CreateNode(ElementName.CommandItem, new string[] { AttributeName.Command }, new string[] { commandName });
        }

        /// <summary>
        /// 为XML节点添加GUID属性
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="doc">The document.</param>
        public void AddGuidAttr(XmlNode node, XmlDocument doc=null)
        {
            if (node == null)
            {
                return;
            }
            // Attributes must be created by the document that owns node, so a caller working on
            // another handler's nodes passes that document, as ResetToolBox does.
            if (doc == null)
            {
                doc = Doc;
            }
            // An existing Guid is kept, so repeated calls leave the Guids that lookups already
            // rely on unchanged.
            if (node.Attributes[AttributeName.Guid] == null)
            {
                var guidAttr = doc.CreateAttribute(AttributeName.Guid);
                guidAttr.Value = Guid.NewGuid().ToString();
                node.Attributes.Append(guidAttr);
            }

            // Recurses into the whole subtree. Only comment children are skipped; every other
            // child has its Attributes collection read, so it is expected to be an element.
            if (node.HasChildNodes)
            {
                foreach (XmlNode child in node.ChildNodes)
                {
                    if (child.NodeType == XmlNodeType.Comment)
                    {
                        continue;
                    }
                    this.AddGuidAttr(child, doc);
                }
            }
        }
        #endregion Public methods
    }
}
