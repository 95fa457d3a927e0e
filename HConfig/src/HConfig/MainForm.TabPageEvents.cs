/*
 * Handles events and initial setup for MainForm's tab pages. The start-menu panels switch
 * background images on mouse events. Two cell buttons are owner-drawn from hover and press flags
 * that their mouse handlers set and their Paint handlers read. Three combo boxes owner-draw their
 * items, placing text differently for right-to-left and my-MM cultures. On the advanced tab, each
 * text box has a panel that draws its border and is invalidated whenever focus or ReadOnly
 * changes. The Set_Control_Page_* methods copy values from the page objects held by utils into the
 * controls, and skip any page that is null.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HConfig.Properties;

namespace HConfig
{
    public partial class MainForm : Form
    {
        #region panel_Start_menu click event
        /// <summary>
        /// Both the start panel and the main panel get the same image, so the two copies of the
        /// first menu item always look alike.
        /// </summary>
        private void Panel_1_MouseLeave(Object sender, EventArgs e)
        {
            panel_Start_1.BackgroundImage = Resources.defaultsetting;
            panel_main_1.BackgroundImage = Resources.defaultsetting;
        }

        /// <summary>
        /// Shows the pressed image on both copies of the first menu item while the mouse button is
        /// down.
        /// </summary>
        private void Panel_1_MouseDown(Object sender, EventArgs e)
        {
            panel_Start_1.BackgroundImage = Resources.defaultsetting_pressed;
            panel_main_1.BackgroundImage = Resources.defaultsetting_pressed;
        }

        /// <summary>
        /// Hover image for the second menu item, applied to its start and main panel alike.
        /// </summary>
        private void Panel_2_MouseEnter(Object sender, EventArgs e)
        {
            panel_Start_2.BackgroundImage = Resources.customsetting_hover;
            panel_main_2.BackgroundImage = Resources.customsetting_hover;
        }

        /// <summary>
        /// Restores the normal image on both second-item panels once the pointer leaves.
        /// </summary>
        private void Panel_2_MouseLeave(Object sender, EventArgs e)
        {
            panel_Start_2.BackgroundImage = Resources.customsetting;
            panel_main_2.BackgroundImage = Resources.customsetting;
        }

        /// <summary>
        /// Pressed image for the second menu item on both panels.
        /// </summary>
        private void Panel_2_MouseDown(Object sender, EventArgs e)
        {
            panel_Start_2.BackgroundImage = Resources.customsetting_pressed;
            panel_main_2.BackgroundImage = Resources.customsetting_pressed;
        }
        #endregion

        #region tabPage_cellax event
        /// <summary>
        /// Owner-draws the activate button. It sizes the button to fit its label, fills a rounded
        /// shape whose colours come from the hover and press flags and the Enabled state, then
        /// centres the label.
        /// </summary>
        private void Button_cellax_activate_Paint(object sender, PaintEventArgs e)
        {
            // DrawString shows '&' literally, so the "&B" mnemonic marker is turned into a plain
            // "B" before measuring. The same stripped text is drawn below, so the measured and
            // drawn widths match.
            SizeF strSize = e.Graphics.MeasureString(Resources.str_Cell_8.Replace("&B", "B"), Font);

            // Padding is a fifth of the minimum width, using integer division. With
            // MinimumSize.Width 100, padding is 20. A 90-pixel label gives 110 > 100, so the width
            // becomes 110. A 70-pixel label gives 90, so the button keeps MinimumSize. Height
            // always stays at the minimum height.
            if (strSize.Width + (button_cellax_activate.MinimumSize.Width / 5) > button_cellax_activate.MinimumSize.Width)
                button_cellax_activate.Size = new Size((int)(strSize.Width + (button_cellax_activate.MinimumSize.Width / 5)), button_cellax_activate.MinimumSize.Height);
            else
                button_cellax_activate.Size = button_cellax_activate.MinimumSize;

            // Default border colour, kept while the pointer is over the button. It is replaced by
            // a grey only when the pointer is outside.
            Color color = Color.FromArgb(144, 165, 220);
            // pen2 is used only for its Brush, which fills the rounded shape.
            Pen pen2 = new Pen(BackColor);
            // Hovered and pressed gets the darker blue fill, hovered alone gets the pale fill, and
            // not hovered gets a white fill. The flags come from the mouse handlers below. Those
            // handlers don't repaint, so a change shows at the button's next paint.
            if (is_button_cellax_enable_mouseOver)
            {
                if (is_button_cellax_enable_mouseClick)
                    pen2 = new Pen(Color.FromArgb(192, 205, 236));
                else
                    pen2 = new Pen(Color.FromArgb(233, 238, 251));
            }
            else
            {
                // Outside the hover state, the border goes grey, and a lighter grey marks the
                // disabled button.
                pen2 = new Pen(Color.FromArgb(255, 255, 255));

                if (button_cellax_activate.Enabled)
                    color = Color.FromArgb(197, 197, 197);
                else
                    color = Color.FromArgb(237, 237, 237);
            }
            // Radius 6 rounded shape over e.ClipRectangle, the area being repainted, with the
            // chosen border pen and fill brush.
            DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(color), pen2.Brush);

            Pen pen1 = new Pen(ForeColor);
            // Centres the label. For example, a 110 by 30 button and a 90 by 14 label put the text
            // at (10, 8).
            PointF point = new PointF((button_cellax_activate.Width - strSize.Width) / 2, (button_cellax_activate.Height - strSize.Height) / 2);
            // A disabled button draws its label in the same grey used for an enabled button's
            // unhovered border.
            if (!button_cellax_activate.Enabled)
                pen1 = new Pen(Color.FromArgb(197, 197, 197));
            e.Graphics.DrawString(Resources.str_Cell_8.Replace("&B", "B"), Font, pen1.Brush, point);
        }

        /// <summary>
        /// Records the press for the Paint handler, which chooses the darker fill only while the
        /// pointer is also over the button.
        /// </summary>
        private void Button_cellax_activate_MouseDown(Object sender, MouseEventArgs e)
        {
            is_button_cellax_enable_mouseClick = true;
        }

        /// <summary>
        /// Clears the press flag so the next paint uses the plain hover fill.
        /// </summary>
        private void Button_cellax_activate_MouseUp(Object sender, MouseEventArgs e)
        {
            is_button_cellax_enable_mouseClick = false;
        }

        /// <summary>
        /// Sets the hover flag that the Paint handler checks first.
        /// </summary>
        private void Button_cellax_activate_MouseEnter(Object sender, EventArgs e)
        {
            is_button_cellax_enable_mouseOver = true;
        }

        /// <summary>
        /// Clears the hover flag, so the next paint draws the white fill and the grey border.
        /// </summary>
        private void Button_cellax_activate_MouseLeave(Object sender, EventArgs e)
        {
            is_button_cellax_enable_mouseOver = false;
        }

        /// <summary>
        /// Mirrors the activate button's painting for the deactivate button. It uses str_Cell_9
        /// with "&amp;R" stripped and reads the disable hover and press flags.
        /// </summary>
        private void Button_cellax_deactivate_Paint(object sender, PaintEventArgs e)
        {
            SizeF strSize = e.Graphics.MeasureString(Resources.str_Cell_9.Replace("&R", "R"), Font);

            // Same sizing rule: label width plus a fifth of the minimum width, falling back to
            // MinimumSize when that sum is not larger.
            if (strSize.Width + (button_cellax_deactivate.MinimumSize.Width / 5) > button_cellax_deactivate.MinimumSize.Width)
                button_cellax_deactivate.Size = new Size((int)(strSize.Width + (button_cellax_deactivate.MinimumSize.Width / 5)), button_cellax_deactivate.MinimumSize.Height);
            else
                button_cellax_deactivate.Size = button_cellax_deactivate.MinimumSize;

            Color color = Color.FromArgb(144, 165, 220);
            Pen pen2 = new Pen(BackColor);
            // The same colour choice as the activate button, driven by this button's own flags.
            if (is_button_cellax_disable_mouseOver)
            {
                if (is_button_cellax_disable_mouseClick)
                    pen2 = new Pen(Color.FromArgb(192, 205, 236));
                else
                    pen2 = new Pen(Color.FromArgb(233, 238, 251));
            }
            else
            {
                pen2 = new Pen(Color.FromArgb(255, 255, 255));
                
                if (button_cellax_deactivate.Enabled)
                    color = Color.FromArgb(197, 197, 197);
                else                
                    color = Color.FromArgb(237, 237, 237);
            }
            // Rounded fill and border over the repaint area with radius 6.
            DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(color), pen2.Brush);

            Pen pen1 = new Pen(ForeColor);
            // Centres the label inside the current button size.
            PointF point = new PointF((button_cellax_deactivate.Width - strSize.Width) / 2, (button_cellax_deactivate.Height - strSize.Height) / 2);
            if (!button_cellax_deactivate.Enabled)
                pen1 = new Pen(Color.FromArgb(197, 197, 197));
            e.Graphics.DrawString(Resources.str_Cell_9.Replace("&R", "R"), Font, pen1.Brush, point);
        }

        /// <summary>
        /// Press flag for the deactivate button's Paint handler.
        /// </summary>
        private void Button_cellax_deactivate_MouseDown(Object sender, MouseEventArgs e)
        {
            is_button_cellax_disable_mouseClick = true;
        }

        /// <summary>
        /// Releases the press flag for the deactivate button.
        /// </summary>
        private void Button_cellax_deactivate_MouseUp(Object sender, MouseEventArgs e)
        {
            is_button_cellax_disable_mouseClick = false;
        }

        /// <summary>
        /// Hover flag for the deactivate button.
        /// </summary>
        private void Button_cellax_deactivate_MouseEnter(Object sender, EventArgs e)
        {
            is_button_cellax_disable_mouseOver = true;
        }

        /// <summary>
        /// Clears the deactivate button's hover flag.
        /// </summary>
        private void Button_cellax_deactivate_MouseLeave(Object sender, EventArgs e)
        {
            is_button_cellax_disable_mouseOver = false;
        }
        #endregion

        #region tabPage_theme event
        /// <summary>
        /// Owner-draws theme combo items in tabPage_Theme's font. Each item's text is its ToString
        /// from comboBox_theme_1.Items.
        /// </summary>
        private void ComboBox_theme_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Make sure there is a valid item to draw
            if (e.Index < 0)
                return;

            // The ComboBoxEdit state means the closed box's display area is being drawn. It gets a
            // white background, no highlight, and text shifted down 2 pixels.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                // Right-to-left cultures draw inside the bounds with DirectionRightToLeft. The
                // my-MM culture, compared case-insensitively, is drawn at a fixed point 5 pixels
                // down with no bounding rectangle. All other cultures draw inside the bounds.
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString() , "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y + 2, e.Bounds.Width, e.Bounds.Height));
            }
            else
            {
                // Drop-down list items first get a white background with text offset by 1 pixel on
                // both axes.
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                // A selected item paints over the white version with a grey (224, 224, 224)
                // background and redraws the text, so the earlier text is fully covered.
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(224, 224, 224)), e.Bounds);
                    if (utils.Is_RTL_cultureName)
                        e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                        e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                    else
                        e.Graphics.DrawString(comboBox_theme_1.Items[e.Index].ToString(), tabPage_Theme.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                }
            }
        }
        #endregion

        #region tabPage_language event
        /// <summary>
        /// Owner-draws language combo items with the same culture-dependent text placement as the
        /// theme combo. It uses a fixed font instead of a control's font, and its display area also
        /// uses the 1-pixel offset.
        /// </summary>
        private void ComboBox_language_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Make sure there is a valid item to draw
            if (e.Index < 0)
                return;

            // A 12-pixel regular Microsoft Sans Serif font, given in GraphicsUnit.Pixel so its
            // size doesn't scale with point-based DPI. Every item is drawn in it, whatever the
            // form's font is.
            Font font = new Font("Microsoft Sans Serif", 12.0f, FontStyle.Regular, GraphicsUnit.Pixel);

            // Closed-box display area: a white background with no selection highlight.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                // Selected list items are repainted on a grey background over the white one.
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(224, 224, 224)), e.Bounds);
                    if (utils.Is_RTL_cultureName)
                        e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                        e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                    else
                        e.Graphics.DrawString(comboBox_language_1.Items[e.Index].ToString(), font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                }
            }
        }
        #endregion

        #region tabPage_advanced event 
        /// <summary>
        /// On focus, an editable box gets dark text and a read-only box keeps the light grey.
        /// </summary>
        private void TextBox_Address_GotFucus(Object sender, EventArgs e)
        {
            if (!textBox_Address.ReadOnly)
                textBox_Address.ForeColor = color333333;
            else
                textBox_Address.ForeColor = color999999;

            // Repaints the border panel so it picks up the focused border colour.
            panel_update_2.Invalidate();
        }

        /// <summary>
        /// Losing focus always returns the text to light grey, whether or not the box is read-only.
        /// </summary>
        private void TextBox_Address_LostFucus(Object sender, EventArgs e)
        {
            textBox_Address.ForeColor = color999999;
            panel_update_2.Invalidate();
        }

        /// <summary>
        /// Any ReadOnly change resets the text to grey and redraws the border, which turns the
        /// lightest grey when the box becomes read-only.
        /// </summary>
        private void TextBox_Address_ReadOnlyChanged(Object sender, EventArgs e)
        {
            textBox_Address.ForeColor = color999999;
            panel_update_2.Invalidate();
        }

        /// <summary>
        /// Chooses the address border colour. Editable and focused gives B4B4B4, editable and
        /// unfocused gives C5C5C5, and read-only gives E8E8E8. It draws a 1-pixel solid line on all
        /// four sides of the repaint area.
        /// </summary>
        private void Panel_update_2_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor;
            if (!textBox_Address.ReadOnly)
            {
                if (textBox_Address.Focused)
                    borderColor = colorB4B4B4;
                else
                    borderColor = colorC5C5C5;
            }
            else
                borderColor = colorE8E8E8;

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Clicking the border panel moves focus into its text box and repaints the border.
        /// </summary>
        private void Panel_update_2_Click(object sender, EventArgs e)
        {
            textBox_Address.Focus();
            panel_update_2.Invalidate();
        }

        /// <summary>
        /// Repaints the border on a click inside the text box, so it reflects the current focus
        /// state.
        /// </summary>
        private void TextBox_Address_Click(object sender, EventArgs e)
        {
            panel_update_2.Invalidate();
        }

        /// <summary>
        /// The Id box follows the same focus colouring as the address box, with panel_update_3 as
        /// its border.
        /// </summary>
        private void TextBox_Id_GotFucus(Object sender, EventArgs e)
        {
            if (!textBox_Id.ReadOnly)
                textBox_Id.ForeColor = color333333;
            else
                textBox_Id.ForeColor = color999999;

            panel_update_3.Invalidate();
        }

        /// <summary>
        /// Light grey text on losing focus, then a border repaint.
        /// </summary>
        private void TextBox_Id_LostFucus(Object sender, EventArgs e)
        {
            textBox_Id.ForeColor = color999999;
            panel_update_3.Invalidate();
        }

        /// <summary>
        /// ReadOnly changes reset the Id text colour and redraw panel_update_3.
        /// </summary>
        private void TextBox_Id_ReadOnlyChanged(Object sender, EventArgs e)
        {
            textBox_Id.ForeColor = color999999;
            panel_update_3.Invalidate();
        }

        /// <summary>
        /// Border colour for the Id box, chosen from ReadOnly and Focused with the same three
        /// greys.
        /// </summary>
        private void Panel_update_3_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor;
            if (!textBox_Id.ReadOnly)
            {
                if (textBox_Id.Focused)
                    borderColor = colorB4B4B4;
                else
                    borderColor = colorC5C5C5;
            }
            else
                borderColor = colorE8E8E8;

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Forwards a click on panel_update_3 to the Id box.
        /// </summary>
        private void Panel_update_3_Click(object sender, EventArgs e)
        {
            textBox_Id.Focus();
            panel_update_3.Invalidate();
        }

        private void TextBox_Id_Click(object sender, EventArgs e)
        {
            panel_update_3.Invalidate();
        }

        /// <summary>
        /// Focus colouring for the password box, whose border is drawn by panel_update_4.
        /// </summary>
        private void TextBox_Password_GotFucus(Object sender, EventArgs e)
        {
            if (!textBox_Password.ReadOnly)
                textBox_Password.ForeColor = color333333;
            else
                textBox_Password.ForeColor = color999999;

            panel_update_4.Invalidate();
        }

        /// <summary>
        /// Grey text and a border repaint when the password box loses focus.
        /// </summary>
        private void TextBox_Password_LostFucus(Object sender, EventArgs e)
        {
            textBox_Password.ForeColor = color999999;
            panel_update_4.Invalidate();
        }

        /// <summary>
        /// Resets the password box colour and border after a ReadOnly change.
        /// </summary>
        private void TextBox_Password_ReadOnlyChanged(Object sender, EventArgs e)
        {
            textBox_Password.ForeColor = color999999;
            panel_update_4.Invalidate();
        }

        /// <summary>
        /// Password border: the focused editable, unfocused editable and read-only greys, drawn 1
        /// pixel wide on every side.
        /// </summary>
        private void Panel_update_4_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor;
            if (!textBox_Password.ReadOnly)
            {
                if (textBox_Password.Focused)
                    borderColor = colorB4B4B4;
                else
                    borderColor = colorC5C5C5;
            }
            else
                borderColor = colorE8E8E8;

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Moves focus from panel_update_4 into the password box.
        /// </summary>
        private void Panel_update_4_Click(object sender, EventArgs e)
        {
            textBox_Password.Focus();
            panel_update_4.Invalidate();
        }

        private void TextBox_Password_Click(object sender, EventArgs e)
        {
            panel_update_4.Invalidate();
        }

        /// <summary>
        /// The cab password box uses the same colouring rules, paired with panel_update_5.
        /// </summary>
        private void TextBox_Cab_Password_GotFucus(Object sender, EventArgs e)
        {
            if (!textBox_Cab_Password.ReadOnly)
                textBox_Cab_Password.ForeColor = color333333;
            else
                textBox_Cab_Password.ForeColor = color999999;

            panel_update_5.Invalidate();
        }

        /// <summary>
        /// Grey text and a border repaint on losing focus.
        /// </summary>
        private void TextBox_Cab_Password_LostFucus(Object sender, EventArgs e)
        {
            textBox_Cab_Password.ForeColor = color999999;
            panel_update_5.Invalidate();
        }

        /// <summary>
        /// Resets the cab password colour and border after a ReadOnly change.
        /// </summary>
        private void TextBox_Cab_Password_ReadOnlyChanged(Object sender, EventArgs e)
        {
            textBox_Cab_Password.ForeColor = color999999;
            panel_update_5.Invalidate();
        }

        /// <summary>
        /// Border for the cab password box, using the same three-way colour choice.
        /// </summary>
        private void Panel_update_5_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor;
            if (!textBox_Cab_Password.ReadOnly)
            {
                if (textBox_Cab_Password.Focused)
                    borderColor = colorB4B4B4;
                else
                    borderColor = colorC5C5C5;
            }
            else
                borderColor = colorE8E8E8;

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// A click on panel_update_5 focuses the cab password box.
        /// </summary>
        private void Panel_update_5_Click(object sender, EventArgs e)
        {
            textBox_Cab_Password.Focus();
            panel_update_5.Invalidate();
        }

        private void TextBox_Cab_Password_Click(object sender, EventArgs e)
        {
            panel_update_5.Invalidate();
        }

        /// <summary>
        /// The URL box uses the same focus colouring, with panel_update_6 as its border.
        /// </summary>
        private void TextBox_URL_GotFucus(Object sender, EventArgs e)
        {
            if (!textBox_URL.ReadOnly)
                textBox_URL.ForeColor = color333333;
            else
                textBox_URL.ForeColor = color999999;

            panel_update_6.Invalidate();
        }

        /// <summary>
        /// URL text returns to grey when focus leaves.
        /// </summary>
        private void TextBox_URL_LostFucus(Object sender, EventArgs e)
        {
            textBox_URL.ForeColor = color999999;
            panel_update_6.Invalidate();
        }

        /// <summary>
        /// Resets the URL colour and border after a ReadOnly change.
        /// </summary>
        private void TextBox_URL_ReadOnlyChanged(Object sender, EventArgs e)
        {
            textBox_URL.ForeColor = color999999;
            panel_update_6.Invalidate();
        }

        /// <summary>
        /// URL border colour from ReadOnly and Focused, drawn 1 pixel solid on all sides.
        /// </summary>
        private void Panel_update_6_Paint(object sender, PaintEventArgs e)
        {
            Color borderColor;
            if (!textBox_URL.ReadOnly)
            {
                if (textBox_URL.Focused)
                    borderColor = colorB4B4B4;
                else
                    borderColor = colorC5C5C5;
            }
            else
                borderColor = colorE8E8E8;

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid,
                borderColor, 1, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// A click on panel_update_6 focuses the URL box.
        /// </summary>
        private void Panel_update_6_Click(object sender, EventArgs e)
        {
            textBox_URL.Focus();
            panel_update_6.Invalidate();
        }

        private void TextBox_URL_Click(object sender, EventArgs e)
        {
            panel_update_6.Invalidate();
        }
        #endregion

        #region tabPage_security event 
        #endregion

        #region tabPage_association
        /// <summary>
        /// Owner-draws comboBox_advanced_1 in tabPage_advanced's font. It uses the same white and
        /// grey scheme and culture branches as the other combos, with a 1-pixel text offset in both
        /// areas.
        /// </summary>
        private void ComboBox_advanced_1_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Make sure there is a valid item to draw
            if (e.Index < 0)
                return;

            // The closed-box display area never shows the selection highlight.
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
            }
            else
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), e.Bounds);
                if (utils.Is_RTL_cultureName)
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                else
                    e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                // Selected list entries are redrawn on grey over the white background.
                if ((e.State & DrawItemState.Selected) != 0)
                {
                    e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(224, 224, 224)), e.Bounds);
                    if (utils.Is_RTL_cultureName)
                        e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    else if (string.Compare(Resources.Culture.ToString(), "my-MM", true) == 0)
                        e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new Point((e.Bounds.X) + 1, (e.Bounds.Y) + 5));
                    else
                        e.Graphics.DrawString(comboBox_advanced_1.Items[e.Index].ToString(), tabPage_advanced.Font, Brushes.Black, new RectangleF(e.Bounds.X + 1, e.Bounds.Y + 1, e.Bounds.Width, e.Bounds.Height));
                }
            }

        }
        #endregion 

        #region Method Contorl Set using hconfig.xml
        /// <summary>
        /// Shows the work path from the loaded hwp settings. A null page leaves the label as it is.
        /// </summary>
        private void Set_Control_Page_Hwp()
        {
            if (utils.Page_hwp != null)
                str_hwp_path.Text = utils.Page_hwp.workPath;
        }

        /// <summary>
        /// Reads Page_hword and discards the value, and no control is changed.
        /// </summary>
        private void Set_Control_Page_Word()
        {
            _ = utils.Page_hword;
        }

        /// <summary>
        /// Fills the cell page. It shows the start file path and, depending on isBigCell, either
        /// sets up the activate and deactivate buttons or hides the big-cell controls.
        /// </summary>
        private void Set_Control_Page_Cell()
        {
            if (utils.Page_cell != null)
            {
                str_cell_path.Text = utils.Page_cell.startFilePath;

                // In big-cell mode, the presence of the backup file decides which of the two
                // buttons can be pressed. Exactly one of the two is enabled.
                if (utils.Page_cell.isBigCell)
                {
                    bool isBackupFile = false;

                    // The path is the roaming ApplicationData folder joined by a backslash to
                    // backupDatAppdataPath from the settings.
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + utils.Page_cell.backupDatAppdataPath))
                    {
                        isBackupFile = true;
                        utils.WriteLogging("Set_Control_Page_Cell : Exist backup.dat... Enable BigCell mode");
                    }

                    // An existing backup means the mode is already on, so only deactivate is
                    // offered. With no backup, only activate is offered.
                    if (isBackupFile)
                    {
                        button_cellax_activate.Enabled = false;
                        button_cellax_deactivate.Enabled = true;
                    }
                    else
                    {
                        button_cellax_activate.Enabled = true;
                        button_cellax_deactivate.Enabled = false;
                    }
                }
                else
                {
                    // Without big-cell support, both the label and the panel are disabled and
                    // hidden, so no big-cell button can be reached.
                    str_cell_5.Enabled = false;
                    str_cell_5.Visible = false;

                    panel_cell_bigCell.Enabled = false;
                    panel_cell_bigCell.Visible = false;
                }
            }
        }

        /// <summary>
        /// Shows the show page's start file path when that page exists.
        /// </summary>
        private void Set_Control_Page_Show()
        {
            if (utils.Page_show != null)
                str_show_path.Text = utils.Page_show.startFilePath;
        }

        /// <summary>
        /// Mirrors isBlackfortChecked into chk_security_2. With a null page, the checkbox keeps its
        /// current state.
        /// </summary>
        private void Set_Control_Page_Security()
        {
            if (utils.Page_security != null)
            {
                if (utils.Page_security.isBlackfortChecked)
                    chk_security_2.Checked = true;
                else
                    chk_security_2.Checked = false;
            }
        }

        /// <summary>
        /// Adds the theme names in their stored order, then selects the saved index. Items are
        /// appended, so each extra call would list every theme again.
        /// </summary>
        private void Set_Control_Page_Theme()
        {
            if (utils.Page_theme != null)
            {
                foreach (string comboText in utils.Page_theme.Theme_string)
                {
                    comboBox_theme_1.Items.Add(comboText);
                }

                try
                {
                    // The SelectedIndex setter throws for an index outside the item range. For
                    // example, a saved index of 5 with three themes lands in the catch block.
                    comboBox_theme_1.SelectedIndex = utils.Page_theme.SelectedCursorIndex;
                }
                catch (Exception e)
                {
                    utils.ErrorLogging(e);
                    // The fallback selects the first theme. This assumes at least one name was
                    // added, since index 0 also throws on an empty list.
                    comboBox_theme_1.SelectedIndex = 0;
                }
            }
        }

        private void Set_Control_Page_Association()
        {
        }


        #endregion
    }
}
