/*
 * Fills the configuration dialog from stored settings and resource data, and handles its
 * navigation, shortcuts and exit buttons. The Set_Control_Page_* methods copy values from the
 * registry or from the page models on utils into the controls, and mirror them back into those
 * models (Page_update, Page_language, Page_advanced), which later act on them.
 * Initialize_String_Resource, Initialize_Font, Initialize_Additional_Multilanguage and
 * Initialize_High_Contrast adjust text, fonts, sizes and colours for the current culture and
 * display mode. The click handlers move between the start, config and finish pages. Every exit
 * path logs a line and then ends the whole process with code 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace HConfig
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads the update settings from HKLM into the Update tab and into utils.Page_update, then
        /// narrows inner panels and text boxes that would overflow the page width. Nothing happens
        /// when Page_update is null, so it must be created before this is called.
        /// </summary>
        private void Set_Control_Page_Update()
        {
            // Each read below passes a fresh empty string by ref, so a read that leaves the ref
            // untouched yields an empty value rather than one left over from an earlier key.
            if (utils.Page_update != null)
            {
                //read control
                string valueString = "";
                //method
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, "Protocol", ref valueString);
                // The model keeps the raw registry text, but the radio buttons only distinguish
                // "ftp" (any casing) from everything else.
                utils.Page_update.updateMethod = valueString;
                // Example: "FTP" or "ftp" selects radio_update_2; "http", an empty value or any
                // other text selects radio_update_1.
                if (string.Equals(valueString, "ftp", StringComparison.OrdinalIgnoreCase))
                {
                    radio_update_1.Checked = false;
                    radio_update_2.Checked = true;
                }
                else
                {
                    radio_update_1.Checked = true;
                    radio_update_2.Checked = false;
                }

                //FTP
                valueString = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Path", ref valueString);
                textBox_Address.Text = valueString;
                utils.Page_update.address = valueString;

                valueString = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "User", ref valueString);
                textBox_Id.Text = valueString;
                utils.Page_update.userId = valueString;

                // The stored password and the stored key are both passed through
                // Page_update.Decrypt, and the text boxes and the model receive the plain result.
                string EncryptPaseeword = ""; string DecryptPassword = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Pass", ref EncryptPaseeword);
                utils.Page_update.Decrypt(EncryptPaseeword, ref DecryptPassword);
                textBox_Password.Text = DecryptPassword;
                utils.Page_update.password = DecryptPassword;

                string EncryptKey = ""; string DecryptKey = "";
                utils.RegGetString(Registry.LocalMachine, utils.regProtocolFTP, "Key", ref EncryptKey);
                utils.Page_update.Decrypt(EncryptKey, ref DecryptKey);
                textBox_Cab_Password.Text = DecryptKey;
                utils.Page_update.cabPassword = DecryptKey;

                //HTTP
                if (utils.Is_MND)
                {
                    // The URL is read only when Is_MND is set; otherwise textBox_URL and updateURL
                    // keep whatever value they already had.
                    valueString = "";
                    utils.RegGetString(Registry.LocalMachine, utils.regProtocolTCP, "Path", ref valueString);
                    textBox_URL.Text = valueString;
                    utils.Page_update.updateURL = valueString;
                }
                //BGDownload
                string GetBgdownload = "";
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, utils.regNameBgDownload, ref GetBgdownload);


                // A missing or empty background-download value defaults the model to "True"; any
                // other text, even an unexpected one, is stored exactly as read.
                if ((GetBgdownload == string.Empty) || (GetBgdownload == null) || (GetBgdownload == ""))
                {
                    utils.Page_update.bgDownload = "True";
                }
                else
                {
                    utils.Page_update.bgDownload = GetBgdownload;
                }

                //backgroud = true OR False
                if (string.Equals(GetBgdownload, "False", StringComparison.OrdinalIgnoreCase))
                {
                    radio_update_3.Checked = false;
                    radio_update_4.Checked = true;
                }
                else
                {
                    radio_update_3.Checked = true;
                    radio_update_4.Checked = false;
                }

                //DownloadPath
                string tmpRegGetPath = "";
                string tmpGetPath = "";
                // The stored download path is passed through utils.FilteringPath first, and the
                // same filtered text goes to the folder browser, the label and the model so all
                // three agree.
                utils.RegGetString(Registry.LocalMachine, utils.regTalretecUpdate, "DownloadPath", ref tmpRegGetPath);
                tmpGetPath = utils.FilteringPath(tmpRegGetPath);

                folderBrowser_update.SelectedPath = tmpGetPath;
                str_update_path.Text = tmpGetPath;
                utils.Page_update.downloadPath = tmpGetPath;
                #region resize controls
                // Each block measures how far a panel runs past panel_update_width and shrinks the
                // inner panels and fields by that gap. Example: margin 10, width 500, container
                // 480 gives a gap of 30, and each listed control loses 30 pixels.
                if (utils.Is_MND)
                {
                    //update_method panel
                    if (panel_update_method.Margin.Left + panel_update_method.Width > panel_update_width.Width)
                    {
                        //resize control
                        //1. update method
                        int gapWidth = panel_update_method.Margin.Left + panel_update_method.Width - panel_update_width.Width;
                        // The URL row is only adjusted in Is_MND mode, the only mode in which it
                        // gets a value.
                        panel_update_6.Width = panel_update_6.Width - gapWidth;
                        textBox_URL.Width = textBox_URL.Width - gapWidth;
                    }
                }

                //ftp panel
                if (panel_update_11.Margin.Left + panel_update_11.Width > panel_update_width.Width)
                {
                    //resize control
                    int gapWidth = panel_update_11.Margin.Left + panel_update_11.Width - panel_update_width.Width;
                    panel_update_2.Width = panel_update_2.Width - gapWidth;
                    panel_update_3.Width = panel_update_3.Width - gapWidth;
                    panel_update_4.Width = panel_update_4.Width - gapWidth;
                    panel_update_5.Width = panel_update_5.Width - gapWidth;
                    textBox_Address.Width = textBox_Address.Width - gapWidth;
                    textBox_Id.Width = textBox_Id.Width - gapWidth;
                    textBox_Password.Width = textBox_Password.Width - gapWidth;
                    textBox_Cab_Password.Width = textBox_Cab_Password.Width - gapWidth;
                }

                //background download panel
                if (panel_update_7.Width > panel_update_width.Width)
                {
                    //resize control
                    int gapWidth = panel_update_7.Width - panel_update_width.Width;
                    // Here the gap ignores the margin; only panel_update_7's own width is compared
                    // with the container.
                    panel_update_1.Width = panel_update_1.Width - gapWidth;
                    str_update_path.Width = str_update_path.Width - gapWidth;
                }
                #endregion
            }
        }

        /// <summary>
        /// Fills the language combo box from Page_language.Language_list, in list order, and then
        /// selects an entry. Nothing happens when Page_language is null.
        /// </summary>
        private void Set_Control_Page_Language()
        {
            if (utils.Page_language != null)
            {
                foreach (string lang in utils.Page_language.Language_list)
                {
                    comboBox_language_1.Items.Add(lang);
                }

                int result = 0;
                // GetComboboxSelect reports through its return value whether it found an index;
                // when it returns false the combo box keeps no selection.
                if (utils.Page_language.GetComboboxSelect(ref result))
                {
                    comboBox_language_1.SelectedIndex = result;
                }
            }
        }

        /// <summary>
        /// Fills the advanced combo box from Page_advanced.Render_description and selects the index
        /// the model holds. Nothing happens when Page_advanced is null.
        /// </summary>
        private void Set_Control_Page_Advanced()
        {
            if (utils.Page_advanced != null)
            {
                foreach (string language in utils.Page_advanced.Render_description)
                {
                    comboBox_advanced_1.Items.Add(language);
                }

                // Setting SelectedIndex outside the range of the items just added throws. In that
                // case the error is logged and the first item is selected instead.
                try
                {
                    comboBox_advanced_1.SelectedIndex = utils.Page_advanced.selectedIndex;
                }
                catch (Exception ex)
                {
                    utils.ErrorLogging(ex);
                    comboBox_advanced_1.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Assigns the localized text from Properties.Resources to tabs, labels, check boxes, radio
        /// buttons and buttons. Control numbers and resource numbers do not always match (str_hwp_3
        /// takes str_Hwp_4, for example), so look at the resource named on the right when changing
        /// a label.
        /// </summary>
        private void Initialize_String_Resource()
        {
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

            // The window caption and the title label both show dlg_Title.
            this.Text = Properties.Resources.dlg_Title;
            str_Title.Text = Properties.Resources.dlg_Title;
            // The start page labels and the main page labels show the same five str_Main strings.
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
            str_show_3.Text = Properties.Resources.str_Show_5;
            str_show_4.Text = Properties.Resources.str_Show_6;

            str_security_1.Text = Properties.Resources.str_Security_1;
            chk_security_2.Text = Properties.Resources.str_Security_4;
            str_security_3.Text = Properties.Resources.str_Security_5;

            str_theme_1.Text = Properties.Resources.str_Theme_1;
            str_theme_2.Text = Properties.Resources.str_Theme_2;
            str_theme_3.Text = Properties.Resources.str_Theme_3;

            str_association_4.Text = Properties.Resources.str_Association_4;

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
            str_update_7.Text = Properties.Resources.str_Update_11;

            str_Language_1.Text = Properties.Resources.str_Language_1;
            str_Language_2.Text = Properties.Resources.str_Language_2;

            str_advanced_1.Text = Properties.Resources.str_Advanced_1;
            str_advanced_4.Text = Properties.Resources.str_Advanced_5;

            str_Finish_1.Text = Properties.Resources.str_Finish_1;
            str_Finish_2.Text = Properties.Resources.str_Finish_2;
            str_Finish_3.Text = Properties.Resources.str_Finish_3;

            button_Finish.Text = Properties.Resources.btn_Finish;

            return;
        }

        /// <summary>
        /// Builds four pixel-sized fonts: 12 regular for the form and tabs, 12 regular for the tab
        /// strip, 12 bold for headings, and 16 bold for the finish title. It then assigns them to
        /// the controls.
        /// </summary>
        private void Initialize_Font()
        {
            Font font_12_Hcrbatang;
            Font font_12_MsSansSerif;
            Font font_12b_Hcrbatang;
            Font font_16b_Hcrbatang;

            // The first set of fonts uses the two Korean font families named here. Pixel units
            // keep the sizes fixed and independent of point-to-pixel scaling.
            font_12_Hcrbatang = new Font("한컴 고딕", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            font_12_MsSansSerif = new Font("맑은 고딕", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
            font_12b_Hcrbatang = new Font("한컴 고딕", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel);
            font_16b_Hcrbatang = new Font("한컴 고딕", 16.0f, FontStyle.Bold, GraphicsUnit.Pixel);

            // For any culture other than ko-KR (compared without regard to case), all four fonts
            // are replaced with Microsoft Sans Serif at the same sizes and styles.
            if (string.Compare(utils.CultureName, utils.cultureName_ko_KR, StringComparison.OrdinalIgnoreCase) != 0)
            {
                font_12_Hcrbatang = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                font_12_MsSansSerif = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                font_12b_Hcrbatang = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Bold, GraphicsUnit.Pixel);
                font_16b_Hcrbatang = new Font("Microsoft Sans Serif", 16.0f, FontStyle.Bold, GraphicsUnit.Pixel);
            }

            // The form, every tab page and two finish labels use the regular 12-pixel font, while
            // tabControl1 gets the second regular font.
            this.Font = font_12_Hcrbatang;
            tabControl1.Font = font_12_MsSansSerif;
            tabPage_Association.Font = font_12_Hcrbatang;
            tabPage_Cell.Font = font_12_Hcrbatang;
            tabPage_Hwp.Font = font_12_Hcrbatang;
            tabPage_Language.Font = font_12_Hcrbatang;
            tabPage_Main.Font = font_12_Hcrbatang;
            tabPage_Security.Font = font_12_Hcrbatang;
            tabPage_Show.Font = font_12_Hcrbatang;
            tabPage_Theme.Font = font_12_Hcrbatang;
            tabPage_Update.Font = font_12_Hcrbatang;
            tabPage_Word.Font = font_12_Hcrbatang;
            tabPage_advanced.Font = font_12_Hcrbatang;
            str_Finish_2.Font = font_12_Hcrbatang;
            str_Finish_3.Font = font_12_Hcrbatang;

            // Headings and emphasized labels across the tabs use the bold 12-pixel font.
            str_advanced_1.Font = font_12b_Hcrbatang;
            str_Language_2.Font = font_12b_Hcrbatang;
            str_update_7.Font = font_12b_Hcrbatang;
            str_cell_1.Font = font_12b_Hcrbatang;
            str_cell_2.Font = font_12b_Hcrbatang;
            str_cell_4.Font = font_12b_Hcrbatang;
            str_cell_5.Font = font_12b_Hcrbatang;
            str_hword_1.Font = font_12b_Hcrbatang;
            str_hword_2.Font = font_12b_Hcrbatang;
            str_hwp_1.Font = font_12b_Hcrbatang;
            str_hwp_3.Font = font_12b_Hcrbatang;
            str_hwp_4.Font = font_12b_Hcrbatang;
            str_show_1.Font = font_12b_Hcrbatang;
            str_show_2.Font = font_12b_Hcrbatang;
            str_show_3.Font = font_12b_Hcrbatang;
            str_theme_1.Font = font_12b_Hcrbatang;
            str_update_1.Font = font_12b_Hcrbatang;
            str_update_6.Font = font_12b_Hcrbatang;
            str_Start_1.Font = font_12b_Hcrbatang;
            str_main_1.Font = font_12b_Hcrbatang;
            str_security_1.Font = font_12b_Hcrbatang;
            str_Start_2.Font = font_12b_Hcrbatang;
            str_Start_4.Font = font_12b_Hcrbatang;
            str_main_2.Font = font_12b_Hcrbatang;
            str_main_4.Font = font_12b_Hcrbatang;

            str_Finish_1.Font = font_16b_Hcrbatang;
        }

        /// <summary>
        /// Enlarges the tab headers, combo boxes, panels and labels only when the resource culture
        /// is my-MM (case-insensitive compare), giving the script more vertical room. For any other
        /// culture nothing changes.
        /// </summary>
        private void Initialize_Additional_Multilanguage()
        {
            //Myanmar Language
            if (string.Compare(Properties.Resources.Culture.ToString(), "my-MM", true) == 0)
            {
                // Only the tab header height changes. Example: 24 × 1.2 = 28.8, which
                // Convert.ToInt32 rounds to 29.
                tabControl1.ItemSize = new Size(tabControl1.ItemSize.Width, Convert.ToInt32(tabControl1.ItemSize.Height * 1.2));
                comboBox_language_1.Font = new Font("Microsoft Sans Serif", 20.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                // The size is read before AutoSize is turned off and then written back, so the
                // panel keeps its current width while its height doubles.
                int tempH = panel_language_1.Height;
                int tempW = panel_language_1.Width;
                panel_language_1.AutoSize = false;
                panel_language_1.Height = tempH * 2;
                panel_language_1.Width = tempW;

                comboBox_theme_1.Font = new Font("Microsoft Sans Serif", 20.0f, FontStyle.Regular, GraphicsUnit.Pixel);

                comboBox_advanced_1.Font = new Font("Microsoft Sans Serif", 20.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                tempH = panel_advanced_2.Height;
                tempW = panel_advanced_2.Width;
                panel_advanced_2.AutoSize = false;
                panel_advanced_2.Height = tempH * 2;
                panel_advanced_2.Width = tempW;

                // controlList_1 holds the controls that grow by a factor of 1.2, with special
                // handling for check boxes and radio buttons. controlList_2 holds labels that grow
                // by a factor of 1.5.
                List<Control> controlList_1 = new List<Control>();
                List<Control> controlList_2 = new List<Control>();
                controlList_1.Add(str_Start_2);
                controlList_2.Add(str_Start_3);
                controlList_1.Add(str_Start_4);
                controlList_2.Add(str_Start_5);

                controlList_1.Add(str_main_2);
                controlList_2.Add(str_main_3);
                controlList_1.Add(str_main_4);
                controlList_2.Add(str_main_5);

                controlList_1.Add(str_hwp_1);
                controlList_1.Add(str_hwp_3);
                controlList_1.Add(str_hwp_4);
                controlList_1.Add(str_hwp_5);
                controlList_1.Add(chk_hwp_2);
                controlList_1.Add(chk_hwp_3);
                controlList_1.Add(chk_hwp_4);

                controlList_1.Add(str_hword_1);
                controlList_1.Add(str_hword_2);
                controlList_1.Add(chk_hword_1);
                controlList_1.Add(chk_hword_2);

                controlList_1.Add(str_cell_1);
                controlList_1.Add(str_cell_2);
                controlList_2.Add(str_cell_3);
                controlList_1.Add(str_cell_4);
                controlList_1.Add(chk_cell_1);
                controlList_1.Add(chk_cell_2);

                controlList_1.Add(str_show_1);
                controlList_1.Add(str_show_2);
                controlList_1.Add(str_show_3);
                controlList_2.Add(str_show_4);
                controlList_1.Add(chk_show_1);
                controlList_1.Add(chk_show_2);

                controlList_1.Add(str_security_1);
                controlList_1.Add(str_security_3);
                controlList_1.Add(chk_security_2);

                controlList_1.Add(str_theme_1);
                controlList_2.Add(str_theme_2);
                controlList_1.Add(str_theme_3);
                controlList_2.Add(str_association_4);

                controlList_1.Add(str_update_1);
                controlList_1.Add(str_update_2);
                controlList_1.Add(str_update_3);
                controlList_1.Add(str_update_4);
                controlList_1.Add(str_update_5);
                controlList_1.Add(str_update_6);
                controlList_1.Add(str_update_7);
                controlList_1.Add(str_update_8);
                controlList_1.Add(radio_update_1);
                controlList_1.Add(radio_update_2);
                controlList_1.Add(radio_update_3);
                controlList_1.Add(radio_update_4);

                controlList_1.Add(str_Language_1);
                controlList_1.Add(str_Language_2);

                controlList_1.Add(str_advanced_1);
                controlList_1.Add(str_advanced_4);

                // Every control keeps its width and grows to 1.2 × its height. A check box or
                // radio button is then narrowed to 0.9 × its width, grown to 1.5 × its height, and
                // given a 13-pixel font. Example: a 200×20 check box becomes 180×30.
                foreach (Control cont in controlList_1)
                {
                    tempH = cont.Height;
                    tempW = cont.Width;
                    cont.AutoSize = false;
                    cont.Width = tempW;
                    cont.Height = Convert.ToInt32(tempH * 1.2);
                    if (cont is CheckBox || cont is RadioButton)
                    {
                        cont.Width = Convert.ToInt32(tempW * 0.9);
                        cont.Height = Convert.ToInt32(tempH * 1.5);
                        cont.Font = new Font("Microsoft Sans Serif", 13.0f, FontStyle.Regular, GraphicsUnit.Pixel);
                    }

                }

                // These labels keep their width and grow to 1.5 × their height. Example: a height
                // of 18 becomes 27.
                foreach (Control cont in controlList_2)
                {
                    tempH = cont.Height;
                    tempW = cont.Width;
                    cont.AutoSize = false;
                    cont.Width = tempW;
                    cont.Height = Convert.ToInt32(tempH * 1.5);
                }
            }
        }

        /// <summary>
        /// Switches the form to system colours for high-contrast mode, attaches the high-contrast
        /// hover, press and focus handlers, and removes the custom paint handlers and the per-field
        /// text box handlers. The removals have no effect unless the same handlers were attached
        /// earlier.
        /// </summary>
        private void Initialize_High_Contrast()
        {
            // 고대비 설정
            foreach (Label labelControl in GetAllControls(this, typeof(Label)))
            {
                labelControl.ForeColor = SystemColors.WindowText;
                labelControl.BackColor = SystemColors.Control;
            }
            // Every text box, not only the five listed at the end, gets the high-contrast focus
            // handler for Click, GotFocus and LostFocus.
            foreach (TextBox textboxControl in GetAllControls(this, typeof(TextBox)))
            {
                textboxControl.ForeColor = SystemColors.WindowText;
                textboxControl.BackColor = SystemColors.Control;
                textboxControl.Click += new EventHandler(this.TextBox_Change_Focus_High_Contrast);
                textboxControl.GotFocus += new EventHandler(this.TextBox_Change_Focus_High_Contrast);
                textboxControl.LostFocus += new EventHandler(this.TextBox_Change_Focus_High_Contrast);
            }
            foreach (RadioButton radioButtonControl in GetAllControls(this, typeof(RadioButton)))
            {
                radioButtonControl.ForeColor = SystemColors.WindowText;
                radioButtonControl.BackColor = SystemColors.Control;
            }
            foreach (Control cont in GetAllControls(this, typeof(CheckBox)))
            {
                ((CheckBox)cont).ForeColor = SystemColors.WindowText;
            }
            // FlatStyle.Standard with system colours lets the buttons use the standard look; the
            // four mouse handlers then take care of hover and press feedback.
            foreach (Button btnControl in GetAllControls(this, typeof(Button)))
            {
                btnControl.FlatStyle = FlatStyle.Standard;
                btnControl.BackColor = SystemColors.Control;
                btnControl.ForeColor = SystemColors.WindowText;
                btnControl.MouseEnter += new EventHandler(this.Button_MouseEnter_High_Contrast);
                btnControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Button_MouseDown_High_Contrast);
                btnControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Button_MouseUp_High_Contrast);
                btnControl.MouseLeave += new EventHandler(this.Button_MouseLeave_High_Contrast);
            }
            foreach (Control panelControl in GetAllControls(this, typeof(Panel)))
            {
                ((Panel)panelControl).BackColor = SystemColors.Control;
            }
            foreach (Control flowControl in GetAllControls(this, typeof(FlowLayoutPanel)))
            {
                ((FlowLayoutPanel)flowControl).BackColor = SystemColors.Control;
            }
            // DrawMode.Normal hands combo box item drawing back to the system.
            foreach (Control comboBoxControl in GetAllControls(this, typeof(ComboBox)))
            {
                ((ComboBox)comboBoxControl).DrawMode = DrawMode.Normal;
            }

            // The four start and main page panels get a visible border. Their hover and press
            // handlers are also attached to every label inside them, so pointing at or clicking
            // the text behaves the same as pointing at the panel.
            List<Panel> panels = new List<Panel>();
            panels.Add(panel_Start_1);
            panels.Add(panel_Start_2);
            panels.Add(panel_main_1);
            panels.Add(panel_main_2);

            foreach (Panel cont in panels)
            {
                cont.BorderStyle = BorderStyle.FixedSingle;
                cont.MouseEnter += new EventHandler(Panel_MouseEnter_High_Contrast);
                cont.MouseLeave += new EventHandler(Panel_MouseLeave_High_Contrast);
                cont.MouseDown += new MouseEventHandler(Panel_MouseDown_High_Contrast);

                foreach (Label iter in GetAllControls(cont, typeof(Label)))
                {
                    iter.MouseEnter += new EventHandler(Panel_MouseEnter_High_Contrast);
                    iter.MouseLeave += new EventHandler(Panel_MouseLeave_High_Contrast);
                    iter.MouseDown += new MouseEventHandler(Panel_MouseDown_High_Contrast);
                }
            }

            // Removing the custom Paint handlers makes these buttons draw with the standard look.
            // The exit button gets a plain "X" and a fixed 46×32 size in the top-right corner of
            // Panel_top. Example: Panel_top 600 wide puts it at x = 554.
            button_Exit.Paint -= this.Button_Exit_Paint;
            button_Exit.Text = "X";
            button_Exit.Size = new Size(46, 32);
            button_Exit.Location = new Point(Panel_top.Size.Width - 46, 0);
            button_Cancel.Paint -= this.Button_Cancel_Paint;
            button_Ok.Paint -= this.Button_Ok_Paint;
            button_Finish.Paint -= this.Button_Finish_Paint;

            //Address
            #region text box event function delete
            this.textBox_Address.Click -= new System.EventHandler(this.TextBox_Address_Click);
            // Removal works with a new delegate because delegates compare equal when they have the
            // same target and method. These per-field handlers are removed so that only the
            // high-contrast focus handler attached above remains on these boxes.
            this.textBox_Address.ReadOnlyChanged -= new System.EventHandler(this.TextBox_Address_ReadOnlyChanged);
            this.textBox_Address.TextChanged -= new System.EventHandler(this.TextBox_Address_TextChanged);
            this.textBox_Address.GotFocus -= new System.EventHandler(this.TextBox_Address_GotFucus);
            this.textBox_Address.LostFocus -= new System.EventHandler(this.TextBox_Address_LostFucus);
            //ID
            this.textBox_Id.Click -= new System.EventHandler(this.TextBox_Id_Click);
            this.textBox_Id.ReadOnlyChanged -= new System.EventHandler(this.TextBox_Id_ReadOnlyChanged);
            this.textBox_Id.TextChanged -= new System.EventHandler(this.TextBox_Id_TextChanged);
            this.textBox_Id.GotFocus -= new System.EventHandler(this.TextBox_Id_GotFucus);
            this.textBox_Id.LostFocus -= new System.EventHandler(this.TextBox_Id_LostFucus);
            //PW
            this.textBox_Password.Click -= new System.EventHandler(this.TextBox_Password_Click);
            this.textBox_Password.ReadOnlyChanged -= new System.EventHandler(this.TextBox_Password_ReadOnlyChanged);
            this.textBox_Password.TextChanged -= new System.EventHandler(this.TextBox_Password_TextChanged);
            this.textBox_Password.GotFocus -= new System.EventHandler(this.TextBox_Password_GotFucus);
            this.textBox_Password.LostFocus -= new System.EventHandler(this.TextBox_Password_LostFucus);
            //CAB PW
            this.textBox_Cab_Password.Click -= new System.EventHandler(this.TextBox_Cab_Password_Click);
            this.textBox_Cab_Password.ReadOnlyChanged -= new System.EventHandler(this.TextBox_Cab_Password_ReadOnlyChanged);
            this.textBox_Cab_Password.TextChanged -= new System.EventHandler(this.TextBox_Cab_Password_TextChanged);
            this.textBox_Cab_Password.GotFocus -= new System.EventHandler(this.TextBox_Cab_Password_GotFucus);
            this.textBox_Cab_Password.LostFocus -= new System.EventHandler(this.TextBox_Cab_Password_LostFucus);
            //URL
            this.textBox_URL.Click -= new System.EventHandler(this.TextBox_URL_Click);
            this.textBox_URL.ReadOnlyChanged -= new System.EventHandler(this.TextBox_URL_ReadOnlyChanged);
            this.textBox_URL.TextChanged -= new System.EventHandler(this.TextBox_URL_TextChanged);
            this.textBox_URL.GotFocus -= new System.EventHandler(this.TextBox_URL_GotFucus);
            this.textBox_URL.LostFocus -= new System.EventHandler(this.TextBox_URL_LostFucus);
            #endregion
        }

        /// <summary>
        /// Keyboard shortcuts for the tab control. Alt+L on the Hwp, Cell and Show tabs runs that
        /// tab's browse handler with null arguments. On the Update tab, Alt+H runs the update
        /// browse handler, and Alt+P, U, A and B move focus to the address, ID, password and cab
        /// password boxes, but only when the target box is not read-only.
        /// </summary>
        private void TabControl1_KeyDown(object sender, KeyEventArgs e)
        {
            if (tabControl1.SelectedTab.Equals(tabPage_Hwp) && e.KeyCode == Keys.L && e.Alt)
            {
                this.Btn_hwp_1_Click(null, null);
            }
            if (tabControl1.SelectedTab.Equals(tabPage_Cell) && e.KeyCode == Keys.L && e.Alt)
            {
                this.Btn_cell_1_Click(null, null);
            }
            if (tabControl1.SelectedTab.Equals(tabPage_Show) && e.KeyCode == Keys.L && e.Alt)
            {
                this.Btn_show_1_Click(null, null);
            }
            if (tabControl1.SelectedTab.Equals(tabPage_Update))
            {
                if (e.KeyCode == Keys.H && e.Alt)
                {
                    this.Btn_update_1_Click(null, null);
                }
                if (e.KeyCode == Keys.P && e.Alt && textBox_Address.ReadOnly == false)
                {
                    textBox_Address.Focus();
                }
                if (e.KeyCode == Keys.U && e.Alt && textBox_Id.ReadOnly == false)
                {
                    textBox_Id.Focus();
                }
                if (e.KeyCode == Keys.A && e.Alt && textBox_Password.ReadOnly == false)
                {
                    textBox_Password.Focus();
                }
                if (e.KeyCode == Keys.B && e.Alt && textBox_Cab_Password.ReadOnly == false)
                {
                    textBox_Cab_Password.Focus();
                }
            }
        }

        private void TabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Logs the cancel click and then ends the process with Environment.Exit(0). Nothing is
        /// saved on this path.
        /// </summary>
        private void Button_Cancel_Click(object sender, EventArgs e)
        {
            utils.WriteLogging("Cancel Click : Exit HConfig...");
            Application.ExitThread();
            Environment.Exit(0);
        }

        private void Button_OK_Click(object sender, EventArgs e)
        {
            utils.WriteLogging("HConfig OK button Click.");
            // The dialog stays open when FTP input fails the check. In update-only mode OK saves
            // the Update page and ends the process; otherwise it moves on to the finish page.
            if (IsNotEmptyFTPInput() == false)
            {
                // On this path the FTP check shows its own feedback; the dialog just stays as it
                // is.
                return;
            }
            if (utils.Is_Update_Only)
            {
                utils.WriteLogging("is_Update_Only : Exit HConfig...");
                // The current default-selection flag is passed to DoJobs. DoJobs must finish
                // before the exit calls below, because Environment.Exit ends the process
                // immediately.
                utils.Page_update.DoJobs(utils.Is_Seleced_Default);
                Application.ExitThread();
                Environment.Exit(0);
            }
            else
            {
                Change_To_Finish_Page();
            }
        }

        /// <summary>
        /// Ends the process from the finish page. Nothing is written in this handler.
        /// </summary>
        private void Button_Finish_Click(object sender, EventArgs e)
        {
            utils.WriteLogging("Finish Click : Exit HConfig...");
            Application.ExitThread();
            Environment.Exit(0);
        }

        /// <summary>
        /// The default choice on the start page. The flag is set before the page switch, so any
        /// code that reads it during or after the switch sees that defaults were chosen.
        /// </summary>
        private void Panel_1_Click(object sender, EventArgs e)
        {
            utils.Is_Seleced_Default = true;
            Change_To_Finish_Page();
            utils.WriteLogging("Set default Button Click");
        }

        /// <summary>
        /// The KeyUp from releasing Tab arrives at the control that has just received focus, so Tab
        /// is ignored here. Any other key released on this control acts as a click on the default
        /// panel.
        /// </summary>
        private void button_1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                return;
            }
            this.Panel_1_Click(null, null);
        }

        /// <summary>
        /// The config choice on the start page. Unlike Panel_1_Click, it leaves Is_Seleced_Default
        /// unchanged and opens the configuration tabs.
        /// </summary>
        private void Panel_2_Click(object sender, EventArgs e)
        {
            Change_To_Config_Page();
            utils.WriteLogging("Set config Button Click");
        }

        /// <summary>
        /// Same Tab filtering as button_1_KeyUp, but any other released key opens the config page.
        /// </summary>
        private void button_2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                return;
            }
            this.Panel_2_Click(null, null);
        }

        private void Button_Exit_Click(object sender, EventArgs e)
        {
            utils.WriteLogging("Exit button click : Exit HConfig...");
            Application.ExitThread();
            Environment.Exit(0);
        }

        /// <summary>
        /// Lets the user pick the work folder. The filtered path goes to both the label and
        /// Page_hwp.workPath; a cancelled dialog changes nothing.
        /// </summary>
        private void Btn_hwp_1_Click(object sender, EventArgs e)
        {
            if (folderBrowser_hwp.ShowDialog() == DialogResult.OK)
            {
                string tmpGetPath = utils.FilteringPath(folderBrowser_hwp.SelectedPath);
                str_hwp_path.Text = tmpGetPath;
                utils.Page_hwp.workPath = tmpGetPath;
                if (utils.Is_RTL_cultureName)
                {
                    // For right-to-left cultures the label is mirrored inside panel_hwp_1, so its
                    // right edge sits as far from the panel's right side as its left edge sat from
                    // the left. Example: panel 400, Left 10, Width 200 gives a new Left of 190.
                    str_hwp_path.Left = panel_hwp_1.Width - (str_hwp_path.Left + str_hwp_path.Width);
                    utils.WriteLogging("str_hwp_path.Left[" + str_hwp_path.Left + "]");
                }
            }
        }

        private void Chk_hwp_2_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the check box state straight into the Page_hwp model each time it changes, so
            // the model always matches the control.
            utils.Page_hwp.isAppDefaultChecked = chk_hwp_2.Checked;
        }
    }
}
