/*
 * Builds the update state of one delta-package product from the version XML and the machine
 * registry, then checks the server for the files to download. The constructor runs its Set readers
 * in a fixed order, and later readers depend on earlier ones: SetUpdateType reads the m_installed
 * value left by SetRegistryInfo. It then settles selection and visibility from the flags those
 * readers set. VerifyConfig walks the main and delta phase folders through VerifyUpdateFile. That
 * method downloads each phase's cab, adds up the listed file counts and sizes, and moves
 * m_endDeltaIndex to the last delta found. The public failure flags tell the owning list why
 * verification failed.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Windows;

using Microsoft.Win32;
using System.Windows.Interop;

using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl.Filter.Delta
{
    // 델타 패키지용 상품 정보를 생성한다.
    internal class DeltaProductItem : IPrdocutItemBase
    {
        /// <summary>
        /// Starts from the XML UserSelect option, then the constructor's new-release, always-update
        /// and addition rules override it.
        /// </summary>
        bool m_userSelect = false;  
        bool m_installed = false;
        bool m_newRelease = false;
        
        bool m_SelfUpdate = false;
        bool m_alwaysUpdate = false;
        bool m_addition = false;
        
        string m_productName = string.Empty;
        string m_name = string.Empty;
        string m_installedPath = string.Empty;
        string m_oldVersion = string.Empty;
        string m_newVersion = string.Empty;
        
        Uri m_updateInfoUri = null;
        bool m_show = true;
        /// <summary>
        /// Delta indexes are stored one above the delta folder number, and 0 stands for the main
        /// phase: End=Delta3 is stored as 4. The non-Org getters convert back to folder numbers.
        /// </summary>
        int m_beginDeltaIndex = 0;
        int m_endDeltaIndex = 0;
        string m_project = string.Empty;
        string m_updateinfo = string.Empty;

        /// <summary>
        /// Both totals grow on every successful VerifyUpdateFile call, so together they cover all
        /// verified phases.
        /// </summary>
        int m_downloadCount = 0;
        long m_downloadSize = 0;

        bool m_enableRemoveMark = false;

        /// <summary>
        /// VerifyConfig and VerifyUpdateFile set these flags; the owning list reads them to tell a
        /// network failure from a download failure.
        /// </summary>
        public bool m_network_fail = false;
        public bool m_download_fail = false;

        public DeltaProductItem(  string productName
                                , int beginDeltaIdx
                                , string path
                                )
        {
            

            m_productName = productName;

            // SetRegistryInfo must run before SetUpdateType, because an Update=New type only marks
            // a new release while m_installed is still false.
            SetRegistryInfo(path);
            SetName(path);
            SetNewFileVersion(path);
            SetSelfUpdate(path);
            SetProject(path);
            SetUpdateType(path);
            SetShow(path);
            SetDeltaIndex(path);
            SetEnableUserSelect(path);
            SetUpdateInfo(path);
            SetUpdateInfoUrl(path);

            // The rules apply in order. A new release that is not installed is preselected.
            // Always-update clears selection. Any selected item is shown. An Addition item is
            // selected and shown whatever the earlier rules decided. For example, Update=Always
            // with UserSelect enabled ends with m_userSelect false.
            if( m_newRelease == true && m_installed == false )
            {
                m_userSelect = true;
            }
            if( m_alwaysUpdate == true )
            {
                m_userSelect = false;
            }
            if( m_userSelect == true )
            {
                m_show = true;
            }

            if( m_addition == true)
            {
                m_userSelect = true;
                m_show = true;
            }


            // When the product-level lookup found no installed path and the product is neither
            // installed nor a new release, the package-level registry Path is used instead.
            if(m_installedPath == string.Empty)
			{
				if(m_newRelease == false && m_installed == false)
				{
					string strPackageName = null;

					strPackageName = XmlManager.getAttribute("Main/VersionInfo" ,"Package",path);

					RegistryKey rk = null;
					RegistryConfig.OpenUpdateHKLM(ref rk,strPackageName);

					if(rk != null)
					{
						object o = rk.GetValue( _RegistryProduct.Key.Path.ToString());
						if( o != null)
						{
							m_installedPath = o.ToString();
						}

						rk.Close();
					}

				}
			}
			
        }

        public virtual string GetProductName()
        {
            return m_productName;
        }

        public virtual bool IsEnableUserSelect()
        {
            return m_userSelect;
        }

        public virtual int GetBeginDeltaIndex()
        {
            // Converts the stored begin back to a folder number, clamped at 0: a stored 4 gives 3,
            // and a stored 0 (main) gives 0.
            int nReturn = m_beginDeltaIndex - 1;
            if(nReturn < 0)
            {
                nReturn = 0;
            }
            return nReturn;
        }

        public virtual int GetEndDeltaIndex()
        {
            // There is no clamp here, so a stored end of 0 gives -1.
            return m_endDeltaIndex - 1;
        }

        /// <summary>
        /// The Org getters return the raw stored values, one above the folder number.
        /// </summary>
        public virtual int GetBeginDeltaOrgIndex()
        {
            return m_beginDeltaIndex;
        }

        public virtual int GetEndDeltaOrgIndex()
        {
            return m_endDeltaIndex;
        }


        public virtual string GetProject()
        {
            return m_project;
        }

        /// <summary>
        /// True only when begin stayed 0. That happens when XML Begin equals the project, or has no
        /// number after the Delta prefix, and the registry held no matching installed delta.
        /// </summary>
        public virtual bool IsPossibleMain()
        {
            if(m_beginDeltaIndex == 0)
            {
                return true;
            }

            return false;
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

        public virtual void EnableRemoveMark(bool enable)
        {
            m_enableRemoveMark = enable;
        }

        public virtual bool IsRemoveMark()
        {
            return m_enableRemoveMark;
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

        public virtual bool IsShowItem()
        {
            return m_show;
        }

        public virtual string GetUpdateInfo()
        {
            return m_updateinfo;
        }

        public virtual bool IsAddition()
        {
            return m_addition;
        }

        public virtual Uri GetUpdateInfoUri()
        {
            return m_updateInfoUri;
        }
        
        public virtual string GetOldVersion()
        {
            return m_oldVersion;
        }

        public virtual string GetNewVersion()
        {
            return m_newVersion;
        }

        public virtual bool GetSelfUpdate()
        {
            return m_SelfUpdate;
        }

        //////////////////////////////
        // Private Function...
        private void SetDeltaIndex(string path)
        {
            string oldVer;
            // Begin and End are either the project name itself, which marks a new release, or the
            // Delta prefix followed by a number.
            string project = XmlManager.getAttribute("Main/Product/" + m_productName, "Project", path);
            var strDelta = _IniPackage.Key.Delta.ToString();
            m_beginDeltaIndex = 0;

            string newVer = XmlManager.getAttribute("Main/Product/" + m_productName, "End", path);
            // Examples: End=Delta5 gives 6, and End equal to Project gives 0. The same rule is
            // applied again at the end of the method.
            m_endDeltaIndex = (newVer == project) ? 0 : int.Parse(newVer.Substring(strDelta.Length)) + 1;

            oldVer = XmlManager.getAttribute("Main/Product/" + m_productName, "Begin", path);
            // Example: Begin=Delta2 gives 3. A Begin no longer than the prefix leaves 0.
            if (oldVer == project)
            {			// 신규출시 상품 처리
                m_beginDeltaIndex = 0;
            }
            else if (strDelta.Length < oldVer.Length)
            {
                m_beginDeltaIndex = int.Parse(oldVer.Substring(strDelta.Length)) + 1;
            }

            string package = XmlManager.getAttribute("Main/VersionInfo", "Package", path);
            
            if (package != string.Empty)
            {
                string name = package + "\\" + m_productName;
                RegistryKey hKey = null;

                RegistryConfig.OpenUpdateHKLM(ref hKey, package + "\\" + m_productName);
                if (hKey != null)
                {
                    object objValue = hKey.GetValue(_RegistryProduct.Key.Project.ToString());
                    // The registry's installed delta only counts when its stored Project matches
                    // the XML project. Example: XML Begin=Delta2 (stored 3) with registry Delta=4
                    // gives 5, so checking starts at Delta5. A registry value of 1 changes
                    // nothing.
                    if (objValue != null && objValue.ToString() == project)
                    {
                        objValue = hKey.GetValue(_RegistryProduct.Key.Delta.ToString());
                        if (objValue != null)
                        {
                            int deltaVal = int.Parse(objValue.ToString());
                            if (m_beginDeltaIndex <= deltaVal)
                            {
                                m_beginDeltaIndex = deltaVal + 1;
                            }
                        }
                    }

                }
            }

            oldVer = XmlManager.getAttribute("Main/Product/" + m_productName, "End", path);
			if (oldVer == project)
			{			// 신규출시 상품 처리
				m_endDeltaIndex = 0;
			}
			else if (strDelta.Length < oldVer.Length)
			{
				m_endDeltaIndex = int.Parse(oldVer.Substring(strDelta.Length)) + 1;
			}
		}
        
		void SetEnableUserSelect(string path)
        {
            var strOption = XmlManager.getAttribute("Main/Product/" + m_productName, "UserSelect", path);
            // Only the exact Disable value turns selection off; an empty or any other value
            // enables it.
            m_userSelect = (_IniPackage.Value.Disable.ToString() == strOption) ? false : true;
        }

        void SetRegistryInfo(string path)
        {
            string package;
            RegistryKey hKey = null;
		
		    package = XmlManager.getAttribute("Main/VersionInfo","Package",path);
            RegistryConfig.OpenUpdateHKLM(ref hKey, package+"\\"+m_productName);

            // A product counts as installed only when its key has a FilePath and that file exists.
            // Otherwise the method returns before any path is read, leaving m_installedPath empty
            // for the constructor's fallback.
            if (hKey != null)
		    {
			    object objValue = hKey.GetValue(_RegistryProduct.Key.FilePath.ToString());
			    if (objValue != null)
			    {
                    if (SetFileVersionInfo(path, objValue.ToString()) == true)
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
                objValue = hKey.GetValue(_RegistryProduct.Key.Path.ToString());
                if (objValue != null)
                {
                    string strPath = objValue.ToString();
                    m_installedPath = "";
                    // A path mentioning a fonts folder gets a further check. If it also contains
                    // the system font folder or a Windows folder name, the package-level Path is
                    // preferred, and the product's own path is used only when that value is
                    // absent.
                    if (strPath.Contains("Fonts") || strPath.Contains("FONTS") || strPath.Contains("fonts"))
                    {
                        var strSysFontPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
						if( (strPath.Contains(strSysFontPath) || strPath.Contains("WINDOWS") || strPath.Contains("Windows") || strPath.Contains("windows")))
                        {
							RegistryKey rk = null;
							RegistryConfig.OpenUpdateHKLM(ref rk, package);

							if(rk != null)
							{
								object o = rk.GetValue( _RegistryProduct.Key.Path.ToString());
								if( o != null)
							    {
									m_installedPath = o.ToString();
								}
							}

                            if(m_installedPath == "")
	                        {
		                        m_installedPath = strPath;
	                        }

							rk.Close();
						}
						else
						{
							m_installedPath = strPath;
						}
					}
                    else
                    {
						m_installedPath = strPath;
                    }
					
                }
                else
                {
                    // Without a product-level Path, the package-level Path is used if it exists.
                    RegistryKey rk = null;
					RegistryConfig.OpenUpdateHKLM(ref rk, package);

					if(rk != null)
					{
						object o = rk.GetValue( _RegistryProduct.Key.Path.ToString());
						if( o != null)
						{
							m_installedPath = o.ToString();
						}

						rk.Close();
					}
                }

                hKey.Close();
            }
            else
            {
                m_installed = false;
            }
        }

        bool SetFileVersionInfo(string path, string filePath)
        {
            // Returns false only when the file does not exist. A file with no version resource
            // still counts as installed, with old version "0".
            FileInfo fi = new FileInfo(filePath);
            
            if (fi.Exists)
            {
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(fi.FullName);

                if (fvi.FileVersion == null)
                {
                    m_oldVersion = "0";
                    m_newVersion = XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
                    return true;
                }

                m_oldVersion = fvi.FileVersion;
                m_oldVersion = m_oldVersion.Replace(",", ".");
                m_oldVersion = m_oldVersion.Replace(" ", "");
                m_newVersion = XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
            }
            else
            {
                return false;
            }

            return true;
        }

      void SetProject(string path)
        {
            m_project = XmlManager.getAttribute("Main/Product/" + m_productName, "Project", path);
        }
        void SetName(string path)
        {
            string package;
            RegistryKey hKey = null;

            package = XmlManager.getAttribute("Main/VersionInfo", "Package", path);
            RegistryConfig.OpenUpdateHKLM(ref hKey, package + "\\" + m_productName);

            object objValue = null;
            string name = string.Empty;
            // The display name is only looked up when the product key exists. Otherwise, or when
            // no name value is found, the product name is used.
            if (hKey != null)
            {
                // NorthAmerica 값은 HKLM 에 있으므로 바로 읽고, 이후 분리해서 처리한다.
                // Name_Enu, Name 값을 가지고 있기때문에 OS 언어에 따라 분기
                RegistryKey sKey = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\ExecuteOption130");
                if (sKey != null)
                {
                    // Any NorthAmerica value selects the English name, whatever its content.
                    objValue = sKey.GetValue("NorthAmerica");
                }

                if (objValue != null)
                {
                    name = "Name_Enu";
                }
                else
                {
                    RegistryKey talretecLocale = Registry.CurrentUser.OpenSubKey(@"Software\TALRETEC\Global Settings\13.0\User Locales");
                    RegistryKey talretecLocaleLM = Registry.LocalMachine.OpenSubKey(@"Software\TALRETEC\Global Settings\13.0\User Locales");
                    object objLocale = null;
                    object objLocaleLM = null;

                    CultureInfo ci = CultureInfo.InstalledUICulture;   // OS 언어 읽어오기..

                    if (talretecLocale != null)
                    {
                        objLocale = talretecLocale.GetValue("LCID");
                    }

                    if (talretecLocaleLM != null)
                    {
                        objLocaleLM = talretecLocaleLM.GetValue("LCID");
                    }


                    int nLocale = 0;
                    // The locale is taken from the per-user setting first, then the machine
                    // setting, then the OS UI culture.
                    if (objLocale == null && objLocaleLM == null)
                    {
                        nLocale = ci.LCID;
                    }
                    else if (objLocale != null)
                    {
                        // Unboxing requires the registry value to be a DWORD, stored as int; any
                        // other type throws InvalidCastException.
                        nLocale = (int)objLocale;
                    }
                    else
                    {
                        nLocale = (int)objLocaleLM;
                    }
                    // Only 1033 selects Name_Enu; every other locale uses Name.
                    switch (nLocale)
                    {
                        case 1033:      // en-US
                            name = "Name_Enu";
                            break;
                        case 1042:      // ko-KR
                        default:
                            name = "Name";
                            break;
                    }
                }

                // If the locale-specific value is absent, the plain Name value is tried next.
                objValue = hKey.GetValue(name);
				if (objValue != null)
				{
					m_name = objValue.ToString();
				}
				else
				{
					objValue = hKey.GetValue("Name");
					if (objValue != null)
					{
						m_name = objValue.ToString();
					}
				}

				hKey.Close();
            }

            if (m_name.Length == 0)
            {
                m_name = m_productName;
            }
        }
        
        void SetNewFileVersion(string path)
        {
            // This replaces any m_newVersion set by SetFileVersionInfo, though both read the same
            // NewVersion attribute.
            m_newVersion = XmlManager.getAttribute("Main/Product/" + m_productName, "NewVersion", path);
        }

        void SetSelfUpdate(string path)
        {
            string selfUpdate = XmlManager.getAttribute("Main/Product/" + m_productName, "SelfUpdate", path);
            // The comparison with the True value name is exact and case-sensitive.
            m_SelfUpdate = (_IniPackage.Value.True.ToString() == selfUpdate) ? true : false;
        }

        void SetUpdateType(string path)
        {
            m_alwaysUpdate = false;

            string type = XmlManager.getAttribute("Main/Product/" + m_productName, "Update", path);
            // An installed product with Update=New ends up neither always-update nor a new
            // release.
            if (type.Length > 0)
            {
                if (_IniPackage.Value.Always.ToString() == type)
                {
                    m_alwaysUpdate = true;
                }
                else if (_IniPackage.Value.New.ToString() == type)
                {
                    m_alwaysUpdate = false;
                    if (m_installed == false)
                        m_newRelease = true;
                }
                else if (_IniPackage.Value.Addition.ToString() == type)
                {
                    m_addition = true;
                }
            }
        }
        
        void SetShow(string path)
        {
            m_show = true;

            string strShow = XmlManager.getAttribute("Main/Product/" + m_productName, "Show", path);
            if (strShow.Length > 0)
            {
                // The comparison ignores case; only a value matching False hides the item, and an
                // empty or any other value shows it.
                if (_IniPackage.Value.False.ToString().ToLower() == strShow.ToLower())
                {
                    m_show = false;
                }
            }
        }

        void SetUpdateInfo(string path)
        {
            m_updateinfo = "";

            string info = XmlManager.getAttribute("Main/Product/" + m_productName, "UpdateInfo", path);
            if (info.Length > 0)
            {
                m_updateinfo = info;
            }
        }

        void SetUpdateInfoUrl(string path)
        {
            string strUri = XmlManager.getAttribute("Main/Product/" + m_productName, "Information", path);
            if (strUri != string.Empty)
            {
                // A relative or malformed URL leaves m_updateInfoUri null instead of throwing.
                Uri.TryCreate(strUri, UriKind.Absolute, out m_updateInfoUri);
            }
        }

        public bool VerifyConfig(ProtocolBase protocol)
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering DeltaProductItem.VerifyConfig()", UpdateServerResult.OK);
   
            // The flags are cleared first so results from an earlier call don't carry over. A null
            // protocol is reported as a network failure.
            m_network_fail = false;
            m_download_fail = false;
            if (protocol == null)
            {
                UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyConfig(). protocol == null", UpdateServerResult.OK);
                m_network_fail = true;
                return false;
            }

            // begin is the folder number of the last delta not needed, or 0, and end is the
            // highest folder number. Example: stored begin 5 and end 7 give begin 4 and end 6, so
            // Delta5 and Delta6 are checked.
            int begin = GetBeginDeltaIndex();
            int end = m_endDeltaIndex - 1;
            string phase = string.Empty;

            // 메인 존재 여부 체크
            if (IsPossibleMain() == true)
            {
                if (VerifyUpdateFile(protocol, _IniPackage.Section.Main.ToString()) == false)
                {
                    UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyConfig(). VerifyUpdateFile() == false", UpdateServerResult.OK);
                    return false;
                }

                // The main phase is checked first and any failure there returns false at once. If
                // it passes and no delta range lies beyond it, the main phase alone is enough.
                if (end <= begin)
                {
                    return true;
                }
            }

            bool bDeltaExist = false;
            // Each delta found moves m_endDeltaIndex to one above it, so after the loop the end
            // marks the last delta present. A missing delta is skipped and does not stop the loop.
            // m_download_fail ends up reflecting the last failing phase, because a missing-file
            // result sets it back to false.
            while (begin < end)
            {
                begin++;
                phase = string.Empty;
                phase += string.Format("{0}{1}", _IniPackage.Key.Delta, begin);
                if (VerifyUpdateFile(protocol, phase) == true)
                {
                    m_endDeltaIndex = begin + 1;
                    bDeltaExist = true;
                }
            }

            // The item fails when no delta in the range is found, even if the main phase passed
            // above.
            if (bDeltaExist == true)
            {
                return true;
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving DeltaProductItem.VerifyConfig()", UpdateServerResult.OK);
            return false;
        }

        bool VerifyUpdateFile(ProtocolBase protocol, string phase)
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering DeltaProductItem.VerifyUpdateFile().", UpdateServerResult.OK);
   
            // Every phase downloads to the same temp file, so any earlier phase's cab is deleted
            // first.
            string tempDir = Util.Path.GetDownloadTempPath();
            Util.Path.AddBackslash(ref tempDir);
            tempDir = tempDir + "PrepareTemp\\" + m_productName + ".cab";
            UpdateServerResult ret;

            if(File.Exists(tempDir) == true)
            {
                File.Delete(tempDir);
            }

            protocol.SetSubDirectory(phase);

            ret = protocol.DownloadFile(m_productName + ".cab", tempDir);
            if (ret != UpdateServerResult.OK)
            {
                // A missing cab is treated as an ordinary miss and clears the download-fail flag;
                // any other download error sets it.
                if(ret == UpdateServerResult.Error_No_Exists_File)
                {
                    UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). protocol.DownloadFile() == UpdateServerResult.Error_No_Exists_File", UpdateServerResult.OK);
                    m_download_fail = false;
                }
                else
                {
                    UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). protocol.DownloadFile() != UpdateServerResult.OK", UpdateServerResult.OK);
                    m_download_fail = true;
                }
                return false;
            }

            string key = protocol.GetKey();
            XmlManager.addXml(tempDir, key);
            long downloadSize = 0;
            // Each Main/DownLoad node in the downloaded cab names one file of this phase, which is
            // checked on the server as product/name.
            XmlNodeList nodes = XmlManager.getNodes("Main/DownLoad", tempDir);
            foreach (XmlNode node in nodes)
            {
                long fileSize = 0;
                string name = XmlManager.getAttribute(node, "Name");

                string dir = string.Format("{0}/{1}", GetProductName(), name);
                // One fixed path skips the server check and adds a size of 0. Every other file
                // must be reported as existing, and a "false" or "error" result fails the whole
                // phase.
                if (dir != "TalretecUpdate/TalretecUpdate.cab")
                {
                    if (protocol.IsExist(dir, out fileSize) == "false")
                    {
                        UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). protocol.IsExist() == false", UpdateServerResult.OK);
                        m_download_fail = true;
                        return false;
                    }
                    else if (protocol.IsExist(dir, out fileSize) == "error")
                    {
                        UpdateLog.WriteLog(true, "DEBUG: in DeltaProductItem.VerifyUpdateFile(). protocol.IsExist() == error", UpdateServerResult.OK);
                        m_download_fail = true;
                        return false;
                    }
                }
                downloadSize += fileSize;

                // For a self-update product, the static self-update URI is overwritten for each
                // file, so it ends as the last file listed.
                if (m_SelfUpdate == true)
                {
                    UpdateMain.m_SelfUpdateUri = dir;
                }
            }

            // The count and size are only added once every file in the phase has passed; a failing
            // phase adds nothing.
            m_downloadCount = m_downloadCount + nodes.Count;
            m_downloadSize = m_downloadSize + downloadSize;

            UpdateLog.WriteLog(true, "DEBUG: Leaving DeltaProductItem.VerifyUpdateFile().", UpdateServerResult.OK);
            return true;
        }
    }
}
