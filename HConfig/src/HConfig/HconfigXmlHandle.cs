/*
 * Wraps one XmlDocument bound to one file, offering XPath-based reads and edits plus the logic
 * that finds the theme, option and recent info XML files. LoadXml must succeed first: it records
 * the path, and the node and attribute methods check CheckLoaded and return false until then.
 * Successful edits (AppendNode, SetAttributeValue, DeleteNode) write the whole document back to
 * that path at once, creating its directory if needed. The path getters prefer a per-user copy
 * under roaming AppData and, for theme and option files, seed that copy from the installation
 * directory when it is missing. Failures are logged through Utils and reported as false.
 */
using System;
using System.IO;
using System.Xml;

namespace HConfig
{
	internal class HconfigXmlHandle
	{
		/// <summary>
		/// In-memory document that every node and attribute method queries and edits; the same
		/// object is reused across LoadXml calls, each of which reloads it from a new file.
		/// </summary>
		private XmlDocument xml;

		/// <summary>
		/// Path of the last successful load; empty means nothing is loaded. It is also the file
		/// every edit is saved back to.
		/// </summary>
		private string xmlPath;

		/// <summary>
		/// Type codes passed to the path builders to pick a file name: 1 theme, 2 option, 3 recent.
		/// Only 1 and 2 have an installation-directory copy.
		/// </summary>
		private readonly int xmlTypeThemeInfoXml = 1;

		private readonly int xmlTypeOptionInfoXml = 2;

		private readonly int xmlTypeRecentInfoXml = 3;

		/// <summary>
		/// Relative AppData subdirectories; MakeAppdataInfoXmlPath picks the viewer one when Utils
		/// reports the viewer installed. The leading and trailing backslashes let them sit directly
		/// between the AppData folder and a file name.
		/// </summary>
		private readonly string dirAppdataInfoXml = "\\TALRETEC\\User\\Common\\130\\";
		private readonly string dirAppdataViewerInfoXml = "\\TALRETEC\\User\\CommonViewer\\130\\";

		private readonly string fileNameThemeInfo = "themeInfo.xml";

		private readonly string fileNameOptionInfo = "optionInfo.xml";

		private readonly string fileNameRecentInfo = "recentInfo.xml";

		public HconfigXmlHandle()
		{
			xml = new XmlDocument();
			xmlPath = "";
		}

		/// <summary>
		/// Reads through a stream that is closed right after loading, so the file is not held open
		/// between edits. A null or empty path returns false without touching the current state.
		/// </summary>
		internal bool LoadXml(string path)
		{
			bool result = true;
			Utils utils = Utils.Instance();
			if (string.IsNullOrEmpty(path)) return false;
			try
			{
				using (Stream stream = File.OpenRead(path)) { xml.Load(stream); }
				xmlPath = path;
			}
			catch (Exception ex)
			{
				result = false;
				// Clearing the path makes CheckLoaded fail, so later node and attribute calls
				// return false instead of saving over a file that did not load.
				xmlPath = "";

				utils.ErrorLogging(ex);
				utils.WriteLogging("LoadXml() error. [path]:" + path);
			}
			return result;
		}

		/// <summary>
		/// Returns false and an empty path when no load has succeeded yet.
		/// </summary>
		internal bool GetXmlPath(ref string path)
		{
			bool result = true;
			if (string.IsNullOrEmpty(xmlPath))
			{
				path = "";
				result = false;
				return result;
			}
			path = xmlPath;
			return result;
		}

		/// <summary>
		/// Gate for the node and attribute methods: a non-empty loaded path is the sign that
		/// LoadXml succeeded.
		/// </summary>
		private bool CheckLoaded()
		{
			if (xml == null || string.IsNullOrEmpty(xmlPath))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Creates the element named by the last segment of an absolute slash path under its
		/// parent, building missing ancestors first, then saves. It always appends a new element,
		/// so a path that already exists gets a same-named sibling; SetAttributeValue and the page
		/// classes call it only after finding the node missing.
		/// </summary>
		internal bool AppendNode(string nodePath)
		{
			bool result = true;
			string parentNodePath = "";
			string lastNodeName = "";
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(nodePath)) return false;
			if (!CheckLoaded())
			{
				return false;
			}
			// Example: "/root/Common/OptionInfo/HCellAXReg" splits into "", "root", "Common",
			// "OptionInfo", "HCellAXReg"; the loop starts at 1 to skip the empty segment before
			// the leading slash and stops before the last, giving parent "/root/Common/OptionInfo"
			// and new element "HCellAXReg".
			string[] array = nodePath.Split('/');
			for (int i = 1; i < array.Length - 1; i++)
			{
				parentNodePath += "/";
				parentNodePath += array[i];
			}
			lastNodeName = array[array.Length - 1];
			try
			{
				// A missing parent is created by recursing on the parent path, one level shorter
				// each time, until an existing ancestor is found; each level saves the file on its
				// way back.
				if (xml.SelectSingleNode(parentNodePath) == null)
				{
					utils.WriteLogging("AppendNode() : parent node not exist -> call AppendNode[" + parentNodePath + "]");
					AppendNode(parentNodePath);
				}

				XmlNode parentNode = xml.SelectSingleNode(parentNodePath);
				XmlNode newNode = xml.CreateElement(lastNodeName);
				parentNode.AppendChild(newNode);
				// Saving needs the target directory; if it cannot be created the change stays only
				// in memory.
				if (CreateDirIfNotExist(xmlPath))
				{
					xml.Save(xmlPath);
				}

			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("AppendNode() error. [nodePath] : " + nodePath);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Finds or creates the node at nodePath, sets one attribute on it and saves. Appending an
		/// attribute whose name is already present replaces the old one in the
		/// XmlAttributeCollection, so this updates as well as adds.
		/// </summary>
		internal bool SetAttributeValue(string nodePath, string newAttributeName, string newAttributeValue)
		{
			bool result = true;
			XmlNode xmlNode = null;
			Utils utils = Utils.Instance();
			if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(newAttributeName)) return false;
			if (!CheckLoaded())
			{
				return false;
			}
			try
			{
				xmlNode = xml.SelectSingleNode(nodePath);
				if (xmlNode == null)
				{
					// The missing node is appended along with any missing ancestors and then
					// looked up again; if it still is not found nothing is written.
					AppendNode(nodePath);
					xmlNode = xml.SelectSingleNode(nodePath);
				}
				if (xmlNode != null)
				{
					XmlAttribute xmlAttribute = xml.CreateAttribute(newAttributeName);
					xmlAttribute.Value = newAttributeValue;
					xmlNode.Attributes.Append(xmlAttribute);
					if (CreateDirIfNotExist(xmlPath))
					{
						xml.Save(xmlPath);
					}
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("SetAttributeValue() error. [nodePath]:" + nodePath + ", [newAttributeName]:" + newAttributeName + ", [newAttributeValue]:" + newAttributeValue);
			}
			return result;
		}

		/// <summary>
		/// Removes the first node matching nodePath from its parent and saves; a missing node is
		/// logged and returns false.
		/// </summary>
		internal bool DeleteNode(string nodePath)
		{
			bool result = true;
			XmlNode oldChild = null;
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
				if (xml.SelectSingleNode(nodePath) == null)
				{
					utils.WriteLogging("DeleteNode() not exist node : " + nodePath);
					return false;
				}
				oldChild = xml.SelectSingleNode(nodePath);
				oldChild.ParentNode.RemoveChild(oldChild);
				if (CreateDirIfNotExist(xmlPath))
				{
					xml.Save(xmlPath);
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("DeleteNode() error. [nodePath]:" + nodePath);
			}
			return result;
		}

		/// <summary>
		/// On success attributeValue holds the attribute text; a missing node or attribute sets it
		/// to empty and returns false, so only the return value tells a missing setting from an
		/// empty one.
		/// </summary>
		internal bool GetAttributeValue(string nodePath, string attributeName, ref string attributeValue)
		{
			bool result = true;
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(attributeName)) return false;
			if (!CheckLoaded())
			{
				return false;
			}
			try
			{
				XmlNode xmlNode = xml.SelectSingleNode(nodePath);
				if (xmlNode == null)
				{
					attributeValue = "";
					return false;
				}
				if (xmlNode.Attributes[attributeName] == null)
				{
					attributeValue = "";
					return false;
				}
				attributeValue = xmlNode.Attributes[attributeName].Value;
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("GetAttributeValue() error. [nodePath]:" + nodePath + ", [attributeName]:" + attributeName);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// An invalid XPath expression throws inside SelectSingleNode and is logged, so it reads as
		/// not existing.
		/// </summary>
		internal bool IsExistNode(string nodePath)
		{
			bool result = true;
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(nodePath)) return false;
			if (!CheckLoaded())
			{
				return false;
			}
			try
			{
				if (xml.SelectSingleNode(nodePath) == null)
				{
					result = false;
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("IsExistNode() error. [nodePath]:" + nodePath);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Takes a file path, not a directory: it makes sure the file's parent directory exists so
		/// a following Save or Copy can write there. An existing directory counts as success.
		/// </summary>
		private bool CreateDirIfNotExist(string filePath)
		{
			bool result = true;
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(filePath)) return false;
			try
			{
				string directoryName = Path.GetDirectoryName(filePath);
				if (!Directory.Exists(directoryName))
				{
					Directory.CreateDirectory(directoryName);
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("CreateDirIfNotExist() error. [filePath]:" + filePath);
				result = false;
			}

			return result;
		}

		internal bool IsExistAttribute(string nodePath, string attributeName)
		{
			bool result = true;
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(nodePath) || string.IsNullOrEmpty(attributeName)) return false;
			if (!CheckLoaded())
			{
				return false;
			}
			try
			{
				XmlNode xmlNode = xml.SelectSingleNode(nodePath);
				if (xmlNode == null)
				{
					return false;
				}
				if (xmlNode.Attributes[attributeName] == null)
				{
					return false;
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("IsExistAttribute() error. [nodePath]:" + nodePath + ", [attributeName]:" + attributeName);
				result = false;
			}

			return result;
		}

		private bool IsExistFile(string filePath)
		{
			bool result = true;
			Utils utils = Utils.Instance();

			if (string.IsNullOrEmpty(filePath)) return false;
			try
			{
				if (!File.Exists(filePath))
				{
					result = false;
				}
			}
			catch (Exception ex)
			{
				utils.ErrorLogging(ex);
				utils.WriteLogging("IsExistFile() error. [filePath] : " + filePath);
				result = false;
			}

			return result;
		}

		/// <summary>
		/// These getters pass a type code to the shared lookup and turn any failure into an empty
		/// path, so callers can test either the result or the string.
		/// </summary>
		internal bool GetThemeInfoXmlPath(ref string themeInfoXmlPath)
		{
			string tempPath = "";
			bool result = GetInfoXmlPath(xmlTypeThemeInfoXml, ref tempPath);
			if (!result || string.IsNullOrEmpty(tempPath))
			{
				themeInfoXmlPath = string.Empty;
				return result;
			}
			themeInfoXmlPath = tempPath;
			return result;
		}

		/// <summary>
		/// Returns the installation-directory copy only, without touching AppData.
		/// </summary>
		internal bool GetThemeInfoBinPath(ref string themeInfoXmlPath)
		{
			String tempPath = String.Empty;
			bool result = GetInfoXmlBinPath(xmlTypeThemeInfoXml, ref tempPath);
			if (!result || string.IsNullOrEmpty(tempPath))
			{
				themeInfoXmlPath = String.Empty;
				return result;
			}
			themeInfoXmlPath = tempPath;
			return result;
		}

		internal bool GetOptionInfoXmlPath(ref string optionInfoXmlPath)
		{
			String tempPath = String.Empty;
			bool result = GetInfoXmlPath(xmlTypeOptionInfoXml, ref tempPath);
			if (!result || string.IsNullOrEmpty(tempPath))
			{
				optionInfoXmlPath = String.Empty;
				return result;
			}
			optionInfoXmlPath = tempPath;
			return result;
		}

		internal bool GetOptionInfoBinPath(ref string optionInfoXmlPath)
		{
			String tempPath = String.Empty;
			bool result = GetInfoXmlBinPath(xmlTypeOptionInfoXml, ref tempPath);
			if (!result || string.IsNullOrEmpty(tempPath))
			{
				optionInfoXmlPath = String.Empty;
				return result;
			}
			optionInfoXmlPath = tempPath;
			return result;
		}

		/// <summary>
		/// Recent info has no installation copy, so only an existing AppData file is returned; if
		/// it was never created the result is false and empty.
		/// </summary>
		internal bool GetRecentInfoXmlPath(ref string recentInfoXmlPath)
		{
			String tempPath = string.Empty;
			bool result = GetInfoXmlAppdataPath(xmlTypeRecentInfoXml, ref tempPath);
			if (!result || string.IsNullOrEmpty(tempPath))
			{
				recentInfoXmlPath = string.Empty;
				return result;
			}
			recentInfoXmlPath = tempPath;
			return result;
		}

		/// <summary>
		/// Order: an existing AppData file wins; otherwise an existing installation copy is copied
		/// into AppData and the AppData path returned; if neither exists the result is false.
		/// Example for type 1 on a first run: AppData themeInfo.xml is missing, the installation
		/// themeInfo.xml exists, so it is copied and later loads and edits act on the AppData copy.
		/// </summary>
		private bool GetInfoXmlPath(int xmlType, ref string infoXmlPath)
		{
			bool result = true;
			Utils util = Utils.Instance();
			string pathAppdataInfoXml = string.Empty;
			string pathBinInfoXml = string.Empty;
			if (MakeAppdataInfoXmlPath(xmlType, ref pathAppdataInfoXml))
			{
				if (!IsExistFile(pathAppdataInfoXml))
				{
					pathAppdataInfoXml = string.Empty;
				}
			}
			else
			{
				pathAppdataInfoXml = string.Empty;
			}
			if (MakeBinInfoXmlPath(xmlType, ref pathBinInfoXml))
			{
				if (!IsExistFile(pathBinInfoXml))
				{
					pathBinInfoXml = string.Empty;
				}
			}
			else
			{
				pathBinInfoXml = string.Empty;
			}
			if (!String.IsNullOrEmpty(pathAppdataInfoXml))
			{
				infoXmlPath = pathAppdataInfoXml;
			}
			else if (!String.IsNullOrEmpty(pathBinInfoXml))
			{
				try
				{
					// Rebuilds the AppData path, which was blanked above when that file was
					// missing, so the copy has a destination.
					if (MakeAppdataInfoXmlPath(xmlType, ref pathAppdataInfoXml))
					{
						CreateDirIfNotExist(pathAppdataInfoXml);
						MakeBinInfoXmlPath(xmlType, ref pathBinInfoXml);
						// Overwrite is allowed, and the file is checked on disk afterwards before
						// its path is returned.
						File.Copy(pathBinInfoXml, pathAppdataInfoXml, true);
						if (!IsExistFile(pathAppdataInfoXml))
						{
							infoXmlPath = string.Empty;
							return false;
						}
						infoXmlPath = pathAppdataInfoXml;
					}
					else
					{
						infoXmlPath = string.Empty;
						return false;
					}
				}
				catch (Exception ex)
				{
					util.ErrorLogging(ex);
					util.WriteLogging("GetInfoXmlPath() error. [xmlType] : " + xmlType);
					infoXmlPath = string.Empty;
					return false;
				}
			}
			else
			{
				infoXmlPath = string.Empty;
				return false;
			}
			return result;
		}

		/// <summary>
		/// Returns the installation-directory path only if that file exists; type 3 has no such
		/// path and always fails here.
		/// </summary>
		private bool GetInfoXmlBinPath(int xmlType, ref string infoXmlPath)
		{
			bool result = true;
			Utils utils = Utils.Instance();
			if (MakeBinInfoXmlPath(xmlType, ref infoXmlPath))
			{
				if (string.IsNullOrEmpty(infoXmlPath))
				{
					infoXmlPath = string.Empty;
					return false;
				}
				if (!IsExistFile(infoXmlPath))
				{
					infoXmlPath = string.Empty;
					return false;
				}
				return result;
			}
			infoXmlPath = string.Empty;
			return false;
		}

		/// <summary>
		/// Same pattern for the AppData path, used for recent info.
		/// </summary>
		private bool GetInfoXmlAppdataPath(int xmlType, ref string infoXmlPath)
		{
			bool result = true;
			Utils utils = Utils.Instance();
			if (MakeAppdataInfoXmlPath(xmlType, ref infoXmlPath))
			{
				if (string.IsNullOrEmpty(infoXmlPath))
				{
					infoXmlPath = string.Empty;
					return false;
				}
				if (!IsExistFile(infoXmlPath))
				{
					infoXmlPath = string.Empty;
					return false;
				}
				return result;
			}
			infoXmlPath = string.Empty;
			return false;
		}

		/// <summary>
		/// Builds roaming AppData plus the common or viewer subdirectory plus the type's file name;
		/// unknown types give false and an empty path. Example: type 2 with the viewer not
		/// installed gives the AppData folder, then dirAppdataInfoXml, then optionInfo.xml. The
		/// file need not exist.
		/// </summary>
		private bool MakeAppdataInfoXmlPath(int xmlType, ref string pathAppdataInfoxml)
		{
			bool result = true;
			Utils util = Utils.Instance();
			if(util.Installed_Viewer)
			{
				pathAppdataInfoxml = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dirAppdataViewerInfoXml;
			}
			else
			{
				pathAppdataInfoxml = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + dirAppdataInfoXml;
			}			
			try
			{
				if (xmlType == xmlTypeThemeInfoXml)
				{
					pathAppdataInfoxml = pathAppdataInfoxml + fileNameThemeInfo;
				}
				else if (xmlType == xmlTypeOptionInfoXml)
				{
					pathAppdataInfoxml = pathAppdataInfoxml + fileNameOptionInfo;
				}
				else if (xmlType == xmlTypeRecentInfoXml)
				{
					pathAppdataInfoxml = pathAppdataInfoxml + fileNameRecentInfo;
				}
				else
				{
					result = false;
					pathAppdataInfoxml = string.Empty;
				}
			}
			catch (Exception ex)
			{
				util.ErrorLogging(ex);
				util.WriteLogging("MakeAppdataInfoXmlPath() error. [xmlType] : " + xmlType);
				result = false;
				pathAppdataInfoxml = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Builds the path from Utils.GetBinPath after FilteringPath, appending the file name with
		/// no separator added here. Only theme and option types are handled; any other type gives
		/// false and an empty path.
		/// </summary>
		private bool MakeBinInfoXmlPath(int xmlType, ref string pathBinInfoxml)
		{
			bool result = true;
			Utils util = Utils.Instance();
			string binPath = string.Empty;
			if (util.GetBinPath(ref binPath))
			{
				binPath = util.FilteringPath(binPath);
				if (xmlType == xmlTypeThemeInfoXml)
				{
					pathBinInfoxml = binPath + fileNameThemeInfo;
				}
				else if (xmlType == xmlTypeOptionInfoXml)
				{
					pathBinInfoxml = binPath + fileNameOptionInfo;
				}
				else
				{
					pathBinInfoxml = string.Empty;
					result = false;
				}
			}
			else
			{
				pathBinInfoxml = string.Empty;
				result = false;
			}
			return result;
		}
	}
}
