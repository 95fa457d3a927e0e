/*
 * Builds the product list for an old-style package. The constructor reads the product count from
 * the INI Product section, creates an OldProductItem for each ProductN entry, and keeps only items
 * that pass VerifyConfig. The delta range is reported as 0 to 0. WriteUpdateVersion writes each
 * kept item's INI product version into its update registry key, which is the value VerifyVersion
 * compares against. After that write, the same INI version no longer passes verification.
 */
namespace Talretec.Update.Filter.Old
{
	#region OldProductList : ProductListBase
	internal partial class OldProductList : ProductListBase
	{
		public OldProductList(Update.Protocol.ProtocolBase protocol, string packageName, string iniPath, string downloadRoot)
		{
			PackageName = packageName;
			DownloadRoot = downloadRoot;

			this.AddBasicProductList(protocol, iniPath);
		}
		
		public override int GetPossibleBeginDelta()
		{
			return 0;
		}

		public override int GetPossibleEndDelta()
		{
			return 0;
		}
		
		public override void WriteUpdateVersion()
		{
			foreach (OldProductItem prdocut in this)
			{
				Microsoft.Win32.RegistryKey pKey = null;
				Util.RegistryConfig.OpenWriteUpdateHKLM(ref pKey, prdocut.GetProductName());
				if (pKey != null)
				{
					// The value is stored as a DWORD so that it can be read back later as the
					// registry ProductVersion.
					pKey.SetValue(Update._RegistryProduct_Old.Key.ProductVersion.ToString(), prdocut.ProductVersion, Microsoft.Win32.RegistryValueKind.DWord);
					pKey.Close();
				}
			}
		}
	}
	#endregion

	#region private partial
	internal partial class OldProductList
	{
		private void AddBasicProductList(Update.Protocol.ProtocolBase protocol, string iniPath)
		{
			int nProductCount = Win32.INIManager.GetInt(Update._IniPackage.Section.Product, Update._IniPackage.Key.Count, 0, iniPath);
			for (int i = 0; i < nProductCount; i++)
			{
				// A missing ProductN entry yields an item with an empty product name, which is
				// verified like any other.
				OldProductItem item = new OldProductItem(
					Win32.INIManager.GetString(Update._IniPackage.Section.Product, Update._IniPackage.Key.Product + i.ToString(), "", iniPath),
					0,
					iniPath);
				if (item.VerifyConfig(protocol) == true)
				{
					this.Add(item);
				}
			}
		}
	}
	#endregion
}
