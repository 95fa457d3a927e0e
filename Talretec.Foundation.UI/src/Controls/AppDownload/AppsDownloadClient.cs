using System;
using Talretec.Util;
using System.IO;
using System.Windows;
using Talretec.Controls;
using System.Windows.Controls;
using System.Net;
using System.Xml.XPath;
using System.Net.Cache;
using Talretec.Controls.Manager;

namespace Talretec.Controls.AppDownload
{
	/// <summary>
	/// Plain data holder for one downloadable product.
	/// </summary>
	public class AppInfo
	{
		string m_currentVersion;
		string m_updateVersion;
		string m_updateUrl;
		string m_Index;

		String m_product = "";

		public AppInfo() { }

		public string Product
		{
			get
			{
				return m_product;
			}

			set
			{
				m_product = value;
			}
		}

		public string UpdateURL
		{
			get
			{
				return m_updateUrl;
			}

			set
			{
				m_updateUrl = value;
			}
		}

		public string UpdateVersion
		{
			get
			{
				return m_updateVersion;
			}

			set
			{
				m_updateVersion = value;
			}
		}

		public string CurrentVersion
		{
			get
			{
				return m_currentVersion;
			}

			set
			{
				m_currentVersion = value;
			}
		}

		public string DownloadIndex
		{
			get { return m_Index; }
			set { m_Index = value; }
		}

		/// <summary>
		/// The launcher item the download was asked for; its progress and state follow it.
		/// </summary>
		public AppData Data { get; set; }
	}

	public class AppsDownloadClient : DownloadClient
	{
		AppInfo m_target = null;        //m_targetUrl 참조

		public AppsDownloadClient(AppInfo target)
			: base(null)
		{
			if (target != null) m_targetUrl = target.UpdateURL;

			m_target = target;

		}
		
		public bool Complete
		{
			get
			{
				// True when "<Product>_Setup.exe" exists in the download directory. For example,
				// product "Viewer" gives "Viewer_Setup.exe".
				var dirPath = Path.Combine(AppInfoConstants.AppDownloadDir, m_target.Product + "_Setup.exe");

				return System.IO.File.Exists(dirPath);
			}
		}
		//특정 App의 Setup 파일만 다운.
		public HttpStatusCode? DownloadApps(AppData data)
		{ // AppLauncher.exe는 단일 스레드에서 동작 하므로 IsCancel은 변하지 않으니 UI Event를 발생 시켜서 수행

			if (m_target == null) return null;

			// The abort flag is checked again between each step, so a cancel raised from UI events
			// stops the download before the next step starts.
			if (data.IsDownloadAbort) return null;
			
			//프로덕트 정보
			var productDir = Path.Combine(AppInfoConstants.AppDownloadDir, m_target.Product + "_Setup.exe");

			//Download 경로를 대입
			m_localFilePath = productDir;
			// An existing setup file of the same name is overwritten.
			m_downloadOption = DownloadClient.DownloadOption.OverwriteFile;

			Int64 beforeSize = 0;
			Int64 afterSize = 0;
			PrepareFile(out beforeSize);

			if (data.IsDownloadAbort) return null;

			//다운로드를 받기 전 사이즈 체크 및 캔슬 처리.
			HttpStatusCode? res = PrepareDownload(beforeSize, ref afterSize);

			// No status from PrepareDownload means the download is not attempted. The returned
			// status comes from PrepareDownload, not from DownloadToFile.
			if (!res.HasValue) return null;

			if (data.IsDownloadAbort) return null;

			//프로그레스 초기화.
			LauncherManager.ProgressValue(data, 0, 100,2);
			// 타깃폴더에 파일 다운
			DownloadToFile(data, out afterSize);

			return res;
		}

	}
}
