/*
 * Loads the settings wizard's pages from the registry and from the page objects held on utils,
 * sets localized text and fonts on the form's controls, and handles the wizard's clicks, keys and
 * selections. The Set_Control_Page_* methods copy stored values into controls and also into the
 * matching utils.page_* fields. Later handlers keep those fields in step as the user picks radios,
 * folders, themes or programs. The association tab works as a cycle: ChangeComboBox fills
 * progid2Progname and the combo for the selected tree node, SetComboBoxFocus picks the entry to
 * show, and the commit handler maps the chosen name back to a progid in utils.extension2Progid.
 * The exit paths log, call utils.Delete_CmdRegRgs and then end the process with
 * Environment.Exit(0).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using System.Security;
using System.Resources;

using Microsoft.Win32;

namespace HConfig110
{
    public partial class MainForm : Form
    {
        /**
         * 업데이트 페이지 컨트롤 설정 함수
         * @since 2012.07.06
         */
        private void Set_Control_Page_Update()
        {
            // The method does nothing when utils.page_update is null. Otherwise each registry
            // value is read by ref into a local that starts as an empty string. It is then written
            // both to its control and to the matching page_update field, so page_update starts out
            // equal to what the page shows.
            if (utils.page_update != null)
            {
                string updateMethod = "";
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, "Protocol", ref updateMethod);
                utils.page_update.updateMethod = updateMethod;
                // Only "ftp", in any letter case, selects radio_update_2, and any other value,
                // including an empty one, selects radio_update_1. Both radios are set explicitly,
                // so the pair never shows two or zero selections. page_update.updateMethod keeps
                // the raw registry text, while the radio handlers below store lowercase "tcp" or
                // "ftp".
                if (String.Equals(updateMethod, "ftp", StringComparison.OrdinalIgnoreCase) == true)
                {
                    radio_update_1.Checked = false;
                    radio_update_2.Checked = true;
                }
                else
                {
                    radio_update_1.Checked = true;
                    radio_update_2.Checked = false;
                }

                string location = "";
                // The address, user and both encrypted secrets are read from the regProtocolFTP
                // key. The method, cycle type and download path come from regTalretecUpdate, and
                // the URL comes from regProtocolTCP.
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Path", ref location);
                textBox_Address.Text = location;
                utils.page_update.address = location;

                string userId = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "User", ref userId);
                textBox_Id.Text = userId;
                utils.page_update.userId = userId;

                string password = "";
                string encryptPW = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Pass", ref encryptPW);

                // The registry holds the password in encrypted form. Decrypt writes the plain text
                // into password by ref, and the plain text is what both the text box and
                // page_update receive.
                utils.page_update.Decrypt(encryptPW, ref password);
                textBox_Password.Text = password;
                utils.page_update.password = password;

                string cabPassword = "";
                string encryptCab = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Key", ref encryptCab);

                // The cab password is handled the same way as the FTP password: it is read
                // encrypted from the "Key" value and decrypted into cabPassword by ref.
                utils.page_update.Decrypt(encryptCab, ref cabPassword);
                textBox_Cab_Password.Text = cabPassword;
                utils.page_update.cabPassword = cabPassword;

                // The URL is only loaded when is_MND is true. Otherwise textBox_URL and
                // page_update.updateURL keep whatever they held before.
                if(utils.is_MND)
                {
                    string urlLocation = "";
                    utils.RegGetString(Registry.LocalMachine, utils.regProtocolTCP, "Path", ref urlLocation);
                    textBox_URL.Text = urlLocation;
                    utils.page_update.updateURL = urlLocation;
                }

                string cycleType = "";
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, "CycleType", ref cycleType);

                utils.page_update.cycleType = cycleType;
                // "Manual", in any case, selects radio_update_3, and anything else, including an
                // empty value, selects radio_update_4. The handler for radio_update_4 stores
                // "Auto". cycleType itself keeps the raw registry text until a radio handler
                // overwrites it.
                if (String.Equals(cycleType, "Manual", StringComparison.OrdinalIgnoreCase) == true)
                {
                    radio_update_3.Checked = true;
                    radio_update_4.Checked = false;
                }
                else
                {
                    radio_update_3.Checked = false;
                    radio_update_4.Checked = true;
                }

                string downloadPath = "";
                string fixDownloadPath = "";
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, "DownloadPath", ref downloadPath);
                // The stored path goes through FilteringPath before it is used, just like paths
                // chosen later in the folder browser. Seeding folderBrowser_update.SelectedPath
                // makes the dialog open at this folder.
                fixDownloadPath = utils.FilteringPath(downloadPath);
                folderBrowser_update.SelectedPath = fixDownloadPath;
                str_update_path.Text = fixDownloadPath;
                utils.page_update.downloadPath = fixDownloadPath;

                // These are layout fix-ups. When a row's right edge (left margin plus width)
                // extends past panel_update_width, the overflow is subtracted from the widths of
                // the panels and text boxes inside that row. Example: margin 10, width 500 and
                // container 480 give leftBorder 30, so panels 2 to 5 and the four text boxes each
                // lose 30 pixels.
                int leftBorder = 0;
                int rightBorder = 0;
                int urlBorder = 0;
                if(utils.is_MND == true)
                {
                    // The URL row is only resized when is_MND is true. Its overflow is measured on
                    // panel_update_method, and the amount is taken off panel_update_6 and
                    // textBox_URL.
                    if( (panel_update_method.Margin.Left + panel_update_method.Width) > panel_update_width.Width)
                    {
                        urlBorder = (panel_update_method.Margin.Left + panel_update_method.Width) - panel_update_width.Width;
                        panel_update_6.Width = panel_update_6.Width - urlBorder;
                        textBox_URL.Width = textBox_URL.Width - urlBorder;
                    }
                }

                // The overflow is measured on panel_update_11, but it is applied to panels 2 to 5
                // and the address, id, password and cab password boxes.
                if ((panel_update_11.Margin.Left + panel_update_11.Width) > (panel_update_width.Width))
                {
                    leftBorder = (panel_update_11.Margin.Left + panel_update_11.Width) - (panel_update_width.Width);
                    panel_update_2.Width = panel_update_2.Width - leftBorder;
                    panel_update_3.Width = panel_update_3.Width - leftBorder;
                    panel_update_4.Width = panel_update_4.Width - leftBorder;
                    panel_update_5.Width = panel_update_5.Width - leftBorder;
                    textBox_Address.Width = textBox_Address.Width - leftBorder;
                    textBox_Id.Width = textBox_Id.Width - leftBorder;
                    textBox_Password.Width = textBox_Password.Width - leftBorder;
                    textBox_Cab_Password.Width = textBox_Cab_Password.Width - leftBorder;
                }

                // This check uses panel_update_7's width alone, with no margin. Any excess shrinks
                // panel_update_1 and the download path label.
                if (panel_update_7.Width > (panel_update_width.Width))
                {
                    rightBorder = panel_update_7.Width - (panel_update_width.Width);
                    panel_update_1.Width = panel_update_1.Width - rightBorder;
                    str_update_path.Width = str_update_path.Width - rightBorder;
                }
            }
        }

        /**
         * 언어 페이지 컨트롤 설정 함수
         * @since 2012.07.06
         */
        private void Set_Control_Page_Language()
        {
            // Items are appended in language_list order without clearing the combo first, so the
            // index from GetComboboxSelect is taken as a position in that list. When
            // GetComboboxSelect returns false, no selection is set and the combo keeps its
            // previous SelectedIndex.
            if (utils.page_language != null)
            {
                List<string> countryIcons = utils.page_language.language_list;
                foreach (string countryIcon in countryIcons)
                {
                    comboBox_language_1.Items.Add(countryIcon);
                }

                int selectedIndex = 0;
                if (utils.page_language.GetComboboxSelect(ref selectedIndex) == true)
                {
                    comboBox_language_1.SelectedIndex = selectedIndex;
                }
            }
        }

        /**
         * 고급 사용자 페이지 컨트롤 설정 함수
         * @since 2011.06.27
         */
        private void Set_Control_Page_Advanced()
        {
            // Copies page_advanced.isChecked into the check box. The check box is left unchanged
            // when page_advanced is null.
            if (utils.page_advanced != null)
            {
                if (utils.page_advanced.isChecked == true)
                {
                    chk_advanced_1.Checked = true;
                }
                else
                {
                    chk_advanced_1.Checked = false;
                }
            }
        }

        /**
         * 문자열을 리소스로부터 로딩하여 각각의 컨트롤에 설정하는 함수
         * @since 2009.12.28
         */
        private void Initialize_String_Resource()
        {
            // Properties.Resources looks up each string for the current UI culture. Labels and
            // resources are not always paired by the same number: str_hwp_3 takes str_Hwp_4,
            // str_hwp_4 takes str_Hwp_6, and radio_update_1 takes str_Update_2. Keep each pairing
            // as listed when adding or renaming a resource. The start page and the main page share
            // str_Main_1 to str_Main_5.
            tabPage_Main.Text = Properties.Resources.tabTitle_Main;
            tabPage_Hwp.Text = Properties.Resources.tabTitle_Hwp;
            tabPage_Word.Text = Properties.Resources.tabTitle_Word;
            tabPage_Cell.Text = Properties.Resources.tabTitle_Cell;
            tabPage_Show.Text = Properties.Resources.tabTitle_Show;
            tabPage_Security.Text = Properties.Resources.tabTitle_Security;
            tabPage_Theme.Text = Properties.Resources.tabTitle_Theme;
            tabPage_Association.Text = Properties.Resources.tabTitle_Association;
            tabPage_Update.Text = Properties.Resources.tabTitle_Update;
            tabPage_Language.Text = Properties.Resources.tabTitle_Language;
            tabPage_advanced.Text = Properties.Resources.tabTitle_Advanced;

            this.Text = Properties.Resources.dlg_Title;
            str_Title.Text = Properties.Resources.dlg_Title;

            str_Start_1.Text = Properties.Resources.str_Main_1;
            str_Start_2.Text = Properties.Resources.str_Main_2;
            str_Start_3.Text = Properties.Resources.str_Main_3;
            str_Start_4.Text = Properties.Resources.str_Main_4;
            str_Start_5.Text = Properties.Resources.str_Main_5;

            button_Ok.Text = Properties.Resources.btn_Ok;
            button_Cancel.Text = Properties.Resources.btn_Cancel;

            str_main_1.Text = Properties.Resources.str_Main_1;
            str_main_2.Text = Properties.Resources.str_Main_2;
            str_main_3.Text = Properties.Resources.str_Main_3;
            str_main_4.Text = Properties.Resources.str_Main_4;
            str_main_5.Text = Properties.Resources.str_Main_5;

            str_hwp_1.Text = Properties.Resources.str_Hwp_1;
            str_hwp_3.Text = Properties.Resources.str_Hwp_4;
            str_hwp_5.Text = Properties.Resources.str_Hwp_5;
            str_hwp_4.Text = Properties.Resources.str_Hwp_6;

            chk_hwp_2.Text = Properties.Resources.str_Hwp_7;
            chk_hwp_3.Text = Properties.Resources.str_Hwp_8;
            chk_hwp_4.Text = Properties.Resources.str_Hwp_9;

            str_hword_1.Text = Properties.Resources.str_Hword_1;
            str_hword_2.Text = Properties.Resources.str_Hword_2;
            chk_hword_1.Text = Properties.Resources.str_Hword_3;
            chk_hword_2.Text = Properties.Resources.str_Hword_4;

            str_cell_1.Text = Properties.Resources.str_Cell_1;
            str_cell_2.Text = Properties.Resources.str_Cell_2;
            str_cell_3.Text = Properties.Resources.str_Cell_3;
            str_cell_4.Text = Properties.Resources.str_Cell_4;

            chk_cell_1.Text = Properties.Resources.str_Cell_5;
            chk_cell_2.Text = Properties.Resources.str_Cell_6;
            str_cell_5.Text = Properties.Resources.str_Cell_7;
            button_cellax_activate.Text = Properties.Resources.str_Cell_8;
            button_cellax_deactivate.Text = Properties.Resources.str_Cell_9;

            str_show_1.Text = Properties.Resources.str_Show_1;
            str_show_2.Text = Properties.Resources.str_Show_2;

            chk_show_1.Text = Properties.Resources.str_Show_3;
            chk_show_2.Text = Properties.Resources.str_Show_4;

            str_security_1.Text = Properties.Resources.str_Security_1;
            chk_security_1.Text = Properties.Resources.str_Security_2;
            str_security_2.Text = Properties.Resources.str_Security_3;
            chk_security_2.Text = Properties.Resources.str_Security_4;
            str_security_3.Text = Properties.Resources.str_Security_5;

            str_theme_1.Text = Properties.Resources.str_Theme_1;
            str_theme_2.Text = Properties.Resources.str_Theme_2;
            str_theme_3.Text = Properties.Resources.str_Theme_3;

            str_association_1.Text = Properties.Resources.str_Association_1;
            str_association_2.Text = Properties.Resources.str_Association_2;
            str_association_3.Text = Properties.Resources.str_Association_3;

            radio_update_1.Text = Properties.Resources.str_Update_2;
            radio_update_2.Text = Properties.Resources.str_Update_3;

            radio_update_3.Text = Properties.Resources.str_Update_9;
            radio_update_4.Text = Properties.Resources.str_Update_10;

            str_update_1.Text = Properties.Resources.str_Update_1;
            str_update_2.Text = Properties.Resources.str_Update_4;
            str_update_3.Text = Properties.Resources.str_Update_5;
            str_update_4.Text = Properties.Resources.str_Update_6;
            str_update_5.Text = Properties.Resources.str_Update_7;
            str_update_6.Text = Properties.Resources.str_Update_8;

            str_Update_7.Text = Properties.Resources.str_Update_11;

            str_Language_1.Text = Properties.Resources.str_Language_1;
            str_Language_2.Text = Properties.Resources.str_Language_2;

            str_advanced_1.Text = Properties.Resources.str_Advanced_1;
            str_advanced_2.Text = Properties.Resources.str_Advanced_2;
            chk_advanced_1.Text = Properties.Resources.str_Advanced_3;
            str_advanced_3.Text = Properties.Resources.str_Advanced_4;

            str_Finish_1.Text = Properties.Resources.str_Finish_1;
            str_Finish_2.Text = Properties.Resources.str_Finish_2;
            str_Finish_3.Text = Properties.Resources.str_Finish_3;
            button_Finish.Text = Properties.Resources.btn_Finish;
        }

        /**
         * 폰트를 설정하는 함수
         * @since 2010.12.40
         */
        private void Initialize_Font()
        {
            Font normal = null;
            Font mainFont = null;
            Font subFont_2 = null;
            Font subFont_3 = null;
            Font subFont_4 = null;

            // A culture that matches cultureName_ko_KR, compared without regard to case, gets the
            // Korean font families. Every other culture gets Microsoft Sans Serif. Sizes are given
            // in pixels rather than points, so the text has the same pixel height at any screen
            // DPI.
            if (String.Compare(utils.cultureName, utils.cultureName_ko_KR, StringComparison.OrdinalIgnoreCase) == 0)
            {
                normal = new Font("한컴 고딕", 12, FontStyle.Regular, GraphicsUnit.Pixel);

                mainFont = new Font("맑은 고딕", 12, FontStyle.Regular, GraphicsUnit.Pixel);

                subFont_2 = new Font("한컴 고딕", 12, FontStyle.Bold, GraphicsUnit.Pixel);
                subFont_3 = new Font("한컴 고딕", 14, FontStyle.Bold, GraphicsUnit.Pixel);
                subFont_4 = new Font("한컴 고딕", 16, FontStyle.Bold, GraphicsUnit.Pixel);
            }
            else
            {
                normal = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Pixel);

                mainFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Pixel);

                subFont_2 = new Font("Microsoft Sans Serif", 12, FontStyle.Bold, GraphicsUnit.Pixel);
                subFont_3 = new Font("Microsoft Sans Serif", 14, FontStyle.Bold, GraphicsUnit.Pixel);
                subFont_4 = new Font("Microsoft Sans Serif", 16, FontStyle.Bold, GraphicsUnit.Pixel);
            }

            // Four kinds of font are used: 12 regular for body text, and 12, 14 and 16 bold for
            // three heading levels. The form and tab pages get normal, while tabControl1 itself
            // gets mainFont. Each Font object is shared by every control it is assigned to.
            this.Font = normal;

            tabControl1.Font = mainFont;
            tabPage_Association.Font = normal;
            tabPage_Cell.Font = normal;
            tabPage_Hwp.Font = normal;
            tabPage_Language.Font = normal;
            tabPage_Main.Font = normal;
            tabPage_Security.Font = normal;
            tabPage_Show.Font = normal;
            tabPage_Theme.Font = normal;
            tabPage_Update.Font = normal;
            tabPage_Word.Font = normal;
            tabPage_advanced.Font = normal;

            str_Finish_2.Font = normal;
            str_Finish_3.Font = normal;
            str_Language_2.Font = subFont_2;

            str_Update_7.Font = subFont_2;
            str_advanced_2.Font = subFont_2;
            str_association_1.Font = subFont_2;
            str_cell_2.Font = subFont_2;
            str_cell_4.Font = subFont_2;
            str_cell_5.Font = subFont_2;
            str_hword_2.Font = subFont_2;
            str_hwp_3.Font = subFont_2;
            str_hwp_4.Font = subFont_2;
            str_show_2.Font = subFont_2;
            str_theme_1.Font = subFont_2;
            str_update_1.Font = subFont_2;
            str_update_6.Font = subFont_2;

            str_hwp_1.Font = subFont_3;
            str_Start_2.Font = subFont_3;
            str_Start_4.Font = subFont_3;
            str_advanced_1.Font = subFont_3;
            str_cell_1.Font = subFont_3;
            str_hword_1.Font = subFont_3;
            str_main_2.Font = subFont_3;
            str_main_4.Font = subFont_3;
            str_security_1.Font = subFont_3;
            str_show_1.Font = subFont_3;

            str_Start_1.Font = subFont_4;
            str_main_1.Font = subFont_4;
            str_Finish_1.Font = subFont_4;
        }

        /// <summary>
        /// Alt shortcuts only work on their own tab. Alt+L on the Hwp or Cell tab opens that tab's
        /// folder browser by calling its click handler with null arguments, which the handler never
        /// reads. On the Update tab, Alt+H opens the download folder browser. Alt+P, U, A and B
        /// focus the address, id, password and cab password boxes, but only while those boxes are
        /// editable, which is when FTP is selected.
        /// </summary>
        private void tabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if((tabControl1.SelectedTab.Equals(tabPage_Hwp) == true) && (e.KeyCode == Keys.L) && (e.Alt == true))
            {
                btn_hwp_1_Click(null, null);
            }

            if ((tabControl1.SelectedTab.Equals(tabPage_Cell) == true) && (e.KeyCode == Keys.L) && (e.Alt == true))
            {
                btn_cell_1_Click(null, null);
            }

            if((tabControl1.SelectedTab.Equals(tabPage_Update)==true))
            {
                if((e.KeyCode == Keys.H) && (e.Alt == true))
                {
                    btn_update_1_Click(null, null);
                }

                if ((e.KeyCode == Keys.P) && (e.Alt == true) && (textBox_Address.ReadOnly == false))
                {
                    textBox_Address.Focus();
                }

                if ((e.KeyCode == Keys.U) && (e.Alt == true) && (textBox_Id.ReadOnly == false))
                {
                    textBox_Id.Focus();
                }

                if ((e.KeyCode == Keys.A) && (e.Alt == true) && (textBox_Password.ReadOnly == false))
                {
                    textBox_Password.Focus();
                }

                if ((e.KeyCode == Keys.B) && (e.Alt == true) && (textBox_Cab_Password.ReadOnly == false))
                {
                    textBox_Cab_Password.Focus();
                }
            }
        }

        /**
         * 한글 첫 페이지 경로 지정 버튼
         * @since 2008.06.23
         */
        private void btn_hwp_1_Click(object sender, EventArgs e)
        {            
            // Only an OK result changes anything. The filtered path is shown and stored in
            // page_hwp.workPath.
            if (folderBrowser_hwp.ShowDialog() == DialogResult.OK)
            {
                string fixedPath = utils.FilteringPath(folderBrowser_hwp.SelectedPath);
                str_hwp_path.Text = fixedPath;
                utils.page_hwp.workPath = fixedPath;
                if(utils.is_RTL_cultureName == true)
                {
                    // For right-to-left cultures the label is mirrored inside panel_hwp_1 as panel
                    // width minus (Left plus label width). Example: a panel width of 400, Left of
                    // 20 and label width of 150 give a new Left of 230.
                    str_hwp_path.Left = panel_hwp_1.Width - (str_hwp_path.Left + str_hwp_path.Width);
                    utils.WriteLogging("str_hwp_path.Left[" + str_hwp_path.Left + "]");
                }
            }
        }

        /**
         * 셀 페이지 경로 지정 버튼
         * @since 2008.06.23
         */
        private void btn_cell_1_Click(object sender, EventArgs e)
        {
            // Works like the Hwp button: the filtered path goes to the label and to
            // page_cell.workPath. There is no right-to-left adjustment here.
            if (folderBrowser_cell.ShowDialog() == DialogResult.OK)
            {
                string fixedPath = utils.FilteringPath(folderBrowser_cell.SelectedPath);
                str_cell_path.Text = fixedPath;
                utils.page_cell.workPath = fixedPath;
            }
        }

        /**
         * 업데이트 페이지 경로 지정 버튼
         * @since 2008.06.23
         */
        void btn_update_1_Click(object sender, EventArgs e)
        {
            // The chosen folder stays in folderBrowser_update.SelectedPath, so the next time the
            // dialog opens it starts there. The filtered copy goes to the label and to
            // page_update.downloadPath.
            if (folderBrowser_update.ShowDialog() == DialogResult.OK)
            {
                string fixedPath = utils.FilteringPath(folderBrowser_update.SelectedPath);
                str_update_path.Text = fixedPath;
                utils.page_update.downloadPath = fixedPath;
            }
        }

        /**
         * 탭이 바뀔때 포커스 처리
         * @since 2008.07.15
         */
        void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The association tab's position is compared with SelectedIndex. When that tab becomes
            // current, focus moves to the tree, so keyboard selection starts there.
            if (tabControl1.TabPages.IndexOf(tabPage_Association) == tabControl1.SelectedIndex)
            {
                tree_association_1.Focus();
            }

        }

        /**
         * 시작 페이지에서 취소버튼 처리
         * @since 2008.09.25
         */
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel calls no page's DoJobs. It logs and runs Delete_CmdRegRgs, and then
            // Environment.Exit(0) ends the whole process with exit code 0.
            utils.WriteLogging("Cancel Click : Exit HConfig...");
            utils.Delete_CmdRegRgs();
            Application.ExitThread();
            Environment.Exit(0);
        }

        /**
         * 시작 페이지에서 확인버튼 처리
         * @since 2008.07.21
         */
        private void button_OK_Click(object sender, EventArgs e)
        {
            utils.WriteLogging("HConfig OK button Click.");
            
            // A false result stops the click, and the user stays on the current page.
            if(isNotEmptyFTPInput() == false)
            {
                return;
            }

            // In update-only mode the Update page is saved, the wizard ends here and the finish
            // page is skipped.
            if (utils.is_Update_Only == true)
            {
                utils.WriteLogging("is_Update_Only : Exit HConfig...");
                // The is_Seleced_Default flag passed here is set to true by panel_1_Click. That is
                // the only place this code sets it.
                utils.page_update.DoJobs(utils.is_Seleced_Default);
                utils.Delete_CmdRegRgs();
                Application.ExitThread();
                Environment.Exit(0);
                return;
            }

            // Outside update-only mode, OK only moves to the finish page. This method does not run
            // any page's DoJobs.
            Change_To_Finish_Page();
        }

        /**
         * 선택 완료 페이지의 확인버튼 처리
         * @since 2007.01.26
         */
        void button_Finish_Click(object sender, EventArgs e)
        {
            // Uses the same exit sequence as Cancel: log, Delete_CmdRegRgs, then end the process
            // with code 0.
            utils.WriteLogging("Finish Click : Exit HConfig...");
            utils.Delete_CmdRegRgs();
            Application.ExitThread();
            Environment.Exit(0);
        }

        /**
         * 기본값 선택 페이지의 시작 처리
         * @since 2007.01.26
         */
        void panel_1_Click(object sender, EventArgs e)
        {
            // The flag is set before the page change and stays true for the rest of the run.
            // button_OK_Click later passes it to DoJobs on the update-only path.
            utils.is_Seleced_Default = true;
            Change_To_Finish_Page();
            utils.WriteLogging("Set default Button Click");
        }

        /**
         * 사용자 선택 페이지 이동 처리
         * @since 2007.11.11
         */
        void panel_2_Click(object sender, EventArgs e)
        {
            // Moves to the configuration pages and leaves is_Seleced_Default unchanged.
            Change_To_Config_Page();
            utils.WriteLogging("Set config Button Click");
        }
    
        /**
         * 업그레이드 방식 라디오박스 매서드
         * @sicne 2008.08.13
         */
        private void radio_update_1_CheckedChanged(object sender, EventArgs e)
        {
            // Only the radio that becomes checked acts. Its partner's handler, if it fires on
            // being unchecked, finds Checked false and does nothing. Choosing TCP makes the FTP
            // fields read-only, makes the URL box editable when is_MND is true, and stores
            // lowercase "tcp".
            if (radio_update_1.Checked == true)
            {
                textBox_Address.ReadOnly = true;
                textBox_Id.ReadOnly = true;
                textBox_Password.ReadOnly = true;
                textBox_Cab_Password.ReadOnly = true;

                if(utils.is_MND == true)
                {
                    textBox_URL.ReadOnly = false;
                }

                utils.page_update.updateMethod = "tcp";
            }
        }

        /**
         * 업그레이드 방식 라디오박스 매서드
         * @sicne 2008.08.13
         */
        private void radio_update_2_CheckedChanged(object sender, EventArgs e)
        {
            // This is the mirror of the TCP case. The FTP fields become editable, the URL box
            // becomes read-only when is_MND is true, and "ftp" is stored. It is also what makes
            // the Alt+P, U, A and B shortcuts take effect.
            if (radio_update_2.Checked == true)
            {
                textBox_Address.ReadOnly = false;
                textBox_Id.ReadOnly = false;
                textBox_Password.ReadOnly = false;
                textBox_Cab_Password.ReadOnly = false;
                if(utils.is_MND == true)
                {
                    textBox_URL.ReadOnly = true;
                }
                utils.page_update.updateMethod = "ftp";
            }
        }

        /**
         * 업그레이드 타입에서 수동모드 라디오박스 매서드
         * @sicne 2008.08.13
         */
        void radio_update_3_CheckedChanged(object sender, EventArgs e)
        {
            // Set_Control_Page_Update compares against this "Manual" value on load: only "Manual",
            // in any case, selects radio_update_3.
            utils.page_update.cycleType = "Manual";
        }

        /**
         * 업그레이드 타입에서 자동모드 라디오박스 매서드
         * @sicne 2008.08.13
         */
        void radio_update_4_CheckedChanged(object sender, EventArgs e)
        {
            // Any value other than "Manual", including this "Auto", selects radio_update_4 when
            // the page is loaded again.
            utils.page_update.cycleType = "Auto";
        }

        /**
         * 테마와 마우스 커서 콤보박스 매서드
         * @since 2008.09.06
         */
        private void comboBox_theme_1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The combo's SelectedIndex is used to index both theme_bitmap and theme_description.
            // The combo items must therefore be in the same order as both lists, and the index
            // must be at least 0. cursorNum stores that same index.
            if(utils.page_theme != null)
            {
                if (utils.page_theme.theme_bitmap != null)
                {
                    img_theme_1.Image = utils.page_theme.theme_bitmap[comboBox_theme_1.SelectedIndex];
                    utils.page_theme.cursorNum = comboBox_theme_1.SelectedIndex;
                    str_theme_3.Text = utils.page_theme.theme_description[comboBox_theme_1.SelectedIndex];
                }
            }
        }

        /**
         * 연결프로그램 트리뷰 선택처리
         * @since 2008.09.08
         */
        private void tree_association_1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // selectedItem is a field that ChangeComboBox and the commit handler both read. It
            // must be assigned before ChangeComboBox runs, or the combo would be rebuilt for the
            // previous node.
            selectedItem = tree_association_1.SelectedNode;   
            ChangeComboBox();
        }

        /**
         * 연결프로그램 콤보박스 선택 처리
         * @since 2008.09.10
         */
        private void comboBox_association_1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // There are two cases. For a group node, a choice is applied to each child extension,
            // with the name matched ignoring case. For a single extension node, only that
            // extension's mapping is replaced, with the name matched by exact equality.
            string extension = null;
            string progName = null;
            string progid = null;

            string hwpName = HConfig110.Properties.Resources.str_Association_WordProcessor;
            string hsheetName = HConfig110.Properties.Resources.str_Association_SpreadSheet;
            string shownName = HConfig110.Properties.Resources.str_Association_Presentation;
            string pdfName = HConfig110.Properties.Resources.str_Association_Pdf;

            // Creating the dictionary here means the Remove and Add calls below always have a
            // dictionary to work on.
            if (utils.extension2Progid == null)
            {
                utils.extension2Progid = new Dictionary<string, string>();
            }

            if (selectedItem != null)
            {
                extension = selectedItem.Text;
                // A group is recognized only by its displayed text matching one of the four
                // localized resource names.
                if( (extension == hwpName) || (extension == hsheetName) || (extension == shownName) || (extension == pdfName) )
                {
                    // Index 0 is the defaultCombo placeholder that ChangeComboBox inserts for
                    // groups. Committing it returns at once and leaves all existing mappings as
                    // they were.
                    if(comboBox_association_1.SelectedIndex == 0)
                    {
                        return;
                    }

                    foreach (TreeNode tn in selectedItem.Nodes)
                    {                        
                        extension = tn.Text;
                        // The name lookup runs over progid2Progname as GetProgInfo leaves it for
                        // this child, so each child is matched against its own programs.
                        GetProgInfo(extension);
                        progid = null;

                        if (comboBox_association_1.SelectedItem != null)
                        {
                            progName = comboBox_association_1.SelectedItem.ToString();
                        }

                        // The loop has no break, so when several progids share the chosen name,
                        // the last one enumerated wins. Example: A maps to "Viewer" and B maps to
                        // "viewer", so choosing "Viewer" gives B.
                        foreach (KeyValuePair<string, string> entry in progid2Progname)
                        {
                            if (string.Compare(progName, entry.Value, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                progid = entry.Key;
                            }
                        }

                        // A child with no program of the chosen name has its mapping removed, so
                        // it does not keep an older choice from before.
                        if (string.IsNullOrEmpty(progid) == true)
                        {
                            utils.extension2Progid.Remove(extension);
                        }
                        else if (utils.extension2Progid != null)
                        {
                            // Removing first and then adding replaces the old entry.
                            // Dictionary.Add alone would throw ArgumentException on a duplicate
                            // key.
                            if (utils.extension2Progid.ContainsKey(extension) == true)
                            {
                                utils.extension2Progid.Remove(extension);
                            }
                            utils.WriteLogging("comboBox_association_1_SelectionChangeCommitted[parent] : [" + extension + "] [" + progid + "]");
                            utils.extension2Progid.Add(extension, progid);
                        }
                        else
                        {
                            utils.extension2Progid = new Dictionary<string, string>();
                            utils.WriteLogging("comboBox_association_1_SelectionChangeCommitted[parent] : [" + extension + "] [" + progid + "]");
                            utils.extension2Progid.Add(extension, progid);
                        }
                    }
                }
                else
                {
                    if (comboBox_association_1.SelectedItem != null)
                    {
                        progName = comboBox_association_1.SelectedItem.ToString();
                    }

                    // The first exact match wins here. When nothing matches, progid stays null and
                    // null is still stored as the extension's value, so extension2Progid can hold
                    // null values.
                    if (progid2Progname.ContainsValue(progName))
                    {
                        foreach (KeyValuePair<string, string> entry in progid2Progname)
                        {
                            if (progName.Equals(entry.Value) == true)
                            {
                                progid = entry.Key;
                                break;
                            }
                        }
                    }

                    extension = selectedItem.Text;
                    if (utils.extension2Progid != null)
                    {
                        if (utils.extension2Progid.ContainsKey(extension) == true)
                        {
                            utils.extension2Progid.Remove(extension);
                        }
                        utils.WriteLogging("comboBox_association_1_SelectionChangeCommitted[child] : [" + extension + "] [" + progid + "]");
                        utils.extension2Progid.Add(extension, progid);                        
                    }
                    else
                    {
                        utils.extension2Progid = new Dictionary<string, string>();
                        utils.WriteLogging("comboBox_association_1_SelectionChangeCommitted[child] : [" + extension + "] [" + progid + "]");
                        utils.extension2Progid.Add(extension, progid);
                    }
                }
            }
        }

        /**
         * 연결프로그램 콤보박스 Drop Down 처리
         * @since 2009.12.30
         */
        private void comboBox_association_1_DropDown(object sender, EventArgs e)
        {
            ChangeComboBox();
        }

        /// <summary>
        /// Rebuilds the association combo for selectedItem. progid2Progname and the combo items are
        /// cleared first, so with no node selected both end up empty. For a group, the placeholder
        /// goes in at index 0 and is selected, then every child's program names are added once
        /// each. For a single extension, its names are added and SetComboBoxFocus chooses the
        /// selection.
        /// </summary>
        private void ChangeComboBox()
        {
            string extension = null;

            string defaultCombo = HConfig110.Properties.Resources.str_Association_Default_Combo;

            string hwpName = HConfig110.Properties.Resources.str_Association_WordProcessor;
            string hsheetName = HConfig110.Properties.Resources.str_Association_SpreadSheet;
            string shownName = HConfig110.Properties.Resources.str_Association_Presentation;
            string pdfName = HConfig110.Properties.Resources.str_Association_Pdf;

            if (progid2Progname == null)
            {
                progid2Progname = new Dictionary<string, string>();
            }
            else
            {
                progid2Progname.Clear();
            }

            this.comboBox_association_1.Items.Clear();

            if (selectedItem != null)
            {
                extension = selectedItem.Text;
                if( (extension == hwpName) || (extension == hsheetName) || (extension == shownName) || (extension == pdfName))
                {                    
                    // Selecting index 0 now means the combo opens on the placeholder. The commit
                    // handler treats the placeholder as "no change".
                    comboBox_association_1.Items.Add(defaultCombo);
                    comboBox_association_1.SelectedIndex = 0;

                    foreach (TreeNode tn in selectedItem.Nodes)
                    {
                        GetProgInfo(tn.Text);
                        foreach (KeyValuePair<string, string> entry in progid2Progname)
                        {
                            // Items.Contains skips names already listed, so a program shared by
                            // several children appears only once.
                            if (comboBox_association_1.Items.Contains(entry.Value) == false)
                            {
                                comboBox_association_1.Items.Add(entry.Value);
                            }
                        }
                    }
                }
                else
                {
                    // Names are added in progid2Progname enumeration order. SetComboBoxFocus
                    // relies on that order when it turns a progid into a combo index.
                    GetProgInfo(selectedItem.Text);
                    foreach (KeyValuePair<string, string> entry in progid2Progname)
                    {
                        if (comboBox_association_1.Items.Contains(entry.Value) == false)
                        {
                            comboBox_association_1.Items.Add(entry.Value);
                        }
                    }

                    // For a single extension, the list holds only that extension's programs.
                    // SetComboBoxFocus may return an index past the item count, and the catch
                    // resets the selection to the first item, or to none when the list is empty.
                    try
                    {
                        comboBox_association_1.SelectedIndex = SetComboBoxFocus(selectedItem.Text);
                    }
                    catch (Exception)
                    {
                        comboBox_association_1.SelectedIndex = comboBox_association_1.Items.Count > 0 ? 0 : -1;
                    }
                }                
            }
        }

        /// <summary>
        /// Works out which combo index to select for an extension. First, a mapping already chosen
        /// in utils.extension2Progid is located by its position in progid2Progname. That position
        /// counts every entry, not only the listed names. Otherwise the Windows per-user choice
        /// under HKCU FileExts\...\UserChoice is checked, then the default value of the extension's
        /// HKCR key, and finally index 0.
        /// </summary>
        private int SetComboBoxFocus(string selectedExtension)
        {
            int i = 0;
            int userRet = -1;
            int defRet = -1;

            RegistryKey key = null;

            string userChoiceValue = null;
            string defaultValue = null;

            if (utils.extension2Progid == null)
            {
                utils.extension2Progid = new Dictionary<string, string>();
            }

            foreach (KeyValuePair<string, string> entry in utils.extension2Progid)
            {
                // Extension and progid keys are compared ignoring case, so ".HWP" finds a mapping
                // stored under ".hwp".
                if (string.Compare(selectedExtension, entry.Key, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    i = 0;
                    foreach (KeyValuePair<string, string> entry2 in progid2Progname)
                    {
                        if (string.Compare(entry.Value, entry2.Key, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            return i;
                        }
                        i++;
                    }
                }
            }

            try
            {
                // Any failure to open or read the key is logged and then treated as "no user
                // choice". The finally block closes whatever key was opened.
                key = Registry.CurrentUser.OpenSubKey(string.Concat("Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\FileExts\\", selectedExtension, "\\UserChoice"));
                if (key != null)
                {
                    userChoiceValue = (string)key.GetValue("Progid");
                }
            }
            catch (Exception e)
            {
                utils.ErrorLogging(e);
            }
            finally
            {
                if(key != null)
                {
                    key.Close();
                }
            }

            // Clearing key here means the second finally block can only close the key it opened
            // itself.
            key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(selectedExtension);
                if (key != null)
                {
                    // The default (unnamed) value of an extension's HKCR key holds its default
                    // progid. A missing key leaves defaultValue null.
                    defaultValue = (string)key.GetValue("");
                }
            }
            catch (Exception e)
            {
                utils.ErrorLogging(e);
            }
            finally
            {
                 if(key != null)
                 {
                     key.Close();
                 }
            }

            // i counts only entries whose name is in the combo, so it tracks combo positions while
            // each listed name appears once. Later matches overwrite earlier ones. Example: with A
            // named "X" and B named "Y", a user choice of B gives index 1. A null userChoiceValue
            // or defaultValue compares unequal to every key.
            i = 0;
            foreach (KeyValuePair<string, string> entry in progid2Progname)
            {
                if (comboBox_association_1.Items.Contains(entry.Value) == true)
                {
                    if (string.Compare(userChoiceValue, entry.Key, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        userRet = i;
                    }
                                        
                    if (string.Compare(defaultValue, entry.Key, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        defRet = i;
                    }
                    i++;
                }
            }

            // Priority is user choice, then the class default, then index 0. ChangeComboBox
            // catches any exception from setting this index and falls back to 0 (none when empty).
            if (userRet != -1)
            {
                return userRet;
            }

            if (defRet != -1)
            {
                return defRet;
            }

            return 0;
        }
    }
}
