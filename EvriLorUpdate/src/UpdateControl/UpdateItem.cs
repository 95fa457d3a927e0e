/*
 * Describes one updatable product. It is filled in one of three ways: from the product's registry
 * key, from an INI section for packages not yet installed, or by GetProductList, which builds
 * child items from the filter's products. SetInfoFromXml and SetCDN then add version and CDN data.
 * Child items keep the filter and the engine object they came from, so setting Except on them is
 * passed on to the filter.
 */
using System;
using System.Collections;

using Microsoft.Win32;
using _IniMain = EvriLor.Update.UpdateControl._IniMain;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl
{
	public class UpdateItem
	{
		static string REG_KEY_PRODUCTNAME = "ProductName";
		static string REG_KEY_PRODUCT = "Product";
		static string REG_KEY_PROJECT = "Project";
		static string REG_KEY_Delta = "Delta";
		static string REG_KEY_PRODUCTPATH = "ProductPath";
		static string REG_KEY_PATH = "Path";	
		static string REG_KEY_UPDATEVERSION = "UpdateVersion";

		private int m_productVersion = 0;
		private Uri m_updateInfoUri;
		private bool m_enableSelect;
		private UpdateServerResult m_error = UpdateServerResult.OK;	// Default Error //	
		FilterInterface m_filter = null;
		int m_delayTime = 0;
		private bool m_newRelease = false;
		private object m_referenceEngineItem;
		private bool m_except = false;
		/// <summary>
		/// Setting this also tells the filter to exclude or include the engine item behind this
		/// UpdateItem. On an item with no filter, only the local flag changes.
		/// </summary>
		public bool Except
		{
			get { return m_except; }
			set
			{
				m_except = value;
				
				if(m_filter != null)
					m_filter.ExceptItem(m_referenceEngineItem, m_except);
			}
		}
		private string m_name = string.Empty;
		private string m_product = string.Empty;
		private string m_updateVersion = string.Empty;
		private string m_installVersion = string.Empty;
		public bool m_isLatest = true;
		private string m_cdnPath = string.Empty;
		private string m_encodingKey = string.Empty;
		private bool m_isShow = true;
		private string m_oldVersion = string.Empty;
		private string m_newVersion = string.Empty;

		#region < Set Function >
		// special constructor for no installed product. //
		public UpdateItem()
		{
		}
		
		#endregion
		
		#region < internal Function >
		/// <summary>
		/// Returns false in three cases: the key is missing, UpdateVersion is absent or differs
		/// from the expected value, or the Product value does not equal the key path. Any fields
		/// read before that point stay set.
		/// </summary>
		internal bool Initialize(string regProductPath)
		{
			Object obj;
			RegistryKey hKey = null;
			RegistryConfig.OpenUpdateHKLM(ref hKey, regProductPath);
			if(hKey == null)
			{
				return false;
			}
			
			// getUpdateVersion //
            obj = hKey.GetValue(REG_KEY_UPDATEVERSION);
            if (obj != null)
            {
                if (obj.ToString() == RegistryConfig.Get_Product_Update_Version())
                {
                    m_updateVersion = obj.ToString();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
			
			// getProduct version //	
			obj = hKey.GetValue(REG_KEY_PRODUCT);
			if(obj != null)
			{
				m_product = obj.ToString();
				// The install version starts from the product value and gets ";Project" and
				// ";Delta" appended when those values exist, e.g. "P;2;5". Missing values are left
				// out with no placeholder.
				m_installVersion = obj.ToString();
			}

			// If path and product are different, don't add at list.	
			if( m_product != regProductPath)
			{
				return false;
			}

			// Get Project version //	
			obj = hKey.GetValue(REG_KEY_PROJECT);
			if(obj != null)
			{
				m_installVersion += ";" + obj.ToString();
			}
			
			// Get delta version //	
			obj = hKey.GetValue(REG_KEY_Delta);
			if(obj != null)
			{
				m_installVersion += ";" + obj.ToString();
			}
			
			// Get ProductName //			
			obj = hKey.GetValue("ProductName");
			if(obj != null)
			{
				m_name = obj.ToString();
			}
			hKey.Close();
			return true;
		}

		internal void Initialize(string package, string iniPath)
		{
			// The package name is also the default, so a missing Name key yields the package name
			// itself.
			m_name = INIManager.GetString(package, _IniMain.Key.Name, package, iniPath);
			m_product = package;
			m_productVersion = 0;
		}

		//for External Update and SelfUpdate//
		internal void InitializeNewPackage(string package, string iniPath)
		{
			m_newRelease = true;
			Initialize(package, iniPath);
		}

		public void SetCDNPath(string cdnPath)
		{
			m_cdnPath = cdnPath;
		}
		public void SetEncodingKey(string encodingKey)
		{
			m_encodingKey = encodingKey;
		}
		#endregion

		#region < Get Function >
		public string GetName()
		{
			return m_name;
		}

		public string GetProduct()
		{
			return m_product;
		}

		public string GetOldVersion()
		{
			return m_oldVersion;
		}

		public string GetNewVersion()
		{
			return m_newVersion;
		}
		
		public string GetInstallVersion()
		{
			return m_installVersion;
		}
		
		public string GetUpdateVersion()
		{
			return m_updateVersion;
		}
		
		public int GetProductVersion()
		{
			return m_productVersion;
		}
		
		public Uri GetUpdaetInfoUri()
		{
			return m_updateInfoUri;
		}
		
		public UpdateServerResult GetErrorCode()
		{
			return m_error;
		}

		public bool IsNewRelease()
		{
			return m_newRelease;
		}

		public bool IsShow()
		{
			return m_isShow;
		}
		#endregion

		internal void SetFilter(FilterInterface filter)
		{
			m_filter = filter;
		}
		
		internal FilterInterface GetFilter()
		{
			return m_filter;
		}

		internal UpdateServerResult SetCDN(ProtocolBase protocol)
		{
			// The protocol fills in the CDN path, encoding key and delay time through the ref
			// arguments, and its result code is returned unchanged.
			return protocol.GetCDN(m_product, ref m_cdnPath, ref m_encodingKey, ref m_delayTime);
		}
		
		internal string GetCDN()
		{
			return m_cdnPath;
		}

		public ArrayList GetProductList()
		{
			ArrayList list = new ArrayList();
			
			if(m_filter != null)
			{
				// Each engine product becomes a new UpdateItem that shares this filter and keeps
				// the engine object, which the Except setter needs. Except starts from the item's
				// removal mark. With no filter, the list is empty.
				foreach(Object obj in m_filter.GetProductList())
				{
					IPrdocutItemBase item = obj as IPrdocutItemBase;
					UpdateItem updateItem = new UpdateItem();

					updateItem.m_newRelease = item.IsNewReleae();
					updateItem.m_product = item.GetProductName();
					updateItem.m_name = item.GetName();
					updateItem.m_enableSelect = item.IsEnableUserSelect();
					updateItem.m_isShow = item.IsShowItem();
					updateItem.m_updateInfoUri = item.GetUpdateInfoUri();
					updateItem.m_filter = m_filter;
					updateItem.m_referenceEngineItem = obj;
					updateItem.m_oldVersion = item.GetOldVersion();
					updateItem.m_newVersion = item.GetNewVersion();
					updateItem.m_except = item.IsRemoveMark();
				
					list.Add(updateItem);
				}
			}
			return list;
		}
		
		public bool IsEnableUserSelect()
		{
			return m_enableSelect;
		}

		public string GetPath()
		{
			string strPath = "";
			RegistryKey hKey = null;
			RegistryConfig.OpenUpdateHKLM(ref hKey, m_product);
			if(hKey != null)
			{
				// "Path" is preferred, with "ProductPath" as the fallback. An empty string comes
				// back when the key or both values are missing.
				Object obj = hKey.GetValue(REG_KEY_PATH);				
				if(obj == null)
				{
					obj = hKey.GetValue(REG_KEY_PRODUCTPATH);
				}
				if(obj != null)
				{
					strPath = obj.ToString();
				}
				hKey.Close();
			}
			return strPath;
		}
		
		public string GetKey()
		{
			return m_encodingKey;
		}

		internal void SetUpdaetInfoUri(Uri updateInfoUr)
		{
			m_updateInfoUri = updateInfoUr;
		}

		internal void SetErrorCode(UpdateServerResult error)
		{
			m_error = error;
		}

		internal void SetInfoFromXml(string path)
		{
			if(path == null)
				return;
			
			if(path == string.Empty)
				return;
			
			string delta = Util.XmlManager.getAttribute("Main/VersionInfo", "Delta", path);
			string project = Util.XmlManager.getAttribute("Main/VersionInfo", "Project", path);
			string package = Util.XmlManager.getAttribute("Main/VersionInfo", "Package", path);
			
			
			// Stored as "package;project;delta" in that order. A null or empty path leaves the
			// previous value in place.
			m_updateVersion = package + ";" + project + ";" + delta;
		}
	}
}
