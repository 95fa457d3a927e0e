/*
 * Draws the form's own chrome and keeps its look in step with the mouse, focus and read-only
 * state. It paints a one-pixel border around the client area, owner-draws the tab headers, frames
 * several panels, and paints the Exit, Cancel and Ok buttons. The buttons' mouse handlers only set
 * hover and press flags, and the next paint of each button reads them to pick fill and outline
 * colors. Dragging the top panel moves the window: MouseDown stores an offset and a drag flag in
 * the shared utils object, MouseMove repositions the form while the flag is set, and MouseUp
 * clears it. Right-to-left cultures, flagged by utils.is_RTL_cultureName, mirror the tab
 * rectangles and the drag's starting x coordinate.
 */
using System; 
using System.Drawing; 
using System.Windows.Forms; 
using System.Collections.Generic;
using HConfig110.Properties; 
using Microsoft.Win32; 

namespace HConfig110 
{
    public partial class MainForm : Form 
    {
        /// <summary>
        /// Hover and press flags for each custom-drawn button. Mouse handlers write them and Paint
        /// handlers read them. They all start false, so the first paint shows the idle look.
        /// </summary>
        bool is_button_Cancel_mouseOver = false, 
             is_button_Cancel_mouseClick = false, 
             is_button_Ok_mouseOver = false, 
             is_button_Ok_mouseClick = false, 
             is_button_Finish_mouseOver = false, 
             is_button_Finish_mouseClick = false, 
             is_button_exit_mouseOver = false, 
             is_button_exit_mouseClick = false, 
             is_button_cellax_enable_mouseOver = false, 
             is_button_cellax_enable_mouseClick = false, 
             is_button_cellax_disable_mouseOver = false, 
             is_button_cellax_disable_mouseClick = false; 

        Dictionary<string, string> progid2Progname = null; 
        TreeNode selectedItem = null; 
        /// <summary>
        /// Shared state for the RTL flag, the drag flag and the drag offset, used by the
        /// tab-drawing and drag handlers. It starts null, so it must be assigned before any of
        /// those handlers run, or they throw NullReferenceException.
        /// </summary>
        Utils utils = null; 

        private void MainForm_Paint(object sender, PaintEventArgs e) 
        {
            // The size is shrunk by one because DrawRectangle with a 1 px pen draws the right and
            // bottom edges at X+Width and Y+Height. For a 400x300 client area the rectangle
            // becomes 399x299, so those edges land on columns 399 and 299, the last visible
            // pixels.
            Rectangle borderRectangle = this.ClientRectangle; 
            borderRectangle.Width -= 1; 
            borderRectangle.Height -= 1; 

            Pen borderPen = new Pen(Color.FromArgb(102,102,102)); 
            borderPen.Width = 1; 
            e.Graphics.DrawRectangle(borderPen, borderRectangle); 
            // The pen is disposed right after drawing because a GDI+ pen holds a native handle.
            borderPen.Dispose(); 
        }
        									
        /// <summary>
        /// Owner-draws one tab header per call, with e.Index selecting both the page and its header
        /// rectangle.
        /// </summary>
        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e) 
        {
            TabPage selectedTab = tabControl1.TabPages[e.Index]; 
            Rectangle tabTextArea = tabControl1.GetTabRect(e.Index); 
            // The names are as they stand: textBrush fills the header background (WhiteSmoke, or
            // White when selected) and fillBrush paints the caption (black, or blue when
            // selected).
            SolidBrush textBrush = new SolidBrush(Color.WhiteSmoke); 
            SolidBrush fillBrush = new SolidBrush(Color.Black); 

            StringFormat sf = new StringFormat(); 
            sf.Alignment = StringAlignment.Center; 
            sf.LineAlignment = StringAlignment.Center; 
            
            // For RTL the header rectangle is mirrored inside the control, and the caption is laid
            // out right to left.
            if(utils.is_RTL_cultureName){
                tabTextArea = GetRTLCoordinates(tabControl1.ClientRectangle, tabTextArea); 
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft; 
            } 
            
            // The bitwise AND is nonzero only when the Selected bit is set in e.State.
            if(Convert.ToBoolean(e.State & DrawItemState.Selected)) 
            {
                textBrush.Color = Color.White; 
                fillBrush.Color = Color.FromArgb(76, 115, 213); 
                // Inflate(2, 2) grows the rectangle by 2 px on every side, so the selected tab
                // looks raised. A 100x20 header at (10,0) becomes 104x24 at (8,-2).
                tabTextArea.Inflate(2, 2); 
            } 
            
            e.Graphics.FillRectangle(textBrush, tabTextArea); 
            e.Graphics.DrawString(selectedTab.Text, e.Font, fillBrush, tabTextArea, sf); 
            e.Graphics.ResetTransform(); 
            
            textBrush.Dispose(); 
            fillBrush.Dispose(); 

        }

        /// <summary>
        /// Mirrors a rectangle horizontally inside a container and keeps Y and size unchanged. With
        /// a container 500 wide and a rectangle at X=10 of width 80, the new X is 500-80-10 = 410.
        /// The rectangle then spans 410..490 and keeps its 10 px gap, now from the right edge.
        /// </summary>
        private static Rectangle GetRTLCoordinates(Rectangle container, Rectangle drawRectangle) 
        {
            return new Rectangle(container.Width - drawRectangle.Width - drawRectangle.X, 
                                                          drawRectangle.Y, drawRectangle.Width, drawRectangle.Height); 
        }

        /// <summary>
        /// Paints a solid 1 px light-gray line on all four sides of the clip rectangle. It does not
        /// use sender, so the same handler can be attached to several controls.
        /// </summary>
        private void draw_border(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 
            Color borderColor = Color.FromArgb(216, 216, 216); 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        private void top_Panel_MouseDown(object sender, MouseEventArgs e) 
        {
            if(e.Button == MouseButtons.Left) 
            {
                // In RTL the x coordinate is measured from the form's right edge. With a form 600
                // wide and a click at e.X = 50, x is 550.
                int x = 0; 

                if(utils.is_RTL_cultureName){
                    x = this.Width - e.X; 
                } 
                else { 
                    x = e.X; 
                } 

                utils.is_TopPanel_Dragged = true; 
                // The offset is the form's location minus the cursor's screen point, so it is
                // negative while the cursor is inside the form. With the form at (200,100) and the
                // cursor at screen (260,115), the offset is (-60,-15).
                Point screenPoint = this.PointToScreen(new Point(x, e.Y)); 
                utils.offset = new Point(); 
                utils.offset.X = this.Location.X - screenPoint.X; 
                utils.offset.Y = this.Location.Y - screenPoint.Y; 
            } 
        }

        private void top_Panel_MouseMove(object sender, MouseEventArgs e) 
        {
            if(utils.is_TopPanel_Dragged) 
            {
                // Converts the cursor to screen coordinates and adds the stored offset, which
                // keeps the form at the same position relative to the pointer. From the example
                // above, a cursor at (300,140) puts the form at (240,125).
                Point newPoint = Panel_top.PointToScreen(new Point(e.X, e.Y)); 
                newPoint.Offset(utils.offset); 
                this.Location = newPoint; 
            } 
        }

        private void top_Panel_MouseUp(object sender, MouseEventArgs e) 
        {
            // Clears the drag flag, so later mouse moves over the panel no longer move the window.
            utils.is_TopPanel_Dragged = false; 
        }

        /// <summary>
        /// When the box is editable and focused, it gets dark text on WhiteSmoke. When it is
        /// read-only, it keeps pale text on near-white whatever its focus. The panel behind the box
        /// takes the same back color, so the box blends into its framed panel.
        /// </summary>
        private void textBox_Address_GotFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Address.ReadOnly) 
            { 
                this.textBox_Address.ForeColor = Color.FromArgb(51, 51, 51); 
                this.textBox_Address.BackColor = Color.WhiteSmoke; 
                this.panel_update_2.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Address.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Address.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_2.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// On losing focus an editable box keeps its WhiteSmoke background, but the text lightens
        /// to mid-gray, which marks which field is active.
        /// </summary>
        private void textBox_Address_LostFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Address.ReadOnly) 
            { 
                this.textBox_Address.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Address.BackColor = Color.WhiteSmoke; 
                this.panel_update_2.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Address.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Address.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_2.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// After a ReadOnly toggle an editable box takes the unfocused mid-gray text. It only turns
        /// dark again on its next GotFocus.
        /// </summary>
        private void textBox_Address_ReadOnlyChanged(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Address.ReadOnly) 
            { 
                this.textBox_Address.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Address.BackColor = Color.WhiteSmoke; 
                this.panel_update_2.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Address.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Address.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_2.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// Same three-state color scheme as the Address box, here for textBox_Id and its
        /// panel_update_3.
        /// </summary>
        private void textBox_Id_GotFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Id.ReadOnly) 
            { 
                this.textBox_Id.ForeColor = Color.FromArgb(51, 51, 51); 
                this.textBox_Id.BackColor = Color.WhiteSmoke; 
                this.panel_update_3.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Id.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Id.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_3.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Id_LostFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Id.ReadOnly) 
            { 
                this.textBox_Id.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Id.BackColor = Color.WhiteSmoke; 
                this.panel_update_3.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Id.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Id.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_3.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Id_ReadOnlyChanged(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Id.ReadOnly) 
            { 
                this.textBox_Id.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Id.BackColor = Color.WhiteSmoke; 
                this.panel_update_3.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Id.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Id.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_3.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// Same color scheme for textBox_Password, paired with panel_update_4.
        /// </summary>
        private void textBox_Password_GotFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Password.ReadOnly) 
            { 
                this.textBox_Password.ForeColor = Color.FromArgb(51, 51, 51); 
                this.textBox_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_4.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_4.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Password_LostFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Password.ReadOnly) 
            { 
                this.textBox_Password.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_4.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_4.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Password_ReadOnlyChanged(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Password.ReadOnly) 
            { 
                this.textBox_Password.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_4.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_4.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// Same color scheme for textBox_Cab_Password, paired with panel_update_5.
        /// </summary>
        private void textBox_Cab_Password_GotFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Cab_Password.ReadOnly) 
            { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(51, 51, 51); 
                this.textBox_Cab_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_5.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Cab_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_5.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Cab_Password_LostFucus(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Cab_Password.ReadOnly) 
            { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Cab_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_5.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Cab_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_5.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        private void textBox_Cab_Password_ReadOnlyChanged(object sender, System.EventArgs e) 
        {
            if(!this.textBox_Cab_Password.ReadOnly) 
            { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(127, 127, 127); 
                this.textBox_Cab_Password.BackColor = Color.WhiteSmoke; 
                this.panel_update_5.BackColor = Color.WhiteSmoke; 
            } 
            else { 
                this.textBox_Cab_Password.ForeColor = Color.FromArgb(197, 197, 197); 
                this.textBox_Cab_Password.BackColor = Color.FromArgb(250, 250, 250); 
                this.panel_update_5.BackColor = Color.FromArgb(250, 250, 250); 
            } 
        }

        /// <summary>
        /// The frame around the Address box is gray while the box is editable and fades to a
        /// lighter gray when it is read-only, matching the dimmed text.
        /// </summary>
        private void panel_update_2_Paint(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 

            Color borderColor; 

            // ReadOnly is read at paint time, so the frame only changes color when the panel is
            // repainted after the flag changes.
            if(!this.textBox_Address.ReadOnly) { 
                borderColor = Color.FromArgb(197, 197, 197); 
            } 
            else { 
                borderColor = Color.FromArgb(237, 237, 237); 
            } 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        /// <summary>
        /// Frame for the Id box, using the same read-only-dependent colors.
        /// </summary>
        private void panel_update_3_Paint(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 

            Color borderColor; 

            if(!this.textBox_Id.ReadOnly) { 
                borderColor = Color.FromArgb(197, 197, 197); 
            } 
            else { 
                borderColor = Color.FromArgb(237, 237, 237); 
            } 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        /// <summary>
        /// Frame for the Password box, using the same read-only-dependent colors.
        /// </summary>
        private void panel_update_4_Paint(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 

            Color borderColor; 

            if(!this.textBox_Password.ReadOnly) { 
                borderColor = Color.FromArgb(197, 197, 197); 
            } 
            else { 
                borderColor = Color.FromArgb(237, 237, 237); 
            } 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        /// <summary>
        /// Frame for the Cab_Password box, using the same read-only-dependent colors.
        /// </summary>
        private void panel_update_5_Paint(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 

            Color borderColor; 

            if(!this.textBox_Cab_Password.ReadOnly) { 
                borderColor = Color.FromArgb(197, 197, 197); 
            } 
            else { 
                borderColor = Color.FromArgb(237, 237, 237); 
            } 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        /// <summary>
        /// Frame with the fixed editable-state gray; it does not depend on any text box's state.
        /// </summary>
        private void panel_common_Paint(object sender, PaintEventArgs e) 
        {
            int wIDth = 1; 
            Color borderColor = Color.FromArgb(197, 197, 197); 

            ControlPaint.DrawBorder(e.Graphics, e.ClipRectangle, 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // left 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // top 
                                    borderColor, wIDth, ButtonBorderStyle.Solid,    // right 
                                    borderColor, wIDth, ButtonBorderStyle.Solid);   // bottom 
        }

        private void button_Exit_Paint(object sender, PaintEventArgs e) 
        {
            // Once the pointer is off the button and the button still holds focus, focus is moved
            // off the form's controls, so a click does not leave the button focused.
            if(!is_button_exit_mouseOver && button_Exit.Focused) 
                this.ActiveControl = null;  
            
            Color outterColor; 
            Pen innerBrush; 

            // A background is drawn only while the pointer is over the button: a white fill with a
            // gray outline, turning light gray while the button is pressed. When idle, only the
            // icon is painted.
            if (is_button_exit_mouseOver) 
            {
                outterColor = Color.FromArgb(216, 216, 216); 
                innerBrush = new Pen(Color.White); 

                if (is_button_exit_mouseClick) {
                    innerBrush = new Pen(Color.FromArgb(235,235,235)); 
                } 
                    
                DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(outterColor), innerBrush.Brush); 
            } 

            // The close icon is centered with integer division. A 32 px button with a 16 px icon
            // places it at offset 8 on each axis.
            Image imageExit = Resources.ic_close; 
            e.Graphics.DrawImage(imageExit, new Point((button_Exit.Width - imageExit.Width) / 2, 
                                                          (button_Exit.Height - imageExit.Height) / 2)); 
        }

        /// <summary>
        /// These four handlers only set flags, and the next paint of button_Exit turns them into
        /// the hover and pressed looks.
        /// </summary>
        private void button_Exit_MouseEnter(object sender, System.EventArgs e) 
        {
            is_button_exit_mouseOver = true; 
        }

        private void button_Exit_MouseLeave(object sender, System.EventArgs e) 
        {
            is_button_exit_mouseOver = false; 
        }

        private void button_Exit_MouseDown(object sender, MouseEventArgs e) 
        {
            is_button_exit_mouseClick = true; 
        }

        private void button_Exit_MouseUp(object sender, MouseEventArgs e) 
        {
            is_button_exit_mouseClick = false; 
        }

        /// <summary>
        /// Sizes the button to fit its caption, then paints an outlined rounded background and the
        /// centered caption.
        /// </summary>
        private void button_Cancel_Paint(object sender, PaintEventArgs e) 
        {
            // The caption has "&C" replaced by "C" before it is measured, so the ampersand
            // mnemonic marker is neither counted in the width nor drawn.
            SizeF sz = e.Graphics.MeasureString( 
                                    Resources.btn_Cancel.Replace("&C", "C"), 
                                    this.Font); 

            // The width is the text width plus one fifth of the minimum width, which is integer
            // division, and never drops below MinimumSize. With MinimumSize 100x30, a 90 px
            // caption gives 90+20 = 110, so the size is 110x30. A 60 px caption gives 80, so the
            // size stays 100x30. The height is always the minimum height.
            if(sz.Width + button_Cancel.MinimumSize.Width / 5 > button_Cancel.MinimumSize.Width) {
                button_Cancel.Size = new Size( 
                    (int)(sz.Width + button_Cancel.MinimumSize.Width / 5), 
                     button_Cancel.MinimumSize.Height); 
            } 
            else { 
                button_Cancel.Size = button_Cancel.MinimumSize; 
            } 

            Color outterColor = Color.FromArgb(144, 165, 220); 
            Pen innerBrush = new Pen(this.BackColor); 
            
            // While hovered the outline is blue and the fill pale blue, turning deeper blue while
            // the button is pressed. When idle the fill is white, with a gray outline if the
            // button is enabled and a lighter gray if it is disabled.
            if (is_button_Cancel_mouseOver) 
            {
                if (is_button_Cancel_mouseClick) {
                    innerBrush = new Pen(Color.FromArgb(192, 205, 236)); 
                } 
                else {
                    innerBrush = new Pen(Color.FromArgb(233,238,251)); 
                } 

                DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(outterColor), innerBrush.Brush); 
            } 
            else {
                innerBrush = new Pen(Color.FromArgb(255,255,255)); 
                if(button_Cancel.Enabled) { 
                    outterColor = Color.FromArgb(197, 197, 197); 
                } 
                else { 
                    outterColor = Color.FromArgb(237, 237, 237); 
                } 
                DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(outterColor), innerBrush.Brush); 
            } 

            Pen textBrush = new Pen(this.ForeColor); 
            // The caption is centered in the possibly resized button with float division. A 110 px
            // button with a 90 px caption starts the text at x = 10.
            PointF pf = new PointF((button_Cancel.Width - sz.Width) / 2, 
                                     (button_Cancel.Height - sz.Height) / 2); 
            e.Graphics.DrawString(Resources.btn_Cancel.Replace("&C", "C"), this.Font, 
                                    textBrush.Brush, pf); 

        }

        /// <summary>
        /// The press and hover flags below are read by button_Cancel_Paint on its next repaint.
        /// </summary>
        private void button_Cancel_MouseDown(object sender, MouseEventArgs e) 
        {
            is_button_Cancel_mouseClick = true; 
        }

        private void button_Cancel_MouseUp(object sender, MouseEventArgs e) 
        {
            is_button_Cancel_mouseClick = false; 
        }

        private void button_Cancel_MouseEnter(object sender, System.EventArgs e) 
        {
            is_button_Cancel_mouseOver = true; 
        }

        private void button_Cancel_MouseLeave(object sender, System.EventArgs e) 
        {
            is_button_Cancel_mouseOver = false; 
        }

        /// <summary>
        /// Same sizing and painting scheme as button_Cancel_Paint, for button_Ok, stripping
        /// "&amp;D" from its caption before measuring and drawing.
        /// </summary>
        private void button_Ok_Paint(object sender, PaintEventArgs e) 
        {
            SizeF sz = e.Graphics.MeasureString( 
                                    Resources.btn_Ok.Replace("&D", "D"), 
                                    this.Font); 

            // With MinimumSize 100 wide, the padding is 100 / 5 = 20. A caption of 85 px widens
            // the button to 105, and one of 70 px leaves it at 100.
            if(sz.Width + button_Ok.MinimumSize.Width / 5 > button_Ok.MinimumSize.Width) {
                button_Ok.Size = new Size( 
                    (int)(sz.Width + button_Ok.MinimumSize.Width / 5), 
                     button_Ok.MinimumSize.Height); 
            } 
            else { 
                button_Ok.Size = button_Ok.MinimumSize; 
            } 

            Color outterColor = Color.FromArgb(144, 165, 220); 
            Pen innerBrush = new Pen(this.BackColor); 
            
            // This reads the is_button_Ok_mouseOver flag, which the Ok handlers below do not set;
            // the press flag alone only changes the look while hover is also true.
            if (is_button_Ok_mouseOver) 
            {
                if (is_button_Ok_mouseClick) {
                    innerBrush = new Pen(Color.FromArgb(192, 205, 236)); 
                } 
                else {
                    innerBrush = new Pen(Color.FromArgb(233,238,251)); 
                } 

                DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(outterColor), innerBrush.Brush); 
            } 
            else {
                innerBrush = new Pen(Color.FromArgb(255,255,255)); 
                if(button_Ok.Enabled) { 
                    outterColor = Color.FromArgb(197, 197, 197); 
                } 
                else { 
                    outterColor = Color.FromArgb(237, 237, 237); 
                } 
                DrawRoundedRectangle(e.Graphics, e.ClipRectangle, 6, new Pen(outterColor), innerBrush.Brush); 
            } 

            Pen textBrush = new Pen(this.ForeColor); 
            PointF pf = new PointF((button_Ok.Width - sz.Width) / 2, 
                                     (button_Ok.Height - sz.Height) / 2); 
            e.Graphics.DrawString(Resources.btn_Ok.Replace("&D", "D"), this.Font, 
                                    textBrush.Brush, pf); 

        }

        /// <summary>
        /// Pressing and releasing the mouse toggles the press flag that button_Ok_Paint uses for
        /// the darker hover fill.
        /// </summary>
        private void button_Ok_MouseDown(object sender, MouseEventArgs e) 
        {
            is_button_Ok_mouseClick = true; 
        }

        private void button_Ok_MouseUp(object sender, MouseEventArgs e) 
        {
            is_button_Ok_mouseClick = false; 
        }									
    } 
} 
