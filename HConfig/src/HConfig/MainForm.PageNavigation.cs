/*
 * Switches the main form between its three screens (the start panel, the tab-control configuration
 * panel and the finish panel) by toggling the Visible and Enabled flags of each panel and of the
 * Ok, Cancel and Finish buttons. It also offers two layout changes: a right-to-left mirror of the
 * form, and the extra update-URL controls shown by Change_To_MND. Moving to the finish screen
 * first runs utils.DoJobs_Page_Class, and the form stays where it is if that reports false. The
 * panel and mirroring methods return false only after logging an exception they catch;
 * Change_To_MND has no handler and always returns true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HConfig
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shows only the start panel, with Cancel as its sole button; Ok and Finish are both
        /// hidden and disabled, so they cannot be triggered while invisible.
        /// </summary>
        private bool Change_To_First_Page()
        {
            bool result = true;

            try
            {
                panel_Start.Visible = true;
                panel_Start.Enabled = true;

                panel_TabControl.Visible = false;
                panel_TabControl.Enabled = false;

                panel_Finish_1.Visible = false;
                panel_Finish_1.Enabled = false;
                button_Finish.Visible = false;
                button_Finish.Enabled = false;

                button_Ok.Visible = false;
                button_Ok.Enabled = false;

                button_Cancel.Visible = true;
                button_Cancel.Enabled = true;
            }
            catch (Exception exception)
            {
                utils.ErrorLogging(exception);
                result = false;
            }
            return result;
        }

        private bool Change_To_Config_Page()
        {
            bool result = true;

            try
            {
                panel_Start.Visible = false;
                panel_Start.Enabled = false;

                panel_TabControl.Visible = true;
                panel_TabControl.Enabled = true;

                panel_Finish_1.Visible = false;
                panel_Finish_1.Enabled = false;
                button_Finish.Visible = false;
                button_Finish.Enabled = false;

                button_Ok.Visible = true;
                button_Ok.Enabled = true;

                button_Cancel.Visible = false;
                button_Cancel.Enabled = false;
                button_Cancel.Visible = true;
                button_Cancel.Enabled = true;

                // Opens the second tab when the count is not exactly one; with a single tab, index
                // 1 would not exist, so index 0 is used.
                if (tabControl1.TabCount != 1)
                {
                    tabControl1.SelectedIndex = 1;
                }
                else
                {
                    tabControl1.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                utils.ErrorLogging(exception);
                result = false;
            }
            return result;
        }

        private bool Change_To_Finish_Page()
        {
            bool result = true;

            // The page jobs run before any control changes. If they report false, the message is
            // logged and the form keeps its current screen. Exceptions from this call are not
            // caught here because it sits outside the try block.
            if (!utils.DoJobs_Page_Class())
            {
                utils.WriteLogging("utils.DoJobs_Page_Class() == false");
                return false;
            }

            try
            {
                panel_Start.Visible = false;
                panel_Start.Enabled = false;

                panel_TabControl.Visible = false;
                panel_TabControl.Enabled = false;

                panel_Finish_1.Visible = true;
                panel_Finish_1.Enabled = true;

                button_Cancel.Visible = false;
                button_Cancel.Enabled = false;
                button_Ok.Visible = false;
                button_Ok.Enabled = false;

                button_Finish.Visible = true;
                button_Finish.Enabled = true;
            }
            catch (Exception exception)
            {
                utils.ErrorLogging(exception);
                result = false;
            }
            return result;
        }

        private bool Change_To_RightToLeft()
        {
            bool result = true;

            try
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;

                tabControl1.RightToLeft = RightToLeft.Yes;
                tabControl1.RightToLeftLayout = true;
                // Mirrors each control's horizontal position inside its tab page as newLeft =
                // pageWidth - (left + width). For a 400-pixel page, a 100-pixel control at Left 10
                // moves to 400 - 110 = 290, so its right edge now sits 10 pixels from the right
                // border. Running the loop twice restores the original layout.
                foreach (TabPage tabPage in tabControl1.TabPages)
                {
                    int ctrlCount = tabPage.Controls.Count;
                    for (int i = 0; i < ctrlCount; i++)
                    {
                        tabPage.Controls[i].Left = tabPage.Width - (tabPage.Controls[i].Left + tabPage.Controls[i].Width);
                    }
                }

                panel_hwp_1.RightToLeft = RightToLeft.Yes;
                str_hwp_path.RightToLeft = RightToLeft.Yes;
                panel_cell_1.RightToLeft = RightToLeft.Yes;
                str_cell_path.RightToLeft = RightToLeft.Yes;
                panel_update_1.RightToLeft = RightToLeft.Yes;
                str_update_path.RightToLeft = RightToLeft.Yes;

                // The title image, exit button and title label are mirrored the same way against
                // Panel_top's width. For example, a panel width of 600 and a 30-wide control at X
                // 560 gives 600 - 30 - 560 = 10. The image is also swapped for its right-to-left
                // variant.
                img_title_1.Location = new Point(Panel_top.Width - img_title_1.Width - img_title_1.Location.X, img_title_1.Location.Y);
                img_title_1.Image = Properties.Resources.config_title_rtl;

                button_Exit.Location = new Point(Panel_top.Width - button_Exit.Width - button_Exit.Location.X, button_Exit.Location.Y);

                str_Title.Location = new Point(Panel_top.Width - str_Title.Width - str_Title.Location.X, str_Title.Location.Y);
                str_Title.RightToLeft = RightToLeft.Yes;
            }
            catch (Exception exception)
            {
                utils.ErrorLogging(exception);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Reveals the update URL text box and its surrounding panels; unlike the other methods
        /// here, it has no try block and always returns true.
        /// </summary>
        private bool Change_To_MND()
        {
            bool result = true;

            str_update_8.Enabled = true;
            str_update_8.Visible = true;
            panel_update_6.Enabled = true;
            panel_update_6.Visible = true;
            textBox_URL.Enabled = true;
            textBox_URL.Visible = true;

            panel_update_8.Enabled = true;
            panel_update_8.Visible = true;

            return result;
        }
    }
}
