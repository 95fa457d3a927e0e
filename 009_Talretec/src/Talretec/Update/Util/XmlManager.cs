/*
 * Holds parsed update XML documents in a static dictionary keyed by the cabinet path they came
 * from, and answers XPath queries against them. addXml unpacks the cabinet at path into a
 * temporary Setting folder beside it, then extracts the .xml inside that copy with encodingKey.
 * The OnAfterCopyFile callback decodes the bytes and stores the document under xmlPath. addXml
 * must set xmlPath before that extraction, and because that field is shared static state, only one
 * load can run at a time.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Security.Permissions;
using EvreRio;
using System.Text;
using CabLib;

namespace Talretec.Update.Util
{
	class XmlManager
	{
		private static string xmlPath = string.Empty;
		private static Dictionary<string, XmlDocument> UpdateInfo = new Dictionary<string, XmlDocument>();
		


		public static XmlNodeList getNodes(string node, string xmlDocumentName)
		{
			// Unlike the other lookups, this one does not catch a missing key, so querying an
			// unloaded document throws KeyNotFoundException.
			return UpdateInfo[xmlDocumentName].SelectNodes(node);
		}

		public static XmlNode getNode(string node, string xmlDocumentName)
		{
			try
			{
				return UpdateInfo[xmlDocumentName].SelectSingleNode(node);
			}
			catch
			{
				return null;
			}
		}

		public static string getAttribute(string nodePath, string attribute, string xmlDocumentName)
		{
			XmlDocument xml = null;
			try
			{
				xml = UpdateInfo[xmlDocumentName];
			}
			catch
			{
				return string.Empty;
			}

			XmlNode node = xml.SelectSingleNode(nodePath);
			string val = string.Empty;
			// A missing node leaves node null; the resulting NullReferenceException is caught and
			// yields an empty string.
			try
			{
				if (node.Attributes[attribute] != null)
				{
					val = node.Attributes[attribute].Value;
				}
				else
				{
					val = string.Empty;
				}
			}
			catch
			{
				val = string.Empty;
			}
			return val;
		}

		public static string getAttribute(XmlNode node, string attribute)
		{
			string val = string.Empty;
			try
			{
				if (node.Attributes[attribute] != null)
				{
					val = node.Attributes[attribute].Value;
				}
				else
				{
					val = string.Empty;
				}
			}
			catch
			{
				val = string.Empty;
			}
			return val;
		}
		public static void addXml(string path, string encodingKey)
		{
			xmlPath = string.Empty;
			// Removing the old entry first keeps the Dictionary.Add in the callback from throwing
			// when the same path is loaded again.
			if (UpdateInfo.ContainsKey(path))
			{
				UpdateInfo.Remove(path);
			}
			// path must contain a backslash. For example, C:\Up\info.cab is unpacked into
			// C:\Up\Setting, and the inner read then uses C:\Up\Setting\info.cab.
			string extCabPath = path.Substring(0, path.LastIndexOf("\\")) + "\\Setting";
			if (Directory.Exists(extCabPath) == false)
			{
				Directory.CreateDirectory(extCabPath);
			}
			ExtractCab(path, extCabPath);
			xmlPath = path;

			string xPath = path.Substring(path.LastIndexOf("\\") + 1);
			ExtractXml(extCabPath + "\\" + xPath, encodingKey);
			// Deletes the whole Setting folder recursively, including anything that was already in
			// it.
			Directory.Delete(extCabPath, true);
		}


		private static void ExtractCab(string cabPath, string extractPath)
		{

			Extract ec = new Extract();
			string filename = cabPath.Substring(cabPath.LastIndexOf("\\") + 1);
			ec.SetDecryptionKey("");
			ec.SetSingleFile(filename);
			ec.ExtractFile(cabPath, extractPath);
		}

		private static void ExtractXml(string cabPath, string encodingKey)
		{
			string filename = cabPath.Substring(cabPath.LastIndexOf("\\") + 1);
			// Takes the name up to the first dot, so info.cab gives info.xml and a.b.cab gives
			// a.xml; a name with no dot makes Substring throw.
			filename = filename.Substring(0, filename.IndexOf('.')) + ".xml";
			Extract ec = new Extract();
			ec.SetDecryptionKey(encodingKey);
			ec.SetSingleFile(filename);
			ec.evAfterCopyFile += new Extract.delAfterCopyFile(OnAfterCopyFile);
			// The data is not returned from this call; it arrives through OnAfterCopyFile, which
			// stores it.
			ec.ExtractFile(cabPath, "MEMORY");
		}

		private static void OnAfterCopyFile(string s_File, byte[] u8_ExtractMem)
		{
			// The bytes are read as EUC-KR and re-encoded to UTF-8 before parsing. If LoadXml
			// throws on malformed content, no entry is added.
			byte[] data = Encoding.Convert(Encoding.GetEncoding("euc-kr"), Encoding.UTF8, u8_ExtractMem);
			string resultString = new string(Encoding.UTF8.GetChars(data));

			XmlDocument docXml = new XmlDocument();
			docXml.LoadXml(resultString);
			UpdateInfo.Add(xmlPath, docXml);
		}
	}
}
