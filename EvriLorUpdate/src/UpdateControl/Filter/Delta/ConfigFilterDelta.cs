/*
 * Decides, for one package named in a version XML file, whether its delta or full-install files
 * need downloading, and passes the result to the update flow through the FilterInterface
 * overrides. Prepare must run first. It checks the XML package name against the one given and
 * builds a DeltaProductList through the protocol. It then turns that list's download error,
 * emptiness and network-failure flags into an UpdateServerResult. When exactly one product
 * remains, it also records the self-update flags that GetSelfUpdate and GetOnlySelfUpdate report.
 * IsSameVersion compares the XML project and delta number with the values under the update
 * registry key.
 */
using System;
using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Filter.Delta
{
	//====================================================
	// 패키지의 델타 또는 풀설치 파일을 다운로드받을  여부를 체크할 것이다.
	//====================================================
	internal class ConfigFilterDelta : FilterInterface
	{
		private string m_packageName;
		private string m_downloadPath;
		private string m_xmlPath;
		private ProductListBase m_productList;
		/// <summary>
		/// Passed unchanged to the DeltaProductList constructor.
		/// </summary>
		private bool m_newPackage;
		/// <summary>
		/// Both self-update flags are only ever set to true, in Prepare, and never reset, so
		/// calling Prepare again on the same instance keeps any earlier true value.
		/// </summary>
		private bool m_SelfUpdate = false;
		private bool m_OnlySelfUpdate = false;

		public ConfigFilterDelta(string downloadPath, string xmlPath, string packageName, bool newPackage)
		{
			m_downloadPath = downloadPath;
			m_xmlPath = xmlPath;
			m_packageName = packageName;
			m_newPackage = newPackage;
		}

		//====================================================
		// 프러덕트 리스트, 패키지 리스트, 프로덕트 리스트의 업데이트를 체크 한다.
		//====================================================
		public override UpdateServerResult Prepare(Protocol.ProtocolBase protocol)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering ConfigFilterDelta.Prepare()", UpdateServerResult.OK);
			//check xml config
			string package = Util.XmlManager.getAttribute("Main/VersionInfo", "Package", m_xmlPath);
			// An empty expected name is rejected even when the XML attribute is empty too, so an
			// empty-equals-empty match cannot pass.
			if ((package != m_packageName) || (m_packageName.Length == 0))
				return UpdateServerResult.Error_Invalid_Xml_Config;

			// The list's constructor does the server checks, so its error flags are valid right
			// after this line.
			m_productList = new DeltaProductList(protocol, package, m_newPackage, m_xmlPath, m_downloadPath);

			// A download error is reported before the empty-list cases are looked at.
			if (m_productList.GetDownloadError())
				return UpdateServerResult.Error_Cannot_Download_File;

			//업데이트 대상이 없으면
			if (m_productList.Count == 0)
			{
				UpdateLog.WriteLog(true, "DEBUG: in ConfigFilterDelta.Prepare(). m_productList.Count == 0", UpdateServerResult.OK);
				// An empty list caused by a network failure returns OK_Delay so the caller can
				// retry later, instead of reporting that there is no update.
				if (m_productList.m_network_fail == true)
				{
					UpdateLog.WriteLog(true, "DEBUG: in ConfigFilterDelta.Prepare(). m_productList.m_network_fail == true", UpdateServerResult.OK);
					return UpdateServerResult.OK_Delay;
				}

				return UpdateServerResult.Success_No_Update;
			}

			//pms:78622 셀프업데이트 통합
			if (m_productList.Count == 1)
			{
				if (((DeltaProductItem)m_productList[0]).GetSelfUpdate() == true)
				{
					m_SelfUpdate = true;
				}
				if (m_productList.GetOnlySelfUpdate() == true)
				{
					m_OnlySelfUpdate = true;
				}
			}

			return UpdateServerResult.OK;
		}

		//====================================================
		// 프러덕트 리스트를 가져온다.
		//====================================================
		public override ProductListBase GetProductList()
		{
			return m_productList;
		}

		//====================================================
		// 셀프 업데이트 여부를 가져온다. //pms:78622 셀프업데이트 통합
		//====================================================
		public override bool GetSelfUpdate()
		{
			return m_SelfUpdate;
		}

		//====================================================
		// 셀프 업데이트만 있는지 여부를 가져온다. //pms:78622 셀프업데이트 통합
		//====================================================
		public override bool GetOnlySelfUpdate()
		{
			return m_OnlySelfUpdate;
		}

		//====================================================
		// 설치된 패키지가 서버의 버전과 같은지 확인한다.
		//====================================================
		public override bool IsSameVersion(Protocol.ProtocolBase protocol)
		{
			// Returns true only when the registry already holds the XML's project and a delta
			// number at least as high as the XML's Delta.
			RegistryKey keySub = null;
			Util.RegistryConfig.OpenUpdateHKLM(ref keySub, "Update");
			string project = string.Empty;
			string registryProject = string.Empty;

			project = Util.XmlManager.getAttribute("Main/VersionInfo", "Project", m_xmlPath);
			if (keySub != null)
			{
				object str = keySub.GetValue(_RegistryPackage.Key.Project.ToString());
				if (str != null)
				{
					registryProject = str.ToString();
				}
			}

			// A missing or empty registry project, or any mismatch, means the installed package is
			// not the same version.
			if ((project != registryProject) || (registryProject == string.Empty))
				return false;
			if (project == string.Empty)
				return true;

			int registryVersion = 0;
			// int.Parse throws a FormatException if the XML Delta text is not a number; nothing
			// here catches it.
			int currentVersion = int.Parse(Util.XmlManager.getAttribute("Main/VersionInfo", "Delta", m_xmlPath));
			if (keySub != null)
			{
				object str = keySub.GetValue(_RegistryPackage.Key.Delta.ToString());
				if (str != null)
				{
					// A missing registry Delta leaves registryVersion at 0. For example, XML Delta
					// 3 with registry Delta 3 or 5 gives true, and registry Delta 2 or no value
					// gives false.
					registryVersion = int.Parse(str.ToString());
				}
			}

			if (registryVersion >= currentVersion)
				return true;

			return false;
		}

		//====================================================
		// 프러덕트 리스트중에 제거할 것을 체크한다.
		//====================================================
		public override void ExceptItem(Object removeSelect, bool except)
		{
			// An object that is not in the product list is ignored; only a listed item gets its
			// remove mark set or cleared.
			if (m_productList.IndexOf(removeSelect) >= 0)
			{
				((DeltaProductItem)removeSelect).EnableRemoveMark(except);
			}
		}
	}
}
