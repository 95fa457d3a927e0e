/*
 * Works out where to get an installable or delta package for one product and whether it should be
 * updated. The constructor reads the package XML in a fixed order to set the new version, setup
 * and delta paths and the release and always-update policies. Later, VerifyConfig downloads the
 * product's job XML through a protocol, builds a JobFile from it and hands it to GetUpdateFile.
 * GetUpdateFile then turns the job's entries into server paths for m_setupPath and m_deltaPath.
 * The public fail flags tell the caller which step made VerifyConfig return false.
 */
using System;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;
using System.Resources;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace EvriLor.Update.UpdateControl.Filter.Delta
{
	//====================================================
	// 제품 정보를 관리한다.
	//====================================================
	internal class DeltaProductItem : ProductItemBase
	{
		/// <summary>
		/// Set only by InitializeByProgress: true when the caller asked for the new delta and the
		/// product is not installed.
		/// </summary>
		private bool m_newRelease;
		private bool m_alwaysUpdate;
		private bool m_progressNewDelta;
		private bool m_known_latest = false;
		/// <summary>
		/// VerifyConfig clears all three flags first, so they describe only its latest call; a held
		/// hotfix sets at most m_fail_by_protocol.
		/// </summary>
		public bool m_network_fail;
		public bool m_download_fail;
		public bool m_fail_by_protocol;

		/// <summary>
		/// The order matters: SetAlwaysUpdate runs after SetNewFileVersion so that, for an
		/// installed product, its setup and delta values replace those set earlier.
		/// </summary>
		public DeltaProductItem(string productName, string path, bool progressNewDelta)
			: base(productName, path)
		{
			SetNewFileVersion(path);
			InitializeByProgress(progressNewDelta, path);
			SetAlwaysUpdate(path);
		}

		public override bool IsNewReleae()
		{
			return m_newRelease;
		}

		public override bool IsAlwaysUpdate()
		{
			return m_alwaysUpdate;
		}

		public override string ToString()
		{
			string newVersion = String.Format(@"ProductName:({0}), NewVersion:({1}), NewDeltaPath:({2}), SetupPath:({3})", m_productName, m_newVersion, m_newDeltaPath, m_setupPath);
			return newVersion;
		}

		//====================================================
		// 제품 설치 파일의 버전을 가져온다.
		//====================================================
		private void SetNewFileVersion(string path)
		{
			string package = XmlManager.getAttribute(Xml._XmlPackage.ContentPath, Xml._XmlPackage.Attribute.Package.ToString());
			Int32 siTotalCount = int.Parse(XmlManager.getAttribute(Xml._XmlPackage.ContentPath, Xml._XmlPackage.Attribute.SiTotalCount.ToString()));
			//delta
			m_newVersion = XmlManager.getAttribute(Xml._XmlPackage.ContentPath + "/" + Xml._XmlPackage.Tag.Product.ToString() + "/" + m_xmlName, Xml._XmlPackage.Attribute.NewVersion.ToString());

			//setup path
			m_setupPath = XmlManager.getAttribute(Xml._XmlPackage.ContentPath + "/" + Xml._XmlPackage.Tag.Product.ToString() + "/" + m_xmlName, Xml._XmlPackage.Attribute.Setup.ToString());

			// The product name is used for both levels, so product "Foo" is looked up at
			// "Main/History/Foo/Foo".
			string hist_path = string.Format("Main/History/{0}/{1}", m_productName, m_productName);

			string filename = XmlManager.getAttribute(hist_path, Xml._XmlPackage.Attribute.FileName.ToString());
			// An empty FileName leaves m_newDeltaPath as it was.
			if (filename.Length != 0)
			{
				m_newDeltaPath = filename;
			}
		}

		//====================================================
		// 업데이트 시작 비율에 따라서 업데이트 정책을 명시한다.
		//====================================================
		private void InitializeByProgress(bool progressNewDelta, string path)
		{
			// m_installed is not set in this class; it must be set by the base constructor before
			// this runs.
			if (progressNewDelta == true && !m_installed)
			{
				m_newRelease = true;
			}
			else
			{
				m_newRelease = false;
			}
		}

		//====================================================
		// 업데이트의 형식을 확인한다.
		//====================================================
		private void SetAlwaysUpdate(string path)
		{
			string setup = XmlManager.getAttribute(Xml._XmlPackage.ContentPath + "/" + Xml._XmlPackage.Tag.Product.ToString() + "/" + m_xmlName, Xml._XmlPackage.Attribute.Setup.ToString());
			string delta = XmlManager.getAttribute(Xml._XmlPackage.ContentPath + "/" + Xml._XmlPackage.Tag.Product.ToString() + "/" + m_xmlName, Xml._XmlPackage.Attribute.Delta.ToString());
			// For a product that is not installed, m_alwaysUpdate keeps its default of false and
			// the paths are left alone.
			if (m_installed == true)
			{
				m_alwaysUpdate = true;
				// The paths are replaced only when both attributes are non-empty; one without the
				// other changes nothing.
				if ((setup.Length != 0) && (delta.Length != 0))
				{
					m_setupPath = setup;
					m_deltaPath = delta;
				}
			}
		}

		//====================================================
		// 파일명이 _Job 로 끝나는지 확인한다.
		// 예: xxx.0.0.0.91_Job.xml   xxx.0.0.0.91_Job.cab 
		// 예: xxx_$&_4.0.0.0.92_Job.xml   xxx_$&_4.0.0.0.92_Job.cab 
		// 예: xxx.7,0,0,118_Job.xml   xxx.7,0,0,118_Job.cab 
		// 예: xxx_$&_product_7,0,0,143_Job.xml   xxx_$&_product_7,0,0,143_Job.cab 
		// 즉, 끝이 .x 또는 _x 로 끝으면 된다.
		//====================================================
		private bool IsFileNameEndWithVersion(string jobpath)
		{
			bool ret = false;
			int __job;
			string filename_only;
			string extension_only;

			filename_only = Path.GetFileNameWithoutExtension(jobpath);
			__job = filename_only.LastIndexOf("_Job");

			if (__job >= 0)
			{
				extension_only = filename_only.Substring(0, __job);
			}
			else
			{
				extension_only = String.Empty;
			}

			if ((extension_only.EndsWith(".0") || extension_only.EndsWith("_0"))
				|| (extension_only.EndsWith(".1") || extension_only.EndsWith("_1"))
				|| (extension_only.EndsWith(".2") || extension_only.EndsWith("_2"))
				|| (extension_only.EndsWith(".3") || extension_only.EndsWith("_3"))
				|| (extension_only.EndsWith(".4") || extension_only.EndsWith("_4"))
				|| (extension_only.EndsWith(".5") || extension_only.EndsWith("_5"))
				|| (extension_only.EndsWith(".6") || extension_only.EndsWith("_6"))
				|| (extension_only.EndsWith(".7") || extension_only.EndsWith("_7"))
				|| (extension_only.EndsWith(".8") || extension_only.EndsWith("_8"))
				|| (extension_only.EndsWith(".9") || extension_only.EndsWith("_9"))
				)
			{
				ret = true;
			}
			return ret;
		}

		//====================================================
		// 취합 Job 파일에서 업데이트 받을 파일을 확인한다.
		//====================================================
		private bool GetUpdateFile(Protocol.ProtocolBase protocol, string productName, _IniPackage.Section phase, JobFile artifact)
		{
			UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Entering DeltaProductItem.GetUpdateFile().", UpdateServerResult.OK);
			bool result = true; //Have or not

			// item 안에 Job파일 존재 여부 확인
			// JobFile에서 Setup 존재 여부 확인
			//없으면 error
			if (m_isPackageJob == false)
			{
				// For a product that is not a package job, nothing is checked and neither path is
				// changed.
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Leaving DeltaProductItem.GetUpdateFile(). m_isPackageJob == false.", UpdateServerResult.OK);
				return true;
			}

			_JobContext jobContext;
			if (artifact.IsPackageJob == true)
			{
				// The setup path is built under the Main section of the CDN no matter which phase
				// was passed in.
				if (artifact.GetUpdateArtifact(phase, m_productName, "", "", _JobReference.Milestone.None, out jobContext) == true)
				{
					m_setupPath = Path.Combine(protocol.GetCdnPath(), _IniPackage.Section.Main.ToString()) + "/" + jobContext.setup;                    
					UpdateLog.WriteLog(UpdateConfig.m_debugMode, string.Format("DEBUG: Leaving DeltaProductItem.GetUpdateFile(). m_setupPath:{0}.", m_setupPath), UpdateServerResult.OK);
				}
				else
				{
					UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: in DeltaProductItem.GetUpdateFile(). JobReference GetSetupInfo() == false", UpdateServerResult.OK);
					return false;
				}
			}

			//Setup.xml 안에  Setup  Delta 파일 존재 확인,
			//없으면 item 리스트 추가 
			_SetupFile setup = new _SetupFile(productName);

			// productName builds the _SetupFile, while m_productName is used for the lookup and
			// for the delta path.
			if (setup.VerifyFilename(protocol, artifact, m_productName, phase) == true)
			{
				m_deltaPath = Path.Combine(protocol.GetCdnPath(), phase.ToString(), m_productName) + "/" + setup.DeltaFile;
			}
			else
			{
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Leaving DeltaProductItem.GetUpdateFile(). setup.VerifyFilename() == false", UpdateServerResult.OK);
				// On failure m_deltaPath still gets a local name built from the new version and
				// the product, e.g. "1.2.3" and "Foo" give "1.2.3_Foo.cab", yet false is returned.
				result = false;

				// TALRETEC 셀프 업데이트 에러 메시지: 셀프 업데이트를 시도하지만 Update를 폴더를 삭제하기 때문에 UpdateResult파일을 쓸 수 없다. => 설치 안됨 으로 나온다.
				m_deltaPath = this.GetNewVersion().ToString().Trim() + @"_" + m_productName + ".cab";
			}

			UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Leaving DeltaProductItem.GetUpdateFile().", UpdateServerResult.OK);

			return result;
		}

		//====================================================
		// 취합 Job 파일에서 업데이트 받을 파일을 확인한다.
		//====================================================
		public bool VerifyConfig(Protocol.ProtocolBase protocol)
		{
			UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Entering ProductItem.VerifyConfig()", UpdateServerResult.OK);

			m_network_fail = false;
			m_download_fail = false;
			m_fail_by_protocol = false;

			if (protocol == null)
			{
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: in ProductItem.VerifyConfig(). protocol == null", UpdateServerResult.OK);
				m_network_fail = true;
				return false;
			}

			JobFile job = null;
			UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: in ProductItem.VerifyConfig(). m_xmlName == Job", UpdateServerResult.OK);


			// A job XML that is already in the download folder ends the check here, so
			// GetUpdateFile is not called and the paths keep their constructor values.
			if (File.Exists(m_downloadXmlPath + m_productName + @"\" + m_xmlName) == true)
			{
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, String.Format("DEBUG: Leaving ProductItem.VerifyConfig(). {0} is already downloaded.", m_xmlName), UpdateServerResult.OK);
				return true;
			}

			if (!DownloadXml(protocol))
			{
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: in ProductItem.VerifyConfig(). DownloadXml() == false", UpdateServerResult.OK);
				m_download_fail = true;
				return false;
			}
			// The job is read from the JobPatch section, while the update files below are looked
			// up in Patch.
			job = new JobFile(protocol, _IniPackage.Section.JobPatch, m_productName, m_xmlName, m_downloadXmlPath, m_hotfixTarget);
			if (m_hotfix)
			{
				// When every entry in the job's GateBlck is a file the hotfix deletes, only
				// deletion is needed. "HotFixDelete.cab" lasts only when GetUpdateFile returns
				// early for a product that is not a package job; otherwise GetUpdateFile sets
				// m_deltaPath again.
				if (m_hotfixDeleteCount == job.GateBlck.Count)
				{
					UpdateLog.WriteLog(true, string.Format("HotFix Delete File:({0}) dcount:({1}) fcount:({2})", m_productName, m_hotfixDeleteCount, job.GateBlck.Count));
					//이미 존재해서 삭제만 수행하면 되는 상황
					m_deltaPath = "HotFixDelete.cab";
				}
				else
				{
					// The hotfix is held back by clearing m_release; only a failure in the job
					// file itself is reported, through m_fail_by_protocol.
					m_deltaPath = null;

					//업데이트를 보류 하자
					m_release = false;
					if (job.m_fail_by_job_file)
					{
						m_fail_by_protocol = true;
					}
					return false;
				}
			}

			// Any failure here is reported as a download failure, even when GetUpdateFile has
			// already filled in a fallback delta name.
			if (!GetUpdateFile(protocol, m_productName, _IniPackage.Section.Patch, job))
			{
				UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: in ProductItem.VerifyConfig(). GetUpdateFile() == false", UpdateServerResult.OK);
				m_download_fail = true;
				return false;
			}

			UpdateLog.WriteLog(UpdateConfig.m_debugMode, "DEBUG: Leaving ProductItem.VerifyConfig()", UpdateServerResult.OK);

			return true;
		}
	}
}
