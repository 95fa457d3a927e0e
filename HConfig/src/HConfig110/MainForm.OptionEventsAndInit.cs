/*
 * Builds the main configuration window and handles its option controls. The constructor sets up
 * the shared Utils singleton and install state, builds the designer controls, removes tab pages
 * that do not apply, creates a page class for each remaining tab and copies stored settings into
 * the controls. Most event handlers copy a control's value into the matching utils.page_* object,
 * so that object holds the user's choices. GetProgInfo and AddProgid2Progname search several
 * registry places for the programs registered to open a file extension and fill progid2Progname
 * with each progid and its executable's file description.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;

namespace HConfig110{
	public partial class MainForm : System.Windows.Forms.Form{
		
		/// <summary>
		/// Fills progid2Progname with every program registered to open selectedExtension, trying
		/// five registry sources in a fixed order; each source is wrapped on its own so one failing
		/// lookup does not stop the later ones.
		/// </summary>
		private void GetProgInfo(string selectedExtension)
		{
			// 0. 변수 초기화
			if(progid2Progname != null)
				progid2Progname.Clear();
		
			// 1. 오류 체크
			if(selectedExtension.Length == 0 || (Registry.ClassesRoot.OpenSubKey(selectedExtension)) == null)
			{
				return;
			}
		
			if(utils.installed_Viewer110)
			{
				// 뷰어는 연계 기능을 미지원 하므로 아래와 같은 방식을 취하지 않는다.
				return;
			}
		
			// 2. subkey [ext\progid]
			string progid = null;
			// CompareTo is case-sensitive here, so only the exact lowercase spelling picks up the
			// known progid from utils, e.g. ".docx" maps to utils.progid_docx while ".DOCX" falls
			// through to the generic lookups.
			if((selectedExtension.CompareTo(".doc") == 0))
			{
				progid = utils.progid_doc;
			}
			else if((selectedExtension.CompareTo(".docx") == 0))
			{
				progid = utils.progid_docx;
			}
			else if((selectedExtension.CompareTo(".odt") == 0))
			{
				progid = utils.progid_odt;
			}
			else if((selectedExtension.CompareTo(".xls") == 0))
			{
				progid = utils.progid_xls;
			}
			else if((selectedExtension.CompareTo(".xlsx") == 0))
			{
				progid = utils.progid_xlsx;
			}
			else if((selectedExtension.CompareTo(".ods") == 0))
			{
				progid = utils.progid_ods;
			}
			else if((selectedExtension.CompareTo(".ppt") == 0))
			{
				progid = utils.progid_ppt;
			}
			else if((selectedExtension.CompareTo(".pptx") == 0))
			{
				progid = utils.progid_pptx;
			}
			else if((selectedExtension.CompareTo(".pps") == 0))
			{
				progid = utils.progid_pps;
			}
			else if((selectedExtension.CompareTo(".ppsx") == 0))
			{
				progid = utils.progid_ppsx;
			}
			else if((selectedExtension.CompareTo(".odp") == 0))
			{
				progid = utils.progid_odp;
			}
			else if((selectedExtension.CompareTo(".pdf") == 0))
			{
				progid = utils.progid_pdf;
			}
			// The bracketed number in each log line, [0] to [4], tells which lookup step supplied
			// the progid.
			if(progid != null)
			{
				utils.WriteLogging("GetProgInfo(" + selectedExtension + ")->AddProgid2Progname[0] : [" + progid + "] [" + progid + "\\shell\\open\\command]");
				this.AddProgid2Progname(progid, progid + "\\shell\\open\\command");
			}
		
			// 3. subkey [ext]
			RegistryKey keyExtension = null;
			string defaultValueExtension = null;
			try
			{
				keyExtension = Registry.ClassesRoot.OpenSubKey(selectedExtension);
				// The default value of the extension key names its primary progid, e.g. a ".doc"
				// key whose default is some progid X leads to X\shell\open\command.
				defaultValueExtension = (string)keyExtension.GetValue("");
				if(keyExtension != null && defaultValueExtension != null)
				{
					utils.WriteLogging("GetProgInfo(" + selectedExtension + ")->AddProgid2Progname[1] : [" + defaultValueExtension + "] [" + defaultValueExtension + "\\shell\\open\\command]");
					this.AddProgid2Progname(defaultValueExtension, defaultValueExtension + "\\shell\\open\\command");
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        }
	        finally
	        {
		        if(keyExtension != null)
					keyExtension.Close();
	        }
			
			// 4. subkey [ext\OpenWithProgids\progid]
			RegistryKey keyExStateKey = null;
			try
			{
				keyExStateKey = Registry.ClassesRoot.OpenSubKey(selectedExtension + "\\OpenWithProgids");
				if(keyExStateKey != null)
				{
					// Under OpenWithProgids the progids are stored as value names, not as values
					// or subkeys, so GetValueNames gives the candidate list.
					string [] progidExStateKey = keyExStateKey.GetValueNames();
					foreach(string szprogid in progidExStateKey)
					{
						utils.WriteLogging("GetProgInfo(" + selectedExtension + ")->AddProgid2Progname[2] : [" + szprogid + "] [" + szprogid + "\\shell\\open\\command]");
						AddProgid2Progname(szprogid, szprogid + "\\shell\\open\\command");
					}
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        }
	        finally
	        {
		        if(keyExStateKey != null)
					keyExStateKey.Close();
	        }
			
			// 5. subkey [\HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\ext\UserChoice]
			RegistryKey keyUserChoice = null;
			string progIDUserChoice = null;
			try
			{
				keyUserChoice = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\" + selectedExtension + @"\UserChoice");
				if(keyUserChoice != null)
				{
					// If the UserChoice key has no Progid value, progIDUserChoice stays null and
					// AddProgid2Progname logs error 1 and adds nothing; the null just concatenates
					// as empty text in the log line.
					progIDUserChoice = (string)keyUserChoice.GetValue("Progid");
					utils.WriteLogging("GetProgInfo(" + selectedExtension + ")->AddProgid2Progname[3] : [" + progIDUserChoice + "] [" + progIDUserChoice + "\\shell\\open\\command]");
					this.AddProgid2Progname(progIDUserChoice, progIDUserChoice + "\\shell\\open\\command");
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        }
	        finally
	        {
		        if(keyUserChoice != null)
		        	keyUserChoice.Close();
	        }
			
			// 6. subkey [ext]
			RegistryKey keyExtensionKey = null;
			try
			{
				keyExtensionKey = Registry.ClassesRoot.OpenSubKey(selectedExtension);
				// Every subkey name of the extension key is tried as a progid, but only names that
				// also exist as root keys under HKEY_CLASSES_ROOT are passed on.
				string [] progidDefaultKey = keyExtensionKey.GetSubKeyNames();
				foreach(string szprogid in progidDefaultKey)
				{
					RegistryKey keyDefaultKey = null;
					keyDefaultKey = Registry.ClassesRoot.OpenSubKey(szprogid);
					if(keyDefaultKey != null)
					{
						utils.WriteLogging("GetProgInfo(" + selectedExtension + ")->AddProgid2Progname[4] : [" + szprogid + "] [" + szprogid + "\\shell\\open\\command]");
						AddProgid2Progname(szprogid, szprogid + "\\shell\\open\\command");
					}
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        }
	        finally
	        {
		        if(keyExtensionKey != null)
		        	keyExtensionKey.Close();
	        }
		}
		/// <summary>
		/// Resolves the command line stored as the default value of regKey, takes the executable
		/// path from it and records that file's description under progID; any missing piece logs a
		/// numbered error and adds nothing.
		/// </summary>
		private void AddProgid2Progname(string progID, string regKey = null)
		{
			if(progID == null)
			{
				utils.WriteLogging("AddProgid2Progname error 1 : progID == null");
				return;
			}
		
			// 1. 확장자키에서 Commands값 찾기(바로가기면 Target) / 실행파일 경로 찾기.
			string keyRootExtensionPath = null;
			RegistryKey keyRootExtension = null;
			string szCommandValue = null;
		
			keyRootExtensionPath = regKey;
			try
			{
				keyRootExtension = Registry.ClassesRoot.OpenSubKey(keyRootExtensionPath);
				if(keyRootExtension != null)
				{
					szCommandValue = (string)keyRootExtension.GetValue("");
				}
				else
				{
					utils.WriteLogging("AddProgid2Progname error 2 : keyRootExtension == null");
					return;
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        }
	        finally
	        {
	        	if(keyRootExtension != null)
	        		keyRootExtension.Close();
	        }
			// Close does not reset the variable, so a null here means OpenSubKey itself threw; a
			// throw from GetValue or the string cast instead leaves szCommandValue null and is
			// caught by the next check.
			if(keyRootExtension == null)
			{
				utils.WriteLogging("AddProgid2Progname error 3 : keyRootExtension == null");
				return;
			}
		
			if(szCommandValue == null)
			{
				utils.WriteLogging("AddProgid2Progname error 4 : szCommandValue == null");
				return;
			}
			
			// 2. szCommandValue의 행에서 경로 찾기.
			string szFilePath = null;
			// Splitting on double quotes isolates a quoted executable path: "C:\App\app.exe" "%1"
			// splits into "", C:\App\app.exe, " ", %1 and "", and the first non-empty token is the
			// path. An unquoted command such as C:\App\app.exe %1 stays one token, fails
			// File.Exists and ends at error 5.
			string [] buffer = szCommandValue.Split(new char[] { '"' });
			foreach(string token in buffer)
			{
				if(!token.Equals(""))
				{
					szFilePath = token;
					break;
				}
			}
		
			// 3. szFilePath의 프로그램 프로파일 값 읽기, Progid2Programme 테이블에 추가(있으면 있는데로 사용).
			string szFileDescription = null;
			System.Diagnostics.FileVersionInfo myFileVersionInfo = null; 
		
			try
			{
				// If no non-empty token was found, szFilePath is null; File.Exists returns false
				// for null, so this case is logged as error 5 too.
				if(File.Exists(szFilePath))
				{
					myFileVersionInfo = FileVersionInfo.GetVersionInfo(szFilePath);
					szFileDescription = myFileVersionInfo.FileDescription;
				}
				else
				{
					utils.WriteLogging("AddProgid2Progname error 5 : File.Exists(szFilePath) != true, szFilePath : " + szFilePath);
					return;
				}
	        }
	        catch (Exception ex)
	        {
	        	utils.ErrorLogging(ex);
	        	return;
	        }
		
			// The first description recorded for a progid is kept, so a progid reached again by a
			// later step in GetProgInfo does not raise a duplicate-key exception.
			if(!progid2Progname.ContainsKey(progID))
			{
				progid2Progname.Add(progID, szFileDescription);
			}
		}
		
		/// <summary>
		/// Each CheckedChanged or TextChanged handler below mirrors its control's current value
		/// into the matching utils.page_* field, so those fields always reflect what is on screen.
		/// </summary>
		private void chk_advanced_1_CheckedChanged(object sender, EventArgs e)
		{
			if(chk_advanced_1.Checked)
				utils.page_advanced.isChecked = true;
			else
				utils.page_advanced.isChecked = false;
		}
		private void textBox_Address_TextChanged(object sender, EventArgs e)
		{
			utils.page_update.address = textBox_Address.Text;
		}
		private void textBox_Id_TextChanged(object sender, EventArgs e)
		{
			utils.page_update.userId = textBox_Id.Text;
		}
		private void textBox_Password_TextChanged(object sender, EventArgs e)
		{
			utils.page_update.password = textBox_Password.Text;
		}
		private void textBox_URL_TextChanged(object sender, EventArgs e)
		{
			utils.page_update.updateURL = textBox_URL.Text;
		}
		private void textBox_Cab_Password_TextChanged(object sender, EventArgs e)
		{
			utils.page_update.cabPassword = textBox_Cab_Password.Text;
		}
		
		/// <summary>
		/// Returns true without checking anything unless radio_update_2 is selected. Otherwise the
		/// fields are checked in order (address, ID, password, cab password) and only the first
		/// empty one is reported and flagged, because the checks form an else-if chain.
		/// </summary>
		private bool isNotEmptyFTPInput()
		{
			bool bret = true;
			bool bSelectedAddress = false;
			bool bSelectedID = false;
			bool bSelectedPass = false;
			bool bSelectedCabPass = false;
			if(radio_update_2.Checked)
			{
				if(textBox_Address.Text.Length == 0)
				{
					MessageBox.Show(HConfig110.Properties.Resources.str_Update_Empty_Address, HConfig110.Properties.Resources.dlg_Title);
					bSelectedAddress = true;
					bret = false;
				}
				else if(textBox_Id.Text.Length == 0)
				{
					MessageBox.Show(HConfig110.Properties.Resources.str_Update_Empty_Id, HConfig110.Properties.Resources.dlg_Title);
					bSelectedID = true;
					bret = false;
				}
				else if(textBox_Password.Text.Length == 0)
				{
					MessageBox.Show(HConfig110.Properties.Resources.str_Update_Empty_Pass, HConfig110.Properties.Resources.dlg_Title);
					bSelectedPass = true;
					bret = false;
				}
				else if(textBox_Cab_Password.Text.Length == 0)
				{
					MessageBox.Show(HConfig110.Properties.Resources.str_Update_Empty_Cab_Pass, HConfig110.Properties.Resources.dlg_Title);
					bSelectedCabPass = true;
					bret = false;
				}
				if(bSelectedAddress || bSelectedID || bSelectedPass || bSelectedCabPass)
				{
					// The update tab is selected only if it is still in the tab collection; if it
					// was removed, focus is not moved, but the method still returns false.
					foreach(TabPage page in tabControl1.TabPages)
					{
						if(page.Equals(tabPage_Update))
						{
							tabControl1.SelectedTab = page;
							if(bSelectedAddress)
								textBox_Address.Focus();
							else if(bSelectedID)
								textBox_Id.Focus();
							else if(bSelectedPass)
								textBox_Password.Focus();
							else if(bSelectedCabPass)
								textBox_Cab_Password.Focus();
						}
					}
				}
			}
			return bret;
		}
		
		private void chk_security_1_CheckedChanged(object sender, EventArgs e)
		{
			if(chk_security_1.Checked)
				utils.page_security.isAppshieldChecked = true;
			else
				utils.page_security.isAppshieldChecked = false;
		}
		private void chk_security_2_CheckedChanged(object sender, EventArgs e)
		{
			if(chk_security_2.Checked)
				utils.page_security.isBlackfortChecked = true;
			else
				utils.page_security.isBlackfortChecked = false;
		}
		
		private void chk_hword_1_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_hword.isAppDefaultChecked = chk_hword_1.Checked;
		}
		private void chk_hword_2_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_hword.isUserdataDefaultChecked = chk_hword_2.Checked;
		}
		private void chk_show_1_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_show.isAppDefaultChecked = chk_show_1.Checked;
		}
		private void chk_show_2_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_show.isUserdataDefaultChecked = chk_show_2.Checked;
		}
		private void chk_cell_1_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_cell.isAppDefaultChecked = chk_cell_1.Checked;
		}
		private void chk_cell_2_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_cell.isUserdataDefaultChecked = chk_cell_2.Checked;
		}
		private void chk_hwp_2_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_hwp.isAppDefaultChecked = chk_hwp_2.Checked;
		}
		private void chk_hwp_3_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_hwp.isUserdataDefaultChecked = chk_hwp_3.Checked;
		}
		private void chk_hwp_4_CheckedChanged(object sender, EventArgs e)
		{
			utils.page_hwp.isDefaultDocument = chk_hwp_4.Checked;
		}
		private void comboBox_language_1_SelectionChangeCommitted(object sender, EventArgs e)
		{
			utils.page_language.selectedIndex = comboBox_language_1.SelectedIndex;
		}
		/// <summary>
		/// Runs the HCellAxReg executable from the bin folder with the activate parameter. Both
		/// buttons are disabled while it runs; afterwards deactivate is enabled even if the run
		/// failed or the file was missing.
		/// </summary>
		private void button_cellax_activate_Click(object sender, EventArgs e)
		{
			utils.WriteLogging("button_cellax_activate_Click call");
			button_cellax_activate.Enabled = false;
			button_cellax_deactivate.Enabled = false;
			string activatePath = "";
			string szActivatePath = "";
			
			utils.GetBinPath(ref activatePath);
			// The file name is appended with no separator, so the path from GetBinPath has to end
			// with a separator for File.Exists to find the file.
			szActivatePath = activatePath + utils.page_cell.fileHCellAxReg;
			
			// HCellAxReg.exe 실행
			if(File.Exists(szActivatePath))
			{
				if(!utils.RunExecuteFileInBin(szActivatePath, utils.page_cell.parameterActivate))
				{
					utils.WriteLogging("HCellAxReg.exe execute fail. parameter : [" + utils.page_cell.parameterActivate + "]");
				}
				else
				{
					utils.WriteLogging("HCellAxReg.exe execute success. parameter : [" + utils.page_cell.parameterActivate + "]");
				}
			}
			
			button_cellax_activate.Enabled = false;
			button_cellax_deactivate.Enabled = true;
		}
		/// <summary>
		/// Mirror of the activate handler: runs the same executable with parameterDeactivate and
		/// then leaves only the activate button enabled, whatever the result.
		/// </summary>
		private void button_cellax_deactivate_Click(object sender, EventArgs e)
		{
			utils.WriteLogging("button_cellax_deactivate_Click call");
			button_cellax_activate.Enabled = false;
			button_cellax_deactivate.Enabled = false;
			string activatePath = "";
			string szActivatePath = "";
			
			utils.GetBinPath(ref activatePath);
			szActivatePath = activatePath + utils.page_cell.fileHCellAxReg;
			
			// HCellAxReg.exe 실행
			if(File.Exists(szActivatePath))
			{
				if(!utils.RunExecuteFileInBin(szActivatePath, utils.page_cell.parameterDeactivate))
				{
					utils.WriteLogging("HCellAxReg.exe execute fail. parameter : [" + utils.page_cell.parameterDeactivate + "]");
				}
				else
				{
					utils.WriteLogging("HCellAxReg.exe execute success. parameter : [" + utils.page_cell.parameterDeactivate + "]");
				}
			}
			button_cellax_activate.Enabled = true;
			button_cellax_deactivate.Enabled = false;
		}
		/// <summary>
		/// Delete_CmdRegRgs runs before shutdown; Environment.Exit then ends the whole process, so
		/// no later form code runs.
		/// </summary>
		private void button_Exit_Click(object sender, EventArgs e)
		{
			utils.WriteLogging("Exit button click : Exit HConfig...");
			utils.Delete_CmdRegRgs();
			Application.ExitThread();
			Environment.Exit(0);
		}
		/// <summary>
		/// The order matters: utils settings and install state come before InitializeComponent,
		/// tabs are pruned before page classes are created, and config is applied last. Page
		/// classes are therefore made only for the tabs still shown.
		/// </summary>
		public MainForm(string[] args){
			utils = Utils.Instance();
			
			utils.WriteLogging("HConfig Start.");
			
			utils.ProcessInfoXml(args);
			utils.CheckReboot();
			utils.isHOfficeInstalled();
			utils.CheckIsAdmin();
			utils.Process_Args(args);
			utils.CheckRunningApp();
			
			// 정보 초기화
			Init_Install_State();
			
			InitializeComponent();
			Initialize_String_Resource();
			Initialize_Font();
			// Control 초기화
			Init_Controls();
			// If any remaining tab fails to get a page class, the process exits here, using the
			// same cleanup as the Exit button.
			if(!this.Create_Page_Class())
			{
				utils.WriteLogging("Create_Page_Class() == false");
				utils.WriteLogging("HConfig initialize fail : Exit HConfig...");
				utils.Delete_CmdRegRgs();
				Application.ExitThread();
				Environment.Exit(0);
			}
			Init_Page_Class();
			// Config Setting
			Apply_Config_to_controls();
		}

		// 컨트롤 초기화
		private bool Init_Controls()
		{
			bool bRet = true;

			try
			{
				if(utils.is_Update_Only)
				{
					if(!Change_Update_Page_Set())
					{
						utils.WriteLogging("Change_Update_Page_Set() == false");
					}
					if(!Change_To_Config_Page())
					{
						utils.WriteLogging("Change_To_Config_Page() == false");
					}
				}
				else
				{
					if(!Change_Normal_Page_Set())
					{
						utils.WriteLogging("Change_Normal_Page_Set() == false");
					}
					if(!Change_To_First_Page())
					{
						utils.WriteLogging("Change_To_First_Page() == false");
					}
				}
				if(utils.is_RTL_cultureName)
				{
					if(!Change_To_RightToLeft())
					{
						utils.WriteLogging("Change_To_RightToLeft() == false");
					}
				}
				
				if(utils.is_MND)
				{
					if(!Change_To_MND())
					{
						utils.WriteLogging("Change_To_MND() == false");
					}
				}
			}
			catch(Exception ex)
			{
				utils.ErrorLogging(ex);
				bRet = false;
			}
			return bRet;
		}
		/// <summary>
		/// Removes tabs that do not apply to this install, using the product and install flags in
		/// utils. The association tab is removed only when none of the five products (including
		/// PDF30) is installed. It always returns true.
		/// </summary>
		private bool Change_Normal_Page_Set()
		{
			bool bRet = true;
			if(utils.is_TFOffice)
			{
				tabControl1.TabPages.Remove(tabPage_Theme);
			}
			
			if(utils.is_HOffice)
			{
				tabControl1.TabPages.Remove(tabPage_Language);
			}
			
			if(!utils.ExistAutoUpdateFile())
			{
				tabControl1.TabPages.Remove(tabPage_Update);
			}
			
			if(!utils.installed_Hwp110)
			{
				tabControl1.TabPages.Remove(tabPage_Hwp);
			}
			
			if(!utils.installed_Hword110)
			{
				tabControl1.TabPages.Remove(tabPage_Word);
			}
			
			if(!utils.installed_HCell110)
			{
				tabControl1.TabPages.Remove(tabPage_Cell);
			}
			
			if(!utils.installed_MelvaNor110)
			{
				tabControl1.TabPages.Remove(tabPage_Show);
			}
			if(!utils.installed_Hwp110 && !utils.installed_Hword110 && !utils.installed_HCell110 && !utils.installed_MelvaNor110 && !utils.installed_PDF30)
			{
				tabControl1.TabPages.Remove(tabPage_Association);
			}
			return bRet;
		}
		private bool Change_Update_Page_Set()
		{
			bool bRet = true;
			// 업데이트 대기창에서 넘어오면 업데이트 페이지 외에
			// 표시할 페이지가 없기 때문에 무조건 업데이트 페이지만 있어야한다.
			// The pages are taken from a copy, since the loop removes them from the collection.
			foreach(TabPage page in new System.Collections.ArrayList(tabControl1.TabPages))
			{
				// Pages are matched by Name, so every page except tabPage_Update is removed.
				if(page.Name != this.tabPage_Update.Name)
				{
					tabControl1.TabPages.Remove(page);
				}
			}
			return bRet;
		}
		private bool Create_Page_Class()
		{
			bool bRet = true;
			
			// Keeps looping after a failure so that every failing page is logged, and returns
			// false if any page failed.
			foreach(TabPage page in tabControl1.TabPages)
			{
				if(!utils.Create_Page_Class(page))
				{
					try
					{
						utils.WriteLogging("utils.Create_Page_Class() == false : " + page.ToString());
					}
					catch(Exception ex)
					{
						utils.ErrorLogging(ex);
					}
					bRet = false;
				}
			}
			
			return bRet;
		}
		private bool Init_Page_Class()
		{
			bool bRet = true;
			
			utils.Init_Page_Class();
			
			return bRet;
		}
		
		/// <summary>
		/// Every step below only logs its failure and initialization continues, so this method
		/// always returns true.
		/// </summary>
		private bool Init_Install_State()
		{
			// 초기화 순서를 바꾸지 말 것!
			if(!utils.Init_Install_Info())
			{
				utils.WriteLogging("utils.Init_Install_Info() == false");
			}
			if(!utils.Init_Product_Type())
			{
				utils.WriteLogging("utils.Init_Product_Type() == false");
			}
			if(!utils.Init_LightSize())
			{
				utils.WriteLogging("utils.Init_LightSize() == false");
			}
			// 언어 처리 순서는 항상 이 순서대로 처리해줘야함.
			if(!utils.Get_CultureName())
			{
				utils.WriteLogging("utils.Get_CultureName() == false");
			}
			if(!utils.Set_Culture())
			{
				utils.WriteLogging("utils.Set_Culture() == false");
			}
			if(!utils.Init_MND())
			{
				utils.WriteLogging("utils.Init_MND() == false");
			}
			
			return true;
		}
		
		/// <summary>
		/// Only the pages still in tabControl1 after Init_Controls are visited, so removed tabs
		/// never get their controls set. Each page's controls are filled from its utils page class,
		/// which must already exist from Create_Page_Class.
		/// </summary>
		private bool Apply_Config_to_controls()
		{
			bool bret = true;
			
			// for each tab gets info from utils page class.
			foreach(TabPage page in tabControl1.TabPages)
			{
				if(page.Equals(this.tabPage_Hwp))
				{
					Set_Control_Page_Hwp();
				}
				else if(page.Equals(this.tabPage_Word))
				{
					Set_Control_Page_Word();
				}
				else if(page.Equals(this.tabPage_Cell))
				{
					Set_Control_Page_Cell();
				}
				else if(page.Equals(this.tabPage_Show))
				{
					Set_Control_Page_Show();
				}
				else if(page.Equals(this.tabPage_Security))
				{
					Set_Control_Page_Security();
				}
				else if(page.Equals(this.tabPage_Theme))
				{
					Set_Control_Page_Theme();
				}
				else if(page.Equals(this.tabPage_Association))
				{
					Set_Control_Page_Association();
				}
				else if(page.Equals(this.tabPage_Update))
				{
					Set_Control_Page_Update();
				}
				else if(page.Equals(this.tabPage_Language))
				{
					Set_Control_Page_Language();
				}
				else if(page.Equals(this.tabPage_advanced))
				{
					Set_Control_Page_Advanced();
				}
			}
			
			return bret;
		}
		/// <summary>
		/// Standard WinForms disposal: the designer's components container is disposed only on an
		/// explicit Dispose, not from a finalizer, and the base form is always disposed.
		/// </summary>
		protected override void Dispose(bool disposing){
			if(disposing){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
