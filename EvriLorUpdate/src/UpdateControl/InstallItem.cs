/*
 * Holds plain data about what will be installed. An InstallItem names a package and keeps a
 * display URI plus a list of Product entries. Each Product has a name, a normalised version, a URI
 * and a visibility flag.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace EvriLor.Update.UpdateControl
{
	public class InstallItem
	{
		string m_Name = string.Empty;
		List<Product> m_ProductList = new List<Product>();

		public void SetPackageName(string Name)
		{
			m_Name = Name;
		}

		public string GetPackageName()
		{
			return m_Name;
		}

		//Install Location to be displayed
		private Uri m_updateInfoUri;

		/// <summary>
		/// m_updateInfoUri는 Display된 Install Location을 표시하기 위한 값.
		/// </summary>
		public void SetUpdateInfoUri(Uri updateInfo)
		{
			m_updateInfoUri = updateInfo;
		}

		/// <summary>
		/// m_updateInfoUri는 Display된 Install Location을 표시하기 위한 값.
		/// </summary>
		public Uri GetUpdateInfoUri()
		{
			return m_updateInfoUri;
		}
		
		public void AddProduct(string Name, string Version, Uri updateInfo, bool visible)
		{
			Product product = new Product(Name, Version, updateInfo, visible);

			m_ProductList.Add(product);
		}

		public List<Product> GetProductList()
		{
			// Returns the live list, so any change the caller makes also changes this item.
			return m_ProductList;
		}
	}

	public class Product
	{
		string m_Name = string.Empty;
		string m_InstallVersion = string.Empty;
        private Uri m_updateInfoUri;
        private bool m_Visible = true;

		public Product(string Name, string Version, Uri updateInfo, bool visible)
		{
			m_Name = Name;
            m_updateInfoUri = updateInfo;   
            m_Visible = visible;
			if(Version != null)
			{
				Version = Version.Replace(" ","");
				Version = Version.Replace(",",".");
			}
			else
			{
				Version = "0";
			}
			m_InstallVersion = Version;
        }

        public Uri GetUpdateInfoUri()
        {
            return m_updateInfoUri;
        }

		public string GetProductName()
		{
			return m_Name;
		}

		public string GetNewVersion()
		{
			return m_InstallVersion;
		}

		public bool isShow()
		{
			return m_Visible;
		}
	}
}
