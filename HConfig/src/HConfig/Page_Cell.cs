/*
 * Settings page for HCell: Initialize reads the start-file folder from the shared recent info XML
 * and the HCellAXReg flag from the shared option info XML, writing defaults where entries are
 * missing, and DoJobs writes the folder back and optionally resets settings. Initialize must run
 * before DoJobs, since it assigns utils and leaves utils.recentInfoXml loaded with the file DoJobs
 * edits.
 */
using System;

using Microsoft.Win32;

namespace HConfig
{
	internal class Page_Cell : Page_Classes
	{
		private readonly string regHKCUCell = "Software\\TALRETEC\\HCell\\13.0";

		internal readonly string fileHCell = "HCell.exe";

		internal readonly string fileHCellAxReg = "HCellAxReg.exe";

		private readonly string hcellStartFileFolderNodePath = "/root/HCell/ConfigInfo/StartFileFolder";

		private readonly string hcellAXRegNodePath = "/root/Common/OptionInfo/HCellAXReg";

		private readonly string hcellAXReg_0_noUse = "0";

		private readonly string hcellAXReg_1_use = "1";

		internal readonly string backupDatAppdataPath = "TALRETEC\\User\\HCell\\Automation\\backup.dat";

		internal readonly string parameterActivate = "-b";

		internal readonly string parameterDeactivate = "-r";

		private Utils utils;

		internal bool isAppDefaultChecked;

		internal bool isUserdataDefaultChecked;

		internal string startFilePath;

		internal bool isBigCell;

		public Page_Cell(string tag)
		{
			base.class_Tag = tag;
		}

		public override bool Initialize()
		{
			bool result = true;
			this.utils = Utils.Instance();
			isAppDefaultChecked = false;
			isUserdataDefaultChecked = false;
			startFilePath = "";
			isBigCell = false;
			bool flag = true;
			string strRecentInfoXmlPath = "";
			// No recent info file means no stored folder; flag false sends the code to the
			// fallback below.
			if (false == this.utils.recentInfoXml.GetRecentInfoXmlPath(ref strRecentInfoXmlPath) && string.IsNullOrEmpty(strRecentInfoXmlPath))
			{
				flag = false;
			}
			else if (!this.utils.recentInfoXml.LoadXml(strRecentInfoXmlPath))
			{
				flag = false;
			}
			else
			{
				string text = "";
				// A missing value is seeded: the node is created if absent and set to the default
				// folder, so later runs read it back.
				if (!this.utils.recentInfoXml.GetAttributeValue(this.hcellStartFileFolderNodePath, "value", ref text))
				{
					if (!this.utils.recentInfoXml.IsExistNode(this.hcellStartFileFolderNodePath))
					{
						this.utils.recentInfoXml.AppendNode(this.hcellStartFileFolderNodePath);
					}
					text = ((this.utils.Is_NIS) ? this.utils.nisDefaultWorkPath : Environment.GetFolderPath(Environment.SpecialFolder.Personal));
					this.utils.recentInfoXml.SetAttributeValue(this.hcellStartFileFolderNodePath, "value", text);
				}
				startFilePath = text;
			}
			// Fallback order: the NIS default work path when Is_NIS, else the user's Documents
			// folder, else the shared Documents folder.
			if (string.IsNullOrEmpty(startFilePath) || flag == false)
			{
				if (this.utils.Is_NIS)
				{
					startFilePath = this.utils.nisDefaultWorkPath;
				}
				else
				{
					startFilePath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					if (string.IsNullOrEmpty(startFilePath))
					{
						startFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
					}
				}
			}
			string strOptionInfoXmlPath = "";
			// Without a readable option file isBigCell stays false and Initialize still returns
			// true.
			if (false == this.utils.optionInfoXml.GetOptionInfoXmlPath(ref strOptionInfoXmlPath) && string.IsNullOrEmpty(strOptionInfoXmlPath))
			{
				isBigCell = false;
				return true;
			}
			if (!this.utils.optionInfoXml.LoadXml(strOptionInfoXmlPath))
			{
				isBigCell = false;
				return true;
			}
			string cellAXRegValue = "";
			if (!this.utils.optionInfoXml.GetAttributeValue(this.hcellAXRegNodePath, "value", ref cellAXRegValue))
			{
				if (!this.utils.optionInfoXml.IsExistNode(this.hcellAXRegNodePath))
				{
					this.utils.optionInfoXml.AppendNode(this.hcellAXRegNodePath);
				}
				this.utils.optionInfoXml.SetAttributeValue(this.hcellAXRegNodePath, "value", this.hcellAXReg_0_noUse);
				cellAXRegValue = this.hcellAXReg_0_noUse;
			}

			// Mapping: "1" gives true, "0" or any other text gives false; a missing value was just
			// written as "0".
			if (cellAXRegValue.CompareTo(this.hcellAXReg_0_noUse) == 0)
			{
				isBigCell = false;
			}
			else if (cellAXRegValue.CompareTo(this.hcellAXReg_1_use) == 0)
			{
				isBigCell = true;
			}
			else
			{
				isBigCell = false;
				return true;
			}
			return result;
		}

		/// <summary>
		/// Returns false with no changes when HCell is not installed. Choosing defaults forces both
		/// resets on.
		/// </summary>
		public override bool DoJobs(bool is_Seleced_Default)
		{
			bool result = true;
			if (!this.utils.Installed_HCell)
			{
				return false;
			}
			if (is_Seleced_Default)
			{
				isAppDefaultChecked = true;
				isUserdataDefaultChecked = true;
			}
			// The current folder is saved first; the user-data reset below may overwrite it with
			// the default.
			this.utils.recentInfoXml.SetAttributeValue(this.hcellStartFileFolderNodePath, "value", startFilePath);
			if (isAppDefaultChecked)
			{
				// The app-default reset removes the whole per-user settings key.
				this.utils.RegDeleteKey(Registry.CurrentUser, this.regHKCUCell);
			}

			if (isUserdataDefaultChecked)
			{
				startFilePath = ((this.utils.Is_NIS) ? this.utils.nisDefaultWorkPath : Environment.GetFolderPath(Environment.SpecialFolder.Personal));
				this.utils.recentInfoXml.SetAttributeValue(this.hcellStartFileFolderNodePath, "value", startFilePath);
			}
			return result;
		}
	}
}
