using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Settings file kept as XML: the root holds one element per app ("Common" for shared
    /// values), each app element holds groups, and each group holds named elements whose
    /// attributes carry the values, e.g. &lt;Common&gt;&lt;OptionInfo&gt;&lt;TFOffice value="1"/&gt;.
    /// With useCache the file is read once and changes stay in memory until Save; without it, and
    /// for any call with isForcedDontUseCache, each call reads the file and each change is written
    /// at once. Lock/Unlock serialize writers of one file across processes.
    /// </summary>
    public sealed class IniManager
    {
        private const string RootName = "Root";

        private readonly string filePath;
        private readonly bool useCache;
        private XmlDocument cachedDoc;
        private Mutex fileMutex;

        public IniManager(string filePath, bool useCache = false)
        {
            this.filePath = filePath;
            this.useCache = useCache;
        }

        public string FilePath
        {
            get { return this.filePath; }
        }

        /// <summary>
        /// Whether the file has been read into the cache, so reads no longer touch the file.
        /// </summary>
        public bool IsCachedCompleted
        {
            get { return this.cachedDoc != null; }
        }

        #region Lock

        public void Lock()
        {
            if (this.fileMutex == null)
                this.fileMutex = new Mutex(false, GetMutexName(this.filePath));
            try
            {
                this.fileMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // The previous owner died while writing; the file is taken over as it is.
            }
        }

        public void Unlock()
        {
            if (this.fileMutex != null)
                this.fileMutex.ReleaseMutex();
        }

        private static string GetMutexName(string path)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Path.GetFullPath(path).ToLowerInvariant()));
                return "Talretec.IniManager." + BitConverter.ToString(hash).Replace("-", "");
            }
        }

        #endregion

        #region Values

        /// <summary>
        /// Set when a damaged settings file had to be started over; the frame tells the user
        /// once and sets it to null.
        /// </summary>
        public static bool? HasBeenReset { get; set; }

        public string GetValue(string appName, string groupName, string elementName, string attrName, bool isForcedDontUseCache = false)
        {
            return GetValue(appName, groupName, elementName, 0, attrName, isForcedDontUseCache);
        }

        /// <summary>
        /// The attribute of the index-th element of the name; null when either is missing.
        /// </summary>
        public string GetValue(string appName, string groupName, string elementName, int index, string attrName, bool isForcedDontUseCache = false)
        {
            XmlElement element = FindElement(GetDoc(isForcedDontUseCache), appName, groupName, elementName, index);
            if (element == null || !element.HasAttribute(attrName))
                return null;
            return element.GetAttribute(attrName);
        }

        /// <summary>
        /// Sets the attribute of the first element of the name, creating the element as needed.
        /// </summary>
        public void SetValue(string appName, string groupName, string elementName, string attrName, string value, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc =>
            {
                XmlElement element = FindElement(doc, appName, groupName, elementName, 0);
                if (element == null)
                {
                    element = doc.CreateElement(elementName);
                    GetGroup(doc, appName, groupName, true).AppendChild(element);
                }
                element.SetAttribute(attrName, value ?? string.Empty);
            });
        }

        /// <summary>
        /// Replaces every element of the name with one element holding the given attributes.
        /// </summary>
        public void SetData(string appName, string groupName, string elementName, string[] attrNames, string[] values, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc =>
            {
                RemoveElements(doc, appName, groupName, elementName);
                AppendElement(doc, appName, groupName, elementName, attrNames, values);
            });
        }

        /// <summary>
        /// Appends one element of the name holding the given attributes.
        /// </summary>
        public void AddData(string appName, string groupName, string elementName, string[] attrNames, string[] values, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc => AppendElement(doc, appName, groupName, elementName, attrNames, values));
        }

        private static void AppendElement(XmlDocument doc, string appName, string groupName, string elementName, string[] attrNames, string[] values)
        {
            XmlElement element = doc.CreateElement(elementName);
            for (int i = 0; i < attrNames.Length && i < values.Length; i++)
                element.SetAttribute(attrNames[i], values[i] ?? string.Empty);
            GetGroup(doc, appName, groupName, true).AppendChild(element);
        }

        #endregion

        #region Elements

        /// <summary>
        /// The XML of the index-th element of the name; null when there is none.
        /// </summary>
        public string GetElement(string appName, string groupName, string elementName, int index = 0, bool isForcedDontUseCache = false)
        {
            XmlElement element = FindElement(GetDoc(isForcedDontUseCache), appName, groupName, elementName, index);
            return element == null ? null : element.OuterXml;
        }

        public string GetElement(string appName, string groupName, string elementName, bool isForcedDontUseCache)
        {
            return GetElement(appName, groupName, elementName, 0, isForcedDontUseCache);
        }

        /// <summary>
        /// The XML of every element of the name; null when there is none.
        /// </summary>
        public List<string> GetElements(string appName, string groupName, string elementName, bool isForcedDontUseCache = false)
        {
            XmlElement group = GetGroup(GetDoc(isForcedDontUseCache), appName, groupName, false);
            if (group == null)
                return null;

            List<string> result = new List<string>();
            foreach (XmlNode node in group.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == elementName)
                    result.Add(node.OuterXml);
            }
            return result.Count == 0 ? null : result;
        }

        /// <summary>
        /// The XML of a whole group; null when the group is missing.
        /// </summary>
        /// <summary>
        /// The names of the app sections in the file.
        /// </summary>
        public List<string> GetAppNames(bool isForcedDontUseCache = false)
        {
            List<string> result = new List<string>();
            foreach (XmlNode node in GetDoc(isForcedDontUseCache).DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    result.Add(node.Name);
            }
            return result;
        }

        public string GetGroupXml(string appName, string groupName, bool isForcedDontUseCache = false)
        {
            XmlElement group = GetGroup(GetDoc(isForcedDontUseCache), appName, groupName, false);
            return group == null ? null : group.OuterXml;
        }

        public int GetElementCount(string appName, string groupName, string elementName, bool isForcedDontUseCache = false)
        {
            List<string> elements = GetElements(appName, groupName, elementName, isForcedDontUseCache);
            return elements == null ? 0 : elements.Count;
        }

        /// <summary>
        /// Appends an empty element of the name.
        /// </summary>
        public void AddElement(string appName, string groupName, string elementName, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc =>
                GetGroup(doc, appName, groupName, true).AppendChild(doc.CreateElement(elementName)));
        }

        /// <summary>
        /// Appends an element given as XML text (e.g. made by RecentManager.DataToXml).
        /// </summary>
        public void AddData(string appName, string groupName, string xml, bool isForcedDontUseCache = false)
        {
            AddDatas(appName, groupName, new List<string> { xml }, isForcedDontUseCache);
        }

        public void AddDatas(string appName, string groupName, List<string> xmls, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc =>
            {
                XmlElement group = GetGroup(doc, appName, groupName, true);
                foreach (string xml in xmls)
                {
                    XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                    fragment.InnerXml = xml;
                    group.AppendChild(fragment);
                }
            });
        }

        /// <summary>
        /// Removes the elements of the name; with no element name the whole group, and with no
        /// group name the whole app section.
        /// </summary>
        public void Clear(string appName, string groupName = null, string elementName = null, bool isForcedDontUseCache = false)
        {
            Change(isForcedDontUseCache, doc =>
            {
                XmlElement app = GetChild(doc.DocumentElement, appName, false);
                if (app == null)
                    return;

                if (groupName == null)
                {
                    doc.DocumentElement.RemoveChild(app);
                }
                else if (elementName == null)
                {
                    XmlElement group = GetChild(app, groupName, false);
                    if (group != null)
                        app.RemoveChild(group);
                }
                else
                {
                    RemoveElements(doc, appName, groupName, elementName);
                }
            });
        }

        /// <summary>
        /// Writes the cached section of the app into the file; other sections in the file, which
        /// other apps may have written meanwhile, are kept.
        /// </summary>
        public void Save(string appName)
        {
            if (this.cachedDoc == null)
                return;

            XmlDocument fileDoc = LoadFile();
            XmlElement fileApp = GetChild(fileDoc.DocumentElement, appName, false);
            XmlElement cachedApp = GetChild(this.cachedDoc.DocumentElement, appName, false);

            if (fileApp != null)
                fileDoc.DocumentElement.RemoveChild(fileApp);
            if (cachedApp != null)
                fileDoc.DocumentElement.AppendChild(fileDoc.ImportNode(cachedApp, true));

            WriteFile(fileDoc);
        }

        #endregion

        #region Private

        private XmlDocument GetDoc(bool isForcedDontUseCache)
        {
            if (!this.useCache || isForcedDontUseCache)
                return LoadFile();

            if (this.cachedDoc == null)
                this.cachedDoc = LoadFile();
            return this.cachedDoc;
        }

        /// <summary>
        /// Applies a change to the cache, or to the file at once; a forced change on a caching
        /// manager goes to both, so a later Save keeps it.
        /// </summary>
        private void Change(bool isForcedDontUseCache, Action<XmlDocument> change)
        {
            if (this.useCache && !isForcedDontUseCache)
            {
                change(GetDoc(false));
                return;
            }

            XmlDocument doc = LoadFile();
            change(doc);
            WriteFile(doc);

            if (this.cachedDoc != null)
                change(this.cachedDoc);
        }

        private XmlDocument LoadFile()
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(this.filePath))
            {
                try
                {
                    doc.Load(this.filePath);
                }
                catch (XmlException)
                {
                    // A damaged settings file is started over rather than blocking the app.
                    doc = new XmlDocument();
                    HasBeenReset = true;
                }
            }
            if (doc.DocumentElement == null)
                doc.AppendChild(doc.CreateElement(RootName));
            return doc;
        }

        private void WriteFile(XmlDocument doc)
        {
            string dir = Path.GetDirectoryName(this.filePath);
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);
            doc.Save(this.filePath);
        }

        private static XmlElement GetGroup(XmlDocument doc, string appName, string groupName, bool create)
        {
            XmlElement app = GetChild(doc.DocumentElement, appName, create);
            return app == null ? null : GetChild(app, groupName, create);
        }

        private static XmlElement FindElement(XmlDocument doc, string appName, string groupName, string elementName, int index)
        {
            XmlElement group = GetGroup(doc, appName, groupName, false);
            if (group == null)
                return null;

            foreach (XmlNode node in group.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == elementName)
                {
                    if (index == 0)
                        return (XmlElement)node;
                    --index;
                }
            }
            return null;
        }

        private static void RemoveElements(XmlDocument doc, string appName, string groupName, string elementName)
        {
            XmlElement group = GetGroup(doc, appName, groupName, false);
            if (group == null)
                return;

            List<XmlNode> removing = new List<XmlNode>();
            foreach (XmlNode node in group.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == elementName)
                    removing.Add(node);
            }
            foreach (XmlNode node in removing)
                group.RemoveChild(node);
        }

        private static XmlElement GetChild(XmlElement parent, string name, bool create)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name == name)
                    return (XmlElement)node;
            }
            if (!create)
                return null;

            XmlElement child = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(child);
            return child;
        }

        #endregion
    }
}
