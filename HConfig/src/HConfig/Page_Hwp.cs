/*
 * Settings page for Hwp: Initialize hands its component files to Utils.RunRegServer and reads the
 * work folder from the per-user registry value Work, with fallbacks; DoJobs writes that folder
 * back and, depending on the resets chosen, deletes the per-user settings key, resets the folder
 * or deletes the default document template. Initialize must run first, because it assigns utils.
 */
using System;
using System.IO;

using Microsoft.Win32;

namespace HConfig
{
	internal class Page_Hwp : Page_Classes
	{
		private readonly string regHKCUHwp = "Software\\TALRETEC\\Hwp\\13.0";
		private readonly string regWork = "Work";

		internal readonly string fileHwpCtrlocx = "HwpCtrl.ocx";
		internal readonly string fileTalretecShellExtdll = "TalretecShellExt.dll";
		internal readonly string fileTalretecShellExt64dll = "TalretecShellExt64.dll";
		internal readonly string filehwpautomationdll = "hwpautomation.dll";
		internal readonly string regWorkPath = "Software\\Talretec\\Path";
		
		internal readonly string defaultTemplatePath_koKR = "TALRETEC\\User\\Shared130\\HwpTemplate\\Doc\\ko-KR\\Normal130.hwtx";
		internal readonly string defaultTemplatePath_enUS = "TALRETEC\\User\\Shared130\\HwpTemplate\\Doc\\en-US\\Normal130.hwtx";

		/// <summary>
		/// QCorrect lies under regHKCUHwp, so deleting that key also removes these values; DoJobs
		/// rewrites some of them afterwards.
		/// </summary>
		private readonly string regHKCUQCorrect = "Software\\TALRETEC\\Hwp\\13.0\\QCorrect";
		private readonly string regQuote = "AutoStyle_Quote";
		private readonly string regOrdinal = "AutoStyle_Ordinal";
		private readonly string regHyphen = "AutoStyle_Hyphen";
		private readonly string regBracket = "AutoStyle_Bracket";
		private readonly string regHyperlink = "AutoStyle_Hyperlink";
		private readonly string regBullet = "AutoStyle_Bullet";
		private readonly string regParaNumber = "AutoStyle_ParaNumber";
		private readonly string regOutline = "AutoStyle_Outline";
		private readonly string regDate = "AutoStyle_Date";

		private Utils utils;

		internal bool isAppDefaultChecked;

		internal bool isUserdataDefaultChecked;

		internal bool isDefaultDocument;

		internal string workPath;

		public Page_Hwp(string tag)
		{
			base.class_Tag = tag;
		}

		public override bool Initialize()
		{
			bool result = true;
			this.utils = Utils.Instance();

			this.isAppDefaultChecked = false;
			this.isUserdataDefaultChecked = false;
			this.isDefaultDocument = false;
			this.workPath = "";

			// File names are appended directly to the bin path; the 64-bit shell extension is
			// passed only when IsWow64 is true.
			string sBinPath = "";
			this.utils.GetBinPath(ref sBinPath);
			this.utils.RunRegServer(sBinPath + fileHwpCtrlocx);
			this.utils.RunRegServer(sBinPath + fileTalretecShellExtdll);
			if (this.utils.IsWow64())
			{
				this.utils.RunRegServer(sBinPath + fileTalretecShellExt64dll);
			}
			this.utils.RunRegServer(sBinPath + filehwpautomationdll);
			
			bool flag = true;
			if (false == this.utils.RegGetString(Registry.CurrentUser, regWorkPath, regWork, ref workPath))
			{
				flag = false;
			}

			// Fallback order: the NIS default work path, else Documents, else shared Documents.
			if (string.IsNullOrEmpty(workPath) || flag == false)
			{
				if (this.utils.Is_NIS)
				{
					workPath = this.utils.nisDefaultWorkPath;
				}
				else
				{
					workPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					if (string.IsNullOrEmpty(workPath)) { workPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments); }
				}
			}
			return result;
		}

		public override bool DoJobs(bool is_Seleced_Default)
		{
			bool result = true;
			if (!this.utils.Installed_Hwp)
			{
				return false;
			}
			if (is_Seleced_Default)
			{
				this.isAppDefaultChecked = true;
				this.isUserdataDefaultChecked = true;
				this.isDefaultDocument = true;
			}
			// The edited work path is stored first; the user-data reset may replace it.
			this.utils.RegSetString(Registry.CurrentUser, regWorkPath, regWork, workPath);
			// The autocorrect values are written only if the key deletion succeeded, so they land
			// in a freshly emptied key. Example for Is_MND: the hyperlink style is set to 1 and
			// the other seven listed to 0; the date style is set to 0 only for Is_NIS.
			if (isAppDefaultChecked && this.utils.RegDeleteKey(Registry.CurrentUser, this.regHKCUHwp))
			{
				if (this.utils.Is_MND)
				{
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regQuote, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regOrdinal, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regHyphen, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regBracket, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regHyperlink, 1);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regBullet, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regParaNumber, 0);
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regOutline, 0);
				}
				if (this.utils.Is_NIS)
				{
					this.utils.RegSetInt(Registry.CurrentUser, this.regHKCUQCorrect, this.regDate, 0);
				}
			}
			if (isUserdataDefaultChecked)
			{
				if (this.utils.Is_NIS)
				{
					workPath = this.utils.nisDefaultWorkPath;
				}
				else
				{
					workPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}

				this.utils.RegSetString(Registry.CurrentUser, regWorkPath, regWork, workPath);
			}
			// Template choice: ko-KR for Is_HOffice, en-US for Is_TFOffice, with Is_HOffice
			// winning if both are set. With neither, the path stays empty, File.Exists is false
			// and nothing is deleted.
			if (isDefaultDocument)
			{
				string strTemplatePath = "";
				if (this.utils.Is_HOffice)
				{
					strTemplatePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + defaultTemplatePath_koKR;
				}
				else if (this.utils.Is_TFOffice)
				{
					strTemplatePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + defaultTemplatePath_enUS;
				}
				if (File.Exists(strTemplatePath))
				{
					File.Delete(strTemplatePath);
				}
			}
			return result;
		}
	}
}
