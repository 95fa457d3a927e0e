/*
 * Switches the main window between its start, configuration and finish views by setting Visible
 * and Enabled on a fixed group of panels and buttons, and adjusts the layout for right-to-left
 * languages and for the MND build. Each of the three page switches sets all seven of those
 * controls, so whichever ran last decides what is shown. The page switches and the right-to-left
 * change catch exceptions, log them through utils and return false.
 */
using System.Drawing;
using System.Windows.Forms;
using HConfig110.Properties;

namespace HConfig110 {
    public partial class MainForm : Form {
        #region 1) Page Navigation
        private bool Change_To_First_Page() {
            bool completed = true;

            try {
                panel_Start.Visible = true;
                panel_Start.Enabled = true;

                panel_TabControl.Visible = false;
                panel_TabControl.Enabled = false;

                panel_Finish_1.Visible = false;
                panel_Finish_1.Enabled = false;
                panel_Finish_2.Visible = false;
                panel_Finish_2.Enabled = false;

                button_Finish.Visible = false;
                button_Finish.Enabled = false;

                button_Ok.Visible = false;
                button_Ok.Enabled = false;
                button_Cancel.Visible = true;
                button_Cancel.Enabled = true;
            } catch (System.Exception e) {
                // An exception partway keeps the assignments made before it, so a false result can
                // leave the window between two pages.
                utils.ErrorLogging(e);
                completed = false;
            }

            return completed;
        }
        private bool Change_To_Config_Page() {
            bool completed = true;

            try {
                panel_Start.Visible = false;
                panel_Start.Enabled = false;

                panel_TabControl.Visible = true;
                panel_TabControl.Enabled = true;

                panel_Finish_1.Visible = false;
                panel_Finish_1.Enabled = false;
                panel_Finish_2.Visible = false;
                panel_Finish_2.Enabled = false;

                button_Finish.Visible = false;
                button_Finish.Enabled = false;

                button_Ok.Visible = true;
                button_Ok.Enabled = true;
                // Cancel is switched off and then on again, so it ends up visible and enabled
                // beside Ok.
                button_Cancel.Visible = false;
                button_Cancel.Enabled = false;
                button_Cancel.Visible = true;
                button_Cancel.Enabled = true;

                // One tab selects index 0; any other count selects index 1, so the view opens on
                // the second tab.
                if (tabControl1.TabCount != 1) {
                    tabControl1.SelectedIndex = 1;
                } else {
                    tabControl1.SelectedIndex = 0;
                }
            } catch (System.Exception e) {
                utils.ErrorLogging(e);
                completed = false;
            }

            return completed;
        }
        /// <summary>
        /// The page jobs run before the panels switch; a failure there is logged and the finish
        /// page is not shown.
        /// </summary>
        private bool Change_To_Finish_Page() {
            bool completed = true;
            if (!utils.DoJobs_Page_Class()) {
                utils.WriteLogging("utils.DoJobs_Page_Class() == false");
                return false;
            }

            try {
                panel_Start.Visible = false;
                panel_Start.Enabled = false;

                panel_TabControl.Visible = false;
                panel_TabControl.Enabled = false;

                panel_Finish_1.Visible = true;
                panel_Finish_1.Enabled = true;
                panel_Finish_2.Visible = true;
                panel_Finish_2.Enabled = true;
                // Only this switch sets the main panel background; the start and configuration
                // switches leave it as it is.
                panel_Main.BackgroundImage = Resources.bg_pattern;

                button_Cancel.Visible = false;
                button_Cancel.Enabled = false;

                button_Ok.Visible = false;
                button_Ok.Enabled = false;
                button_Finish.Visible = true;
                button_Finish.Enabled = true;
            } catch (System.Exception e) {
                utils.ErrorLogging(e);
                completed = false;
            }

            return completed;
        }
        #endregion
        #region 2) Page별 처리
        # region 2-1 RightToLeft
        /// <summary>
        /// Besides setting the layout flags, this moves controls by hand; running it a second time
        /// would move them back, since the mirroring formula undoes itself.
        /// </summary>
        private bool Change_To_RightToLeft() {

            bool completed = true;

            try {
                //form
                this.RightToLeft = RightToLeft.Yes; this.RightToLeftLayout = true;

                //tabControl1
                tabControl1.RightToLeft = RightToLeft.Yes; tabControl1.RightToLeftLayout = true;

                // Move controls
                int controlCnt;
                // -> pages
                foreach (TabPage page in tabControl1.TabPages) {
                    // Only direct children of each page move; controls inside those children keep
                    // their positions within their parent.
                    controlCnt = page.Controls.Count;

                    for (int i = 0; i < controlCnt; i++) {
                        // Mirrors the horizontal position inside the page: with page width 500,
                        // Left 20 and Width 100, the new Left is 500 - (20 + 100) = 380, so the
                        // control now sits 20 pixels from the right edge instead of the left.
                        page.Controls[i].Left = page.Width - (page.Controls[i].Left + page.Controls[i].Width);
                    }
                }

                // -> tabPage1 : panel
                panel_hwp_1.RightToLeft = RightToLeft.Yes;
                str_hwp_path.RightToLeft = RightToLeft.Yes;
                panel_cell_1.RightToLeft = RightToLeft.Yes;
                str_cell_path.RightToLeft = RightToLeft.Yes;

                // -> tabPage2 : panel
                panel_update_1.RightToLeft = RightToLeft.Yes;
                str_update_path.RightToLeft = RightToLeft.Yes;

                // -> panel_top
                img_title_1.Location = new Point(Panel_top.Width - img_title_1.Width - img_title_1.Location.X, img_title_1.Location.Y);
                img_title_1.Image = Resources.config_title_rtl;

                // Same mirroring relative to Panel_top: with Panel_top width 600, X 560 and width
                // 30, the button moves to 600 - 30 - 560 = 10.
                button_Exit.Location = new Point(Panel_top.Width - button_Exit.Width - button_Exit.Location.X, button_Exit.Location.Y);
                //titleText
                str_Title.Location = new Point(Panel_top.Width - str_Title.Width - str_Title.Location.X, str_Title.Location.Y);
                str_Title.RightToLeft = RightToLeft.Yes;

                // -> TreeView
                tree_association_1.RightToLeft = RightToLeft.Yes;
                tree_association_1.RightToLeftLayout = true;

            } catch (System.Exception e) {
                utils.ErrorLogging(e);
                completed = false;
            }

            return completed;
        }
        # endregion
        # region 2-2 Change_To_MND
        /// <summary>
        /// Reveals the URL field with its label and panels; unlike the other view methods it has no
        /// try block and always returns true.
        /// </summary>
        private bool Change_To_MND() {
            bool completed = true;

            str_update_8.Enabled = true;
            str_update_8.Visible = true;
            panel_update_6.Enabled = true;
            panel_update_6.Visible = true;
            textBox_URL.Enabled = true;
            textBox_URL.Visible = true;
            panel_update_8.Enabled = true;
            panel_update_8.Visible = true;

            return completed;
        }
        # endregion
        #endregion
    }
}
