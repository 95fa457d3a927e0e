/*
 * Checks an external package against the version XML. Prepare validates the package name and
 * builds an ExternalPackageList, which contacts the server. It then reports the download error, an
 * empty list and a network failure in the same order as the delta filter. GetPackageList returns
 * that list, which is null if Prepare returned before building it.
 */
namespace EvriLor.Update.UpdateControl.Filter.External
{
	internal class ConfigFilterExternal : FilterInterface
	{
		string m_packageName;
		string m_downloadPath;
		string m_xmlPath;
		ExternalPackageListBase m_packageList;

		public ConfigFilterExternal(string downloadPath, string xmlPath, string packageName)
		{
			m_downloadPath = downloadPath;
			m_xmlPath = xmlPath;
			m_packageName = packageName;
		}

		//====================================================
		// 프러덕트 리스트, 패키지 리스트, 프로덕트 리스트의 업데이트를 체크 한다.
		//====================================================
		public override UpdateServerResult Prepare(Protocol.ProtocolBase protocol)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering ConfigFilterDelta.Prepare()", UpdateServerResult.OK);

			string package = Util.XmlManager.getAttribute("Main/VersionInfo", "Package", m_xmlPath);
			// An empty expected name is always rejected.
			if ((package != m_packageName) || (m_packageName.Length == 0))
				return UpdateServerResult.Error_Invalid_Xml_Config;

			m_packageList = new ExternalPackageList(protocol, package, m_xmlPath, m_downloadPath);

			if (m_packageList.GetDownloadError())
				return UpdateServerResult.Error_Cannot_Download_File;

			// An empty list caused by a network failure gives OK_Delay so the caller can retry;
			// otherwise an empty list means no update.
			if (m_packageList.Count == 0)
			{
				UpdateLog.WriteLog(true, "DEBUG: in ConfigFilterDelta.Prepare(). m_packageList.Count == 0", UpdateServerResult.OK);
				if (m_packageList.m_network_fail == true)
				{
					UpdateLog.WriteLog(true, "DEBUG: in ConfigFilterDelta.Prepare(). m_packageList.m_network_fail == true", UpdateServerResult.OK);
					return UpdateServerResult.OK_Delay;
				}

				return UpdateServerResult.Success_No_Update;
			}

			return UpdateServerResult.OK;
		}

		//====================================================
		// 프러덕트 리스트를 가져온다.
		//====================================================
		public override ExternalPackageListBase GetPackageList()
		{
			return m_packageList;
		}
	}
}
