/*
 * Holds the install and download state of one external product. The constructor reads the
 * installed file version and path from the registry, the display name, the new version from the
 * XML, and the setup path and parameters. VerifyConfig then requests the setup file from the CDN
 * over HTTP and records its size. Failures are reported to ExternalPackageList through the public
 * network and download flags.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

namespace EvriLor.Update.UpdateControl.Filter.External
{
	//====================================================
	// 제품 정보를 관리한다.
	//====================================================
	class ExternalProductItem : IExternalPackageItemBase
	{
		string m_productName = string.Empty;
		string m_name = string.Empty;
		string m_installedPath = string.Empty;
		bool m_installed;
		bool m_newRelease;
		string m_oldVersion = string.Empty;
		string m_newVersion = string.Empty;
		string m_setupPath = string.Empty;
		string m_setupParam = string.Empty;
		int m_downloadCount = 0;
		long m_downloadSize = 0;
		bool m_alwaysUpdate = false;
		public bool m_network_fail = false;
		public bool m_download_fail = false;

		public ExternalProductItem(string productName, string path)
		{
			m_productName = productName;
			SetRegistryInfo(path);
			SetName(path);
			SetNewFileVersion(path);
			SetUpdateType(path);
		}

		public virtual string GetProductName()
		{
			return m_productName;
		}

		public virtual bool IsInstalled()
		{
			return m_installed;
		}

		public virtual bool IsNewReleae()
		{
			return m_newRelease;
		}

		public virtual string GetName()
		{
			return m_name;
		}

		public virtual string GetInstalledPath()
		{
			return m_installedPath;
		}

		public virtual int GetDownloadCount()
		{
			return m_downloadCount;
		}

		public virtual long GetDownloadSize()
		{
			return m_downloadSize;
		}

		public virtual bool IsAlwaysUpdate()
		{
			return m_alwaysUpdate;
		}

		public virtual string GetOldVersion()
		{
			return m_oldVersion;
		}

		public virtual string GetNewVersion()
		{
			return m_newVersion;
		}

		public virtual string GetSetupPath()
		{
			return m_setupPath;
		}

		public virtual string GetSetupParam()
		{
			return m_setupParam;
		}

		//====================================================
		// 레지스트리에서 제품의 설치 정보를 가져온다.
		//====================================================
		private void SetRegistryInfo(string path)
		{
			RegistryKey keySub = null;
			string package = Util.XmlManager.getAttribute("Main/VersionInfo", "Package", path);
			// 제품의 정보는 Store\제품명 tree에 저장된다.
			Util.RegistryConfig.OpenUpdateHKLM(ref keySub, package + @"\" + m_productName);
			// A product counts as installed only when its key exists and its FilePath points to an
			// existing file; otherwise the method returns without reading a path.
			if (keySub != null)
			{
				object filePath = keySub.GetValue(_RegistryProduct.Key.FilePath.ToString());
				if (filePath != null)
				{
					if (SetFileVersionInfo(path, filePath.ToString()) == true)
					{
						m_installed = true;
					}
					else
					{
						m_installed = false;
						return;
					}
				}
				else
				{
					m_installed = false;
					return;
				}

				//Path에 설치경로가 없을 경우 제품 상위경로에서 Path를 확인
				object str = keySub.GetValue(_RegistryProduct.Key.Path.ToString());
				if (str != null)
				{
					m_installedPath = str.ToString();
				}
				else
				{
					RegistryKey hklm = null;
					Util.RegistryConfig.OpenUpdateHKLM(ref hklm, package);
					if (hklm != null)
					{
						str = hklm.GetValue(_RegistryProduct.Key.Path.ToString());
						if (str != null)
						{
							m_installedPath = str.ToString();
						}
						hklm.Close();
					}
				}
				keySub.Close();
			}
			else
			{
				m_installed = false;
				return;
			}
		}

		//====================================================
		// 레지스서에서 가져온 제품의 경로에서 버전을 확인한다.
		//====================================================
		private bool SetFileVersionInfo(string path, string filePath)
		{
			FileInfo fi = new FileInfo(filePath);
			if (fi.Exists == true)
			{
				FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fi.FullName);
				if (versionInfo.FileVersion == null)
				{
					m_oldVersion = "0";
					m_newVersion = Util.XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
					return true;
				}
				m_oldVersion = versionInfo.FileVersion;
				m_oldVersion = m_oldVersion.Replace(",", ".");
				m_oldVersion = m_oldVersion.Replace(" ", "");
				m_newVersion = Util.XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
			}
			else
			{
				return false;
			}
			return true;
		}

		//====================================================
		// 제품의 이름을 가져온다.
		//====================================================
		private void SetName(string path)
		{
			string package = Util.XmlManager.getAttribute("Main/VersionInfo", "Package", path);
			RegistryKey keySub = null;

			Util.RegistryConfig.OpenUpdateHKLM(ref keySub, package + @"\" + m_productName);
			if (keySub != null)
			{
				// Only the plain Name value is read here; there is no choice by locale.
				object name = keySub.GetValue("Name");
				if (name != null)
				{
					m_name = name.ToString();
				}
				keySub.Close();
			}
			if (m_name.Length == 0)
			{
				m_name = m_productName;
			}
		}

		//====================================================
		// 제품 설치 파일의 버전을 가져온다.
		//====================================================
		private void SetNewFileVersion(string path)
		{
			m_newVersion = Util.XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
		}

		//====================================================
		// 업데이트의 형식을 확인한다.
		//====================================================
		private void SetUpdateType(string path)
		{
			// Always-update is set with no condition. The setup path and parameter are only kept
			// when non-empty, so an empty Setup makes the request URL end at the Main folder
			// itself.
			string setupPath = Util.XmlManager.getAttribute("Main/Product/" + m_productName, "Setup", path);
			string setupParam = Util.XmlManager.getAttribute("Main/Product/" + m_productName, "Param", path);
			{
				m_alwaysUpdate = true;
				if (setupPath.Length != 0)
				{
					m_setupPath = setupPath;
				}
				if (setupParam.Length != 0)
				{
					m_setupParam = setupParam;
				}
			}
		}

		//====================================================
		// 업데이트 받을 파일을 확인한다.
		//====================================================
		public bool VerifyConfig(Protocol.ProtocolBase protocol)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering ExternalProductItem.VerifyConfig()", UpdateServerResult.OK);

			m_network_fail = false;
			m_download_fail = false;

			if (protocol == null)
			{
				UpdateLog.WriteLog(true, "DEBUG: in ExternalProductItem.VerifyConfig(). protocol == null", UpdateServerResult.OK);
				m_network_fail = true;
				return false;
			}

			// Only the main phase is checked, and any failure there is reported as a download
			// failure, not a network one.
			if (!VerifyUpdateFile(protocol, _IniPackage.Section.Main.ToString()))
			{
				UpdateLog.WriteLog(true, "DEBUG: in ExternalProductItem.VerifyConfig(). VerifyUpdateFile() == false", UpdateServerResult.OK);
				m_download_fail = true;
				return false;
			}

			UpdateLog.WriteLog(true, "DEBUG: Leaving ExternalProductItem.VerifyConfig()", UpdateServerResult.OK);

			return true;
		}

		private bool VerifyUpdateFile(Protocol.ProtocolBase protocol, string phase)
		{
			UpdateLog.WriteLog(true, "DEBUG: Entering ExternalProductItem.VerifyUpdateFile().", UpdateServerResult.OK);
			// The setup URL is the CDN path, then /Main/, then the setup path. A result that
			// cannot be parsed fails without sending a request.
			string site = protocol.GetCdnPath() + "/Main/" + m_setupPath;
			long range = 0;
			Uri url = null;
			Uri.TryCreate(site, UriKind.Absolute, out url);
			if (url == null)
			{
				UpdateLog.WriteLog(true, "DEBUG: in HttpService._DownloadByRange(). site == null", UpdateServerResult.OK);
				return false;
			}

			WebResponse webResponse = null;
			bool download_success = false;
			int retry = 10;
			// Makes up to 10 attempts, each with a 10-second timeout. Any exception moves on to
			// the next attempt, and the first response ends the loop.
			for (int i = 0; i < retry; i++)
			{
				try
				{
					HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
					webRequest.KeepAlive = true;
					// These settings are on the ServicePoint shared for this URL's host, so they
					// also apply to other requests to that host.
					webRequest.ServicePoint.ConnectionLeaseTimeout = 30000;
					webRequest.ServicePoint.ConnectionLimit = 50;
					webRequest.Timeout = 10000;
					webResponse = webRequest.GetResponse();
					download_success = true;
				}
				catch (WebException we)
				{
					UpdateLog.WriteLog(true, "DEBUG: in ExternalProductItem.VerifyUpdateFile(). webRequest.GetResponse() WebException " + we.ToString(), UpdateServerResult.OK);
					continue;
				}
				catch (Exception e)
				{
					UpdateLog.WriteLog(true, "DEBUG: in ExternalProductItem.VerifyUpdateFile(). webRequest.GetResponse() exception " + e.ToString(), UpdateServerResult.OK);
					continue;
				}
				break;
			}

			if (download_success == false)
			{
				return false;
			}
			if (webResponse == null)
			{
				UpdateLog.WriteLog(true, "DEBUG: in HttpService._Download(). webResponse == null", UpdateServerResult.OK);
				return false;
			}

			// The size comes from the response's ContentLength header. Each successful check
			// counts one file.
			range = (int)webResponse.ContentLength;
			m_downloadCount += 1;
			m_downloadSize += range;

			UpdateLog.WriteLog(true, "DEBUG: Leaving DeltaProductItem.VerifyUpdateFile().", UpdateServerResult.OK);

			return true;
		}
	}
}
