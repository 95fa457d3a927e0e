/*
 * Builds the list of external products to update from the child elements of Main/Product in the
 * version XML. Each child becomes an ExternalProductItem. Items that are always-update, installed
 * or a new release are checked against the server, and only those that pass are added. The first
 * network or download failure stops the scan and is reported through m_network_fail or
 * DownloadError.
 */
using System;
using System.Xml;
using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Filter.External
{
	//====================================================
	// 패키지의 제품들을 관리한다.
	//====================================================
	class ExternalPackageList : ExternalPackageListBase
	{
		//====================================================
		// 업데이트를 체크 한다.
		//====================================================
		public ExternalPackageList(Protocol.ProtocolBase protocol, string packageName, string path, string downloadRoot)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering ExternalPackageList()", UpdateServerResult.OK);

			DownloadError = false;
			PackageName = packageName;
			DownloadRoot = downloadRoot;

			XmlNode node = Util.XmlManager.getNode("Main/Product", path);

			foreach (XmlNode xmlChild in node.ChildNodes)
			{
				ExternalProductItem item = new ExternalProductItem(xmlChild.Name, path);
				// ExternalProductItem always sets its always-update flag, so every child element
				// passes this test and gets verified.
				if ((item.IsAlwaysUpdate()) || (item.IsInstalled()) || (item.IsNewReleae()))
				{
					if (!item.VerifyConfig(protocol))
					{
						if (item.m_network_fail == true)
						{
							UpdateLog.WriteLog(true, String.Format("DEBUG: in ExternalPackageList(). item.m_network_fail == true. item: {0}", item.ToString()), UpdateServerResult.OK);
							m_network_fail = true;
							// Returning at once leaves the products added so far in the list; with
							// none, Prepare reports a delay instead of no update.
							return;
						}
						else if (item.m_download_fail == true)
						{
							UpdateLog.WriteLog(true, String.Format("DEBUG: in ExternalPackageList(). item.m_download_fail == true. item: {0}", item.ToString()), UpdateServerResult.OK);
							DownloadError = true;
							return;
						}
						continue;
					}
					Add(item);
				}
			}
		}

		public void WriteUpdateVersion(Core.Rollback rollback)
		{
		}

		public override void WriteUpdateVersion()
		{
		}
	}
}
