/*
 * Filters packages described by an old-style INI config. Prepare must run before GetProductList,
 * because the list is built there. It checks that the INI's package name matches the name expected
 * at construction and then builds an OldProductList from the INI. When no product survives
 * verification, it reports Success_No_Update. ExceptItem sets or clears a removal mark on an item
 * only if that item belongs to the prepared list.
 */
namespace Talretec.Update.Filter.Old
{
	internal class ConfigFilterOld : FilterInterface
	{
		private string m_packageName;
		private System.Collections.ArrayList m_featureList = new System.Collections.ArrayList();
		private string m_downloadPath;
		private string m_iniPath;
		private OldProductList m_productList;
		
		public ConfigFilterOld(string downloadPath, string iniPath, string packageName)
		{
			m_downloadPath = downloadPath;
			m_iniPath = iniPath;
			m_packageName = packageName;
		}
		
		public override Control.UpdateServerResult Prepare(Protocol.ProtocolBase protocol)
		{
			string packageName = Win32.INIManager.GetString(Update._IniPackage.Section.Main, Update._IniPackage.Key.Package, "", m_iniPath);

			// Both a name mismatch and an empty expected name count as an invalid config. Because
			// the INI default is "", a missing Package key only matches when the expected name is
			// also empty.
			if ((packageName != m_packageName) || (m_packageName.Length == 0))
				return Control.UpdateServerResult.Error_Invalid_Xml_Config;

			m_productList = new Filter.Old.OldProductList(protocol, packageName, m_iniPath, m_downloadPath);
			if (m_productList.Count == 0)
			{
                Control.UpdateLog.WriteLog(true, "DEBUG: in ConfigFilterOld.Prepare(). m_productList", Control.UpdateServerResult.OK);
                return Control.UpdateServerResult.Success_No_Update;
			}
			return Control.UpdateServerResult.OK;
		}

		public override ProductListBase GetProductList()
		{
			return m_productList;
		}

		public override void ExceptItem(object removeSelect, bool except)
		{
			// Objects not in the list are ignored. A match is cast to OldProductItem to set its
			// removal mark.
			if ((this.m_productList.IndexOf(removeSelect)) >= 0)
			{
				(removeSelect as OldProductItem).EnableRemoveMark(except);
			}
		}
	}
}
