/*
 * Custom painting and mouse handling for a borderless settings form with tabs. Paint handlers draw
 * the form outline, the owner-drawn tab headers, panel borders and the flat Ok, Cancel, Finish and
 * close buttons. Per-button hover and press flags are set by the mouse enter, leave, down and up
 * handlers and read back on the next paint to pick colours. A shared Utils instance carries the
 * right-to-left flag, which mirrors tab and drag coordinates, and the drag state that the top
 * panel's mouse-down, mouse-move and mouse-up handlers pass between them. A separate set of
 * handlers recolours buttons, panels and text boxes with SystemColors so they follow the system
 * colour scheme.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HConfig
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Hover (mouseOver) and press (mouseClick) flags for the custom-painted buttons; the matching
    /// Paint handler combines each pair to choose the border and fill colours.
    /// </summary>
    private bool is_button_Cancel_mouseOver       = false;
    private bool is_button_Cancel_mouseClick      = false;
    private bool is_button_Ok_mouseOver           = false;
    private bool is_button_Ok_mouseClick          = false;
    private bool is_button_Finish_mouseOver       = false;
    private bool is_button_Finish_mouseClick      = false;
    private bool is_button_exit_mouseOver         = false;
    private bool is_button_exit_mouseClick        = false;
    private bool is_button_cellax_enable_mouseOver = false;
    private bool is_button_cellax_enable_mouseClick = false;
    private bool is_button_cellax_disable_mouseOver = false;
    private bool is_button_cellax_disable_mouseClick = false;
    /// <summary>
    /// Shared state read and written across handlers: Is_RTL_cultureName switches coordinate
    /// mirroring, while is_TopPanel_Dragged and offset carry a window drag from mouse-down through
    /// mouse-move to mouse-up.
    /// </summary>
    private Utils utils;

    private System.ComponentModel.IContainer components;
    private TabControl tabControl1;
    private TabPage tabPage_Main;
    private Button button_Ok;
    private Button button_Cancel;
    private TabPage tabPage_Word;
    private TabPage tabPage_Cell;
    private TabPage tabPage_Show;
    private TabPage tabPage_Security;
    private TabPage tabPage_Association;
    private TabPage tabPage_Language;
    private TabPage tabPage_Theme;
    private Label str_main_1;
    private Panel panel_Start;
    private Label str_Start_2;
    private Label str_Start_1;
    private Panel panel_Finish_1;
    private Label str_Finish_1;
    private Button button_Finish;
    private Panel Panel_top;
    private Label str_Title;
    private Label str_hwp_1;
    private Label str_hwp_3;
    private Label str_hwp_4;
    private FolderBrowserDialog folderBrowser_hwp;
    private Label str_hwp_5;
    private CheckBox chk_hwp_2;
    private CheckBox chk_hwp_4;
    private CheckBox chk_hwp_3;
    private Button btn_hwp_1;
    private Label str_hwp_path;
    private Label str_hword_1;
    private Label str_hword_2;
    private CheckBox chk_hword_2;
    private CheckBox chk_hword_1;
    private Label str_cell_1;
    private Label str_cell_2;
    private Label str_cell_path;
    private Button btn_cell_1;
    private Label str_cell_3;
    private Label str_cell_4;
    private CheckBox chk_cell_2;
    private CheckBox chk_cell_1;
    private TabPage tabPage_advanced;
    private Label str_advanced_1;
    private Label str_show_1;
    private Label str_show_2;
    private CheckBox chk_show_2;
    private CheckBox chk_show_1;
    private Label str_security_1;
    private CheckBox chk_security_2;
    private Label str_security_3;
    private TabPage tabPage_Update;
    private ComboBox comboBox_theme_1;
    private Label str_theme_1;
    private Label str_theme_2;
    private Label str_theme_3;
    private FolderBrowserDialog folderBrowser_cell;
    private Label str_update_1;
    private Label str_update_2;
    private Label str_update_5;
    private Label str_update_4;
    private Label str_update_3;
    private Label str_update_6;
    private Label str_update_7;
    private TextBox textBox_Address;
    private TextBox textBox_Cab_Password;
    private TextBox textBox_Password;
    private TextBox textBox_Id;
    private Panel panel_update_1;
    private Label str_update_path;
    private Button btn_update_1;
    private RadioButton radio_update_2;
    private RadioButton radio_update_1;
    private RadioButton radio_update_4;
    private RadioButton radio_update_3;
    private FolderBrowserDialog folderBrowser_update;
    private Label str_Language_2;
    private Label str_Language_1;
    private ComboBox comboBox_language_1;
    private TabPage tabPage_Hwp;
    private Panel panel_TabControl;
    private Label str_cell_5;
    private PictureBox img_title_1;
    private Label str_Start_3;
    private Label str_Start_5;
    private Label str_Start_4;
    private FlowLayoutPanel panel_Start_1;
    private FlowLayoutPanel panel_Start_2;
    private FlowLayoutPanel panel_main_2;
    private Label str_main_5;
    private Label str_main_4;
    private FlowLayoutPanel panel_main_1;
    private Label str_main_2;
    private Label str_main_3;
    private FlowLayoutPanel panel_theme_1;
    private Label str_Finish_2;
    private Label str_Finish_3;
    private Panel panel_update_5;
    private Panel panel_update_4;
    private Panel panel_update_3;
    private Panel panel_update_2;
    private FlowLayoutPanel panel_language_1;
    private Panel panel_update_6;
    private TextBox textBox_URL;
    private Label str_update_8;
    private FlowLayoutPanel panel_hwp_1;
    private FlowLayoutPanel hwp_panel_2;
    private FlowLayoutPanel panel_hword_1;
    private FlowLayoutPanel panel_cell_1;
    private FlowLayoutPanel panel_cell_2;
    private FlowLayoutPanel panel_show_1;
    private FlowLayoutPanel panel_security_1;
    private FlowLayoutPanel panel_theme_2;
    private FlowLayoutPanel panel_language_2;
    private Panel panel_update_width;
    private FlowLayoutPanel panel_update_7;
    private FlowLayoutPanel panel_update_method;
    private FlowLayoutPanel panel_update_8;
    private FlowLayoutPanel panel_update_9;
    private FlowLayoutPanel panel_update_10;
    private FlowLayoutPanel panel_update_11;
    private FlowLayoutPanel panel_update_13;
    private FlowLayoutPanel panel_update_12;
    private Panel panel_Main;
    private FlowLayoutPanel panel_cell_bigCell;
    private FlowLayoutPanel panel_buttons;
    private FlowLayoutPanel panel_hwp_2;
    private FlowLayoutPanel panel_cell_3;
    private Button button_cellax_activate;
    private Button button_cellax_deactivate;
    private Button button_Exit;
    private Label str_show_3;
    private FlowLayoutPanel panel_show_2;
    private FlowLayoutPanel panel_show_3;
    private Label str_show_path;
    private Button btn_show_1;
    private Label str_show_4;
    private FolderBrowserDialog folderBrowser_show;
    private FlowLayoutPanel panel_advanced_1;
    private Label str_advanced_4;
    private FlowLayoutPanel panel_advanced_2;
    private ComboBox comboBox_advanced_1;
    private Button button_start_2;
    private Button button_start_1;
    private Button button_main_2;
    private Button button_main_1;
    private FlowLayoutPanel panel_association_2;
    private Label str_association_4;

    private void MainForm_Shown(object sender, EventArgs e)
    {
      // From the first display onward the form no longer stays above other windows.
      this.TopMost = false;
    }

    /// <summary>
    /// 폼에 윤곽선 그리기
    /// </summary>
    private void MainForm_Paint(object sender, PaintEventArgs e)
    {
      // Shrinking by one pixel keeps the right and bottom edges inside the client area, because
      // DrawRectangle puts those edges at X+Width and Y+Height; for a 400x300 client it draws from
      // (0,0) to (399,299).
      Rectangle rec = this.ClientRectangle;

      rec.Width -= 1;
      rec.Height -= 1;

      Pen pen = new Pen(Color.FromArgb(127, 127, 127));
      pen.Width = 1;
      e.Graphics.DrawRectangle(pen, rec);

      pen.Dispose();
    }

    private void TabControl1_DrawItem(object sender, DrawItemEventArgs e)
    {
      // Owner-draw handler for one tab header: plain tabs get a WhiteSmoke fill with black text,
      // and the selected tab gets a white fill with blue text, centred in its rectangle.
      TabPage p = tabControl1.TabPages[e.Index];
      Rectangle rec = tabControl1.GetTabRect(e.Index);
      SolidBrush brush = new SolidBrush(Color.WhiteSmoke);
      SolidBrush textBrush = new SolidBrush(Color.Black);
      StringFormat format = new StringFormat();
      format.Alignment = StringAlignment.Center;
      format.LineAlignment = StringAlignment.Center;

      // In a right-to-left culture the header rectangle is mirrored within the tab control and the
      // text is laid out right to left.
      if (utils.Is_RTL_cultureName == true)
      {
        rec = GetRTLCoordinates(tabControl1.ClientRectangle, rec);
        format.FormatFlags = format.FormatFlags | StringFormatFlags.DirectionRightToLeft;
      }

      if (Convert.ToBoolean(e.State & DrawItemState.Selected))
      {
        brush.Color = Color.White;
        textBrush.Color = Color.FromArgb(76, 115, 213);
        // Growing the selected header by 2 pixels on every side (4 wider and 4 taller) makes it
        // stand out above its neighbours.
        rec.Inflate(2, 2);
      }
      e.Graphics.FillRectangle(brush, rec);
      e.Graphics.DrawString(p.Text, e.Font, textBrush, rec, format);
      e.Graphics.ResetTransform();

      brush.Dispose();
      textBrush.Dispose();
    }
        
    static Rectangle GetRTLCoordinates(Rectangle container, Rectangle drawRectangle)
    {
      // Mirrors a rectangle horizontally inside a container while keeping its Y and size; with a
      // container 400 wide and a rectangle at X=10 that is 80 wide, the new X is 400-80-10 = 310.
      return new Rectangle(new Point(container.Width - drawRectangle.Width - drawRectangle.X, drawRectangle.Y), drawRectangle.Size);
    }

    /// <summary>
    /// Starts a window drag on a left press only, recording the offset from the cursor's screen
    /// point to the form's top-left corner so the form keeps the grabbed point under the cursor
    /// while it moves.
    /// </summary>
    private void Top_Panel_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        int cursor_x_point = 0;

        // For right-to-left layouts the X coordinate is mirrored against the form width before it
        // is converted to screen coordinates.
        if (utils.Is_RTL_cultureName == true)
        {
          cursor_x_point = Width - e.X;
        }
        else
        {
          cursor_x_point = e.X;
        }

        utils.is_TopPanel_Dragged = true;

        var point = this.PointToScreen(new Point(cursor_x_point, e.Y));          
        utils.offset = new Point
        {
          X = this.Location.X - point.X,
          Y = this.Location.Y - point.Y
        };
      }
    }

    /// <summary>
    /// While a drag is active, the form is placed at the cursor's screen position plus the stored
    /// offset; for example, with the form at (100,100) and the press at screen (150,110), the
    /// offset is (-50,-10), so moving the cursor to (200,130) puts the form at (150,120).
    /// </summary>
    private void Top_Panel_MouseMove(object sender, MouseEventArgs e)
    {
      if (utils.is_TopPanel_Dragged == true)
      {
        var point = Panel_top.PointToScreen(new Point(e.X, e.Y));
        point.Offset(utils.offset);
        this.Location = point;
      }
    }

    private void Top_Panel_MouseUp(object sender, MouseEventArgs e)
    {
      // Ends the drag; mouse-move then stops repositioning the form.
      utils.is_TopPanel_Dragged = false;
    }

    /// <summary>
    /// Draws a 1-pixel solid border in the same light grey on all four sides of the area being
    /// repainted.
    /// </summary>
    private void Panel_common_Paint(object sender, PaintEventArgs e)
    {
      var borderColor = Color.FromArgb(214, 214, 214);
      System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid, borderColor, 1, ButtonBorderStyle.Solid);
    }

    /// <summary>
    /// Draws a filled frame inside the given bounds; the fill is done first so the outline stays
    /// visible on top of it.
    /// </summary>
    private void DrawRoundedRectangle(System.Drawing.Graphics gfx, System.Drawing.Rectangle buttonBounds, int cornerRadius, System.Drawing.Pen drawPen, System.Drawing.Brush fillBrush)
    {
      // Width and height are reduced by one for the same reason as the form outline: the pen's
      // right and bottom edges would otherwise fall outside the bounds.
      Rectangle arcRectangle = new System.Drawing.Rectangle(buttonBounds.X, buttonBounds.Y, buttonBounds.Width - 1, buttonBounds.Height - 1);


      System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
      path.AddRectangle(new System.Drawing.Rectangle(arcRectangle.X, arcRectangle.Y, arcRectangle.Width, arcRectangle.Height));

      // The smoothing mode stays set on the passed Graphics for the rest of the caller's painting.
      gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
      gfx.FillPath(fillBrush, path);
      gfx.DrawPath(drawPen, path);
    }

    /// <summary>
    /// Together, the four button handlers below use system colours: pressing a button or leaving it
    /// gives the normal control look, and entering a button or releasing the mouse gives the
    /// highlight look. Any sender that is not a Button is ignored.
    /// </summary>
    private void Button_MouseDown_High_Contrast(object sender, MouseEventArgs e)
    {
      Button tController = sender as Button;
      if (tController == null) { return; }
      tController.BackColor = SystemColors.Control;
      tController.ForeColor = SystemColors.WindowText;
    }

    private void Button_MouseUp_High_Contrast(object sender, MouseEventArgs e)
    {
      Button tController = sender as Button;
      if (tController == null) { return; }
      tController.BackColor = SystemColors.Highlight;
      tController.ForeColor = SystemColors.HighlightText;
    }

    private void Button_MouseEnter_High_Contrast(object sender, EventArgs e)
    {
      Button tController = sender as Button;
      if (tController == null) { return; }
      tController.BackColor = SystemColors.Highlight;
      tController.ForeColor = SystemColors.HighlightText;
    }

    private void Button_MouseLeave_High_Contrast(object sender, EventArgs e)
    {
      Button tController = sender as Button;
      if (tController == null) { return; }
      tController.BackColor = SystemColors.Control;
      tController.ForeColor = SystemColors.WindowText;
    }

    /// <summary>
    /// Works for a panel or for a label inside one; for a label, the parent panel is recoloured,
    /// and nothing changes if the parent is not a Panel. Every Label nested anywhere under that
    /// panel, including the sender, takes the highlight colours, so the whole group looks like one
    /// hovered item.
    /// </summary>
    private void Panel_MouseEnter_High_Contrast(object sender, EventArgs e)
    {
      if ((sender is Panel) == true)
      {
        Panel tPanel = sender as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Highlight;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.HighlightText;
          l.BackColor = SystemColors.Highlight;
        }

      }
      else if ((sender is Label) == true)
      {
        Label lable = sender as Label;
        if (lable == null) return;

        Panel tPanel = lable.Parent as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Highlight;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.HighlightText;
          l.BackColor = SystemColors.Highlight;
        }
      }
    }

    /// <summary>
    /// Mirror of the mouse-enter handler: restores the normal control background and window text
    /// colours on the panel and every Label under it.
    /// </summary>
    private void Panel_MouseLeave_High_Contrast(object sender, EventArgs e)
    {
      if ((sender is Panel) == true)
      {
        Panel tPanel = sender as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Control;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.WindowText;
          l.BackColor = SystemColors.Control;
        }
      }
      else if ((sender is Label) == true)
      {
        Label lable = sender as Label;
        if (lable == null) return;

        Panel tPanel = lable.Parent as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Control;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.WindowText;
          l.BackColor = SystemColors.Control;
        }
      }
    }

    /// <summary>
    /// A press restores the normal colours, the same way leaving does.
    /// </summary>
    private void Panel_MouseDown_High_Contrast(object sender, EventArgs e)
    {
      if ((sender is Panel) == true)
      {
        Panel tPanel = sender as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Control;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.WindowText;
          l.BackColor = SystemColors.Control;
        }
      }
      else if ((sender is Label) == true)
      {
        Label lable = sender as Label;
        if (lable == null) return;

        Panel tPanel = lable.Parent as Panel;
        if (tPanel == null) { return; }

        tPanel.BackColor = SystemColors.Control;

        foreach (Control l in GetAllControls(tPanel, typeof(Label)))
        {
          l.ForeColor = SystemColors.WindowText;
          l.BackColor = SystemColors.Control;
        }
      }
    }

    /// <summary>
    /// Picks the text box colours and its parent panel's border from two states, focus and
    /// read-only: focused and editable gives highlight colours; focused and read-only gives grey
    /// text and a grey border; unfocused and read-only gives a red border; unfocused and editable
    /// gives a window-text border.
    /// </summary>
    private void TextBox_Change_Focus_High_Contrast(object sender, EventArgs e)
    {
      TextBox tTextBox = sender as TextBox;
      if (tTextBox == null) { return; }

      // The border belongs to the parent panel, so a text box that is not directly inside a Panel
      // is left unchanged.
      Panel tPanel = tTextBox.Parent as Panel;
      if (tPanel == null) { return; }

      Color textBox_backColor   = SystemColors.Control;
      Color textBox_foreColor   = SystemColors.WindowText;
      Color textBoxPanel_backColor = SystemColors.Control;
      Color textBoxPanel_borderColor = SystemColors.WindowText;

      if (tTextBox.Focused == true)
      {
        if (tTextBox.ReadOnly == true)
        {
          textBox_backColor = SystemColors.Control;
          textBox_foreColor = SystemColors.GrayText;
          textBoxPanel_backColor = SystemColors.Control;
          textBoxPanel_borderColor = SystemColors.GrayText;
        }
        else
        {
          textBox_backColor = SystemColors.Highlight;
          textBox_foreColor = SystemColors.HighlightText;
          textBoxPanel_backColor = SystemColors.Highlight;
          textBoxPanel_borderColor = SystemColors.Highlight;
        }
      }
      else
      {
        if (tTextBox.ReadOnly == true)
        {
          textBox_backColor = SystemColors.Control;
          textBox_foreColor = SystemColors.WindowText;
          textBoxPanel_backColor = SystemColors.Control;
          textBoxPanel_borderColor = Color.Red;
        }
        else
        {
          textBox_backColor = SystemColors.Control;
          textBox_foreColor = SystemColors.WindowText;
          textBoxPanel_backColor = SystemColors.Control;
          textBoxPanel_borderColor = SystemColors.WindowText;
        }
      }

      tTextBox.BackColor = textBox_backColor;
      tTextBox.ForeColor = textBox_foreColor;
      tPanel.BackColor = textBoxPanel_backColor;

      // The border is drawn at once on the panel's surface through CreateGraphics, not inside a
      // Paint event.
      System.Windows.Forms.ControlPaint.DrawBorder(tPanel.CreateGraphics(), tPanel.ClientRectangle, textBoxPanel_borderColor, ButtonBorderStyle.Solid);
    }

    /// <summary>
    /// Recursively collects controls of exactly the given type (subclasses do not match) from the
    /// whole subtree. Each child's descendants come first and the direct children come last; for a
    /// panel holding label A and a sub-panel with label B, the result is B then A. The query is
    /// lazy and runs again each time it is enumerated.
    /// </summary>
    public IEnumerable<Control> GetAllControls(Control control, Type type)
    {
      var controls = control.Controls.Cast<Control>();

      return controls.SelectMany(ctrl => GetAllControls(ctrl, type))
                                .Concat(controls)
                                .Where(c => c.GetType() == type);
    }

    private void Button_Exit_Paint(object sender, PaintEventArgs e)
    {
      // When the close button has focus but is not hovered, clearing ActiveControl moves focus off
      // it.
      if ((this.is_button_exit_mouseOver == false) && (button_Exit.Focused == true))
      {
        this.ActiveControl = null;
      }

      // The frame is drawn only while the mouse is over the button: a white fill, or a light grey
      // fill while pressed. The close icon is always drawn on top, stretched to the full button
      // size.
      if (this.is_button_exit_mouseOver == true)
      {
        Color drawColor = Color.FromArgb(216, 216, 216);
        Pen fillPen = new Pen(Color.White);
        if (this.is_button_exit_mouseClick == true)
        {
          fillPen = new Pen(Color.FromArgb(235, 235, 235));
        }

        DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(drawColor), fillPen.Brush);
      }

      Image buttonImage = Properties.Resources.ic_close;
      e.Graphics.DrawImage(buttonImage, 0, 0, button_Exit.Width, button_Exit.Height);
    }

    private void Button_Exit_MouseEnter(object sender, EventArgs e)
    {
      this.is_button_exit_mouseOver = true;
    }

    private void Button_Exit_MouseLeave(object sender, EventArgs e)
    {
      this.is_button_exit_mouseOver = false;
    }

    private void Button_Exit_MouseDown(object sender, MouseEventArgs e)
    {
      this.is_button_exit_mouseClick = true;
    }

    private void Button_Exit_MouseUp(object sender, MouseEventArgs e)
    {
      this.is_button_exit_mouseClick = false;
    }

    private void Button_Cancel_Paint(object sender, PaintEventArgs e)
    {
      // Measures the caption with the "&C" mnemonic marker turned into a plain C, because
      // DrawString would otherwise show the ampersand literally.
      System.Drawing.SizeF textsize = e.Graphics.MeasureString(Properties.Resources.btn_Cancel.Replace("&C", "C"), Font);

      // The button grows to fit its caption, with a margin of one fifth of the minimum width, and
      // never shrinks below MinimumSize. With a minimum width of 100, a 95-pixel caption gives
      // 95+20 = 115, while a 70-pixel caption gives 90, which is not above 100, so MinimumSize is
      // used.
      if (textsize.Width + button_Cancel.MinimumSize.Width/5 > button_Cancel.MinimumSize.Width)
      {
        button_Cancel.Size = new Size((int)(textsize.Width + (button_Cancel.MinimumSize.Width/5)), button_Cancel.MinimumSize.Height);
      }
      else
      {
        button_Cancel.Size = button_Cancel.MinimumSize;
      }
      Color drawColor = Color.FromArgb(214, 214, 214);
      Pen fillPen = new Pen(Color.FromArgb(255, 255, 255));

      // Colour states: the default is a grey 214 border with a white fill; hovering gives a 180
      // border with a 235 fill, and hovering while pressed gives a 204 fill; a disabled button
      // that is not hovered gets a faint 243 border on white.
      if (this.is_button_Cancel_mouseOver == true)
      {
        if (this.is_button_Cancel_mouseClick == true)
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(204, 204, 204));
        }
        else
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(235, 235, 235));
        }
      }
      else
      {
        if (button_Cancel.Enabled == false)
        {
          drawColor = Color.FromArgb(243, 243, 243);
          fillPen = new Pen(Color.FromArgb(255, 255, 255));
        }
      }

      DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(drawColor), fillPen.Brush);

      Pen textPen = new Pen(ForeColor);
      // Centres the caption; on a button 115 wide with a 95-wide caption, it starts at X = 10.
      PointF textPoint = new PointF((button_Cancel.Width - textsize.Width) / 2, (button_Cancel.Height - textsize.Height) / 2);
      e.Graphics.DrawString(Properties.Resources.btn_Cancel.Replace("&C", "C"), Font, textPen.Brush, textPoint);
    }

    private void Button_Cancel_MouseDown(object sender, MouseEventArgs e)
    {
      this.is_button_Cancel_mouseClick = true;
    }

    private void Button_Cancel_MouseUp(object sender, MouseEventArgs e)
    {
      this.is_button_Cancel_mouseClick = false;
    }

    private void Button_Cancel_MouseEnter(object sender, EventArgs e)
    {
      this.is_button_Cancel_mouseOver = true;
    }

    private void Button_Cancel_MouseLeave(object sender, EventArgs e)
    {
      this.is_button_Cancel_mouseOver = false;
    }

    /// <summary>
    /// Same sizing, colour states and centred caption as the Cancel button, using the btn_Ok
    /// resource text with "&amp;D" turned into D.
    /// </summary>
    private void Button_Ok_Paint(object sender, PaintEventArgs e)
    {
      System.Drawing.SizeF textsize = e.Graphics.MeasureString(Properties.Resources.btn_Ok.Replace("&D", "D"), Font);

      if (textsize.Width + button_Ok.MinimumSize.Width / 5 > button_Ok.MinimumSize.Width)
      {
        button_Ok.Size = new Size((int)(textsize.Width + (button_Ok.MinimumSize.Width / 5)), button_Ok.MinimumSize.Height);
      }
      else
      {
        button_Ok.Size = button_Ok.MinimumSize;
      }
      Color drawColor = Color.FromArgb(214, 214, 214);
      Pen fillPen = new Pen(Color.FromArgb(255, 255, 255));

      if (this.is_button_Ok_mouseOver == true)
      {
        if (this.is_button_Ok_mouseClick == true)
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(204, 204, 204));
        }
        else
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(235, 235, 235));
        }
      }
      else
      {
        if (button_Ok.Enabled == false)
        {
          drawColor = Color.FromArgb(243, 243, 243);
          fillPen = new Pen(Color.FromArgb(255, 255, 255));
        }
      }

      DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(drawColor), fillPen.Brush);

      Pen textPen = new Pen(ForeColor);
      PointF textPoint = new PointF((button_Ok.Width - textsize.Width) / 2, (button_Ok.Height - textsize.Height) / 2);
      e.Graphics.DrawString(Properties.Resources.btn_Ok.Replace("&D", "D"), Font, textPen.Brush, textPoint);
    }

    private void Button_Ok_MouseDown(object sender, MouseEventArgs e)
    {
      this.is_button_Ok_mouseClick = true;
    }

    private void Button_Ok_MouseUp(object sender, MouseEventArgs e)
    {
      this.is_button_Ok_mouseClick = false;
    }

    private void Button_Ok_MouseEnter(object sender, EventArgs e)
    {
      this.is_button_Ok_mouseOver = true;
    }

    private void Button_Ok_MouseLeave(object sender, EventArgs e)
    {
      this.is_button_Ok_mouseOver = false;
    }

    /// <summary>
    /// Same sizing, colour states and centred caption as the Cancel button, using the btn_Finish
    /// resource text with "&amp;D" turned into D.
    /// </summary>
    private void Button_Finish_Paint(object sender, PaintEventArgs e)
    {
      System.Drawing.SizeF textsize = e.Graphics.MeasureString(Properties.Resources.btn_Finish.Replace("&D", "D"), Font);

      if (textsize.Width + button_Finish.MinimumSize.Width / 5 > button_Finish.MinimumSize.Width)
      {
        button_Finish.Size = new Size((int)(textsize.Width + (button_Finish.MinimumSize.Width / 5)), button_Finish.MinimumSize.Height);
      }
      else
      {
        button_Finish.Size = button_Finish.MinimumSize;
      }
      Color drawColor = Color.FromArgb(214, 214, 214);
      Pen fillPen = new Pen(Color.FromArgb(255, 255, 255));

      if (this.is_button_Finish_mouseOver == true)
      {
        if (this.is_button_Finish_mouseClick == true)
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(204, 204, 204));
        }
        else
        {
          drawColor = Color.FromArgb(180, 180, 180);
          fillPen = new Pen(Color.FromArgb(235, 235, 235));
        }
      }
      else
      {
        if (button_Finish.Enabled == false)
        {
          drawColor = Color.FromArgb(243, 243, 243);
          fillPen = new Pen(Color.FromArgb(255, 255, 255));
        }
      }

      DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(drawColor), fillPen.Brush);

      Pen textPen = new Pen(ForeColor);
      PointF textPoint = new PointF((button_Finish.Width - textsize.Width) / 2, (button_Finish.Height - textsize.Height) / 2);
      e.Graphics.DrawString(Properties.Resources.btn_Finish.Replace("&D", "D"), Font, textPen.Brush, textPoint);
    }

    private void Button_Finish_MouseDown(object sender, MouseEventArgs e)
    {
      this.is_button_Finish_mouseClick = true;
    }

    private void Button_Finish_MouseUp(object sender, MouseEventArgs e)
    {
      this.is_button_Finish_mouseClick = false;
    }

    private void Button_Finish_MouseEnter(object sender, EventArgs e)
    {
      this.is_button_Finish_mouseOver = true;
    }

    private void Button_Finish_MouseLeave(object sender, EventArgs e)
    {
      this.is_button_Finish_mouseOver = false;
    }

    /// <summary>
    /// Both panel_Start_1 and panel_main_1 switch to the hover background image, whichever control
    /// raised the event.
    /// </summary>
    private void Panel_1_MouseEnter(object sender, EventArgs e)
    {
      this.panel_Start_1.BackgroundImage = Properties.Resources.defaultsetting_hover;
      this.panel_main_1.BackgroundImage = Properties.Resources.defaultsetting_hover;
    }
  }
}
