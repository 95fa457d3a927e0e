/*
 * Models one product from an old-style package INI by combining the INI section named after the
 * product with that product's update registry key. The constructor reads the registry install
 * state first, then the INI settings. It then resolves the selection and show flags by a fixed
 * order of precedence. VerifyConfig, used by OldProductList, accepts the product only if the INI
 * product version is above the registry one. It also requires that every file listed in the
 * product's own INI exists on the server. Along the way it accumulates the download count and
 * total size.
 */
namespace Talretec.Update.Filter.Old
{
	#region OldProductItem : IPrdocutItemBase
	internal partial class OldProductItem : IPrdocutItemBase
	{
		public int ProductVersion { get; protected set; } = 0;
		
		private string m_productName = string.Empty;
		private string m_name = string.Empty;
		private string m_installedPath = string.Empty;
		private string m_oldVersion = string.Empty;
		private string m_newVersion = string.Empty;
		private bool m_userSelect = false;
		private bool m_installed = false;
		private bool m_newRelease = false;
		private bool m_SelfUpdate = false;
		private bool m_alwaysUpdate = false;
		private bool m_show = true;
		private bool m_addition = false;
		private System.Uri m_updateInfoUri;
		private int m_beginDeltaIndex = 0;
		private int m_endDeltaIndex = 0;
        private int m_downloadCount = 0;
        private long m_downloadSize = 0;
		private bool m_enableRemoveMark = false;

        public OldProductItem(string productName, int beginDeltaIdx, string iniPath)
		{
			m_productName = productName;
			// SetRegistryInfo must come before SetUpdateType, because an Update value of New sets
			// m_newRelease only when m_installed is already known to be false.
			SetRegistryInfo(iniPath);
			SetName(iniPath);
			SetNewFileVersion(iniPath);
			SetUpdateType(iniPath);
			SetShow(iniPath);
			SetProductVersion(iniPath);
			// The INI UserSelect value is read here but can be overridden by the rules below.
			SetEnableUserSelect(iniPath);
			SetUpdateInfoUrl(iniPath);

			// Precedence: a new, uninstalled product becomes selectable; always-update makes it
			// unselectable; anything selectable is shown; an addition is both selectable and
			// shown. For example, UserSelect=Disable, Update=New and Show=false on an uninstalled
			// product ends with selectable and shown.
			if (m_newRelease == true && m_installed == false)
				m_userSelect = true;
			if (m_alwaysUpdate == true)
				m_userSelect = false;
			if (m_userSelect == true)
				m_show = true;
			if (m_addition == true)
			{
				m_userSelect = true;
				m_show = true;
			}

			// For an item that is neither installed nor a new release, the install path falls back
			// to the Path value of the package-level key named by the INI Main/Package entry.
			if(m_installedPath == string.Empty && m_newRelease == false && m_installed == false)
			{
				string DefaultKey = Win32.INIManager.GetString(Update._IniPackage.Section.Main, Update._IniPackage.Key.Package, "", iniPath);
				Microsoft.Win32.RegistryKey pKey = null;
				Util.RegistryConfig.OpenUpdateHKLM(ref pKey, DefaultKey);
				if (pKey != null)
				{
					object regValue = pKey.GetValue(_RegistryProduct.Key.Path.ToString());
					if (regValue != null)
						m_installedPath = regValue.ToString();

					pKey.Close();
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
			// Converts the stored one-based index to a zero-based one and clamps it at 0, so 0
			// gives 0 and 3 gives 2. GetEndDeltaIndex does not clamp, so 0 gives -1 there.
			int idx = m_beginDeltaIndex - 1;
			if (idx < 0) idx = 0;
			return idx;
		}

		public virtual int GetEndDeltaIndex()
		{
			return m_endDeltaIndex - 1;
		}

		public virtual int GetBeginDeltaOrgIndex()
		{
			return m_beginDeltaIndex;
		}

		public virtual int GetEndDeltaOrgIndex()
		{
			return m_endDeltaIndex;
		}

		public virtual bool IsPossibleMain()
		{
			// True only when the stored begin index is zero.
			if (m_beginDeltaIndex != 0) return false;
			return true;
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
		
		public virtual bool IsAddition()
		{
			return m_addition;
		}
		
		public virtual System.Uri GetUpdateInfoUri()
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
	}
	#endregion

	#region SetInfo
	internal partial class OldProductItem
	{
		private void SetEnableUserSelect(string iniPath)
		{
			string value = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.UserSelect, "", iniPath);
			// Any value other than the exact Disable text, including a missing key read as "",
			// enables user selection.
			m_userSelect = Update._IniPackage.Value.Disable.ToString() != value ? true : false;
		}

		/// <summary>
		/// The product counts as installed only if its update key exists and its FilePath value
		/// names an existing file. That file's version then becomes the old version. The install
		/// path comes from ProductPath, or else from the Path value of the package-level key named
		/// in Main/Package.
		/// </summary>
		private void SetRegistryInfo(string iniPath)
		{
			string DefaultKey = Win32.INIManager.GetString(Update._IniPackage.Section.Main, Update._IniPackage.Key.Package, "", iniPath);
			Microsoft.Win32.RegistryKey pKey = null;
			Util.RegistryConfig.OpenUpdateHKLM(ref pKey, this.m_productName);
			if (pKey != null)
			{
				object regValue = pKey.GetValue(_RegistryProduct.Key.FilePath.ToString());

				if (regValue != null)
				{
					if (SetFileVersionInfo(iniPath, regValue.ToString()) == true)
						m_installed = true;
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

				regValue = pKey.GetValue("ProductPath");
				if (regValue != null)
					m_installedPath = regValue.ToString();
				else
				{
					Microsoft.Win32.RegistryKey pKey1 = null;
					Util.RegistryConfig.OpenUpdateHKLM(ref pKey1, DefaultKey);
					if (pKey1 != null)
					{
						regValue = pKey1.GetValue(_RegistryProduct.Key.Path.ToString());
						if (regValue != null)
							m_installedPath = regValue.ToString();
						pKey1.Close();
					}
				}
				pKey.Close();
			}
			else
			{
				m_installed = false;
			}
		}

		private bool SetFileVersionInfo(string iniPath, string filePath)
		{
			System.IO.FileInfo pFileInfo = new System.IO.FileInfo(filePath);
			if (pFileInfo.Exists)
			{
				System.Diagnostics.FileVersionInfo pVerInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(pFileInfo.FullName);
				m_oldVersion = pVerInfo.FileVersion;

				m_oldVersion = m_oldVersion.Replace(",", ".");
				m_oldVersion = m_oldVersion.Replace(" ", "");
				m_newVersion = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.NewVersion, "", iniPath);
			}
			else
				return false;
			return true;
		}

		/// <summary>
		/// The display name falls back in order: the INI Name entry, then the registry ProductName,
		/// then the product name itself.
		/// </summary>
		private void SetName(string iniPath)
		{
			m_name = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.Name, "", iniPath);
			if (m_name.Length == 0)
			{
				string DefaultKey = Win32.INIManager.GetString(Update._IniPackage.Section.Main, Update._IniPackage.Key.Package, "", iniPath);
				Microsoft.Win32.RegistryKey pKey = null;
				Util.RegistryConfig.OpenUpdateHKLM(ref pKey, m_productName);
				if (pKey != null)
				{
					object regValue = pKey.GetValue("ProductName");
					if (regValue != null)
						m_name = regValue.ToString();
					pKey.Close();
				}
			}

			if (m_name.Length == 0)
				m_name = m_productName;
		}

		private void SetNewFileVersion(string iniPath)
		{
			m_newVersion = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.NewVersion, "", iniPath);
		}

		private void SetUpdateType(string iniPath)
		{
			m_alwaysUpdate = false;
			string str = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.Update, "", iniPath);
			// An empty or unrecognized Update value leaves the product as neither always, new nor
			// addition. The match is case-sensitive, unlike SetShow.
			if (str.Length != 0)
			{
				if (Update._IniPackage.Value.Always.ToString() == str)
				{
					m_alwaysUpdate = true;
				}
				else if (Update._IniPackage.Value.New.ToString() == str)
				{
					m_alwaysUpdate = false;
					if (!m_installed)
						m_newRelease = true;
				}
				else if (Update._IniPackage.Value.Addition.ToString() == str)
				{
					m_addition = true;
				}
			}
		}

		private void SetShow(string iniPath)
		{
			m_show = true;
			string str = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.Show, "", iniPath);
			if (str.Length != 0)
			{
				// Only a case-insensitive match of False hides the item; any other value keeps it
				// shown.
				if (Update._IniPackage.Value.False.ToString().ToLower() == str.ToLower())
				{
					m_show = false;
				}
			}
		}
		
		private void SetProductVersion(string iniPath)
		{
			// The value is read from the Version section under the product-name key, with 0 when
			// it is missing.
			ProductVersion = Win32.INIManager.GetInt(Update._IniPackage.Section.Version, m_productName, 0, iniPath);
		}

		private void SetUpdateInfoUrl(string iniPath)
		{
			string urlString = Win32.INIManager.GetString(m_productName, Update._IniPackage.Key.Information, "", iniPath);
			// An empty string is skipped. A malformed URL leaves m_updateInfoUri null.
			if (urlString != string.Empty)
				System.Uri.TryCreate(urlString, System.UriKind.Absolute, out m_updateInfoUri);
		}
	}
	#endregion
	
	#region Archive
	internal partial class OldProductItem
	{
		/// <summary>
		/// A null protocol fails at once, and the version check runs before any download is
		/// attempted.
		/// </summary>
		public bool VerifyConfig(Protocol.ProtocolBase protocol)
		{
			if (protocol == null)
				return false;
			
			if (VerifyVersion() == false)
				return false;

			return VerifyUpdateFile(protocol, Update._IniPackage.Section.Main.ToString());
		}
		
		private bool VerifyVersion()
		{
            // A missing registry value counts as 0. For example, registry 3 with INI 4 passes,
            // while INI 3 does not.
            int productVersion = 0;
			Microsoft.Win32.RegistryKey pKey = null;
			Util.RegistryConfig.OpenUpdateHKLM(ref pKey, m_productName);
			if (pKey != null)
			{
				object regValue = pKey.GetValue("ProductVersion");
				if (regValue != null)
					productVersion = int.Parse(regValue.ToString());
				pKey.Close();
			}
			if (productVersion >= this.ProductVersion)
				return false;

			return true;
		}
		
		private bool VerifyUpdateFile(Talretec.Update.Protocol.ProtocolBase protocol, string phase)
		{
			// Get target inifile.
			string TargetFile = Talretec.Update.Util.Path.GetDownloadTempPath();
			Talretec.Update.Util.Path.AddBackslash(ref TargetFile);
			TargetFile = TargetFile + "PrepareTemp\\" + this.m_productName + ".ini";
			if (System.IO.File.Exists(TargetFile) == true)
				System.IO.File.Delete(TargetFile);
			protocol.SetSubDirectory(phase);
			if (protocol.DownloadFile(this.m_productName + ".ini", TargetFile) != Protocol.ProtocolResult.OK)
			{
				return false;
			}
			int count = Win32.INIManager.GetInt(Talretec.Update._IniProduct.Section.Main, Update._IniProduct.Key.Count, 0, TargetFile);
			long totalSize = 0;
			for (int i = 0; i < count; i++)
			{
				string pFilePath;	// Target file path.
				long filesize = 0;  // Target file size.
				string distFilePath = string.Empty;	// Url string.
				pFilePath = Win32.INIManager.GetString(Talretec.Update._IniProduct.Section.Main, Update._IniProduct.Key.Download.ToString() + i.ToString(), "", TargetFile);
				distFilePath = string.Format("{0}/{1}", this.GetProductName(), pFilePath);
				if (protocol.IsExist(distFilePath, out filesize) == false)
					return false;
				totalSize += filesize;
			}

			// The counters are added to rather than replaced, so repeated successful calls
			// accumulate.
			m_downloadCount += count;
			m_downloadSize += totalSize;

			return true;
		}
	}
	#endregion
}
