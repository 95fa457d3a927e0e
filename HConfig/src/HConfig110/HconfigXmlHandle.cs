/*
 * Wraps one XmlDocument loaded from a file and offers path-based edits and queries on it, plus
 * helpers that find the theme and option info XML files. LoadXml must succeed first: it records
 * the file path, and every node or attribute method checks that path through CheckLoaded before
 * touching the document. Each edit writes the whole document back to that same path at once,
 * creating the folder if needed. GetInfoXmlPath returns a per-user copy under ApplicationData,
 * seeding it from the copy beside the binaries when only that one exists. Errors are logged
 * through the Utils singleton and reported as bool results, with outputs passed back by ref.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;


namespace HConfig110
{
    class HconfigXmlHandle
    {
        // Data
        private XmlDocument xml;
        /// <summary>
        /// Path of the loaded file and also the save target for every edit; an empty string means
        /// nothing is loaded, which CheckLoaded treats as not ready.
        /// </summary>
        private string xmlPath;

        /// <summary>
        /// Type codes passed as xmlType to pick which file to locate; any other value makes
        /// MakeAppdataInfoXmlPath and MakeBinInfoXmlPath fail with an empty path.
        /// </summary>
        private readonly int xmlTypeThemeInfoXml = 1;
        private readonly int xmlTypeOptionInfoXml = 2;
        /// <summary>
        /// The trailing backslash lets a file name be appended directly, so the full AppData path
        /// is built by plain concatenation.
        /// </summary>
        private readonly string dirAppdataInfoXml = @"\TALRETEC\User\Common\110\";
        /// <summary>
        /// The same file names are used in both the AppData folder and the bin folder, which is
        /// what lets GetInfoXmlPath copy one onto the other.
        /// </summary>
        private readonly string fileNameThemeInfo = "themeInfo.xml";
        private readonly string fileNameOptionInfo = "optionInfo.xml";


        // Functions
        #region Init
        public HconfigXmlHandle()
        {
            // The path starts empty, so CheckLoaded fails and all node methods return false until
            // LoadXml succeeds.
            xml = new XmlDocument();
            xmlPath = "";
        }
        #endregion
        #region Public Functions

        /// <summary>
        /// Loads the file into the shared document and remembers its path; returns false at once
        /// for a null or empty path without logging.
        /// </summary>
        internal bool LoadXml(string path)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                this.xml.Load(path);
                this.xmlPath = path;
            }
            catch (Exception ex)
            {
                isSuccess = false;
                // Clearing the path after a failed load makes later edits and queries refuse to
                // run, so they cannot save over the file that an earlier successful load recorded.
                this.xmlPath = "";
                utils.ErrorLogging(ex);
                utils.WriteLogging("LoadXml() error. [path]:" + path);
            }

            return isSuccess;
        }

        /// <summary>
        /// Copies the remembered path into path and returns true, or sets path to "" and returns
        /// false when nothing is loaded.
        /// </summary>
        internal bool GetXmlPath(ref string path)
        {
            bool isSuccess = true;
            
            if (string.IsNullOrEmpty(this.xmlPath))
            {
                path = "";
                isSuccess = false;
            }
            else
                path = this.xmlPath;

            return isSuccess;
        }

        /// <summary>
        /// Guard shared by every node and attribute method: the document must exist and a path must
        /// have been recorded by a successful LoadXml.
        /// </summary>
        private bool CheckLoaded()
        {
            if (object.ReferenceEquals(xml, null) || string.IsNullOrEmpty(this.xmlPath))
                return false;
            else
                return true;
        }

        /// <summary>
        /// Appends a new empty element at an absolute path such as "/root/a/b", creating any
        /// missing ancestors first, then saves the file.
        /// </summary>
        internal bool AppendNode(string nodePath)
        {
            bool isSuccess = true;
            string parentNodePath = "";
            string childNodeName = "";
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(nodePath))
            {
                return false;
            }
            if (!CheckLoaded())
            {
                return false;
            }
            // 경로 확인
            char token = '/';
            // Splitting "/root/a/b" on '/' gives ["", "root", "a", "b"]; the loop starts at index
            // 1 to skip the empty first part and stops before the last, so the parent path is
            // "/root/a" and the child name is "b".
            string[] nodePathArray = nodePath.Split(token);
            for (int i = 1; i < nodePathArray.Length - 1; i++)
            {
                parentNodePath += "/";
                parentNodePath += nodePathArray[i];
            }
            childNodeName = nodePathArray[nodePathArray.Length - 1];

            // node 추가
            try
            {
                // 상위 노드가 없으면, 상위 노드부터 만든다.
                if (null == this.xml.SelectSingleNode(parentNodePath))
                {
                    utils.WriteLogging("AppendNode() : parent node not exist -> call AppendNode[" + parentNodePath + "]");
                    // Recursion builds missing ancestors from the top down, one level per call,
                    // and each recursive call also saves the file.
                    this.AppendNode(parentNodePath);
                }
                
                XmlNode nodeParent = this.xml.SelectSingleNode(parentNodePath);
                // A new element is always appended, even when a sibling of the same name exists,
                // so calling this twice for one path yields two elements.
                XmlNode nodeAppend = this.xml.CreateElement(childNodeName);

                nodeParent.AppendChild(nodeAppend);
                // 업데이트
                if (this.CreateDirIfNotExist(xmlPath))
                {
                    this.xml.Save(this.xmlPath);
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("AppendNode() error. [nodePath] : " + nodePath);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Sets an attribute on the first node matching nodePath, creating the node and its
        /// ancestors through AppendNode when it is missing, then saves the file.
        /// </summary>
        internal bool SetAttributeValue(string nodePath, string newAttributeName, string newAttributeValue)
        {
            bool isSuccess = true;
            XmlNode existNode = null;
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(newAttributeName))
            {
                return false;
            }
            if (!CheckLoaded())
            {
                return false;
            }

            try
            {
                existNode = this.xml.SelectSingleNode(nodePath);
                if (object.ReferenceEquals(existNode, null))
                {
                    // node가 없으면 추가.
                    this.AppendNode(nodePath);
                    // The lookup is repeated because AppendNode reports its result only as a bool,
                    // not the node it created.
                    existNode = this.xml.SelectSingleNode(nodePath);    // Refresh
                }
                
                if (!object.ReferenceEquals(existNode, null))
                {
                    XmlAttribute newAttribute = this.xml.CreateAttribute(newAttributeName);
                    newAttribute.Value = newAttributeValue;

                    // XmlAttributeCollection.Append replaces an existing attribute of the same
                    // name, so this overwrites an old value rather than adding a second attribute.
                    existNode.Attributes.Append(newAttribute);

                    if (this.CreateDirIfNotExist(xmlPath))
                    {
                        this.xml.Save(this.xmlPath);
                    }
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("SetAttributeValue() error. [nodePath]:" + nodePath + ", [newAttributeName]:" + newAttributeName + ", [newAttributeValue]:" + newAttributeValue);
            }

            return isSuccess;
        }

        /// <summary>
        /// Removes the first node matching nodePath, together with its whole subtree, and saves the
        /// file; returns false for an empty path, an unloaded document or a missing node.
        /// </summary>
        internal bool DeleteNode(string nodePath)
        {
            bool isSuccess = true;
            XmlNode existNode = null;
            Utils utils = Utils.Instance();

            try
            {
                if (string.IsNullOrEmpty(nodePath))
                {
                    utils.WriteLogging("DeleteNode() null or empty : " + nodePath);
                    return false;
                }
                if (!CheckLoaded())
                {
                    return false;
                }
                if (object.ReferenceEquals(this.xml.SelectSingleNode(nodePath), null))
                {
                    utils.WriteLogging("DeleteNode() not exist node : " + nodePath);
                    return false;
                }
                
                existNode = this.xml.SelectSingleNode(nodePath);
                // A node is removed through its parent because XmlNode has no method to remove
                // itself.
                existNode.ParentNode.RemoveChild(existNode);

                if (this.CreateDirIfNotExist(xmlPath))
                {
                    this.xml.Save(this.xmlPath);
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("DeleteNode() error. [nodePath]:" + nodePath);
            }

            return isSuccess;
        }

        /// <summary>
        /// Reads an attribute of the first node matching nodePath into attributeValue. For empty
        /// arguments or an unloaded document, attributeValue keeps what the caller passed in; a
        /// missing node or attribute sets it to "".
        /// </summary>
        internal bool GetAttributeValue(string nodePath, string attributeName, ref string attributeValue)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();
            
            if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(attributeName))
            {
                return false;
            }
            if (!CheckLoaded())
            {
                return false;
            }

            try
            {
                XmlNode node = this.xml.SelectSingleNode(nodePath);
                if (object.ReferenceEquals(node, null))
                {
                    attributeValue = "";
                    return false;
                }
                
                if (object.ReferenceEquals(node.Attributes[attributeName], null))
                {
                    attributeValue = "";
                    return false;
                }

                // The indexer is only reached after the null check above, so a missing attribute
                // cannot reach this line.
                attributeValue = node.Attributes[attributeName].Value;
            }
            catch(Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("GetAttributeValue() error. [nodePath]:" + nodePath + ", [attributeName]:" + attributeName);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns true only when the document is loaded and the XPath nodePath selects at least
        /// one node; an invalid XPath is logged and gives false.
        /// </summary>
        internal bool IsExistNode(string nodePath)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(nodePath))
            {
                return false;
            }
            if (!CheckLoaded())
            {
                return false;
            }

            try
            {
                if (object.ReferenceEquals(this.xml.SelectSingleNode(nodePath), null))
                {
                    isSuccess = false;
                }
            }
            catch(Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("IsExistNode() error. [nodePath]:" + nodePath);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Makes sure the folder holding filePath exists; for "C:\a\b\file.xml" it creates "C:\a\b"
        /// and any missing folders above it. Every edit method calls this before Save.
        /// </summary>
        internal bool CreateDirIfNotExist(string filePath)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            try
            {
                // GetDirectoryName drops the file name, so filePath has to name a file, not a
                // folder.
                string folderPath = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("CreateDirIfNotExist() error. [filePath]:" + filePath);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns true only when the document is loaded, nodePath selects a node and that node
        /// carries attributeName.
        /// </summary>
        internal bool IsExistAttribute(string nodePath, string attributeName)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(attributeName))
            {
                return false;
            }
            if (!CheckLoaded())
            {
                return false;
            }

            try
            {
                XmlNode node = this.xml.SelectSingleNode(nodePath);
                if (object.ReferenceEquals(node, null))
                {
                    return false;
                }

                if (object.ReferenceEquals(node.Attributes[attributeName], null))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("IsExistAttribute() error. [nodePath]:" + nodePath + ", [attributeName]:" + attributeName);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns true only when filePath names an existing file; any exception from the check is
        /// logged and gives false.
        /// </summary>
        internal bool IsExistFile(string filePath)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();

            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            try
            {
                if (!File.Exists(filePath))
                {
                    isSuccess = false;
                }
            }
            catch (Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("IsExistFile() error. [filePath] : " + filePath);
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Finds the theme info file through GetInfoXmlPath; on failure the caller's variable is
        /// set to "" rather than left as it was.
        /// </summary>
        internal bool GetThemeInfoXmlPath(ref string themeInfoXmlPath)
        {
            bool isSuccess = true;
            string filePath = "";

            isSuccess = this.GetInfoXmlPath(this.xmlTypeThemeInfoXml, ref filePath);
            if (!isSuccess || string.IsNullOrEmpty(filePath))
            {
                themeInfoXmlPath = "";
            }
            else
                themeInfoXmlPath = filePath;

            return isSuccess;
        }

        /// <summary>
        /// Same pattern for the bin copy of the theme info file, which is never copied to AppData.
        /// </summary>
        internal bool GetThemeInfoBinPath(ref string themeInfoXmlPath)
        {
            bool isSuccess = true;
            string filePath = "";

            isSuccess = this.GetInfoXmlBinPath(this.xmlTypeThemeInfoXml, ref filePath);
            if (!isSuccess || string.IsNullOrEmpty(filePath))
            {
                themeInfoXmlPath = "";
            }
            else
                themeInfoXmlPath = filePath;

            return isSuccess;
        }

        /// <summary>
        /// Same pattern as GetThemeInfoXmlPath, for the option info file.
        /// </summary>
        internal bool GetOptionInfoXmlPath(ref string optionInfoXmlPath)
        {
            bool isSuccess = true;
            string filePath = "";

            isSuccess = this.GetInfoXmlPath(this.xmlTypeOptionInfoXml, ref filePath);
            if (!isSuccess || string.IsNullOrEmpty(filePath))
            {
                optionInfoXmlPath = "";
            }
            else
                optionInfoXmlPath = filePath;

            return isSuccess;
        }

        /// <summary>
        /// Same pattern as GetThemeInfoBinPath, for the option info file.
        /// </summary>
        internal bool GetOptionInfoBinPath(ref string optionInfoXmlPath)
        {
            bool isSuccess = true;
            string filePath = "";

            isSuccess = this.GetInfoXmlBinPath(this.xmlTypeOptionInfoXml, ref filePath);
            if (!isSuccess || string.IsNullOrEmpty(filePath))
            {
                optionInfoXmlPath = "";
            }
            else
                optionInfoXmlPath = filePath;

            return isSuccess;
        }

        /// <summary>
        /// Returns the AppData path of the info file chosen by xmlType. If it already exists it is
        /// used as is; otherwise, if the bin copy exists, it is copied into AppData and that new
        /// copy is returned. With neither file present it returns false and sets infoXmlPath to "".
        /// </summary>
        internal bool GetInfoXmlPath(int xmlType, ref string infoXmlPath)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();
            string pathAppdataInfoXml = "";
            string pathBinInfoXml = "";

            if (this.MakeAppdataInfoXmlPath(xmlType, ref pathAppdataInfoXml))
            {
                if (!this.IsExistFile(pathAppdataInfoXml))
                {
                    pathAppdataInfoXml = "";
                }
            }
            else
                pathAppdataInfoXml = "";
            
            if (this.MakeBinInfoXmlPath(xmlType, ref pathBinInfoXml))
            {
                if (!this.IsExistFile(pathBinInfoXml))
                {
                    pathBinInfoXml = "";
                }
            }
            else
                pathBinInfoXml = "";

            // The AppData copy wins over the bin copy, so changes saved there outlast the bin
            // file.
            if (!string.IsNullOrEmpty(pathAppdataInfoXml))
            {
                infoXmlPath = pathAppdataInfoXml;
            }
            else if (!string.IsNullOrEmpty(pathBinInfoXml))
            {
                try
                {
                    // The AppData path is built again because the checks above blanked it when the
                    // file was missing.
                    if (this.MakeAppdataInfoXmlPath(xmlType, ref pathAppdataInfoXml))
                    {
                        this.CreateDirIfNotExist(pathAppdataInfoXml);

                        this.MakeBinInfoXmlPath(xmlType, ref pathBinInfoXml);
                        // The third argument true allows overwriting, so a file that appeared at
                        // the target in the meantime does not make the copy throw.
                        System.IO.File.Copy(pathBinInfoXml, pathAppdataInfoXml, true);

                        // The copy is checked on disk before its path is returned, so callers only
                        // get a path that can be loaded.
                        if (!this.IsExistFile(pathAppdataInfoXml))
                        {
                            infoXmlPath = "";
                            return false;
                        }
                        else
                            infoXmlPath = pathAppdataInfoXml;
                    }
                    else
                    {
                        infoXmlPath = "";
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    utils.ErrorLogging(ex);
                    utils.WriteLogging("GetInfoXmlPath() error. [xmlType] : " + xmlType);
                    infoXmlPath = "";
                    return false;
                }
            }
            else
            {
                infoXmlPath = "";
                return false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns the bin-folder path of the info file chosen by xmlType, only when that file
        /// exists; unlike GetInfoXmlPath it never copies anything.
        /// </summary>
        internal bool GetInfoXmlBinPath(int xmlType, ref string infoXmlPath)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();
            
            if (this.MakeBinInfoXmlPath(xmlType, ref infoXmlPath))
            {
                if (string.IsNullOrEmpty(infoXmlPath))
                {
                    infoXmlPath = "";
                    return false;
                }

                if (!this.IsExistFile(infoXmlPath))
                {
                    infoXmlPath = "";
                    return false;
                }
            }
            else
            {
                infoXmlPath = "";
                return false;
            }

            return isSuccess;
        }

         

        #endregion
        #region Private Functions

        /// <summary>
        /// Builds the AppData path for xmlType without checking that the file exists; an unknown
        /// type gives "" and false.
        /// </summary>
        private bool MakeAppdataInfoXmlPath(int xmlType, ref string pathAppdataInfoxml)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();

            try
            {
                if (xmlType == xmlTypeThemeInfoXml)
                {
                    // The result is ApplicationData + "\TALRETEC\User\Common\110\" + file name.
                    // GetFolderPath returns no trailing separator, and the leading '\' in
                    // dirAppdataInfoXml supplies it.
                    pathAppdataInfoxml = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + this.dirAppdataInfoXml + this.fileNameThemeInfo;
                }
                else if (xmlType == xmlTypeOptionInfoXml)
                {
                    pathAppdataInfoxml = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + this.dirAppdataInfoXml + this.fileNameOptionInfo;
                }
                else
                {
                    // 오류
                    isSuccess = false;
                    pathAppdataInfoxml = "";
                }
            }
            catch(Exception ex)
            {
                utils.ErrorLogging(ex);
                utils.WriteLogging("MakeAppdataInfoXmlPath() error. [xmlType] : " + xmlType);
                isSuccess = false;
                pathAppdataInfoxml = "";
            }

            return isSuccess;
        }

        /// <summary>
        /// Builds the bin-folder path for xmlType from Utils.GetBinPath, without checking that the
        /// file exists; an unknown type or a failed GetBinPath gives "" and false.
        /// </summary>
        private bool MakeBinInfoXmlPath(int xmlType, ref string pathBinInfoxml)
        {
            bool isSuccess = true;
            Utils utils = Utils.Instance();
            string binPath = "";

            if (utils.GetBinPath(ref binPath))
            {
                // The file name is appended directly with no separator added, so the filtered bin
                // path must end in one for the result to name a file inside that folder.
                binPath = utils.FilteringPath(binPath);

                if (xmlType == xmlTypeThemeInfoXml)
                {
                    pathBinInfoxml = binPath + this.fileNameThemeInfo;
                }
                else if (xmlType == xmlTypeOptionInfoXml)
                {
                    pathBinInfoxml = binPath + this.fileNameOptionInfo;
                }
                else
                {
                    // 오류
                    pathBinInfoxml = "";
                    isSuccess = false;
                }
            }
            else
            {
                // 오류
                pathBinInfoxml = "";
                isSuccess = false;
            }

            return isSuccess;
        }
        #endregion
    }
}
