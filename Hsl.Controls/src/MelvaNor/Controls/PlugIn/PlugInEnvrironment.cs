/*
 * Keeps a per-user XML list of installed plug-ins under the Personal folder. LoadInstallPlugIn
 * must run first: it ensures the folder and file exist, writing an empty plugInEnvr root when the
 * file is missing, then loads the document and fills m_PlugInPathList with the path of every
 * plugIn entry. AddInstallPlugIn, IsExist and RemovePlugIn then read or edit the plugInTree
 * element in memory only, and Save writes the document back as indented UTF-8. m_PlugInPathList is
 * rebuilt only on load, so later edits do not show in it until LoadInstallPlugIn runs again.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System.Linq;

namespace MelvaNor.Controls.PlugIn
{
    public class PlugInEnvrUtil
    {
        public static string GetPlugInEnvrFolder()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // The path ends with a separator, so callers append a file name directly.
            return folderPath + "\\Talretec\\Melvanor\\InstallPlugIn\\"; 
        }
    }

    public class PlugInEnvrironment
    {
        XmlDocument m_PlugInEnvrDoc { get; set; }
        public List<String> m_PlugInPathList { get; set; }

        string m_PlugInInstallFolder;
        string m_PlugInInstallEnvrFile;

        public PlugInEnvrironment()
        {
            m_PlugInPathList = new List<string>();
        }

        public bool LoadInstallPlugIn()
        {
            string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_PlugInInstallFolder = PlugInEnvrUtil.GetPlugInEnvrFolder();
            m_PlugInInstallEnvrFile = m_PlugInInstallFolder + "HslInstallPlugIn.xml";
            m_PlugInEnvrDoc = new XmlDocument();
            // A null resolver keeps loading from fetching external DTDs or entities.
            m_PlugInEnvrDoc.XmlResolver = null;

            System.IO.DirectoryInfo pluginDir = new System.IO.DirectoryInfo(m_PlugInInstallFolder);
            if (!pluginDir.Exists)
            {
                // Create also builds any missing parent directories, so the full path exists after
                // the first run.
                pluginDir.Create();
            }

            FileInfo file = new FileInfo(m_PlugInInstallEnvrFile);

            if (!file.Exists)
            {
                // Writes a file whose root is an empty plugInEnvr element, so the Load below
                // always has a file to read; Load then replaces the in-memory content with what it
                // reads.
                SaveDefaultEnvr();
            }

            m_PlugInEnvrDoc.Load(m_PlugInInstallEnvrFile);

            ItemsLoad();

            return true;
        }

        public void SaveDefaultEnvr()
        {
            // On the fresh document DocumentElement is still null, so InsertBefore with a null
            // reference node appends the declaration as the first child.
            XmlDeclaration xmldecl = m_PlugInEnvrDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = m_PlugInEnvrDoc.DocumentElement;
            m_PlugInEnvrDoc.InsertBefore(xmldecl, root);

            XmlElement rootNode = m_PlugInEnvrDoc.CreateElement(string.Empty, "plugInEnvr", string.Empty);
            m_PlugInEnvrDoc.AppendChild(rootNode);

            using (XmlTextWriter writer = new XmlTextWriter(m_PlugInInstallEnvrFile, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                m_PlugInEnvrDoc.Save(writer);
            }
        }

        public void AddInstallPlugIn(string name, string path)
        {
            XmlNode node = m_PlugInEnvrDoc.DocumentElement;

            // Only a direct child named plugInTree is matched; if there is none, one is created on
            // the first add.
            XmlElement rootElement = (XmlElement)node.SelectSingleNode("plugInTree");

            if (rootElement == null)
            {
                rootElement = m_PlugInEnvrDoc.CreateElement("plugInTree");
                node.AppendChild(rootElement);
            }

            string itemName;
            // Names are compared ordinally and case-sensitively; a repeated name returns without
            // changing the existing entry, including its path.
            foreach (XmlElement item in rootElement)
            {
                itemName = item.GetAttribute("name");
                if (string.Equals(name, itemName))
                {
                    return;
                }
            }
            {
                // The new entry is appended at the end of plugInTree as a plugIn element with name
                // and path attributes; nothing reaches disk until Save.
                XmlElement plugIn = m_PlugInEnvrDoc.CreateElement("plugIn");

                XmlAttribute pluginName = m_PlugInEnvrDoc.CreateAttribute("name");
                pluginName.Value = name;
                plugIn.Attributes.Append(pluginName);

                XmlAttribute pluginPath = m_PlugInEnvrDoc.CreateAttribute("path");
                pluginPath.Value = path;
                plugIn.Attributes.Append(pluginPath);

                rootElement.AppendChild(plugIn);
            }
        }

        private void ItemsLoad()
        {
            // Cleared first so repeated loads do not duplicate paths.
            m_PlugInPathList.Clear();

            XmlNode node = m_PlugInEnvrDoc.DocumentElement;

            XmlElement rootElement = (XmlElement)node.SelectSingleNode("plugInTree");

            if (rootElement != null)
            {
                string itemPath;
                foreach (XmlElement item in rootElement)
                {
                    // Paths are collected in document order and may repeat, because
                    // AddInstallPlugIn keeps only names unique.
                    itemPath = item.GetAttribute("path");
                    m_PlugInPathList.Add(itemPath);
                }
            }
        }

        /// <summary>
        /// Matches by name, whereas RemovePlugIn matches by path; a missing plugInTree gives false.
        /// </summary>
        public bool IsExist(string name)
        {
            XmlNode node = m_PlugInEnvrDoc.DocumentElement;

            XmlElement rootElement = (XmlElement)node.SelectSingleNode("plugInTree");

            if (rootElement != null)
            {
                string itemName;
                foreach (XmlElement item in rootElement)
                {
                    itemName = item.GetAttribute("name");
                    if (string.Equals(name, itemName))
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        public void RemovePlugIn(string path)
        {
            XmlNode node = m_PlugInEnvrDoc.DocumentElement;

            XmlElement rootElement = (XmlElement)node.SelectSingleNode("plugInTree");

            if (rootElement != null)
            {
                string itemPath;
                foreach (XmlElement item in rootElement)
                {
                    itemPath = item.GetAttribute("path");
                    if (string.Equals(path, itemPath))
                    {
                        // Returning right after the removal stops the foreach from going on over
                        // the changed collection, so only the first entry with that path is
                        // removed.
                        rootElement.RemoveChild(item);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Overwrites the file at the path that LoadInstallPlugIn set, so LoadInstallPlugIn must
        /// run first.
        /// </summary>
        public void Save()
        {
            using (XmlTextWriter writer = new XmlTextWriter(m_PlugInInstallEnvrFile, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                m_PlugInEnvrDoc.Save(writer);
            }
        }
    }
}
