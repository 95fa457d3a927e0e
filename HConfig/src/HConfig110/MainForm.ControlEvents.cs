/*
 * Handles the form's hover, press, paint, focus and owner-draw events, and fills the option pages
 * from the utils page objects. Three push buttons are painted by hand. Their MouseEnter,
 * MouseLeave, MouseDown and MouseUp handlers only set per-button flags, and each Paint handler
 * reads those flags to choose fill and border colors, calls DrawRoundedRectangle, then centers its
 * label. Three combo boxes draw their own items and use right-to-left text when
 * utils.is_RTL_cultureName is true. Each Set_Control_Page_* method copies values from its
 * utils.page_* object into controls and does nothing when that object is null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Drawing;
using Microsoft.Win32;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace HConfig110
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Records that the pointer is over the Ok button; the flag stays true until
        /// button_Ok_MouseLeave resets it.
        /// </summary>
        private void button_Ok_MouseEnter(object sender, EventArgs e)
        {
            is_button_Ok_mouseOver = true;
        }

        private void button_Ok_MouseLeave(object sender, EventArgs e)
        {
            is_button_Ok_mouseOver = false;
        }

        /// <summary>
        /// Repaints the Finish button from scratch. It sizes the button to its label, picks fill
        /// and border colors from the hover and press flags, draws a rounded frame, then centers
        /// the text. The flags are set by the four button_Finish mouse handlers below.
        /// </summary>
        private void button_Finish_Paint(object sender, PaintEventArgs e)
        {
            // Strips the ampersand before D so the mnemonic marker is neither measured nor drawn;
            // any other ampersand in the resource text would stay.
            SizeF strWidthSize = e.Graphics.MeasureString(Properties.Resources.btn_Finish.Replace("&D", "D"), this.Font);

            // The button grows when the text plus a margin of one fifth of the minimum width
            // (integer division) is wider than the minimum. Example: MinimumSize.Width 75 gives a
            // margin of 15, so text 70 wide yields width 85, while text 50 wide (65) keeps 75. The
            // height is always MinimumSize.Height.
            if (strWidthSize.Width + button_Finish.MinimumSize.Width / 5 > button_Finish.MinimumSize.Width)
                button_Finish.Size = new System.Drawing.Size(
                    (int)(strWidthSize.Width + button_Finish.MinimumSize.Width / 5), button_Finish.MinimumSize.Height);
            else
                button_Finish.Size = button_Finish.MinimumSize;

            // The 144,165,220 border is kept only while hovered; the unhovered branch replaces it
            // with a color based on Enabled.
            Color borderColor = System.Drawing.Color.FromArgb(144, 165, 220);
            // Both branches below replace this pen, so the form's BackColor never reaches the
            // fill; only the pen's Brush is used, as the fill brush.
            Pen filledColor = new Pen(this.BackColor);

            // The press flag changes the fill only while the hover flag is also true. Pressing and
            // then dragging off the button shows the unhovered look.
            if (is_button_Finish_mouseOver)
            {
                if (is_button_Finish_mouseClick)
                    filledColor = new Pen(System.Drawing.Color.FromArgb(192, 205, 236));
                else
                    filledColor = new Pen(System.Drawing.Color.FromArgb(233, 238, 251));
            }
            else
            {
                // When not hovered the fill is white, and only the border shows whether the button
                // is enabled: 197 gray if enabled, 237 gray if disabled.
                filledColor = new Pen(System.Drawing.Color.FromArgb(255, 255, 255));
                if (button_Finish.Enabled)
                    borderColor = System.Drawing.Color.FromArgb(197, 197, 197);
                else
                    borderColor = System.Drawing.Color.FromArgb(237, 237, 237);
            }

            // Uses the paint clip rectangle as the frame bounds with corner size 6; see
            // DrawRoundedRectangle for how that maps to arcs.
            DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(borderColor), filledColor.Brush);

            Pen textColor = new Pen(this.ForeColor);
            // Centers the measured text inside the button's current size. Example: width 85, text
            // 70 wide gives x = 7.5; height 23, text 15 high gives y = 4.
            PointF startPoint = new System.Drawing.PointF((button_Finish.Width - strWidthSize.Width) / 2, ((button_Finish.Height - strWidthSize.Height) / 2));
            // Unlike the cellax buttons, the Finish label is always drawn in the form's ForeColor,
            // even when the button is disabled.
            e.Graphics.DrawString(Properties.Resources.btn_Finish.Replace("&D", "D"), this.Font, textColor.Brush, startPoint);
        }
        /// <summary>
        /// Sets the press flag used by button_Finish_Paint; MouseUp clears it.
        /// </summary>
        private void button_Finish_MouseDown(object sender, MouseEventArgs e)
        {
            is_button_Finish_mouseClick = true;
        }

        private void button_Finish_MouseUp(object sender, MouseEventArgs e)
        {
            is_button_Finish_mouseClick = false;
        }

        /// <summary>
        /// Sets the hover flag that selects the 233,238,251 or 192,205,236 fill in
        /// button_Finish_Paint.
        /// </summary>
        private void button_Finish_MouseEnter(object sender, EventArgs e)
        {
            is_button_Finish_mouseOver = true;
        }

        private void button_Finish_MouseLeave(object sender, EventArgs e)
        {
            is_button_Finish_mouseOver = false;
        }

        /// <summary>
        /// Hover highlight for the first panel: both icons switch to the _H image and both labels
        /// to 89,132,237. panel_1_MouseLeave restores the _N image and 90,90,90, so the two
        /// handlers must change the same four controls.
        /// </summary>
        private void panel_1_MouseEnter(object sender, EventArgs e)
        {
            img_Start_1.Image = Properties.Resources.config_ic_basic_H;
            img_main_1.Image = Properties.Resources.config_ic_basic_H;
            str_main_2.ForeColor = System.Drawing.Color.FromArgb(89, 132, 237);
            str_Start_2.ForeColor = System.Drawing.Color.FromArgb(89, 132, 237);
        }

        private void panel_1_MouseLeave(object sender, EventArgs e)
        {
            img_Start_1.Image = Properties.Resources.config_ic_basic_N;
            img_main_1.Image = Properties.Resources.config_ic_basic_N;
            str_main_2.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            str_Start_2.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
        }

        /// <summary>
        /// Same hover scheme as panel_1, with the user icon pair and the 25,189,100 label color;
        /// panel_2_MouseLeave undoes all four changes.
        /// </summary>
        private void panel_2_MouseEnter(object sender, EventArgs e)
        {
            img_Start_2.Image = Properties.Resources.config_ic_user_H;
            img_main_2.Image = Properties.Resources.config_ic_user_H;
            str_main_4.ForeColor = System.Drawing.Color.FromArgb(25, 189, 100);
            str_Start_4.ForeColor = System.Drawing.Color.FromArgb(25, 189, 100);
        }

        private void panel_2_MouseLeave(object sender, EventArgs e)
        {
            img_Start_2.Image = Properties.Resources.config_ic_user_N;
            img_main_2.Image = Properties.Resources.config_ic_user_N;
            str_main_4.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
            str_Start_4.ForeColor = System.Drawing.Color.FromArgb(90, 90, 90);
        }

        /// <summary>
        /// Owner-draws each theme combo item in tabPage_Theme's font. There are three cases: the
        /// closed combo's edit area, an unselected list row, and a selected list row, which is
        /// painted over a second time with the highlight.
        /// </summary>
        private void comboBox_theme_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // A negative index means there is no item to draw, for example an empty edit area, and
            // indexing Items with it would throw.
            if (e.Index < 0)
                return;

            // The edit area is drawn on white with black text and returns early, so it never gets
            // the selection highlight.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)  // 사용자가 선택한 항목 표시
            {
                // This edit-area text is offset by 2 pixels vertically and none horizontally; list
                // rows below use 1 and 1.
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
                // Right-to-left cultures pass a StringFormat with DirectionRightToLeft so the text
                // is laid out from the right edge of the rectangle.
                if (utils.is_RTL_cultureName == true)
                    e.Graphics.DrawString(
                        comboBox_theme_1.Items[e.Index].ToString(),
                        tabPage_Theme.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_theme_1.Items[e.Index].ToString(),
                        tabPage_Theme.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width, e.Bounds.Height));
                return;
            }

            // The row is always drawn plain first; when it is selected, the block below fills over
            // it and draws the text again.
            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
            if (utils.is_RTL_cultureName == true)
                e.Graphics.DrawString(
                    comboBox_theme_1.Items[e.Index].ToString(),
                    tabPage_Theme.Font, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
            else
                e.Graphics.DrawString(
                    comboBox_theme_1.Items[e.Index].ToString(),
                    tabPage_Theme.Font, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            if ((e.State & DrawItemState.Selected) != 0) // 배경 및 전경 그리기.
            {
                // Theme rows use the same 192,205,236 highlight as a pressed button, with black
                // text kept.
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.FromArgb(192, 205, 236)), e.Bounds);
                if (utils.is_RTL_cultureName == true)
                    e.Graphics.DrawString(
                        comboBox_theme_1.Items[e.Index].ToString(),
                        tabPage_Theme.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_theme_1.Items[e.Index].ToString(),
                        tabPage_Theme.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            }
        }

        /// <summary>
        /// Owner-draws language combo items with the same three cases as the theme combo, but in a
        /// fixed font and with a SteelBlue highlight and white text for the selected row.
        /// </summary>
        private void comboBox_language_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            // A fixed 12-pixel Microsoft Sans Serif is built on every item draw instead of using
            // the form or tab page font; the font object is not disposed here.
            Font fontItem = new Font("Microsoft Sans Serif", 12, FontStyle.Regular, GraphicsUnit.Pixel);

            // The edit area uses the same 1-pixel offset as the list rows here, unlike the theme
            // combo.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
                if (utils.is_RTL_cultureName == true)
                    e.Graphics.DrawString(
                        comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));

                return;
            }

            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);

            if (utils.is_RTL_cultureName == true)
                e.Graphics.DrawString(
                    comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
            else
                e.Graphics.DrawString(
                    comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));

            // A selected list row is refilled with SteelBlue and its text redrawn in white over
            // the plain drawing above.
            if ((e.State & DrawItemState.Selected) != 0) // 배경 및 전경 그리기.
            {
                // 배경을 SteelBlue Color로 설정
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.SteelBlue), e.Bounds);
                // 전경을 White Color로 설정
                if (utils.is_RTL_cultureName == true)
                    e.Graphics.DrawString(
                        comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.White,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_language_1.Items[e.Index].ToString(), fontItem, Brushes.White,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            }
        }

        /// <summary>
        /// Owner-draws association combo items in tabPage_Association's font, following the
        /// language combo's layout: white edit area, plain rows, and SteelBlue with white text for
        /// the selected row.
        /// </summary>
        private void comboBox_association_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0)
                return;

            // The edit area returns before the Selected check, so the closed combo never shows the
            // highlight.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)  // 사용자가 선택한 항목 표시
            {
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
                if (utils.is_RTL_cultureName == true)
                    e.Graphics.DrawString(
                        comboBox_association_1.Items[e.Index].ToString(),
                        tabPage_Association.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_association_1.Items[e.Index].ToString(),
                        tabPage_Association.Font, Brushes.Black,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                return;
            }

            e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.White), e.Bounds);
            if (utils.is_RTL_cultureName == true)

                e.Graphics.DrawString(
                    comboBox_association_1.Items[e.Index].ToString(),
                    tabPage_Association.Font, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
            else
                e.Graphics.DrawString(
                    comboBox_association_1.Items[e.Index].ToString(),
                    tabPage_Association.Font, Brushes.Black,
                    new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            // Only list rows reach here; the selected one is repainted over the plain version
            // drawn just above.
            if ((e.State & DrawItemState.Selected) != 0) // 배경 및 전경 그리기.
            {
                // 배경을 SteelBlue Color로 설정
                e.Graphics.FillRectangle(new SolidBrush(System.Drawing.Color.SteelBlue), e.Bounds);
                // 전경을 White Color로 설정
                if (utils.is_RTL_cultureName == true)

                    e.Graphics.DrawString(
                        comboBox_association_1.Items[e.Index].ToString(),
                        tabPage_Association.Font, Brushes.White,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else
                    e.Graphics.DrawString(
                        comboBox_association_1.Items[e.Index].ToString(),
                        tabPage_Association.Font, Brushes.White,
                        new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            }
        }

        /// <summary>
        /// Clicking the panel that frames a text box moves keyboard focus into that box, so the
        /// whole framed area acts as the input field. The next four handlers do the same for their
        /// own boxes.
        /// </summary>
        private void panel_update_2_Click(object sender, EventArgs e)
        {
            textBox_Address.Focus();
        }

        private void panel_update_3_Click(object sender, EventArgs e)
        {
            textBox_Id.Focus();
        }

        private void panel_update_4_Click(object sender, EventArgs e)
        {
            textBox_Password.Focus();
        }

        private void panel_update_5_Click(object sender, EventArgs e)
        {
            textBox_Cab_Password.Focus();
        }

        private void panel_update_6_Click(object sender, EventArgs e)
        {
            textBox_URL.Focus();
        }

        /// <summary>
        /// Draws a 1-pixel solid border on all four sides of the URL panel. Its color follows
        /// textBox_URL.ReadOnly: 197 gray when editable, 237 gray when read-only.
        /// </summary>
        private void panel_update_6_Paint(object sender, PaintEventArgs e)
        {
            int thickness = 1;

            Color color = Color.FromArgb(197, 197, 197);

            if (textBox_URL.ReadOnly == true)
                color = Color.FromArgb(237, 237, 237);

            // The border follows the clip rectangle, not the panel's full client rectangle, so it
            // is drawn around whatever area is being repainted.
            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, color, thickness, ButtonBorderStyle.Solid,
                                                                    color, thickness, ButtonBorderStyle.Solid,
                                                                    color, thickness, ButtonBorderStyle.Solid,
                                                                    color, thickness, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// On focus an editable URL box gets the darker 51,51,51 text on WhiteSmoke, and the
        /// surrounding panel's back color is set to match. A read-only box keeps the faded 197 text
        /// on 250 gray.
        /// </summary>
        private void textBox_URL_GotFucus(object sender, EventArgs e)
        {
            if (textBox_URL.ReadOnly != true)
            {
                textBox_URL.ForeColor = Color.FromArgb(51, 51, 51);
                textBox_URL.BackColor = Color.WhiteSmoke;
                panel_update_6.BackColor = Color.WhiteSmoke;
            }
            else
            {
                textBox_URL.ForeColor = Color.FromArgb(197, 197, 197);
                textBox_URL.BackColor = Color.FromArgb(250, 250, 250);
                panel_update_6.BackColor = Color.FromArgb(250, 250, 250);
            }
        }

        /// <summary>
        /// On leaving, editable text fades to 127,127,127; the background and the read-only case
        /// match the GotFucus handler.
        /// </summary>
        private void textBox_URL_LostFucus(object sender, EventArgs e)
        {
            if (textBox_URL.ReadOnly != true)
            {
                textBox_URL.ForeColor = Color.FromArgb(127, 127, 127);
                textBox_URL.BackColor = Color.WhiteSmoke;
                panel_update_6.BackColor = Color.WhiteSmoke;
            }
            else
            {
                textBox_URL.ForeColor = Color.FromArgb(197, 197, 197);
                textBox_URL.BackColor = Color.FromArgb(250, 250, 250);
                panel_update_6.BackColor = Color.FromArgb(250, 250, 250);
            }
        }

        /// <summary>
        /// Applies the unfocused colors whenever ReadOnly flips, so the box and panel match the new
        /// state right away. It uses the same values as textBox_URL_LostFucus.
        /// </summary>
        private void textBox_URL_ReadOnlyChanged(object sender, EventArgs e)
        {
            if (textBox_URL.ReadOnly != true)
            {
                textBox_URL.ForeColor = Color.FromArgb(127, 127, 127);
                textBox_URL.BackColor = Color.WhiteSmoke;
                panel_update_6.BackColor = Color.WhiteSmoke;
            }
            else
            {
                textBox_URL.ForeColor = Color.FromArgb(197, 197, 197);
                textBox_URL.BackColor = Color.FromArgb(250, 250, 250);
                panel_update_6.BackColor = Color.FromArgb(250, 250, 250);
            }
        }
        /// <summary>
        /// Paints the cellax activate button the same way as button_Finish_Paint, using str_Cell_8
        /// with its "&amp;B" marker removed and the is_button_cellax_enable_* flags. The only
        /// difference is that the label turns 197 gray when the button is disabled.
        /// </summary>
        private void button_cellax_activate_Paint(object sender, PaintEventArgs e)
        {
            SizeF strWidthSize = e.Graphics.MeasureString(Properties.Resources.str_Cell_8.Replace("&B", "B"), this.Font);

            // Same widening rule as the Finish button: text width plus a fifth of the minimum
            // width, compared with the minimum width.
            if (strWidthSize.Width + button_cellax_activate.MinimumSize.Width / 5 > button_cellax_activate.MinimumSize.Width)
                button_cellax_activate.Size = new System.Drawing.Size(
                    (int)(strWidthSize.Width + button_cellax_activate.MinimumSize.Width / 5), button_cellax_activate.MinimumSize.Height);
            else
                button_cellax_activate.Size = button_cellax_activate.MinimumSize;

            Color borderColor = System.Drawing.Color.FromArgb(144, 165, 220);
            Pen filledColor = new Pen(this.BackColor);

            if (is_button_cellax_enable_mouseOver)
            {
                if (is_button_cellax_enable_mouseClick)
                    filledColor = new Pen(System.Drawing.Color.FromArgb(192, 205, 236));
                else
                    filledColor = new Pen(System.Drawing.Color.FromArgb(233, 238, 251));
            }
            else
            {
                filledColor = new Pen(System.Drawing.Color.FromArgb(255, 255, 255));
                if (button_cellax_activate.Enabled)
                    borderColor = System.Drawing.Color.FromArgb(197, 197, 197);
                else
                    borderColor = System.Drawing.Color.FromArgb(237, 237, 237);
            }

            DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(borderColor), filledColor.Brush);

            Pen textColor = new Pen(this.ForeColor);
            PointF startPoint = new System.Drawing.PointF((button_cellax_activate.Width - strWidthSize.Width) / 2, ((button_cellax_activate.Height - strWidthSize.Height) / 2));

            // A disabled button gets gray text as well as the unhovered 237 border, so it looks
            // inactive even when hovered, because hover changes only the fill.
            if (button_cellax_activate.Enabled == false)
            {
                textColor = new Pen(Color.FromArgb(197, 197, 197));
            }

            e.Graphics.DrawString(Properties.Resources.str_Cell_8.Replace("&B", "B"), this.Font, textColor.Brush, startPoint);
        }
        /// <summary>
        /// Sets the press flag read in button_cellax_activate_Paint; MouseUp clears it.
        /// </summary>
        private void button_cellax_activate_MouseDown(object sender, MouseEventArgs e)
        {
            is_button_cellax_enable_mouseClick = true;
        }

        private void button_cellax_activate_MouseUp(object sender, MouseEventArgs e)
        {
            is_button_cellax_enable_mouseClick = false;
        }

        /// <summary>
        /// Sets the hover flag read in button_cellax_activate_Paint; MouseLeave clears it.
        /// </summary>
        private void button_cellax_activate_MouseEnter(object sender, EventArgs e)
        {
            is_button_cellax_enable_mouseOver = true;
        }

        private void button_cellax_activate_MouseLeave(object sender, EventArgs e)
        {
            is_button_cellax_enable_mouseOver = false;
        }
        /// <summary>
        /// Mirror of the activate painter for the deactivate button: it uses str_Cell_9 with
        /// "&amp;R" removed, the is_button_cellax_disable_* flags, and gray text when disabled.
        /// </summary>
        private void button_cellax_deactivate_Paint(object sender, PaintEventArgs e)
        {
            SizeF strWidthSize = e.Graphics.MeasureString(Properties.Resources.str_Cell_9.Replace("&R", "R"), this.Font);

            if (strWidthSize.Width + button_cellax_deactivate.MinimumSize.Width / 5 > button_cellax_deactivate.MinimumSize.Width)
                button_cellax_deactivate.Size = new System.Drawing.Size(
                    (int)(strWidthSize.Width + button_cellax_deactivate.MinimumSize.Width / 5), button_cellax_deactivate.MinimumSize.Height);
            else
                button_cellax_deactivate.Size = button_cellax_deactivate.MinimumSize;

            Color borderColor = System.Drawing.Color.FromArgb(144, 165, 220);
            Pen filledColor = new Pen(this.BackColor);

            if (is_button_cellax_disable_mouseOver)
            {
                if (is_button_cellax_disable_mouseClick)
                    filledColor = new Pen(System.Drawing.Color.FromArgb(192, 205, 236));
                else
                    filledColor = new Pen(System.Drawing.Color.FromArgb(233, 238, 251));
            }
            else
            {
                filledColor = new Pen(System.Drawing.Color.FromArgb(255, 255, 255));
                if (button_cellax_deactivate.Enabled)
                    borderColor = System.Drawing.Color.FromArgb(197, 197, 197);
                else
                    borderColor = System.Drawing.Color.FromArgb(237, 237, 237);
            }

            DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(borderColor), filledColor.Brush);

            Pen textColor = new Pen(this.ForeColor);
            PointF startPoint = new System.Drawing.PointF((button_cellax_deactivate.Width - strWidthSize.Width) / 2, ((button_cellax_deactivate.Height - strWidthSize.Height) / 2));

            if (button_cellax_deactivate.Enabled == false)
            {
                textColor = new Pen(Color.FromArgb(197, 197, 197));
            }
            e.Graphics.DrawString(Properties.Resources.str_Cell_9.Replace("&R", "R"), this.Font, textColor.Brush, startPoint);
        }
        /// <summary>
        /// Sets and, on MouseUp, clears the press flag read by button_cellax_deactivate_Paint.
        /// </summary>
        private void button_cellax_deactivate_MouseDown(object sender, MouseEventArgs e)
        {
            is_button_cellax_disable_mouseClick = true;
        }

        private void button_cellax_deactivate_MouseUp(object sender, MouseEventArgs e)
        {
            is_button_cellax_disable_mouseClick = false;
        }

        /// <summary>
        /// Sets and, on MouseLeave, clears the hover flag read by button_cellax_deactivate_Paint.
        /// </summary>
        private void button_cellax_deactivate_MouseEnter(object sender, EventArgs e)
        {
            is_button_cellax_disable_mouseOver = true;
        }

        private void button_cellax_deactivate_MouseLeave(object sender, EventArgs e)
        {
            is_button_cellax_disable_mouseOver = false;
        }

        /// <summary>
        /// Fills and then outlines a rounded rectangle, so the border is drawn over the fill. The
        /// pen passed in is changed: its start and end caps become round.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle buttonBounds, int cornerRadius, Pen drawPen, Brush fillBrush)
        {
            // Shrinks the width and height by one so a 1-pixel border on the right and bottom
            // edges falls inside the bounds. Example: bounds 85x23 give an arc rectangle 84x22.
            Rectangle arcRectangle = new Rectangle(buttonBounds.X, buttonBounds.Y, buttonBounds.Width - 1, buttonBounds.Height - 1);

            drawPen.StartCap = drawPen.EndCap = LineCap.Round;

            GraphicsPath gp = new GraphicsPath();
            // cornerRadius is used as the arc's bounding width and height, so 6 gives a quarter of
            // a 6x6 ellipse in each corner. The arcs run top-left (180 to 270), top-right,
            // bottom-right and bottom-left, and the path joins consecutive arcs with straight
            // lines.
            gp.AddArc(arcRectangle.X, arcRectangle.Y, cornerRadius, cornerRadius, 180, 90);
            gp.AddArc(arcRectangle.X + arcRectangle.Width - cornerRadius, arcRectangle.Y, cornerRadius, cornerRadius, 270, 90);
            gp.AddArc(arcRectangle.X + arcRectangle.Width - cornerRadius, arcRectangle.Y + arcRectangle.Height - cornerRadius, cornerRadius, cornerRadius, 0, 90);
            gp.AddArc(arcRectangle.X, arcRectangle.Y + arcRectangle.Height - cornerRadius, cornerRadius, cornerRadius, 90, 90);
            // Closes the figure, adding the left edge from the last arc back to the first.
            gp.CloseAllFigures();

            // Antialiasing smooths the curved corners. It is set on the caller's Graphics and
            // stays in effect for the rest of that paint handler.
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            gfx.FillPath(fillBrush, gp);
            gfx.DrawPath(drawPen, gp);
        }

        /// <summary>
        /// Shows the word-processor page's workPath in its label, only when utils.page_hwp exists.
        /// </summary>
        private void Set_Control_Page_Hwp()
        {
            if (utils.page_hwp != null)
            {
                str_hwp_path.Text = utils.page_hwp.workPath;
            }
        }

        private void Set_Control_Page_Word()
        {
            if (utils.page_hword != null)
            {

            }
        }

        /// <summary>
        /// Fills the cell page: it shows workPath, then either sets up the two cellax buttons or
        /// hides the big-cell section when the mode is off.
        /// </summary>
        private void Set_Control_Page_Cell()
        {
            if (utils.page_cell != null)
            {
                str_cell_path.Text = utils.page_cell.workPath;
                // In big-cell mode, whether a backup file exists under the user's roaming
                // ApplicationData folder decides which of the two buttons is usable.
                if (utils.page_cell.isBigCell)
                {
                    bool _IsReady = false;
                    string strPath = "";
                    // The path is the ApplicationData folder joined with backupDatAppdataPath by a
                    // backslash, so that value must be a relative path.
                    strPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + utils.page_cell.backupDatAppdataPath;
                    // A log line is written only when the file is found; the missing case is
                    // silent.
                    if (File.Exists(strPath))
                    {
                        _IsReady = true;
                        utils.WriteLogging(
                            String.Format("Set_Control_Page_Cell : Exist backup.dat... Enable BigCell mode")); // logging
                    }

                    // Exactly one of the pair is enabled: with the file present only deactivate
                    // works, without it only activate works. Their Paint handlers read Enabled to
                    // gray out the other one.
                    if (_IsReady)
                    {
                        button_cellax_activate.Enabled = false; 	// 활성화 버튼
                        button_cellax_deactivate.Enabled = true; 	// 비활성화 버튼
                    }
                    else
                    {
                        button_cellax_activate.Enabled = true; 	// 활성화 버튼
                        button_cellax_deactivate.Enabled = false; 	// 비활성화 버튼
                    }
                }
                else
                {
                    // Without big-cell mode the label and the whole button panel are both disabled
                    // and hidden.
                    str_cell_5.Enabled = false;
                    str_cell_5.Visible = false;

                    panel_cell_bigCell.Enabled = false;
                    panel_cell_bigCell.Visible = false;
                }
            }
        }

        private void Set_Control_Page_Show()
        {
            if (utils.page_show != null)
            {
            }
        }

        /// <summary>
        /// Copies the two security flags onto the checkboxes; any value other than true leaves a
        /// box unchecked.
        /// </summary>
        private void Set_Control_Page_Security()
        {
            if (utils.page_security != null)
            {
                if (utils.page_security.isAppshieldChecked == true)
                    chk_security_1.Checked = true;
                else
                    chk_security_1.Checked = false;

                if (utils.page_security.isBlackfortChecked == true)
                    chk_security_2.Checked = true;
                else
                    chk_security_2.Checked = false;
            }
        }

        /// <summary>
        /// Fills the theme combo and preview image from utils.page_theme.
        /// </summary>
        private void Set_Control_Page_Theme()
        {
            if (utils.page_theme != null)
            {
                // Items are appended, not replaced, so a second call would list each theme twice.
                foreach (string theme in utils.page_theme.theme_string)
                    comboBox_theme_1.Items.Add(theme);
                
                // cursorNum must be a valid index into both theme_string and theme_bitmap; the
                // same index selects the combo entry and the preview bitmap. Setting SelectedIndex
                // also raises the combo's SelectedIndexChanged event.
                comboBox_theme_1.SelectedIndex = utils.page_theme.cursorNum;
                img_theme_1.Image = utils.page_theme.theme_bitmap[utils.page_theme.cursorNum];
            }
        }

        /// <summary>
        /// Builds the file-association tree from the installed_* flags. It adds up to four group
        /// nodes, each holding extension leaves, in the order word processor, spreadsheet,
        /// presentation, PDF. It then expands and selects the top node.
        /// </summary>
        private void Set_Control_Page_Association()
        {
            if (utils.page_association != null)
            {
                // TreeNode 사용.
                TreeNode document = null;
                TreeNode spreadsheet = null;
                TreeNode presentation = null;
                TreeNode pdf = null;

                // The viewer flag alone is enough to create the word-processor group, and both its
                // extension sets. Example: only installed_Hword110 set gives .doc, .docx and .odt
                // without .hwp and .hwpx.
                if (utils.installed_Hwp110 || utils.installed_Hword110 || utils.installed_Viewer110)
                {
                    document = new TreeNode(Properties.Resources.str_Association_WordProcessor);

                    // Because the outer test needs one of these three flags, the group always gets
                    // at least one pair or trio of extensions.
                    if (utils.installed_Hwp110 || utils.installed_Viewer110)
                    {
                        document.Nodes.Add(@".hwp");
                        document.Nodes.Add(@".hwpx");
                    }
                    if (utils.installed_Hword110 || utils.installed_Viewer110)
                    {
                        document.Nodes.Add(@".doc");
                        document.Nodes.Add(@".docx");
                        document.Nodes.Add(@".odt");
                    }

                    tree_association_1.Nodes.Add(document);
                }

                // installed_Viewer110 also adds the spreadsheet group with its five extensions.
                if (utils.installed_HCell110 || utils.installed_Viewer110)
                {
                    spreadsheet = new TreeNode(Properties.Resources.str_Association_SpreadSheet);
                    spreadsheet.Nodes.Add(@".cell");
                    spreadsheet.Nodes.Add(@".nxl");
                    spreadsheet.Nodes.Add(@".xls");
                    spreadsheet.Nodes.Add(@".xlsx");
                    spreadsheet.Nodes.Add(@".ods");
                    tree_association_1.Nodes.Add(spreadsheet);
                }

                // installed_MelvaNor110 or installed_Viewer110 adds the presentation group with
                // five extensions.
                if (utils.installed_MelvaNor110 || utils.installed_Viewer110)
                {
                    presentation = new TreeNode(Properties.Resources.str_Association_Presentation);

                    presentation.Nodes.Add(@".hpt");
                    presentation.Nodes.Add(@".show");
                    presentation.Nodes.Add(@".ppt");
                    presentation.Nodes.Add(@".pptx");
                    presentation.Nodes.Add(@".odp");

                    tree_association_1.Nodes.Add(presentation);
                }
                // Only installed_PDF30 controls the PDF group; the viewer flag does not add it.
                if (utils.installed_PDF30)
                {
                    pdf = new TreeNode(Properties.Resources.str_Association_Pdf);
                    pdf.Nodes.Add(@".pdf");
                    tree_association_1.Nodes.Add(pdf);
                }
                
                // With no group created there is nothing at point (0,0), and GetNodeAt would
                // return null, so the method returns before calling Expand.
                if (document == null && spreadsheet == null && presentation == null && pdf == null)
                    return;

                // GetNodeAt(0,0) finds the node shown at the tree's top-left corner, which is the
                // first group added when the tree was empty and not scrolled. Example: with only
                // installed_HCell110 set, the spreadsheet group is expanded and selected.
                tree_association_1.GetNodeAt(0, 0).Expand();
                tree_association_1.SelectedNode = tree_association_1.GetNodeAt(0, 0);
            }
        }
    }
}
