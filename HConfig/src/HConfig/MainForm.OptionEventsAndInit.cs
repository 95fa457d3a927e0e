/*
 * Connects the option controls of the configuration form to settings objects held by the shared
 * `utils` singleton, and runs the form's start-up sequence. Each checkbox, radio button, text box
 * and folder-picker handler copies its control's value straight into the matching page object
 * (`Page_hwp`, `Page_cell`, `Page_update` and the rest), so those objects always hold the latest
 * UI state. The constructor works in a fixed order. It first runs environment checks and sets up
 * install and culture state, then builds the controls. Next it removes the tab pages that do not
 * apply, creates a page object for each tab that is left, and finally loads the stored settings
 * back into those controls. Because later steps read flags or tab lists set by earlier ones, the
 * order of calls cannot be changed freely.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Windows.Forms;

namespace HConfig {
    public partial class MainForm : Form {
        /// <summary>
        /// Gray shades given as fixed RGB components; each field name repeats its own hex triplet,
        /// e.g. color333333 is 0x33 = 51 for red, green and blue.
        /// </summary>
        private readonly Color color333333 = Color.FromArgb(51, 51, 51);
        private readonly Color color999999 = Color.FromArgb(153, 153, 153);
        private readonly Color colorC5C5C5 = Color.FromArgb(197, 197, 197);
        private readonly Color colorB4B4B4 = Color.FromArgb(180, 180, 180);
        private readonly Color colorE8E8E8 = Color.FromArgb(232, 232, 232);

        private void Chk_hwp_3_CheckedChanged(object sender, EventArgs e) {
            // Checkbox handlers here write the control's state directly with no validation, so the
            // page object simply follows the last toggle.
            utils.Page_hwp.isUserdataDefaultChecked = chk_hwp_3.Checked;
        }

        private void Chk_hwp_4_CheckedChanged(object sender, EventArgs e) {
            utils.Page_hwp.isDefaultDocument = chk_hwp_4.Checked;
        }

        private void Btn_cell_1_Click(object sender, EventArgs e) {
            // Only an OK result applies the choice; cancelling leaves both the text box and the
            // stored path unchanged.
            if (folderBrowser_cell.ShowDialog() == DialogResult.OK) {
                //folderBrowser_cell own problem : if rootpath is root of partition, it shows additional "\".  I just correct it.
                var path = utils.FilteringPath(folderBrowser_cell.SelectedPath);
                // The text box and the stored start path receive the same filtered value, so what
                // is shown matches what is saved.
                str_cell_path.Text = path;
                utils.Page_cell.startFilePath = path;
            }
        }

        private void Chk_cell_1_CheckedChanged(object sender, EventArgs e) {
            utils.Page_cell.isAppDefaultChecked = chk_cell_1.Checked;
        }

        private void Chk_cell_2_CheckedChanged(object sender, EventArgs e) {
            utils.Page_cell.isUserdataDefaultChecked = chk_cell_2.Checked;
        }

        private void Button_cellax_activate_Click(object sender, EventArgs e) {
            utils.WriteLogging("button_cellax_activate_Click call");

            // Both buttons are disabled while the external tool runs, so a second click cannot
            // start another run before this one finishes.
            button_cellax_activate.Enabled = false;
            button_cellax_deactivate.Enabled = false;

            var binPath = "";
            string fullPath;
            utils.GetBinPath(ref binPath);
            // The file name is appended with no separator added here, so the folder returned
            // through GetBinPath must already end with one.
            fullPath = binPath + utils.Page_cell.fileHCellAxReg;

            // If the executable is missing, nothing is run and nothing is logged for this step.
            if (File.Exists(fullPath)) {
                if (!utils.RunExecuteFileInBin(fullPath, utils.Page_cell.parameterActivate)) {
                    utils.WriteLogging("HCellAxReg.exe execute fail. parameter : [" + utils.Page_cell.parameterActivate + "]");
                }
                else {
                    utils.WriteLogging("HCellAxReg.exe execute success. parameter : [" + utils.Page_cell.parameterActivate + "]");
                }
            }

            // This final button state is set whether the executable was found, failed or
            // succeeded, leaving only the opposite action available.
            button_cellax_activate.Enabled = false;
            button_cellax_deactivate.Enabled = true;
        }

        private void Button_cellax_deactivate_Click(object sender, EventArgs e) {
            utils.WriteLogging("button_cellax_deactivate_Click call");

            button_cellax_activate.Enabled = false;
            button_cellax_deactivate.Enabled = false;

            var binPath = "";
            string fullPath;
            utils.GetBinPath(ref binPath);
            fullPath = binPath + utils.Page_cell.fileHCellAxReg;

            if (File.Exists(fullPath)) {
                if (!utils.RunExecuteFileInBin(fullPath, utils.Page_cell.parameterDeactivate)) {
                    utils.WriteLogging("HCellAxReg.exe execute fail. parameter : [" +
                                    utils.Page_cell.parameterDeactivate + "]");
                }
                else {
                    utils.WriteLogging("HCellAxReg.exe execute success. parameter : [" +
                                    utils.Page_cell.parameterDeactivate + "]");
                }
            }

            // Mirrors the activate handler: after any attempt, only the activate button is left
            // enabled.
            button_cellax_activate.Enabled = true;
            button_cellax_deactivate.Enabled = false;
        }

        private void Btn_show_1_Click(object sender, EventArgs e) {
            if (folderBrowser_show.ShowDialog() == DialogResult.OK) {
                //folderBrowser_show own problem : if rootpath is root of partition, it shows additional "\".  I just correct it.
                var path = utils.FilteringPath(folderBrowser_show.SelectedPath);
                str_show_path.Text = path;
                utils.Page_show.startFilePath = path;
            }
        }

        private void Chk_show_1_CheckedChanged(object sender, EventArgs e) {
            utils.Page_show.isAppDefaultChecked = chk_show_1.Checked;
        }

        private void Chk_show_2_CheckedChanged(object sender, EventArgs e) {
            utils.Page_show.isUserdataDefaultChecked = chk_show_2.Checked;
        }

        private void Chk_hword_1_CheckedChanged(object sender, EventArgs e) {
            utils.Page_hword.isAppDefaultChecked = chk_hword_1.Checked;
        }

        private void Chk_hword_2_CheckedChanged(object sender, EventArgs e) {
            utils.Page_hword.isUserdataDefaultChecked = chk_hword_2.Checked;
        }

        private void ComboBox_theme_1_SelectionChangeCommitted(object sender, EventArgs e) {
            // The theme page object may not exist, for example when the theme tab was removed, so
            // the handler does nothing in that case.
            if (utils.Page_theme != null) {
                utils.Page_theme.SelectedCursorIndex = comboBox_theme_1.SelectedIndex;
                utils.Page_theme.SelectedCursorItemName = comboBox_theme_1.SelectedItem.ToString();
                // The description list is indexed by the same SelectedIndex as the combo box, so
                // its entries must follow the combo's item order.
                str_theme_3.Text = utils.Page_theme.Theme_description[comboBox_theme_1.SelectedIndex];
            }
        }

        private void Btn_update_1_Click(object sender, EventArgs e) {
            if (folderBrowser_update.ShowDialog() == DialogResult.OK) {
                //folderBrowser_update own problem : if rootpath is root of partition, it shows additional "\".  I just correct it.
                var path = utils.FilteringPath(folderBrowser_update.SelectedPath);
                str_update_path.Text = path;
                utils.Page_update.downloadPath = path;
            }
        }

        private void Radio_update_1_CheckedChanged(object sender, EventArgs e) {
            // CheckedChanged fires both when this radio becomes checked and when it is cleared;
            // the guard limits the work to the newly checked one. The paired handler for
            // radio_update_2 sets the opposite state.
            if (radio_update_1.Checked) {
                textBox_Address.ReadOnly = true;
                textBox_Id.ReadOnly = true;
                textBox_Password.ReadOnly = true;
                textBox_Cab_Password.ReadOnly = true;

                // In this mode the URL box is made editable, but only when Is_MND is set;
                // otherwise its read-only state is left as it was.
                if (utils.Is_MND)
                {
                    textBox_URL.ReadOnly = false;
                }

                // The method is stored as the string "tcp"; the other radio stores "ftp".
                utils.Page_update.updateMethod = "tcp";
            }
        }

        private void Radio_update_2_CheckedChanged(object sender, EventArgs e) {
            if (radio_update_2.Checked) {
                textBox_Address.ReadOnly = false;
                textBox_Id.ReadOnly = false;
                textBox_Password.ReadOnly = false;
                textBox_Cab_Password.ReadOnly = false;

                if (utils.Is_MND)
                {
                    textBox_URL.ReadOnly = true;
                }

                utils.Page_update.updateMethod = "ftp";
            }
        }

        private void Radio_update_3_CheckedChanged(object sender, EventArgs e) {
            // The setting is a string, not a bool, and this handler writes it on any change of
            // this radio without reading Checked.
            utils.Page_update.bgDownload = "True";
        }

        private void Radio_update_4_CheckedChanged(object sender, EventArgs e) {
            utils.Page_update.bgDownload = "False";
        }

        private void TextBox_Address_TextChanged(object sender, EventArgs e) {
            // Text handlers copy the whole text on every change, so the page object holds the
            // box's current content at all times.
            utils.Page_update.address = textBox_Address.Text;
        }

        private void TextBox_Id_TextChanged(object sender, EventArgs e) {
            utils.Page_update.userId = textBox_Id.Text;
        }

        private void TextBox_Password_TextChanged(object sender, EventArgs e) {
            utils.Page_update.password = textBox_Password.Text;
        }

        private void TextBox_URL_TextChanged(object sender,
                                             EventArgs e)
        {
            utils.Page_update.updateURL = textBox_URL.Text;
        }

        private void TextBox_Cab_Password_TextChanged(object sender, EventArgs e) {
            utils.Page_update.cabPassword = textBox_Cab_Password.Text;
        }

        /// <summary>
        /// Returns true without checking anything unless FTP mode (radio_update_2) is selected. In
        /// FTP mode, fields are checked in a fixed order and only the first empty one is reported.
        /// For example, with the address filled and the ID empty, only the ID message is shown,
        /// false is returned, and focus moves to the ID box.
        /// </summary>
        private bool IsNotEmptyFTPInput() {
            var retValue = true;
            var isAddressEmpty = false;
            var isIdEmpty = false;
            var isPassEmpty = false;
            var isCabPassEmpty = false;

            if (radio_update_2.Checked) {
                if (textBox_Address.Text.Length == 0) {
                    MessageBox.Show(Properties.Resources.str_Update_Empty_Address, Properties.Resources.dlg_Title);
                    isAddressEmpty = true;
                    retValue = false;
                }
                else if (textBox_Id.Text.Length == 0) {
                    MessageBox.Show(Properties.Resources.str_Update_Empty_Id, Properties.Resources.dlg_Title);
                    isIdEmpty = true;
                    retValue = false;
                }
                else if (textBox_Password.Text.Length == 0) {
                    MessageBox.Show(Properties.Resources.str_Update_Empty_Pass, Properties.Resources.dlg_Title);
                    isPassEmpty = true;
                    retValue = false;
                }
                else if (textBox_Cab_Password.Text.Length == 0) {
                    MessageBox.Show(Properties.Resources.str_Update_Empty_Cab_Pass, Properties.Resources.dlg_Title);
                    isCabPassEmpty = true;
                    retValue = false;
                }

                // The loop selects the update tab only if it is still in the tab control, then
                // focuses the field that was reported empty.
                if (isAddressEmpty || isIdEmpty || isPassEmpty || isCabPassEmpty) {
                    foreach (TabPage tabpage in tabControl1.TabPages) {
                        if (tabpage.Equals(tabPage_Update)) {
                            tabControl1.SelectedTab = tabpage;

                            if (isAddressEmpty) {
                                textBox_Address.Focus();
                            }
                            else if (isIdEmpty) {
                                textBox_Id.Focus();
                            }
                            else if (isPassEmpty) {
                                textBox_Password.Focus();
                            }
                            else if (isCabPassEmpty) {
                                textBox_Cab_Password.Focus();
                            }
                        }
                    }
                }
            }

            return retValue;
        }

        private void Chk_security_2_CheckedChanged(object sender, EventArgs e) {
            // Maps the checkbox state one-to-one onto isBlackfortChecked.
            if (chk_security_2.Checked) {
                utils.Page_security.isBlackfortChecked = true;
            }
            else {
                utils.Page_security.isBlackfortChecked = false;
            }
        }

        private void ComboBox_language_1_SelectionChangeCommitted(object sender, EventArgs e) {
            // Unlike the theme and advanced handlers, there is no null check on the language page
            // object here.
            utils.Page_language.selectedIndex = comboBox_language_1.SelectedIndex;
        }

        private void ComboBox_advanced_1_SelectionChangeCommitted(object sender, EventArgs e) {
            if (utils.Page_advanced != null) {
                utils.Page_advanced.selectedIndex = comboBox_advanced_1.SelectedIndex;
            }
        }

        #region constructor

        public MainForm(string[] args) {
            // Every helper and page object used below is reached through this single shared
            // instance.
            utils = Utils.Instance();

            utils.WriteLogging("HConfig Start.");

            utils.IsProductInstalled();
            utils.ProcessInfoXml(args);
            utils.CheckReboot();
            utils.CheckIsAdmin();

            utils.Process_Args(args);
            // Sets the install, product and culture flags that Init_Controls reads when deciding
            // which tabs to keep, so it must run before that call.
            Init_Install_State();
            utils.CheckRunningApp();

            // Designer controls exist only after this call, so nothing above it may touch form
            // controls.
            InitializeComponent();
            Initialize_String_Resource();
            Initialize_Font();
            Initialize_Additional_Multilanguage();

            // Removes tabs that do not apply; the page objects created next are built only for the
            // tabs that remain.
            Init_Controls();

            // If any remaining tab fails to get a page object, the failure is logged and the
            // process exits with code 0 before the form is shown.
            if (!Create_Page_Class()) {
                utils.WriteLogging("Create_Page_Class() == false");
                utils.WriteLogging("HConfig initialize fail : Exit HConfig...");
                Application.ExitThread();
                Environment.Exit(0);
            }

            Init_Page_Class();
            Apply_Config_to_controls();

            // High-contrast styling is applied last, after the settings have been loaded into the
            // controls.
            if (SystemInformation.HighContrast) {
                Initialize_High_Contrast();
            }
        }

        #endregion

        /// <summary>
        /// Each step's failure is only logged and the next step still runs; false is returned only
        /// when an exception is thrown.
        /// </summary>
        private bool Init_Controls() {
            var retValue = true;

            try {
                // In update-only mode the form is reduced to the update page and opened on it;
                // otherwise the normal page set is kept.
                if (utils.Is_Update_Only) {
                    if (!Change_Update_Page_Set()) {
                        utils.WriteLogging("Change_Update_Page_Set() == false");
                    }

                    if (!Change_To_Config_Page()) {
                        utils.WriteLogging("Change_To_Config_Page() == false");
                    }
                }
                else {
                    if (!Change_Normal_Page_Set()) {
                        utils.WriteLogging("Change_Normal_Page_Set() == false");
                    }

                    if (!Change_To_First_Page()) {
                        utils.WriteLogging("Change_To_First_Page() == false");
                    }
                }


                if (utils.Is_RTL_cultureName) {
                    if (!Change_To_RightToLeft()) {
                        utils.WriteLogging("Change_To_RightToLeft() == false");
                    }
                }

                if (utils.Is_MND) {
                    if (!Change_To_MND()) {
                        utils.WriteLogging("Change_To_MND() == false");
                    }
                }
            }
            catch (Exception e) {
                utils.ErrorLogging(e);
                retValue = false;
            }

            return retValue;
        }

        /// <summary>
        /// Always returns true; it only removes tab pages based on install flags read from utils.
        /// </summary>
        private bool Change_Normal_Page_Set() {
            var retValue = true;


            // A viewer-only install drops every product, theme, language and advanced tab.
            // Security and association stay, and update stays only if the auto-update file exists.
            if (utils.Installed_Viewer) {
                tabControl1.TabPages.Remove(tabPage_Hwp);
                tabControl1.TabPages.Remove(tabPage_Word);
                tabControl1.TabPages.Remove(tabPage_Cell);
                tabControl1.TabPages.Remove(tabPage_Show);
                tabControl1.TabPages.Remove(tabPage_Theme);
                tabControl1.TabPages.Remove(tabPage_Language);
                tabControl1.TabPages.Remove(tabPage_advanced);

                if (!utils.ExistAutoUpdateFile()) {
                    tabControl1.TabPages.Remove(tabPage_Update);
                }
            }
            else {
                if (utils.Is_TFOffice) {
                    tabControl1.TabPages.Remove(tabPage_Theme);
                }

                if (utils.Is_HOffice) {
                    tabControl1.TabPages.Remove(tabPage_Language);
                }

                if (!utils.ExistAutoUpdateFile()) {
                    tabControl1.TabPages.Remove(tabPage_Update);
                }

                if (!utils.Installed_Hwp) {
                    tabControl1.TabPages.Remove(tabPage_Hwp);
                }

                if (!utils.Installed_Hword) {
                    tabControl1.TabPages.Remove(tabPage_Word);
                }

                if (!utils.Installed_HCell) {
                    tabControl1.TabPages.Remove(tabPage_Cell);
                }

                if (!utils.Installed_MelvaNor) {
                    tabControl1.TabPages.Remove(tabPage_Show);
                }

                // The association tab is removed only when none of the five products is installed;
                // Installed_Hpdf counts here even though it has no tab of its own.
                if (!utils.Installed_Hwp && !utils.Installed_Hword && !utils.Installed_HCell &&
                    !utils.Installed_MelvaNor &&
                    !utils.Installed_Hpdf) {
                    tabControl1.TabPages.Remove(tabPage_Association);
                }
            }

            return retValue;
        }

        private bool Change_Update_Page_Set() {
            var retValue = true;

            // The pages are walked on a copy, so removing one does not shift the pages still to
            // be visited.
            foreach (TabPage tabPage in new System.Collections.ArrayList(tabControl1.TabPages)) {
                // Pages are matched by Name rather than by reference.
                if (tabPage.Name != tabPage_Update.Name) {
                    tabControl1.TabPages.Remove(tabPage);
                }
            }

            return retValue;
        }

        private bool Create_Page_Class() {
            var retValue = true;

            // The loop keeps going after a failure so that every failing tab is logged, and the
            // result is false if any tab failed.
            foreach (TabPage tabPage in tabControl1.TabPages) {
                if (!utils.Create_Page_Class(tabPage)) {
                    // The logging is wrapped so that an exception while describing the tab cannot
                    // stop the loop.
                    try {
                        utils.WriteLogging("utils.Create_Page_Class() == false : " + tabPage.ToString());
                    }
                    catch (Exception e) {
                        utils.ErrorLogging(e);
                    }

                    retValue = false;
                }
            }

            return retValue;
        }

        private bool Init_Page_Class() {
            var retValue = true;
            // All the work is delegated to utils; this wrapper always reports success.
            utils.Init_Page_Class();

            return retValue;
        }

        /// <summary>
        /// Runs each initialisation in turn, logging any that fails and carrying on. The culture
        /// name is fetched before Set_Culture uses it. The method always returns true.
        /// </summary>
        private bool Init_Install_State() {
            //      Before initialize application, set viewer status

            if (!utils.Init_Install_Info()) {
                utils.WriteLogging("utils.Init_Install_Info() == false");
            }

            if (!utils.Init_Product_Type()) {
                utils.WriteLogging("utils.Init_Product_Type() == false");
            }

            if (!utils.Init_LightSize()) {
                utils.WriteLogging("utils.Init_LightSize() == false");
            }

            if (!utils.Get_CultureName()) {
                utils.WriteLogging("utils.Get_CultureName() == false");
            }

            if (!utils.Set_Culture()) {
                utils.WriteLogging("utils.Set_Culture() == false");
            }

            if (!utils.Init_MND()) {
                utils.WriteLogging("utils.Init_MND() == false");
            }

            if (!utils.Init_Retro_Trial()) {
                utils.WriteLogging("utils.Init_Retro_Trial() == false");
            }

            if (!utils.Init_Goe()) {
                utils.WriteLogging("utils.Init_Goe() == false");
            }

            if (!utils.Init_NIS()) {
                utils.WriteLogging("utils.Init_NIS() == false");
            }

            if (!utils.Init_AWS()) {
                utils.WriteLogging("utils.Init_AWS() == false");
            }

            return true;
        }

        private bool Apply_Config_to_controls() {
            var retValue = true;

            // Each remaining tab is matched by reference to its Set_Control method, so tabs
            // removed earlier never have their controls filled.
            foreach (TabPage tabpage in tabControl1.TabPages) {
                if (tabpage.Equals(tabPage_Hwp)) {
                    Set_Control_Page_Hwp();
                }
                else if (tabpage.Equals(tabPage_Word)) {
                    Set_Control_Page_Word();
                }
                else if (tabpage.Equals(tabPage_Cell)) {
                    Set_Control_Page_Cell();
                }
                else if (tabpage.Equals(tabPage_Show)) {
                    Set_Control_Page_Show();
                }
                else if (tabpage.Equals(tabPage_Security)) {
                    Set_Control_Page_Security();
                }
                else if (tabpage.Equals(tabPage_Theme)) {
                    Set_Control_Page_Theme();
                }
                else if (tabpage.Equals(tabPage_Association)) {
                    Set_Control_Page_Association();
                }
                else if (tabpage.Equals(tabPage_Update)) {
                    Set_Control_Page_Update();
                }
                else if (tabpage.Equals(tabPage_Language)) {
                    Set_Control_Page_Language();
                }
                else if (tabpage.Equals(tabPage_advanced))
                {
                    Set_Control_Page_Advanced();
                }
            }

            return retValue;
        }

        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly",
                         Justification =
                             "We have this comment so that Code Violation does not occur. If we changed it will cause problem.")]
        protected override void Dispose(bool disposing) {
            // Container-held components are released only on an explicit dispose, not when called
            // from a finalizer.
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
