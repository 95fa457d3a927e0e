/*
 * Keeps parsed update XML documents in a static dictionary keyed by the path of the cab they came
 * from, and answers node and attribute queries against them. addXml first pulls the inner file
 * named like the cab into a Setting folder beside it. It then opens that copy with the encoding
 * key and extracts the XML into memory. OnAfterCopyFile receives the bytes, converts them from
 * EUC-KR to UTF-8, parses them and stores the document under the static xmlPath. The folder is
 * deleted afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml;
using System.Text;

namespace EvriLor.Update.UpdateControl.Util
{
	/// <summary>
	/// XmlManager에 대한 요약 설명입니다.
	/// </summary>
	internal class XmlManager
	{
		/// <summary>
		/// Read by OnAfterCopyFile, which has no path parameter of its own, so addXml must assign
		/// it before calling ExtractXml; it is emptied at the start of each addXml.
		/// </summary>
		static string xmlPath = string.Empty;
		/// <summary>
		/// Holds one document per cab path; addXml removes an existing entry first, since Add in
		/// the callback would throw on a duplicate key.
		/// </summary>
		static Dictionary<string, XmlDocument> UpdateInfo = new Dictionary<string, XmlDocument>();
		/// <summary>
		/// Reports whether the extraction in addXml failed and is cleared only when ExtractXml
		/// finishes without an exception.
		/// </summary>
		public static bool IsCabExtractError = true;

		// 상위 노드
		public static XmlNodeList getNodes(string node, string xmlDocumentName)
		{
			// Uses the indexer directly, so a path that was never added throws
			// KeyNotFoundException instead of returning null.
			return UpdateInfo[xmlDocumentName].SelectNodes(node);
		}


		// 하위 노드
		public static XmlNode getNode(string node, string xmlDocumentName)
		{
			try
			{
				// Any failure, e.g. an unknown document path or an invalid XPath expression, gives
				// null.
				return UpdateInfo[xmlDocumentName].SelectSingleNode(node);
			}
			catch
			{
				return null;
			}
		}

		// 속성값
		public static string getAttribute(string nodePath, string attribute, string xmlDocumentName)
		{
			XmlDocument xmlDoc = null;

			try
			{
				xmlDoc = UpdateInfo[xmlDocumentName];
			}
			catch
			{
				return string.Empty;
			}

			// A missing node gives null here; the dereference below is inside the try, so the
			// result is an empty string.
			XmlNode node = xmlDoc.SelectSingleNode(nodePath);

			string returnValue = string.Empty;

			try
			{
				if (node.Attributes[attribute] != null)
				{
					returnValue = node.Attributes[attribute].Value;
				}
				else
				{
					returnValue = string.Empty;
				}
			}
			catch
			{
				returnValue = string.Empty;
			}

			return returnValue;
		}


		// 속성값
		public static string getAttribute(XmlNode node, string attribute)
		{
			string returnValue = string.Empty;

			try
			{
				if (node.Attributes[attribute] != null)
				{
					returnValue = node.Attributes[attribute].Value;
				}
				else
				{
					returnValue = string.Empty;
				}
			}
			catch
			{
				returnValue = string.Empty;
			}

			return returnValue;
		}


		// xml 파일 추가
		public static void addXml(string path, string encodingKey)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering XmlManager.addXml()", UpdateServerResult.OK);
			
			// 추가할때 xml 경로
			xmlPath = string.Empty;

			try
			{
				// 리스트에 xml 파일 있으면 리스트에서 정보 클리어
				if (UpdateInfo.ContainsKey(path))
				{
					UpdateInfo.Remove(path);
				}
			}
			catch (Exception ex)
			{
				UpdateLog.WriteLog(true, "Exception: XmlManager.addXml(1) : " + ex.ToString(), UpdateServerResult.OK);
			}

			string tempDir = null;
			// Reset before the attempt, so a failure in any step leaves it true for callers.
			IsCabExtractError = true;

			try
			{
				// This makes a single attempt; IsCabExtractError stays true if ExtractXml fails.
				while (IsCabExtractError)
				{
					// temp xml 경로
					tempDir = path.Substring(0, path.LastIndexOf("\\")) + "\\Setting";

					UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() " + tempDir, UpdateServerResult.OK);

					// temp 폴더 생성
					if (System.IO.Directory.Exists(tempDir) == false)
					{
						System.IO.Directory.CreateDirectory(tempDir);
					}

					// xml 추출
					UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() -> ExtractCab()", UpdateServerResult.OK);

					try
					{
						// A failed extraction is only logged. The next step still runs, and
						// success is judged by whether ExtractXml clears IsCabExtractError.
						ExtractCab(path, tempDir);
					}
					catch (Exception ex)
					{
						UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() -> ExtractCab() error : " + ex.ToString(), UpdateServerResult.OK);
					}

					UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() <- ExtractCab()", UpdateServerResult.OK);

					
					// Example: path C:\Upd\info.cab gives tempDir C:\Upd\Setting and finalPath
					// C:\Upd\Setting\info.cab, the copy pulled out of the original cab.
					xmlPath = path;

					string xmlName = path.Substring(path.LastIndexOf("\\") + 1);
					string finalPath = tempDir + "\\" + xmlName;

					// cab의 압축 해제
					UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() -> ExtractXml()", UpdateServerResult.OK);
					ExtractXml(finalPath, encodingKey);
					UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.addXml() <- ExtractXml()", UpdateServerResult.OK);
					break;
				}
			}
			catch (Exception ex)
			{
				UpdateLog.WriteLog(true, "Exception: XmlManager.addXml(2) : " + ex.ToString(), UpdateServerResult.OK);
			}

			// temp xml 삭제
			try
			{
				// Runs whether or not extraction succeeded, because the parsed document is held in
				// memory and the extracted files are no longer used.
				if (System.IO.Directory.Exists(tempDir) == true)
				{
					System.IO.Directory.Delete(tempDir, true);
				}
			}
			catch (Exception ex)
			{
				UpdateLog.WriteLog(true, "Exception: XmlManager.addXml(3) : " + ex.ToString(), UpdateServerResult.OK);
			}

			UpdateLog.WriteLog(true, "DEBUG: Leaving XmlManager.addXml()", UpdateServerResult.OK);
		}


		// cab 추출
		private static void ExtractCab(string cabPath, string extractPath)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering XmlManager.ExtractCab() ", UpdateServerResult.OK);

			CabLib.Extract extCab = new CabLib.Extract();

			try
			{
				string fileName = cabPath.Substring(cabPath.LastIndexOf("\\") + 1);

				// Pulls out only the entry with the same file name as the cab itself; ExtractXml
				// then opens that copy with encodingKey.
				extCab.SetDecryptionKey("");
				extCab.SetSingleFile(fileName);

				UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.ExtractCab() cabPath : " + cabPath, UpdateServerResult.OK);
				UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.ExtractCab() extractPath : " + extractPath, UpdateServerResult.OK);
				extCab.ExtractFile(cabPath, extractPath);
			}
			catch (Exception ex)
			{
				UpdateLog.WriteLog(true, "Exception: XmlManager.ExtractCab(1) : " + ex.ToString(), UpdateServerResult.OK);
			}

			UpdateLog.WriteLog(true, "DEBUG: Leaving XmlManager.ExtractCab() ", UpdateServerResult.OK);
		}


		// xml 압축 해제
		private static void ExtractXml(string cabPath, string encodingKey)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering XmlManager.ExtractXml()", UpdateServerResult.OK);

			string xmlName = cabPath.Substring(cabPath.LastIndexOf("\\") + 1);
			// Keeps the name up to its first dot: info.cab yields info.xml, and a.b.cab yields
			// a.xml.
			xmlName = xmlName.Substring(0, xmlName.IndexOf('.')) + ".xml";

			UpdateLog.WriteLog(true, "DEBUG: Process XmlManager.ExtractXml() ExtractFile", UpdateServerResult.OK);

			CabLib.Extract extCab = new CabLib.Extract();
			try
			{
				extCab.SetDecryptionKey(encodingKey);
				extCab.SetSingleFile(xmlName);
				extCab.evAfterCopyFile += new CabLib.Extract.delAfterCopyFile(OnAfterCopyFile);
				// With the MEMORY target, the extracted bytes arrive through the evAfterCopyFile
				// handler registered above.
				extCab.ExtractFile(cabPath, "MEMORY");

				// Set once ExtractFile returns without throwing. OnAfterCopyFile catches its own
				// errors, so a false flag alone does not show that UpdateInfo received a document.
				IsCabExtractError = false;

			}
			catch (Exception ex)
			{
				string messageText = ex.ToString();
				UpdateLog.WriteLog(true, "Exception: XmlManager.ExtractXml() Extract Error : " + cabPath + " : " + messageText, UpdateServerResult.OK);
			}

			UpdateLog.WriteLog(true, "DEBUG: Leaving XmlManager.ExtractXml()", UpdateServerResult.OK);
		}

		// xml 파일 메모리에 복사
		private static void OnAfterCopyFile(string s_File, byte[] u8_ExtractMem)
		{
            try
            {
                // The bytes are treated as EUC-KR text and re-encoded to UTF-8 before being turned
                // into a string.
                byte[] utf8Bytes = Encoding.Convert(Encoding.GetEncoding("euc-kr"), Encoding.UTF8, u8_ExtractMem);

                string xmlMessageText = new string(Encoding.UTF8.GetChars(utf8Bytes));

                XmlDocument xmlDoc = new XmlDocument();

                xmlDoc.LoadXml(xmlMessageText);

                // Add throws on a key already present. addXml's earlier Remove prevents that for
                // the same path, and a throw here is logged and stores no document.
                UpdateInfo.Add(xmlPath, xmlDoc);
            }
            catch ( Exception ex)
            {
                UpdateLog.WriteLog(true, "Exception: XmlManager.OnAfterCopyFile() : " + ex.ToString(), UpdateServerResult.OK);
            }
        }

    }
}
