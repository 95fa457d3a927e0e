namespace HConfig110
{
    partial class MainForm
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage_Main = new System.Windows.Forms.TabPage();
            this.panel_main_3 = new System.Windows.Forms.Panel();
            this.panel_main_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.img_main_2 = new System.Windows.Forms.PictureBox();
            this.str_main_4 = new System.Windows.Forms.Label();
            this.str_main_5 = new System.Windows.Forms.Label();
            this.panel_main_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.img_main_1 = new System.Windows.Forms.PictureBox();
            this.str_main_2 = new System.Windows.Forms.Label();
            this.str_main_3 = new System.Windows.Forms.Label();
            this.str_main_1 = new System.Windows.Forms.Label();
            this.tabPage_Hwp = new System.Windows.Forms.TabPage();
            this.hwp_panel_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_hwp_1 = new System.Windows.Forms.Label();
            this.str_hwp_3 = new System.Windows.Forms.Label();
            this.panel_hwp_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_hwp_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_hwp_path = new System.Windows.Forms.Label();
            this.btn_hwp_1 = new System.Windows.Forms.Button();
            this.str_hwp_5 = new System.Windows.Forms.Label();
            this.str_hwp_4 = new System.Windows.Forms.Label();
            this.chk_hwp_2 = new System.Windows.Forms.CheckBox();
            this.chk_hwp_3 = new System.Windows.Forms.CheckBox();
            this.chk_hwp_4 = new System.Windows.Forms.CheckBox();
            this.tabPage_Word = new System.Windows.Forms.TabPage();
            this.panel_hword_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_hword_1 = new System.Windows.Forms.Label();
            this.str_hword_2 = new System.Windows.Forms.Label();
            this.chk_hword_1 = new System.Windows.Forms.CheckBox();
            this.chk_hword_2 = new System.Windows.Forms.CheckBox();
            this.tabPage_Cell = new System.Windows.Forms.TabPage();
            this.panel_cell_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_cell_1 = new System.Windows.Forms.Label();
            this.str_cell_2 = new System.Windows.Forms.Label();
            this.panel_cell_3 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_cell_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_cell_path = new System.Windows.Forms.Label();
            this.btn_cell_1 = new System.Windows.Forms.Button();
            this.str_cell_3 = new System.Windows.Forms.Label();
            this.str_cell_4 = new System.Windows.Forms.Label();
            this.chk_cell_1 = new System.Windows.Forms.CheckBox();
            this.chk_cell_2 = new System.Windows.Forms.CheckBox();
            this.str_cell_5 = new System.Windows.Forms.Label();
            this.panel_cell_bigCell = new System.Windows.Forms.FlowLayoutPanel();
            this.button_cellax_activate = new System.Windows.Forms.Button();
            this.button_cellax_deactivate = new System.Windows.Forms.Button();
            this.tabPage_Show = new System.Windows.Forms.TabPage();
            this.panel_show_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_show_1 = new System.Windows.Forms.Label();
            this.str_show_2 = new System.Windows.Forms.Label();
            this.chk_show_1 = new System.Windows.Forms.CheckBox();
            this.chk_show_2 = new System.Windows.Forms.CheckBox();
            this.tabPage_Security = new System.Windows.Forms.TabPage();
            this.panel_security_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_security_1 = new System.Windows.Forms.Label();
            this.chk_security_1 = new System.Windows.Forms.CheckBox();
            this.str_security_2 = new System.Windows.Forms.Label();
            this.chk_security_2 = new System.Windows.Forms.CheckBox();
            this.str_security_3 = new System.Windows.Forms.Label();
            this.tabPage_Theme = new System.Windows.Forms.TabPage();
            this.panel_theme_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_theme_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_theme_1 = new System.Windows.Forms.Label();
            this.comboBox_theme_1 = new System.Windows.Forms.ComboBox();
            this.str_theme_2 = new System.Windows.Forms.Label();
            this.img_theme_1 = new System.Windows.Forms.PictureBox();
            this.str_theme_3 = new System.Windows.Forms.Label();
            this.tabPage_Association = new System.Windows.Forms.TabPage();
            this.panel_association_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_association_1 = new System.Windows.Forms.Label();
            this.str_association_2 = new System.Windows.Forms.Label();
            this.comboBox_association_1 = new System.Windows.Forms.ComboBox();
            this.str_association_3 = new System.Windows.Forms.Label();
            this.tree_association_1 = new System.Windows.Forms.TreeView();
            this.tabPage_Update = new System.Windows.Forms.TabPage();
            this.panel_update_13 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_update_1 = new System.Windows.Forms.Label();
            this.panel_update_method = new System.Windows.Forms.FlowLayoutPanel();
            this.radio_update_1 = new System.Windows.Forms.RadioButton();
            this.panel_update_8 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_update_8 = new System.Windows.Forms.Label();
            this.panel_update_6 = new System.Windows.Forms.Panel();
            this.textBox_URL = new System.Windows.Forms.TextBox();
            this.radio_update_2 = new System.Windows.Forms.RadioButton();
            this.panel_update_11 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_update_10 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_update_2 = new System.Windows.Forms.Label();
            this.str_update_3 = new System.Windows.Forms.Label();
            this.str_update_4 = new System.Windows.Forms.Label();
            this.str_update_5 = new System.Windows.Forms.Label();
            this.panel_update_9 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel_update_2 = new System.Windows.Forms.Panel();
            this.textBox_Address = new System.Windows.Forms.TextBox();
            this.panel_update_3 = new System.Windows.Forms.Panel();
            this.textBox_Id = new System.Windows.Forms.TextBox();
            this.panel_update_4 = new System.Windows.Forms.Panel();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.panel_update_5 = new System.Windows.Forms.Panel();
            this.textBox_Cab_Password = new System.Windows.Forms.TextBox();
            this.str_update_6 = new System.Windows.Forms.Label();
            this.panel_update_12 = new System.Windows.Forms.FlowLayoutPanel();
            this.radio_update_3 = new System.Windows.Forms.RadioButton();
            this.radio_update_4 = new System.Windows.Forms.RadioButton();
            this.panel_update_7 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_Update_7 = new System.Windows.Forms.Label();
            this.panel_update_1 = new System.Windows.Forms.Panel();
            this.str_update_path = new System.Windows.Forms.Label();
            this.btn_update_1 = new System.Windows.Forms.Button();
            this.panel_update_width = new System.Windows.Forms.Panel();
            this.tabPage_Language = new System.Windows.Forms.TabPage();
            this.panel_language_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_Language_1 = new System.Windows.Forms.Label();
            this.panel_language_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_Language_2 = new System.Windows.Forms.Label();
            this.comboBox_language_1 = new System.Windows.Forms.ComboBox();
            this.tabPage_advanced = new System.Windows.Forms.TabPage();
            this.panel_advanced_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.str_advanced_1 = new System.Windows.Forms.Label();
            this.str_advanced_2 = new System.Windows.Forms.Label();
            this.chk_advanced_1 = new System.Windows.Forms.CheckBox();
            this.str_advanced_3 = new System.Windows.Forms.Label();
            this.button_Ok = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel_Start = new System.Windows.Forms.Panel();
            this.panel_Start_3 = new System.Windows.Forms.Panel();
            this.panel_Start_2 = new System.Windows.Forms.FlowLayoutPanel();
            this.img_Start_2 = new System.Windows.Forms.PictureBox();
            this.str_Start_4 = new System.Windows.Forms.Label();
            this.str_Start_5 = new System.Windows.Forms.Label();
            this.panel_Start_1 = new System.Windows.Forms.FlowLayoutPanel();
            this.img_Start_1 = new System.Windows.Forms.PictureBox();
            this.str_Start_2 = new System.Windows.Forms.Label();
            this.str_Start_3 = new System.Windows.Forms.Label();
            this.str_Start_1 = new System.Windows.Forms.Label();
            this.panel_Finish_1 = new System.Windows.Forms.Panel();
            this.str_Finish_3 = new System.Windows.Forms.Label();
            this.str_Finish_2 = new System.Windows.Forms.Label();
            this.str_Finish_1 = new System.Windows.Forms.Label();
            this.button_Finish = new System.Windows.Forms.Button();
            this.Panel_top = new System.Windows.Forms.Panel();
            this.button_Exit = new System.Windows.Forms.Button();
            this.img_title_1 = new System.Windows.Forms.PictureBox();
            this.str_Title = new System.Windows.Forms.Label();
            this.folderBrowser_hwp = new System.Windows.Forms.FolderBrowserDialog();
            this.folderBrowser_cell = new System.Windows.Forms.FolderBrowserDialog();
            this.folderBrowser_update = new System.Windows.Forms.FolderBrowserDialog();
            this.panel_TabControl = new System.Windows.Forms.Panel();
            this.panel_Finish_2 = new System.Windows.Forms.Panel();
            this.panel_Main = new System.Windows.Forms.Panel();
            this.panel_buttons = new System.Windows.Forms.FlowLayoutPanel();
            this.tabControl1.SuspendLayout();
            this.tabPage_Main.SuspendLayout();
            this.panel_main_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_main_2)).BeginInit();
            this.panel_main_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_main_1)).BeginInit();
            this.tabPage_Hwp.SuspendLayout();
            this.hwp_panel_2.SuspendLayout();
            this.panel_hwp_2.SuspendLayout();
            this.panel_hwp_1.SuspendLayout();
            this.tabPage_Word.SuspendLayout();
            this.panel_hword_1.SuspendLayout();
            this.tabPage_Cell.SuspendLayout();
            this.panel_cell_2.SuspendLayout();
            this.panel_cell_3.SuspendLayout();
            this.panel_cell_1.SuspendLayout();
            this.panel_cell_bigCell.SuspendLayout();
            this.tabPage_Show.SuspendLayout();
            this.panel_show_1.SuspendLayout();
            this.tabPage_Security.SuspendLayout();
            this.panel_security_1.SuspendLayout();
            this.tabPage_Theme.SuspendLayout();
            this.panel_theme_2.SuspendLayout();
            this.panel_theme_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_theme_1)).BeginInit();
            this.tabPage_Association.SuspendLayout();
            this.panel_association_1.SuspendLayout();
            this.tabPage_Update.SuspendLayout();
            this.panel_update_13.SuspendLayout();
            this.panel_update_method.SuspendLayout();
            this.panel_update_8.SuspendLayout();
            this.panel_update_6.SuspendLayout();
            this.panel_update_11.SuspendLayout();
            this.panel_update_10.SuspendLayout();
            this.panel_update_9.SuspendLayout();
            this.panel_update_2.SuspendLayout();
            this.panel_update_3.SuspendLayout();
            this.panel_update_4.SuspendLayout();
            this.panel_update_5.SuspendLayout();
            this.panel_update_12.SuspendLayout();
            this.panel_update_7.SuspendLayout();
            this.panel_update_1.SuspendLayout();
            this.tabPage_Language.SuspendLayout();
            this.panel_language_2.SuspendLayout();
            this.panel_language_1.SuspendLayout();
            this.tabPage_advanced.SuspendLayout();
            this.panel_advanced_1.SuspendLayout();
            this.panel_Start.SuspendLayout();
            this.panel_Start_2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Start_2)).BeginInit();
            this.panel_Start_1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Start_1)).BeginInit();
            this.panel_Finish_1.SuspendLayout();
            this.Panel_top.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_title_1)).BeginInit();
            this.panel_TabControl.SuspendLayout();
            this.panel_Main.SuspendLayout();
            this.panel_buttons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage_Main);
            this.tabControl1.Controls.Add(this.tabPage_Hwp);
            this.tabControl1.Controls.Add(this.tabPage_Word);
            this.tabControl1.Controls.Add(this.tabPage_Cell);
            this.tabControl1.Controls.Add(this.tabPage_Show);
            this.tabControl1.Controls.Add(this.tabPage_Security);
            this.tabControl1.Controls.Add(this.tabPage_Theme);
            this.tabControl1.Controls.Add(this.tabPage_Association);
            this.tabControl1.Controls.Add(this.tabPage_Update);
            this.tabControl1.Controls.Add(this.tabPage_Language);
            this.tabControl1.Controls.Add(this.tabPage_advanced);
            this.tabControl1.Font = new System.Drawing.Font("맑은 고딕", 12, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(620, 410);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabControl1_DrawItem);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl1_KeyDown);
            // 
            // tabPage_Main
            // 
            this.tabPage_Main.Controls.Add(this.panel_main_3);
            this.tabPage_Main.Controls.Add(this.panel_main_2);
            this.tabPage_Main.Controls.Add(this.panel_main_1);
            this.tabPage_Main.Controls.Add(this.str_main_1);
            this.tabPage_Main.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Main.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_Main.Name = "tabPage_Main";
            this.tabPage_Main.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Main.TabIndex = 0;
            this.tabPage_Main.Tag = "HConfig";
            this.tabPage_Main.Text = "기본 설정";
            this.tabPage_Main.UseVisualStyleBackColor = true;
            // 
            // panel_main_3
            // 
            this.panel_main_3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panel_main_3.Location = new System.Drawing.Point(310, 91);
            this.panel_main_3.Margin = new System.Windows.Forms.Padding(0);
            this.panel_main_3.Name = "panel_main_3";
            this.panel_main_3.Size = new System.Drawing.Size(1, 210);
            this.panel_main_3.TabIndex = 11;
            // 
            // panel_main_2
            // 
            this.panel_main_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel_main_2.AutoSize = true;
            this.panel_main_2.Controls.Add(this.img_main_2);
            this.panel_main_2.Controls.Add(this.str_main_4);
            this.panel_main_2.Controls.Add(this.str_main_5);
            this.panel_main_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_main_2.Location = new System.Drawing.Point(321, 91);
            this.panel_main_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_main_2.MaximumSize = new System.Drawing.Size(212, 500);
            this.panel_main_2.MinimumSize = new System.Drawing.Size(212, 210);
            this.panel_main_2.Name = "panel_main_2";
            this.panel_main_2.Size = new System.Drawing.Size(212, 210);
            this.panel_main_2.TabIndex = 10;
            this.panel_main_2.Click += new System.EventHandler(this.panel_2_Click);
            this.panel_main_2.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.panel_main_2.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // img_main_2
            // 
            this.img_main_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.img_main_2.ErrorImage = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_main_2.Image = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_main_2.InitialImage = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_main_2.Location = new System.Drawing.Point(50, 11);
            this.img_main_2.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.img_main_2.Name = "img_main_2";
            this.img_main_2.Size = new System.Drawing.Size(112, 112);
            this.img_main_2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_main_2.TabIndex = 8;
            this.img_main_2.TabStop = false;
            this.img_main_2.Click += new System.EventHandler(this.panel_2_Click);
            this.img_main_2.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.img_main_2.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // str_main_4
            // 
            this.str_main_4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_main_4.AutoSize = true;
            this.str_main_4.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_main_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_main_4.Location = new System.Drawing.Point(0, 139);
            this.str_main_4.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.str_main_4.MaximumSize = new System.Drawing.Size(212, 100);
            this.str_main_4.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_main_4.Name = "str_main_4";
            this.str_main_4.Size = new System.Drawing.Size(212, 18);
            this.str_main_4.TabIndex = 4;
            this.str_main_4.Text = "사용자 설정";
            this.str_main_4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_main_4.Click += new System.EventHandler(this.panel_2_Click);
            this.str_main_4.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.str_main_4.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // str_main_5
            // 
            this.str_main_5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_main_5.AutoSize = true;
            this.str_main_5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_main_5.Location = new System.Drawing.Point(0, 167);
            this.str_main_5.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.str_main_5.MaximumSize = new System.Drawing.Size(212, 200);
            this.str_main_5.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_main_5.Name = "str_main_5";
            this.str_main_5.Size = new System.Drawing.Size(212, 32);
            this.str_main_5.TabIndex = 7;
            this.str_main_5.Text = "사용자가 필요에 따라 선택 사항을 구성합니다.";
            this.str_main_5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_main_5.Click += new System.EventHandler(this.panel_2_Click);
            this.str_main_5.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.str_main_5.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // panel_main_1
            // 
            this.panel_main_1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel_main_1.AutoSize = true;
            this.panel_main_1.Controls.Add(this.img_main_1);
            this.panel_main_1.Controls.Add(this.str_main_2);
            this.panel_main_1.Controls.Add(this.str_main_3);
            this.panel_main_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_main_1.Location = new System.Drawing.Point(88, 91);
            this.panel_main_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_main_1.MaximumSize = new System.Drawing.Size(212, 500);
            this.panel_main_1.MinimumSize = new System.Drawing.Size(212, 210);
            this.panel_main_1.Name = "panel_main_1";
            this.panel_main_1.Size = new System.Drawing.Size(212, 210);
            this.panel_main_1.TabIndex = 9;
            this.panel_main_1.Click += new System.EventHandler(this.panel_1_Click);
            this.panel_main_1.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.panel_main_1.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // img_main_1
            // 
            this.img_main_1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.img_main_1.ErrorImage = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_main_1.Image = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_main_1.InitialImage = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_main_1.Location = new System.Drawing.Point(50, 11);
            this.img_main_1.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.img_main_1.Name = "img_main_1";
            this.img_main_1.Size = new System.Drawing.Size(112, 112);
            this.img_main_1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_main_1.TabIndex = 8;
            this.img_main_1.TabStop = false;
            this.img_main_1.Click += new System.EventHandler(this.panel_1_Click);
            this.img_main_1.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.img_main_1.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_main_2
            // 
            this.str_main_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_main_2.AutoSize = true;
            this.str_main_2.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_main_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_main_2.Location = new System.Drawing.Point(0, 139);
            this.str_main_2.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.str_main_2.MaximumSize = new System.Drawing.Size(212, 100);
            this.str_main_2.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_main_2.Name = "str_main_2";
            this.str_main_2.Size = new System.Drawing.Size(212, 18);
            this.str_main_2.TabIndex = 4;
            this.str_main_2.Text = "기본값으로 설정";
            this.str_main_2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_main_2.Click += new System.EventHandler(this.panel_1_Click);
            this.str_main_2.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.str_main_2.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_main_3
            // 
            this.str_main_3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_main_3.AutoSize = true;
            this.str_main_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_main_3.Location = new System.Drawing.Point(0, 167);
            this.str_main_3.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.str_main_3.MaximumSize = new System.Drawing.Size(212, 200);
            this.str_main_3.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_main_3.Name = "str_main_3";
            this.str_main_3.Size = new System.Drawing.Size(212, 32);
            this.str_main_3.TabIndex = 7;
            this.str_main_3.Text = "누리스위트 2020을 처음 설치했을 당시의 실행 환경으로 되돌립니다.";
            this.str_main_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_main_3.Click += new System.EventHandler(this.panel_1_Click);
            this.str_main_3.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.str_main_3.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_main_1
            // 
            this.str_main_1.Font = new System.Drawing.Font("한컴 고딕", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_main_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_main_1.Location = new System.Drawing.Point(1, 50);
            this.str_main_1.Margin = new System.Windows.Forms.Padding(0);
            this.str_main_1.Name = "str_main_1";
            this.str_main_1.Size = new System.Drawing.Size(610, 20);
            this.str_main_1.TabIndex = 0;
            this.str_main_1.Text = "누리스위트 2020의 기본 설정을 구성합니다.";
            this.str_main_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tabPage_Hwp
            // 
            this.tabPage_Hwp.Controls.Add(this.hwp_panel_2);
            this.tabPage_Hwp.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Hwp.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Hwp.Name = "tabPage_Hwp";
            this.tabPage_Hwp.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_Hwp.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Hwp.TabIndex = 1;
            this.tabPage_Hwp.Tag = "Hwp";
            this.tabPage_Hwp.Text = "한글";
            this.tabPage_Hwp.UseVisualStyleBackColor = true;
            // 
            // hwp_panel_2
            // 
            this.hwp_panel_2.AutoSize = true;
            this.hwp_panel_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.hwp_panel_2.Controls.Add(this.str_hwp_1);
            this.hwp_panel_2.Controls.Add(this.str_hwp_3);
            this.hwp_panel_2.Controls.Add(this.panel_hwp_2);
            this.hwp_panel_2.Controls.Add(this.str_hwp_5);
            this.hwp_panel_2.Controls.Add(this.str_hwp_4);
            this.hwp_panel_2.Controls.Add(this.chk_hwp_2);
            this.hwp_panel_2.Controls.Add(this.chk_hwp_3);
            this.hwp_panel_2.Controls.Add(this.chk_hwp_4);
            this.hwp_panel_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.hwp_panel_2.Location = new System.Drawing.Point(40, 30);
            this.hwp_panel_2.Margin = new System.Windows.Forms.Padding(0);
            this.hwp_panel_2.Name = "hwp_panel_2";
            this.hwp_panel_2.Size = new System.Drawing.Size(540, 203);
            this.hwp_panel_2.TabIndex = 7;
            // 
            // str_hwp_1
            // 
            this.str_hwp_1.AutoSize = true;
            this.str_hwp_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_hwp_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_hwp_1.Location = new System.Drawing.Point(0, 0);
            this.str_hwp_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 19);
            this.str_hwp_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_hwp_1.Name = "str_hwp_1";
            this.str_hwp_1.Size = new System.Drawing.Size(193, 18);
            this.str_hwp_1.TabIndex = 0;
            this.str_hwp_1.Text = "한글의 기본 설정을 구성합니다.";
            // 
            // str_hwp_3
            // 
            this.str_hwp_3.AutoSize = true;
            this.str_hwp_3.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_hwp_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_hwp_3.Location = new System.Drawing.Point(0, 37);
            this.str_hwp_3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.str_hwp_3.Name = "str_hwp_3";
            this.str_hwp_3.Size = new System.Drawing.Size(71, 16);
            this.str_hwp_3.TabIndex = 5;
            this.str_hwp_3.Text = "작업 폴더(&L)";
            // 
            // panel_hwp_2
            // 
            this.panel_hwp_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_hwp_2.Controls.Add(this.panel_hwp_1);
            this.panel_hwp_2.Controls.Add(this.btn_hwp_1);
            this.panel_hwp_2.Location = new System.Drawing.Point(0, 57);
            this.panel_hwp_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_hwp_2.Name = "panel_hwp_2";
            this.panel_hwp_2.Size = new System.Drawing.Size(540, 30);
            this.panel_hwp_2.TabIndex = 7;
            // 
            // panel_hwp_1
            // 
            this.panel_hwp_1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_hwp_1.Controls.Add(this.str_hwp_path);
            this.panel_hwp_1.Location = new System.Drawing.Point(26, 0);
            this.panel_hwp_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 4);
            this.panel_hwp_1.Name = "panel_hwp_1";
            this.panel_hwp_1.Size = new System.Drawing.Size(478, 30);
            this.panel_hwp_1.TabIndex = 6;
            this.panel_hwp_1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_common_Paint);
            // 
            // str_hwp_path
            // 
            this.str_hwp_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_hwp_path.Location = new System.Drawing.Point(9, 8);
            this.str_hwp_path.Margin = new System.Windows.Forms.Padding(9, 8, 7, 0);
            this.str_hwp_path.Name = "str_hwp_path";
            this.str_hwp_path.Size = new System.Drawing.Size(463, 16);
            this.str_hwp_path.TabIndex = 0;
            this.str_hwp_path.Text = "C:\\temp";
            // 
            // btn_hwp_1
            // 
            this.btn_hwp_1.BackColor = System.Drawing.Color.White;
            this.btn_hwp_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_hwp_1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.btn_hwp_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btn_hwp_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn_hwp_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_hwp_1.Image = global::HConfig110.Properties.Resources.dlg_browser;
            this.btn_hwp_1.Location = new System.Drawing.Point(506, 0);
            this.btn_hwp_1.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btn_hwp_1.Name = "btn_hwp_1";
            this.btn_hwp_1.Size = new System.Drawing.Size(30, 30);
            this.btn_hwp_1.TabIndex = 6;
            this.btn_hwp_1.UseVisualStyleBackColor = false;
            this.btn_hwp_1.Click += new System.EventHandler(this.btn_hwp_1_Click);
            // 
            // str_hwp_5
            // 
            this.str_hwp_5.AutoSize = true;
            this.str_hwp_5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_hwp_5.Location = new System.Drawing.Point(26, 91);
            this.str_hwp_5.Margin = new System.Windows.Forms.Padding(26, 4, 0, 20);
            this.str_hwp_5.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_hwp_5.Name = "str_hwp_5";
            this.str_hwp_5.Size = new System.Drawing.Size(322, 16);
            this.str_hwp_5.TabIndex = 0;
            this.str_hwp_5.Text = "작업 폴더를 따로 지정하지 않으면 최근 폴더에 자동 저장됩니다.";
            // 
            // str_hwp_4
            // 
            this.str_hwp_4.AutoSize = true;
            this.str_hwp_4.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_hwp_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_hwp_4.Location = new System.Drawing.Point(0, 127);
            this.str_hwp_4.Margin = new System.Windows.Forms.Padding(0);
            this.str_hwp_4.Name = "str_hwp_4";
            this.str_hwp_4.Size = new System.Drawing.Size(30, 16);
            this.str_hwp_4.TabIndex = 0;
            this.str_hwp_4.Text = "기타";
            // 
            // chk_hwp_2
            // 
            this.chk_hwp_2.AutoSize = true;
            this.chk_hwp_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_hwp_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_hwp_2.Location = new System.Drawing.Point(26, 143);
            this.chk_hwp_2.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_hwp_2.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_hwp_2.Name = "chk_hwp_2";
            this.chk_hwp_2.Size = new System.Drawing.Size(196, 20);
            this.chk_hwp_2.TabIndex = 2;
            this.chk_hwp_2.Text = "한글을 처음 실행 상태로 되돌림(&F)";
            this.chk_hwp_2.UseVisualStyleBackColor = true;
            this.chk_hwp_2.CheckedChanged += new System.EventHandler(this.chk_hwp_2_CheckedChanged);
            // 
            // chk_hwp_3
            // 
            this.chk_hwp_3.AutoSize = true;
            this.chk_hwp_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_hwp_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_hwp_3.Location = new System.Drawing.Point(26, 163);
            this.chk_hwp_3.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_hwp_3.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_hwp_3.Name = "chk_hwp_3";
            this.chk_hwp_3.Size = new System.Drawing.Size(269, 20);
            this.chk_hwp_3.TabIndex = 3;
            this.chk_hwp_3.Text = "사용자 정의 데이터를 처음 실행 상태로 되돌림(&A)";
            this.chk_hwp_3.UseVisualStyleBackColor = true;
            this.chk_hwp_3.CheckedChanged += new System.EventHandler(this.chk_hwp_3_CheckedChanged);
            // 
            // chk_hwp_4
            // 
            this.chk_hwp_4.AutoSize = true;
            this.chk_hwp_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_hwp_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_hwp_4.Location = new System.Drawing.Point(26, 183);
            this.chk_hwp_4.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_hwp_4.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_hwp_4.Name = "chk_hwp_4";
            this.chk_hwp_4.Size = new System.Drawing.Size(315, 20);
            this.chk_hwp_4.TabIndex = 4;
            this.chk_hwp_4.Text = "기본 서식 파일(NORMAL.HWT)을 처음 값으로 되돌림(&O)";
            this.chk_hwp_4.UseVisualStyleBackColor = true;
            this.chk_hwp_4.CheckedChanged += new System.EventHandler(this.chk_hwp_4_CheckedChanged);
            // 
            // tabPage_Word
            // 
            this.tabPage_Word.Controls.Add(this.panel_hword_1);
            this.tabPage_Word.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Word.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Word.Name = "tabPage_Word";
            this.tabPage_Word.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Word.TabIndex = 2;
            this.tabPage_Word.Tag = "Hword";
            this.tabPage_Word.Text = "한워드";
            this.tabPage_Word.UseVisualStyleBackColor = true;
            // 
            // panel_hword_1
            // 
            this.panel_hword_1.AutoSize = true;
            this.panel_hword_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_hword_1.Controls.Add(this.str_hword_1);
            this.panel_hword_1.Controls.Add(this.str_hword_2);
            this.panel_hword_1.Controls.Add(this.chk_hword_1);
            this.panel_hword_1.Controls.Add(this.chk_hword_2);
            this.panel_hword_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_hword_1.Location = new System.Drawing.Point(40, 30);
            this.panel_hword_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_hword_1.Name = "panel_hword_1";
            this.panel_hword_1.Size = new System.Drawing.Size(295, 93);
            this.panel_hword_1.TabIndex = 4;
            // 
            // str_hword_1
            // 
            this.str_hword_1.AutoSize = true;
            this.str_hword_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_hword_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_hword_1.Location = new System.Drawing.Point(0, 0);
            this.str_hword_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 19);
            this.str_hword_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_hword_1.Name = "str_hword_1";
            this.str_hword_1.Size = new System.Drawing.Size(206, 18);
            this.str_hword_1.TabIndex = 0;
            this.str_hword_1.Text = "한워드의 기본 설정을 구성합니다.";
            // 
            // str_hword_2
            // 
            this.str_hword_2.AutoSize = true;
            this.str_hword_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_hword_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_hword_2.Location = new System.Drawing.Point(0, 37);
            this.str_hword_2.Margin = new System.Windows.Forms.Padding(0);
            this.str_hword_2.Name = "str_hword_2";
            this.str_hword_2.Size = new System.Drawing.Size(30, 16);
            this.str_hword_2.TabIndex = 1;
            this.str_hword_2.Text = "기타";
            // 
            // chk_hword_1
            // 
            this.chk_hword_1.AutoSize = true;
            this.chk_hword_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_hword_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_hword_1.Location = new System.Drawing.Point(26, 53);
            this.chk_hword_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_hword_1.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_hword_1.Name = "chk_hword_1";
            this.chk_hword_1.Size = new System.Drawing.Size(207, 20);
            this.chk_hword_1.TabIndex = 2;
            this.chk_hword_1.Text = "한워드를 처음 실행 상태로 되돌림(&F)";
            this.chk_hword_1.UseVisualStyleBackColor = true;
            this.chk_hword_1.CheckedChanged += new System.EventHandler(this.chk_hword_1_CheckedChanged);
            // 
            // chk_hword_2
            // 
            this.chk_hword_2.AutoSize = true;
            this.chk_hword_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_hword_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_hword_2.Location = new System.Drawing.Point(26, 73);
            this.chk_hword_2.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_hword_2.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_hword_2.Name = "chk_hword_2";
            this.chk_hword_2.Size = new System.Drawing.Size(269, 20);
            this.chk_hword_2.TabIndex = 3;
            this.chk_hword_2.Text = "사용자 정의 데이터를 처음 실행 상태로 되돌림(&A)";
            this.chk_hword_2.UseVisualStyleBackColor = true;
            this.chk_hword_2.CheckedChanged += new System.EventHandler(this.chk_hword_2_CheckedChanged);
            // 
            // tabPage_Cell
            // 
            this.tabPage_Cell.Controls.Add(this.panel_cell_2);
            this.tabPage_Cell.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Cell.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Cell.Name = "tabPage_Cell";
            this.tabPage_Cell.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Cell.TabIndex = 3;
            this.tabPage_Cell.Tag = "Cell";
            this.tabPage_Cell.Text = "한셀";
            this.tabPage_Cell.UseVisualStyleBackColor = true;
            // 
            // panel_cell_2
            // 
            this.panel_cell_2.AutoSize = true;
            this.panel_cell_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_cell_2.Controls.Add(this.str_cell_1);
            this.panel_cell_2.Controls.Add(this.str_cell_2);
            this.panel_cell_2.Controls.Add(this.panel_cell_3);
            this.panel_cell_2.Controls.Add(this.str_cell_3);
            this.panel_cell_2.Controls.Add(this.str_cell_4);
            this.panel_cell_2.Controls.Add(this.chk_cell_1);
            this.panel_cell_2.Controls.Add(this.chk_cell_2);
            this.panel_cell_2.Controls.Add(this.str_cell_5);
            this.panel_cell_2.Controls.Add(this.panel_cell_bigCell);
            this.panel_cell_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_cell_2.Location = new System.Drawing.Point(40, 30);
            this.panel_cell_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_cell_2.Name = "panel_cell_2";
            this.panel_cell_2.Size = new System.Drawing.Size(540, 265);
            this.panel_cell_2.TabIndex = 8;
            // 
            // str_cell_1
            // 
            this.str_cell_1.AutoSize = true;
            this.str_cell_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_cell_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_cell_1.Location = new System.Drawing.Point(0, 0);
            this.str_cell_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 19);
            this.str_cell_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_cell_1.Name = "str_cell_1";
            this.str_cell_1.Size = new System.Drawing.Size(193, 18);
            this.str_cell_1.TabIndex = 0;
            this.str_cell_1.Text = "한셀의 기본 설정을 구성합니다.";
            // 
            // str_cell_2
            // 
            this.str_cell_2.AutoSize = true;
            this.str_cell_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_cell_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_cell_2.Location = new System.Drawing.Point(0, 37);
            this.str_cell_2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.str_cell_2.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_cell_2.Name = "str_cell_2";
            this.str_cell_2.Size = new System.Drawing.Size(96, 16);
            this.str_cell_2.TabIndex = 1;
            this.str_cell_2.Text = "시작 파일 위치(&L)";
            // 
            // panel_cell_3
            // 
            this.panel_cell_3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_cell_3.Controls.Add(this.panel_cell_1);
            this.panel_cell_3.Controls.Add(this.btn_cell_1);
            this.panel_cell_3.Location = new System.Drawing.Point(0, 57);
            this.panel_cell_3.Margin = new System.Windows.Forms.Padding(0);
            this.panel_cell_3.Name = "panel_cell_3";
            this.panel_cell_3.Size = new System.Drawing.Size(540, 30);
            this.panel_cell_3.TabIndex = 8;
            // 
            // panel_cell_1
            // 
            this.panel_cell_1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_cell_1.Controls.Add(this.str_cell_path);
            this.panel_cell_1.Location = new System.Drawing.Point(26, 0);
            this.panel_cell_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 4);
            this.panel_cell_1.Name = "panel_cell_1";
            this.panel_cell_1.Size = new System.Drawing.Size(478, 30);
            this.panel_cell_1.TabIndex = 7;
            this.panel_cell_1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_common_Paint);
            // 
            // str_cell_path
            // 
            this.str_cell_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_cell_path.Location = new System.Drawing.Point(9, 8);
            this.str_cell_path.Margin = new System.Windows.Forms.Padding(9, 8, 7, 0);
            this.str_cell_path.Name = "str_cell_path";
            this.str_cell_path.Size = new System.Drawing.Size(456, 16);
            this.str_cell_path.TabIndex = 0;
            this.str_cell_path.Text = "C:\\temp";
            // 
            // btn_cell_1
            // 
            this.btn_cell_1.BackColor = System.Drawing.Color.White;
            this.btn_cell_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_cell_1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.btn_cell_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btn_cell_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn_cell_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_cell_1.Image = global::HConfig110.Properties.Resources.dlg_browser;
            this.btn_cell_1.Location = new System.Drawing.Point(506, 0);
            this.btn_cell_1.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btn_cell_1.Name = "btn_cell_1";
            this.btn_cell_1.Size = new System.Drawing.Size(30, 30);
            this.btn_cell_1.TabIndex = 2;
            this.btn_cell_1.UseVisualStyleBackColor = false;
            this.btn_cell_1.Click += new System.EventHandler(this.btn_cell_1_Click);
            // 
            // str_cell_3
            // 
            this.str_cell_3.AutoSize = true;
            this.str_cell_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_cell_3.Location = new System.Drawing.Point(26, 91);
            this.str_cell_3.Margin = new System.Windows.Forms.Padding(26, 4, 0, 20);
            this.str_cell_3.MaximumSize = new System.Drawing.Size(530, 100);
            this.str_cell_3.Name = "str_cell_3";
            this.str_cell_3.Size = new System.Drawing.Size(333, 32);
            this.str_cell_3.TabIndex = 0;
            this.str_cell_3.Text = "한셀을 시작할 때 여기에서 지정한 폴더의 파일을 자동으로 엽니다.\n입력 상자에 파일의 전체 경로를 입력하여 파일 위치를 지정합니다.";
            // 
            // str_cell_4
            // 
            this.str_cell_4.AutoSize = true;
            this.str_cell_4.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_cell_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_cell_4.Location = new System.Drawing.Point(0, 143);
            this.str_cell_4.Margin = new System.Windows.Forms.Padding(0);
            this.str_cell_4.Name = "str_cell_4";
            this.str_cell_4.Size = new System.Drawing.Size(30, 16);
            this.str_cell_4.TabIndex = 0;
            this.str_cell_4.Text = "기타";
            // 
            // chk_cell_1
            // 
            this.chk_cell_1.AutoSize = true;
            this.chk_cell_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_cell_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_cell_1.Location = new System.Drawing.Point(26, 159);
            this.chk_cell_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_cell_1.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_cell_1.Name = "chk_cell_1";
            this.chk_cell_1.Size = new System.Drawing.Size(196, 20);
            this.chk_cell_1.TabIndex = 3;
            this.chk_cell_1.Text = "한셀을 처음 실행 상태로 되돌림(&F)";
            this.chk_cell_1.UseVisualStyleBackColor = true;
            this.chk_cell_1.CheckedChanged += new System.EventHandler(this.chk_cell_1_CheckedChanged);
            // 
            // chk_cell_2
            // 
            this.chk_cell_2.AutoSize = true;
            this.chk_cell_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_cell_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_cell_2.Location = new System.Drawing.Point(26, 179);
            this.chk_cell_2.Margin = new System.Windows.Forms.Padding(26, 0, 0, 20);
            this.chk_cell_2.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_cell_2.Name = "chk_cell_2";
            this.chk_cell_2.Size = new System.Drawing.Size(269, 20);
            this.chk_cell_2.TabIndex = 4;
            this.chk_cell_2.Text = "사용자 정의 데이터를 처음 실행 상태로 되돌림(&A)";
            this.chk_cell_2.UseVisualStyleBackColor = true;
            this.chk_cell_2.CheckedChanged += new System.EventHandler(this.chk_cell_2_CheckedChanged);
            // 
            // str_cell_5
            // 
            this.str_cell_5.AutoSize = true;
            this.str_cell_5.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_cell_5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_cell_5.Location = new System.Drawing.Point(0, 219);
            this.str_cell_5.Margin = new System.Windows.Forms.Padding(0);
            this.str_cell_5.Name = "str_cell_5";
            this.str_cell_5.Size = new System.Drawing.Size(127, 16);
            this.str_cell_5.TabIndex = 5;
            this.str_cell_5.Text = "시스템 연동 모드로 설정";
            // 
            // panel_cell_bigCell
            // 
            this.panel_cell_bigCell.AutoSize = true;
            this.panel_cell_bigCell.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_cell_bigCell.BackColor = System.Drawing.Color.Transparent;
            this.panel_cell_bigCell.Controls.Add(this.button_cellax_activate);
            this.panel_cell_bigCell.Controls.Add(this.button_cellax_deactivate);
            this.panel_cell_bigCell.Location = new System.Drawing.Point(26, 245);
            this.panel_cell_bigCell.Margin = new System.Windows.Forms.Padding(26, 10, 0, 0);
            this.panel_cell_bigCell.Name = "panel_cell_bigCell";
            this.panel_cell_bigCell.Size = new System.Drawing.Size(106, 20);
            this.panel_cell_bigCell.TabIndex = 6;
            // 
            // button_cellax_activate
            // 
            this.button_cellax_activate.BackColor = System.Drawing.Color.White;
            this.button_cellax_activate.FlatAppearance.BorderSize = 0;
            this.button_cellax_activate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button_cellax_activate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button_cellax_activate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cellax_activate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.button_cellax_activate.Location = new System.Drawing.Point(0, 0);
            this.button_cellax_activate.Margin = new System.Windows.Forms.Padding(0);
            this.button_cellax_activate.MaximumSize = new System.Drawing.Size(500, 20);
            this.button_cellax_activate.MinimumSize = new System.Drawing.Size(50, 20);
            this.button_cellax_activate.Name = "button_cellax_activate";
            this.button_cellax_activate.Size = new System.Drawing.Size(50, 20);
            this.button_cellax_activate.TabIndex = 4;
            this.button_cellax_activate.TabStop = false;
            this.button_cellax_activate.Text = "설정(&B)";
            this.button_cellax_activate.UseVisualStyleBackColor = false;
            this.button_cellax_activate.Click += new System.EventHandler(this.button_cellax_activate_Click);
            this.button_cellax_activate.Paint += new System.Windows.Forms.PaintEventHandler(this.button_cellax_activate_Paint);
            this.button_cellax_activate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_cellax_activate_MouseDown);
            this.button_cellax_activate.MouseEnter += new System.EventHandler(this.button_cellax_activate_MouseEnter);
            this.button_cellax_activate.MouseLeave += new System.EventHandler(this.button_cellax_activate_MouseLeave);
            this.button_cellax_activate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_cellax_activate_MouseUp);
            // 
            // button_cellax_deactivate
            // 
            this.button_cellax_deactivate.BackColor = System.Drawing.Color.White;
            this.button_cellax_deactivate.FlatAppearance.BorderSize = 0;
            this.button_cellax_deactivate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button_cellax_deactivate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button_cellax_deactivate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_cellax_deactivate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.button_cellax_deactivate.Location = new System.Drawing.Point(56, 0);
            this.button_cellax_deactivate.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.button_cellax_deactivate.MaximumSize = new System.Drawing.Size(500, 20);
            this.button_cellax_deactivate.MinimumSize = new System.Drawing.Size(50, 20);
            this.button_cellax_deactivate.Name = "button_cellax_deactivate";
            this.button_cellax_deactivate.Size = new System.Drawing.Size(50, 20);
            this.button_cellax_deactivate.TabIndex = 5;
            this.button_cellax_deactivate.TabStop = false;
            this.button_cellax_deactivate.Text = "설정 해제(&R)";
            this.button_cellax_deactivate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_cellax_deactivate.UseVisualStyleBackColor = false;
            this.button_cellax_deactivate.Click += new System.EventHandler(this.button_cellax_deactivate_Click);
            this.button_cellax_deactivate.Paint += new System.Windows.Forms.PaintEventHandler(this.button_cellax_deactivate_Paint);
            this.button_cellax_deactivate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_cellax_deactivate_MouseDown);
            this.button_cellax_deactivate.MouseEnter += new System.EventHandler(this.button_cellax_deactivate_MouseEnter);
            this.button_cellax_deactivate.MouseLeave += new System.EventHandler(this.button_cellax_deactivate_MouseLeave);
            this.button_cellax_deactivate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_cellax_deactivate_MouseUp);
            // 
            // tabPage_Show
            // 
            this.tabPage_Show.Controls.Add(this.panel_show_1);
            this.tabPage_Show.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Show.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Show.Name = "tabPage_Show";
            this.tabPage_Show.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Show.TabIndex = 4;
            this.tabPage_Show.Tag = "Show";
            this.tabPage_Show.Text = "한쇼";
            this.tabPage_Show.UseVisualStyleBackColor = true;
            // 
            // panel_show_1
            // 
            this.panel_show_1.AutoSize = true;
            this.panel_show_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_show_1.Controls.Add(this.str_show_1);
            this.panel_show_1.Controls.Add(this.str_show_2);
            this.panel_show_1.Controls.Add(this.chk_show_1);
            this.panel_show_1.Controls.Add(this.chk_show_2);
            this.panel_show_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_show_1.Location = new System.Drawing.Point(40, 30);
            this.panel_show_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_show_1.Name = "panel_show_1";
            this.panel_show_1.Size = new System.Drawing.Size(295, 93);
            this.panel_show_1.TabIndex = 4;
            // 
            // str_show_1
            // 
            this.str_show_1.AutoSize = true;
            this.str_show_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_show_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_show_1.Location = new System.Drawing.Point(0, 0);
            this.str_show_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 19);
            this.str_show_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_show_1.Name = "str_show_1";
            this.str_show_1.Size = new System.Drawing.Size(193, 18);
            this.str_show_1.TabIndex = 0;
            this.str_show_1.Text = "한쇼의 기본 설정을 구성합니다.";
            // 
            // str_show_2
            // 
            this.str_show_2.AutoSize = true;
            this.str_show_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_show_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_show_2.Location = new System.Drawing.Point(0, 37);
            this.str_show_2.Margin = new System.Windows.Forms.Padding(0);
            this.str_show_2.Name = "str_show_2";
            this.str_show_2.Size = new System.Drawing.Size(30, 16);
            this.str_show_2.TabIndex = 1;
            this.str_show_2.Text = "기타";
            // 
            // chk_show_1
            // 
            this.chk_show_1.AutoSize = true;
            this.chk_show_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_show_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_show_1.Location = new System.Drawing.Point(26, 53);
            this.chk_show_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_show_1.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_show_1.Name = "chk_show_1";
            this.chk_show_1.Size = new System.Drawing.Size(196, 20);
            this.chk_show_1.TabIndex = 2;
            this.chk_show_1.Text = "한쇼를 처음 실행 상태로 되돌림(&F)";
            this.chk_show_1.UseVisualStyleBackColor = true;
            this.chk_show_1.CheckedChanged += new System.EventHandler(this.chk_show_1_CheckedChanged);
            // 
            // chk_show_2
            // 
            this.chk_show_2.AutoSize = true;
            this.chk_show_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_show_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_show_2.Location = new System.Drawing.Point(26, 73);
            this.chk_show_2.Margin = new System.Windows.Forms.Padding(26, 0, 0, 0);
            this.chk_show_2.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_show_2.Name = "chk_show_2";
            this.chk_show_2.Size = new System.Drawing.Size(269, 20);
            this.chk_show_2.TabIndex = 3;
            this.chk_show_2.Text = "사용자 정의 데이터를 처음 실행 상태로 되돌림(&A)";
            this.chk_show_2.UseVisualStyleBackColor = true;
            this.chk_show_2.CheckedChanged += new System.EventHandler(this.chk_show_2_CheckedChanged);
            // 
            // tabPage_Security
            // 
            this.tabPage_Security.Controls.Add(this.panel_security_1);
            this.tabPage_Security.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Security.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Security.Name = "tabPage_Security";
            this.tabPage_Security.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Security.TabIndex = 5;
            this.tabPage_Security.Tag = "Security";
            this.tabPage_Security.Text = "보안";
            this.tabPage_Security.UseVisualStyleBackColor = true;
            // 
            // panel_security_1
            // 
            this.panel_security_1.AutoSize = true;
            this.panel_security_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_security_1.Controls.Add(this.str_security_1);
            this.panel_security_1.Controls.Add(this.chk_security_1);
            this.panel_security_1.Controls.Add(this.str_security_2);
            this.panel_security_1.Controls.Add(this.chk_security_2);
            this.panel_security_1.Controls.Add(this.str_security_3);
            this.panel_security_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_security_1.Location = new System.Drawing.Point(40, 30);
            this.panel_security_1.Name = "panel_security_1";
            this.panel_security_1.Size = new System.Drawing.Size(428, 121);
            this.panel_security_1.TabIndex = 5;
            // 
            // str_security_1
            // 
            this.str_security_1.AutoSize = true;
            this.str_security_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_security_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_security_1.Location = new System.Drawing.Point(0, 0);
            this.str_security_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 19);
            this.str_security_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_security_1.Name = "str_security_1";
            this.str_security_1.Size = new System.Drawing.Size(358, 18);
            this.str_security_1.TabIndex = 0;
            this.str_security_1.Text = "누리스위트 2020의 악성 코드 검사 기본 설정을 구성합니다.";
            // 
            // chk_security_1
            // 
            this.chk_security_1.AutoSize = true;
            this.chk_security_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_security_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_security_1.Location = new System.Drawing.Point(0, 37);
            this.chk_security_1.Margin = new System.Windows.Forms.Padding(0);
            this.chk_security_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.chk_security_1.Name = "chk_security_1";
            this.chk_security_1.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.chk_security_1.Size = new System.Drawing.Size(172, 20);
            this.chk_security_1.TabIndex = 1;
            this.chk_security_1.Text = "문서 열 때 악성 코드 검사(&O)";
            this.chk_security_1.UseVisualStyleBackColor = true;
            this.chk_security_1.CheckedChanged += new System.EventHandler(this.chk_security_1_CheckedChanged);
            // 
            // str_security_2
            // 
            this.str_security_2.AutoSize = true;
            this.str_security_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_security_2.Location = new System.Drawing.Point(20, 61);
            this.str_security_2.Margin = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.str_security_2.MaximumSize = new System.Drawing.Size(510, 100);
            this.str_security_2.Name = "str_security_2";
            this.str_security_2.Size = new System.Drawing.Size(361, 16);
            this.str_security_2.TabIndex = 2;
            this.str_security_2.Text = "파일을 열 때 문서에 악성 코드 포함 여부를 검사하여 감염을 차단합니다.";
            // 
            // chk_security_2
            // 
            this.chk_security_2.AutoSize = true;
            this.chk_security_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_security_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_security_2.Location = new System.Drawing.Point(0, 81);
            this.chk_security_2.Margin = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.chk_security_2.MaximumSize = new System.Drawing.Size(520, 100);
            this.chk_security_2.Name = "chk_security_2";
            this.chk_security_2.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.chk_security_2.Size = new System.Drawing.Size(153, 20);
            this.chk_security_2.TabIndex = 3;
            this.chk_security_2.Text = "실시간 악성 코드 검사(&R)";
            this.chk_security_2.UseVisualStyleBackColor = true;
            this.chk_security_2.CheckedChanged += new System.EventHandler(this.chk_security_2_CheckedChanged);
            // 
            // str_security_3
            // 
            this.str_security_3.AutoSize = true;
            this.str_security_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_security_3.Location = new System.Drawing.Point(20, 105);
            this.str_security_3.Margin = new System.Windows.Forms.Padding(20, 4, 0, 0);
            this.str_security_3.MaximumSize = new System.Drawing.Size(510, 100);
            this.str_security_3.Name = "str_security_3";
            this.str_security_3.Size = new System.Drawing.Size(408, 16);
            this.str_security_3.TabIndex = 4;
            this.str_security_3.Text = "실행 중인 누리스위트 2020을 실시간으로 감시하여 악성 코드 감염을 차단합니다.";
            // 
            // tabPage_Theme
            // 
            this.tabPage_Theme.Controls.Add(this.panel_theme_2);
            this.tabPage_Theme.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Theme.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Theme.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_Theme.Name = "tabPage_Theme";
            this.tabPage_Theme.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Theme.TabIndex = 10;
            this.tabPage_Theme.Tag = "Theme";
            this.tabPage_Theme.Text = "프로그램 테마";
            this.tabPage_Theme.UseVisualStyleBackColor = true;
            // 
            // panel_theme_2
            // 
            this.panel_theme_2.AutoSize = true;
            this.panel_theme_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_theme_2.Controls.Add(this.panel_theme_1);
            this.panel_theme_2.Controls.Add(this.str_theme_2);
            this.panel_theme_2.Controls.Add(this.img_theme_1);
            this.panel_theme_2.Controls.Add(this.str_theme_3);
            this.panel_theme_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_theme_2.Location = new System.Drawing.Point(40, 30);
            this.panel_theme_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_theme_2.Name = "panel_theme_2";
            this.panel_theme_2.Size = new System.Drawing.Size(544, 270);
            this.panel_theme_2.TabIndex = 6;
            // 
            // panel_theme_1
            // 
            this.panel_theme_1.AutoSize = true;
            this.panel_theme_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_theme_1.Controls.Add(this.str_theme_1);
            this.panel_theme_1.Controls.Add(this.comboBox_theme_1);
            this.panel_theme_1.Location = new System.Drawing.Point(0, 0);
            this.panel_theme_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 18);
            this.panel_theme_1.Name = "panel_theme_1";
            this.panel_theme_1.Size = new System.Drawing.Size(349, 26);
            this.panel_theme_1.TabIndex = 5;
            // 
            // str_theme_1
            // 
            this.str_theme_1.AutoSize = true;
            this.str_theme_1.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_theme_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_theme_1.Location = new System.Drawing.Point(0, 5);
            this.str_theme_1.Margin = new System.Windows.Forms.Padding(0, 5, 8, 0);
            this.str_theme_1.Name = "str_theme_1";
            this.str_theme_1.Size = new System.Drawing.Size(101, 16);
            this.str_theme_1.TabIndex = 0;
            this.str_theme_1.Text = "프로그램 테마(&T) :";
            // 
            // comboBox_theme_1
            // 
            this.comboBox_theme_1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_theme_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_theme_1.FormattingEnabled = true;
            this.comboBox_theme_1.Location = new System.Drawing.Point(109, 2);
            this.comboBox_theme_1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.comboBox_theme_1.Name = "comboBox_theme_1";
            this.comboBox_theme_1.Size = new System.Drawing.Size(240, 24);
            this.comboBox_theme_1.TabIndex = 1;
            this.comboBox_theme_1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_theme_1_DrawItem);
            this.comboBox_theme_1.SelectionChangeCommitted += new System.EventHandler(this.comboBox_theme_1_SelectionChangeCommitted);
            // 
            // str_theme_2
            // 
            this.str_theme_2.AutoSize = true;
            this.str_theme_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_theme_2.Location = new System.Drawing.Point(0, 44);
            this.str_theme_2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 18);
            this.str_theme_2.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_theme_2.Name = "str_theme_2";
            this.str_theme_2.Size = new System.Drawing.Size(487, 16);
            this.str_theme_2.TabIndex = 2;
            this.str_theme_2.Text = "프로그램 테마를 사용하면 프로그램 스킨 및 도구 상자, 단축키의 구성을 한 번에 바꿀 수 있습니다.";
            // 
            // img_theme_1
            // 
            this.img_theme_1.Location = new System.Drawing.Point(4, 78);
            this.img_theme_1.Margin = new System.Windows.Forms.Padding(4, 0, 0, 18);
            this.img_theme_1.Name = "img_theme_1";
            this.img_theme_1.Size = new System.Drawing.Size(540, 158);
            this.img_theme_1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_theme_1.TabIndex = 3;
            this.img_theme_1.TabStop = false;
            this.img_theme_1.Paint += new System.Windows.Forms.PaintEventHandler(this.draw_border);
            // 
            // str_theme_3
            // 
            this.str_theme_3.AutoSize = true;
            this.str_theme_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_theme_3.Location = new System.Drawing.Point(0, 254);
            this.str_theme_3.Margin = new System.Windows.Forms.Padding(0);
            this.str_theme_3.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_theme_3.Name = "str_theme_3";
            this.str_theme_3.Size = new System.Drawing.Size(172, 16);
            this.str_theme_3.TabIndex = 4;
            this.str_theme_3.Text = "누리스위트 프로그램 테마입니다.";
            // 
            // tabPage_Association
            // 
            this.tabPage_Association.Controls.Add(this.panel_association_1);
            this.tabPage_Association.Controls.Add(this.tree_association_1);
            this.tabPage_Association.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Association.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Association.Name = "tabPage_Association";
            this.tabPage_Association.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Association.TabIndex = 6;
            this.tabPage_Association.Tag = "Association";
            this.tabPage_Association.Text = "파일 연결";
            this.tabPage_Association.UseVisualStyleBackColor = true;
            // 
            // panel_association_1
            // 
            this.panel_association_1.AutoSize = true;
            this.panel_association_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_association_1.Controls.Add(this.str_association_1);
            this.panel_association_1.Controls.Add(this.str_association_2);
            this.panel_association_1.Controls.Add(this.comboBox_association_1);
            this.panel_association_1.Controls.Add(this.str_association_3);
            this.panel_association_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_association_1.Location = new System.Drawing.Point(320, 30);
            this.panel_association_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_association_1.Name = "panel_association_1";
            this.panel_association_1.Size = new System.Drawing.Size(249, 154);
            this.panel_association_1.TabIndex = 5;
            // 
            // str_association_1
            // 
            this.str_association_1.AutoSize = true;
            this.str_association_1.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_association_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_association_1.Location = new System.Drawing.Point(0, 0);
            this.str_association_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 10);
            this.str_association_1.MaximumSize = new System.Drawing.Size(320, 300);
            this.str_association_1.Name = "str_association_1";
            this.str_association_1.Size = new System.Drawing.Size(77, 16);
            this.str_association_1.TabIndex = 1;
            this.str_association_1.Text = "연결 프로그램";
            // 
            // str_association_2
            // 
            this.str_association_2.AutoSize = true;
            this.str_association_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_association_2.Location = new System.Drawing.Point(0, 26);
            this.str_association_2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.str_association_2.MaximumSize = new System.Drawing.Size(260, 300);
            this.str_association_2.Name = "str_association_2";
            this.str_association_2.Size = new System.Drawing.Size(166, 32);
            this.str_association_2.TabIndex = 2;
            this.str_association_2.Text = "선택한 파일 형식을 열 때 사용할\n프로그램을 선택하세요.";
            // 
            // comboBox_association_1
            // 
            this.comboBox_association_1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_association_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_association_1.FormattingEnabled = true;
            this.comboBox_association_1.Location = new System.Drawing.Point(0, 78);
            this.comboBox_association_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.comboBox_association_1.Name = "comboBox_association_1";
            this.comboBox_association_1.Size = new System.Drawing.Size(244, 24);
            this.comboBox_association_1.TabIndex = 3;
            this.comboBox_association_1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_association_1_DrawItem);
            this.comboBox_association_1.DropDown += new System.EventHandler(this.comboBox_association_1_DropDown);
            this.comboBox_association_1.SelectionChangeCommitted += new System.EventHandler(this.comboBox_association_1_SelectionChangeCommitted);
            // 
            // str_association_3
            // 
            this.str_association_3.AutoSize = true;
            this.str_association_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_association_3.Location = new System.Drawing.Point(0, 122);
            this.str_association_3.Margin = new System.Windows.Forms.Padding(0);
            this.str_association_3.MaximumSize = new System.Drawing.Size(260, 300);
            this.str_association_3.Name = "str_association_3";
            this.str_association_3.Size = new System.Drawing.Size(249, 32);
            this.str_association_3.TabIndex = 4;
            this.str_association_3.Text = "파일을 열 때 사용할 프로그램을 변경할 수 있습니다.";
            // 
            // tree_association_1
            // 
            this.tree_association_1.Location = new System.Drawing.Point(40, 30);
            this.tree_association_1.Name = "tree_association_1";
            this.tree_association_1.Size = new System.Drawing.Size(260, 314);
            this.tree_association_1.TabIndex = 0;
            this.tree_association_1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_association_1_AfterSelect);
            // 
            // tabPage_Update
            // 
            this.tabPage_Update.Controls.Add(this.panel_update_13);
            this.tabPage_Update.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Update.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Update.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_Update.Name = "tabPage_Update";
            this.tabPage_Update.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Update.TabIndex = 7;
            this.tabPage_Update.Tag = "Update";
            this.tabPage_Update.Text = "자동 업데이트";
            this.tabPage_Update.UseVisualStyleBackColor = true;
            // 
            // panel_update_13
            // 
            this.panel_update_13.AutoSize = true;
            this.panel_update_13.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_13.Controls.Add(this.str_update_1);
            this.panel_update_13.Controls.Add(this.panel_update_method);
            this.panel_update_13.Controls.Add(this.panel_update_11);
            this.panel_update_13.Controls.Add(this.str_update_6);
            this.panel_update_13.Controls.Add(this.panel_update_12);
            this.panel_update_13.Controls.Add(this.panel_update_7);
            this.panel_update_13.Controls.Add(this.panel_update_width);
            this.panel_update_13.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_update_13.Location = new System.Drawing.Point(40, 30);
            this.panel_update_13.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_13.Name = "panel_update_13";
            this.panel_update_13.Size = new System.Drawing.Size(540, 350);
            this.panel_update_13.TabIndex = 25;
            // 
            // str_update_1
            // 
            this.str_update_1.AutoSize = true;
            this.str_update_1.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_update_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_1.Location = new System.Drawing.Point(0, 0);
            this.str_update_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.str_update_1.Name = "str_update_1";
            this.str_update_1.Size = new System.Drawing.Size(77, 16);
            this.str_update_1.TabIndex = 0;
            this.str_update_1.Text = "업데이트 방법";
            // 
            // panel_update_method
            // 
            this.panel_update_method.AutoSize = true;
            this.panel_update_method.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_method.BackColor = System.Drawing.Color.Transparent;
            this.panel_update_method.Controls.Add(this.radio_update_1);
            this.panel_update_method.Controls.Add(this.panel_update_8);
            this.panel_update_method.Controls.Add(this.radio_update_2);
            this.panel_update_method.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_update_method.Location = new System.Drawing.Point(25, 21);
            this.panel_update_method.Margin = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.panel_update_method.Name = "panel_update_method";
            this.panel_update_method.Size = new System.Drawing.Size(515, 75);
            this.panel_update_method.TabIndex = 15;
            // 
            // radio_update_1
            // 
            this.radio_update_1.AutoSize = true;
            this.radio_update_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radio_update_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radio_update_1.Location = new System.Drawing.Point(0, 0);
            this.radio_update_1.Margin = new System.Windows.Forms.Padding(0);
            this.radio_update_1.MaximumSize = new System.Drawing.Size(500, 100);
            this.radio_update_1.Name = "radio_update_1";
            this.radio_update_1.Size = new System.Drawing.Size(154, 20);
            this.radio_update_1.TabIndex = 1;
            this.radio_update_1.Text = "인터넷을 통한 업데이트(&I)";
            this.radio_update_1.UseVisualStyleBackColor = true;
            this.radio_update_1.CheckedChanged += new System.EventHandler(this.radio_update_1_CheckedChanged);
            // 
            // panel_update_8
            // 
            this.panel_update_8.AutoSize = true;
            this.panel_update_8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_8.Controls.Add(this.str_update_8);
            this.panel_update_8.Controls.Add(this.panel_update_6);
            this.panel_update_8.Enabled = false;
            this.panel_update_8.Location = new System.Drawing.Point(0, 22);
            this.panel_update_8.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.panel_update_8.Name = "panel_update_8";
            this.panel_update_8.Size = new System.Drawing.Size(515, 30);
            this.panel_update_8.TabIndex = 21;
            this.panel_update_8.Visible = false;
            // 
            // str_update_8
            // 
            this.str_update_8.AutoSize = true;
            this.str_update_8.Enabled = false;
            this.str_update_8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_8.Location = new System.Drawing.Point(35, 7);
            this.str_update_8.Margin = new System.Windows.Forms.Padding(35, 7, 10, 0);
            this.str_update_8.Name = "str_update_8";
            this.str_update_8.Size = new System.Drawing.Size(124, 16);
            this.str_update_8.TabIndex = 20;
            this.str_update_8.Text = "업데이트 서버 URL(&L) :";
            this.str_update_8.Visible = false;
            // 
            // panel_update_6
            // 
            this.panel_update_6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_6.Controls.Add(this.textBox_URL);
            this.panel_update_6.Enabled = false;
            this.panel_update_6.Location = new System.Drawing.Point(169, 0);
            this.panel_update_6.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_6.Name = "panel_update_6";
            this.panel_update_6.Size = new System.Drawing.Size(346, 30);
            this.panel_update_6.TabIndex = 20;
            this.panel_update_6.Visible = false;
            this.panel_update_6.Click += new System.EventHandler(this.panel_update_6_Click);
            this.panel_update_6.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_update_6_Paint);
            // 
            // textBox_URL
            // 
            this.textBox_URL.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_URL.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_URL.Enabled = false;
            this.textBox_URL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.textBox_URL.Location = new System.Drawing.Point(7, 8);
            this.textBox_URL.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_URL.Name = "textBox_URL";
            this.textBox_URL.Size = new System.Drawing.Size(330, 16);
            this.textBox_URL.TabIndex = 10;
            this.textBox_URL.Visible = false;
            this.textBox_URL.ReadOnlyChanged += new System.EventHandler(this.textBox_URL_ReadOnlyChanged);
            this.textBox_URL.TextChanged += new System.EventHandler(this.textBox_URL_TextChanged);
            this.textBox_URL.GotFocus += new System.EventHandler(this.textBox_URL_GotFucus);
            this.textBox_URL.LostFocus += new System.EventHandler(this.textBox_URL_LostFucus);
            // 
            // radio_update_2
            // 
            this.radio_update_2.AutoSize = true;
            this.radio_update_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radio_update_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radio_update_2.Location = new System.Drawing.Point(0, 55);
            this.radio_update_2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.radio_update_2.MaximumSize = new System.Drawing.Size(500, 100);
            this.radio_update_2.Name = "radio_update_2";
            this.radio_update_2.Size = new System.Drawing.Size(171, 20);
            this.radio_update_2.TabIndex = 2;
            this.radio_update_2.Text = "FTP 서버를 통한 업데이트(&R)";
            this.radio_update_2.UseVisualStyleBackColor = true;
            this.radio_update_2.CheckedChanged += new System.EventHandler(this.radio_update_2_CheckedChanged);
            // 
            // panel_update_11
            // 
            this.panel_update_11.AutoSize = true;
            this.panel_update_11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_11.Controls.Add(this.panel_update_10);
            this.panel_update_11.Controls.Add(this.panel_update_9);
            this.panel_update_11.Location = new System.Drawing.Point(60, 98);
            this.panel_update_11.Margin = new System.Windows.Forms.Padding(60, 2, 0, 10);
            this.panel_update_11.Name = "panel_update_11";
            this.panel_update_11.Size = new System.Drawing.Size(480, 126);
            this.panel_update_11.TabIndex = 24;
            // 
            // panel_update_10
            // 
            this.panel_update_10.AutoSize = true;
            this.panel_update_10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_10.Controls.Add(this.str_update_2);
            this.panel_update_10.Controls.Add(this.str_update_3);
            this.panel_update_10.Controls.Add(this.str_update_4);
            this.panel_update_10.Controls.Add(this.str_update_5);
            this.panel_update_10.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_update_10.Location = new System.Drawing.Point(0, 0);
            this.panel_update_10.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_10.Name = "panel_update_10";
            this.panel_update_10.Size = new System.Drawing.Size(102, 119);
            this.panel_update_10.TabIndex = 23;
            // 
            // str_update_2
            // 
            this.str_update_2.AutoSize = true;
            this.str_update_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_2.Location = new System.Drawing.Point(0, 10);
            this.str_update_2.Margin = new System.Windows.Forms.Padding(0, 10, 0, 15);
            this.str_update_2.Name = "str_update_2";
            this.str_update_2.Size = new System.Drawing.Size(78, 16);
            this.str_update_2.TabIndex = 3;
            this.str_update_2.Text = "FTP 주소(&P) :";
            // 
            // str_update_3
            // 
            this.str_update_3.AutoSize = true;
            this.str_update_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_3.Location = new System.Drawing.Point(0, 41);
            this.str_update_3.Margin = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.str_update_3.Name = "str_update_3";
            this.str_update_3.Size = new System.Drawing.Size(81, 16);
            this.str_update_3.TabIndex = 5;
            this.str_update_3.Text = "사용자 ID(&U) :";
            // 
            // str_update_4
            // 
            this.str_update_4.AutoSize = true;
            this.str_update_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_4.Location = new System.Drawing.Point(0, 72);
            this.str_update_4.Margin = new System.Windows.Forms.Padding(0, 0, 0, 15);
            this.str_update_4.Name = "str_update_4";
            this.str_update_4.Size = new System.Drawing.Size(77, 16);
            this.str_update_4.TabIndex = 7;
            this.str_update_4.Text = "비밀번호(&A) :";
            // 
            // str_update_5
            // 
            this.str_update_5.AutoSize = true;
            this.str_update_5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_5.Location = new System.Drawing.Point(0, 103);
            this.str_update_5.Margin = new System.Windows.Forms.Padding(0);
            this.str_update_5.Name = "str_update_5";
            this.str_update_5.Size = new System.Drawing.Size(102, 16);
            this.str_update_5.TabIndex = 9;
            this.str_update_5.Text = "압축 비밀번호(&B) :";
            // 
            // panel_update_9
            // 
            this.panel_update_9.AutoSize = true;
            this.panel_update_9.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_9.Controls.Add(this.panel_update_2);
            this.panel_update_9.Controls.Add(this.panel_update_3);
            this.panel_update_9.Controls.Add(this.panel_update_4);
            this.panel_update_9.Controls.Add(this.panel_update_5);
            this.panel_update_9.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_update_9.Location = new System.Drawing.Point(102, 0);
            this.panel_update_9.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_9.Name = "panel_update_9";
            this.panel_update_9.Size = new System.Drawing.Size(378, 126);
            this.panel_update_9.TabIndex = 22;
            // 
            // panel_update_2
            // 
            this.panel_update_2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_2.Controls.Add(this.textBox_Address);
            this.panel_update_2.Location = new System.Drawing.Point(10, 0);
            this.panel_update_2.Margin = new System.Windows.Forms.Padding(10, 0, 0, 2);
            this.panel_update_2.Name = "panel_update_2";
            this.panel_update_2.Size = new System.Drawing.Size(368, 30);
            this.panel_update_2.TabIndex = 16;
            this.panel_update_2.Click += new System.EventHandler(this.panel_update_2_Click);
            this.panel_update_2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_update_2_Paint);
            // 
            // textBox_Address
            // 
            this.textBox_Address.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_Address.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Address.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.textBox_Address.Location = new System.Drawing.Point(7, 8);
            this.textBox_Address.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Address.Name = "textBox_Address";
            this.textBox_Address.Size = new System.Drawing.Size(352, 16);
            this.textBox_Address.TabIndex = 4;
            this.textBox_Address.ReadOnlyChanged += new System.EventHandler(this.textBox_Address_ReadOnlyChanged);
            this.textBox_Address.TextChanged += new System.EventHandler(this.textBox_Address_TextChanged);
            this.textBox_Address.GotFocus += new System.EventHandler(this.textBox_Address_GotFucus);
            this.textBox_Address.LostFocus += new System.EventHandler(this.textBox_Address_LostFucus);
            // 
            // panel_update_3
            // 
            this.panel_update_3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_3.Controls.Add(this.textBox_Id);
            this.panel_update_3.Location = new System.Drawing.Point(10, 32);
            this.panel_update_3.Margin = new System.Windows.Forms.Padding(10, 0, 0, 2);
            this.panel_update_3.Name = "panel_update_3";
            this.panel_update_3.Size = new System.Drawing.Size(368, 30);
            this.panel_update_3.TabIndex = 17;
            this.panel_update_3.Click += new System.EventHandler(this.panel_update_3_Click);
            this.panel_update_3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_update_3_Paint);
            // 
            // textBox_Id
            // 
            this.textBox_Id.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_Id.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Id.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.textBox_Id.Location = new System.Drawing.Point(7, 8);
            this.textBox_Id.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Id.Name = "textBox_Id";
            this.textBox_Id.Size = new System.Drawing.Size(352, 16);
            this.textBox_Id.TabIndex = 6;
            this.textBox_Id.ReadOnlyChanged += new System.EventHandler(this.textBox_Id_ReadOnlyChanged);
            this.textBox_Id.TextChanged += new System.EventHandler(this.textBox_Id_TextChanged);
            this.textBox_Id.GotFocus += new System.EventHandler(this.textBox_Id_GotFucus);
            this.textBox_Id.LostFocus += new System.EventHandler(this.textBox_Id_LostFucus);
            // 
            // panel_update_4
            // 
            this.panel_update_4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_4.Controls.Add(this.textBox_Password);
            this.panel_update_4.Location = new System.Drawing.Point(10, 64);
            this.panel_update_4.Margin = new System.Windows.Forms.Padding(10, 0, 0, 2);
            this.panel_update_4.Name = "panel_update_4";
            this.panel_update_4.Size = new System.Drawing.Size(368, 30);
            this.panel_update_4.TabIndex = 18;
            this.panel_update_4.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_update_4_Paint);
            // 
            // textBox_Password
            // 
            this.textBox_Password.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_Password.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Password.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.textBox_Password.Location = new System.Drawing.Point(7, 8);
            this.textBox_Password.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.PasswordChar = '●';
            this.textBox_Password.Size = new System.Drawing.Size(352, 16);
            this.textBox_Password.TabIndex = 8;
            this.textBox_Password.ReadOnlyChanged += new System.EventHandler(this.textBox_Password_ReadOnlyChanged);
            this.textBox_Password.TextChanged += new System.EventHandler(this.textBox_Password_TextChanged);
            this.textBox_Password.GotFocus += new System.EventHandler(this.textBox_Password_GotFucus);
            this.textBox_Password.LostFocus += new System.EventHandler(this.textBox_Password_LostFucus);
            // 
            // panel_update_5
            // 
            this.panel_update_5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_5.Controls.Add(this.textBox_Cab_Password);
            this.panel_update_5.Location = new System.Drawing.Point(10, 96);
            this.panel_update_5.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.panel_update_5.Name = "panel_update_5";
            this.panel_update_5.Size = new System.Drawing.Size(368, 30);
            this.panel_update_5.TabIndex = 19;
            this.panel_update_5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_update_5_Paint);
            // 
            // textBox_Cab_Password
            // 
            this.textBox_Cab_Password.BackColor = System.Drawing.Color.WhiteSmoke;
            this.textBox_Cab_Password.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox_Cab_Password.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.textBox_Cab_Password.Location = new System.Drawing.Point(7, 8);
            this.textBox_Cab_Password.Margin = new System.Windows.Forms.Padding(0);
            this.textBox_Cab_Password.Name = "textBox_Cab_Password";
            this.textBox_Cab_Password.PasswordChar = '●';
            this.textBox_Cab_Password.Size = new System.Drawing.Size(352, 16);
            this.textBox_Cab_Password.TabIndex = 10;
            this.textBox_Cab_Password.ReadOnlyChanged += new System.EventHandler(this.textBox_Cab_Password_ReadOnlyChanged);
            this.textBox_Cab_Password.TextChanged += new System.EventHandler(this.textBox_Cab_Password_TextChanged);
            this.textBox_Cab_Password.GotFocus += new System.EventHandler(this.textBox_Cab_Password_GotFucus);
            this.textBox_Cab_Password.LostFocus += new System.EventHandler(this.textBox_Cab_Password_LostFucus);
            // 
            // str_update_6
            // 
            this.str_update_6.AutoSize = true;
            this.str_update_6.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_update_6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_update_6.Location = new System.Drawing.Point(0, 234);
            this.str_update_6.Margin = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.str_update_6.Name = "str_update_6";
            this.str_update_6.Size = new System.Drawing.Size(55, 16);
            this.str_update_6.TabIndex = 0;
            this.str_update_6.Text = "실행 설정";
            // 
            // panel_update_12
            // 
            this.panel_update_12.AutoSize = true;
            this.panel_update_12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_12.Controls.Add(this.radio_update_3);
            this.panel_update_12.Controls.Add(this.radio_update_4);
            this.panel_update_12.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_update_12.Location = new System.Drawing.Point(25, 255);
            this.panel_update_12.Margin = new System.Windows.Forms.Padding(25, 0, 0, 10);
            this.panel_update_12.Name = "panel_update_12";
            this.panel_update_12.Size = new System.Drawing.Size(252, 43);
            this.panel_update_12.TabIndex = 26;
            // 
            // radio_update_3
            // 
            this.radio_update_3.AutoSize = true;
            this.radio_update_3.Checked = true;
            this.radio_update_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radio_update_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radio_update_3.Location = new System.Drawing.Point(0, 0);
            this.radio_update_3.Margin = new System.Windows.Forms.Padding(0);
            this.radio_update_3.MaximumSize = new System.Drawing.Size(500, 100);
            this.radio_update_3.Name = "radio_update_3";
            this.radio_update_3.Size = new System.Drawing.Size(252, 20);
            this.radio_update_3.TabIndex = 11;
            this.radio_update_3.TabStop = true;
            this.radio_update_3.Text = "사용자가 수동으로 업데이트 프로그램 실행(&F)";
            this.radio_update_3.UseVisualStyleBackColor = true;
            this.radio_update_3.CheckedChanged += new System.EventHandler(this.radio_update_3_CheckedChanged);
            // 
            // radio_update_4
            // 
            this.radio_update_4.AutoSize = true;
            this.radio_update_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radio_update_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.radio_update_4.Location = new System.Drawing.Point(0, 23);
            this.radio_update_4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.radio_update_4.MaximumSize = new System.Drawing.Size(500, 100);
            this.radio_update_4.Name = "radio_update_4";
            this.radio_update_4.Size = new System.Drawing.Size(205, 20);
            this.radio_update_4.TabIndex = 12;
            this.radio_update_4.Text = "자동으로 업데이트 프로그램 실행(&T)";
            this.radio_update_4.UseVisualStyleBackColor = true;
            this.radio_update_4.CheckedChanged += new System.EventHandler(this.radio_update_4_CheckedChanged);
            // 
            // panel_update_7
            // 
            this.panel_update_7.AutoSize = true;
            this.panel_update_7.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_update_7.Controls.Add(this.str_Update_7);
            this.panel_update_7.Controls.Add(this.panel_update_1);
            this.panel_update_7.Controls.Add(this.btn_update_1);
            this.panel_update_7.Location = new System.Drawing.Point(0, 308);
            this.panel_update_7.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_7.Name = "panel_update_7";
            this.panel_update_7.Size = new System.Drawing.Size(539, 30);
            this.panel_update_7.TabIndex = 21;
            // 
            // str_Update_7
            // 
            this.str_Update_7.AutoSize = true;
            this.str_Update_7.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Update_7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_Update_7.Location = new System.Drawing.Point(7, 8);
            this.str_Update_7.Margin = new System.Windows.Forms.Padding(7, 8, 8, 0);
            this.str_Update_7.Name = "str_Update_7";
            this.str_Update_7.Size = new System.Drawing.Size(103, 16);
            this.str_Update_7.TabIndex = 13;
            this.str_Update_7.Text = "내려받기 경로(&H) :";
            // 
            // panel_update_1
            // 
            this.panel_update_1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel_update_1.Controls.Add(this.str_update_path);
            this.panel_update_1.Location = new System.Drawing.Point(118, 0);
            this.panel_update_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_1.Name = "panel_update_1";
            this.panel_update_1.Size = new System.Drawing.Size(389, 30);
            this.panel_update_1.TabIndex = 0;
            this.panel_update_1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_common_Paint);
            // 
            // str_update_path
            // 
            this.str_update_path.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_update_path.Location = new System.Drawing.Point(7, 8);
            this.str_update_path.Margin = new System.Windows.Forms.Padding(0);
            this.str_update_path.Name = "str_update_path";
            this.str_update_path.Size = new System.Drawing.Size(370, 16);
            this.str_update_path.TabIndex = 0;
            this.str_update_path.Text = "C:\\temp";
            // 
            // btn_update_1
            // 
            this.btn_update_1.BackColor = System.Drawing.Color.White;
            this.btn_update_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_update_1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(197)))), ((int)(((byte)(197)))), ((int)(((byte)(197)))));
            this.btn_update_1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.btn_update_1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.btn_update_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_update_1.Image = global::HConfig110.Properties.Resources.dlg_browser;
            this.btn_update_1.Location = new System.Drawing.Point(509, 0);
            this.btn_update_1.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.btn_update_1.Name = "btn_update_1";
            this.btn_update_1.Size = new System.Drawing.Size(30, 30);
            this.btn_update_1.TabIndex = 14;
            this.btn_update_1.UseVisualStyleBackColor = false;
            this.btn_update_1.Click += new System.EventHandler(this.btn_update_1_Click);
            // 
            // panel_update_width
            // 
            this.panel_update_width.Location = new System.Drawing.Point(0, 338);
            this.panel_update_width.Margin = new System.Windows.Forms.Padding(0);
            this.panel_update_width.Name = "panel_update_width";
            this.panel_update_width.Size = new System.Drawing.Size(540, 12);
            this.panel_update_width.TabIndex = 20;
            // 
            // tabPage_Language
            // 
            this.tabPage_Language.Controls.Add(this.panel_language_2);
            this.tabPage_Language.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_Language.Location = new System.Drawing.Point(4, 24);
            this.tabPage_Language.Name = "tabPage_Language";
            this.tabPage_Language.Size = new System.Drawing.Size(612, 382);
            this.tabPage_Language.TabIndex = 8;
            this.tabPage_Language.Tag = "Language";
            this.tabPage_Language.Text = "언어";
            this.tabPage_Language.UseVisualStyleBackColor = true;
            // 
            // panel_language_2
            // 
            this.panel_language_2.AutoSize = true;
            this.panel_language_2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_language_2.Controls.Add(this.str_Language_1);
            this.panel_language_2.Controls.Add(this.panel_language_1);
            this.panel_language_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_language_2.Location = new System.Drawing.Point(40, 30);
            this.panel_language_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_language_2.Name = "panel_language_2";
            this.panel_language_2.Size = new System.Drawing.Size(454, 68);
            this.panel_language_2.TabIndex = 4;
            // 
            // str_Language_1
            // 
            this.str_Language_1.AutoSize = true;
            this.str_Language_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_Language_1.Location = new System.Drawing.Point(0, 0);
            this.str_Language_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.str_Language_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_Language_1.Name = "str_Language_1";
            this.str_Language_1.Size = new System.Drawing.Size(432, 16);
            this.str_Language_1.TabIndex = 0;
            this.str_Language_1.Text = "언어 설정을 통해 프로그램 스킨 및 도구 상자, 메뉴의 언어를 한 번에 바꿀 수 있습니다.";
            // 
            // panel_language_1
            // 
            this.panel_language_1.AutoSize = true;
            this.panel_language_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_language_1.Controls.Add(this.str_Language_2);
            this.panel_language_1.Controls.Add(this.comboBox_language_1);
            this.panel_language_1.Location = new System.Drawing.Point(3, 39);
            this.panel_language_1.Name = "panel_language_1";
            this.panel_language_1.Size = new System.Drawing.Size(448, 26);
            this.panel_language_1.TabIndex = 3;
            // 
            // str_Language_2
            // 
            this.str_Language_2.AutoSize = true;
            this.str_Language_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Language_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_Language_2.Location = new System.Drawing.Point(0, 5);
            this.str_Language_2.Margin = new System.Windows.Forms.Padding(0, 5, 14, 0);
            this.str_Language_2.Name = "str_Language_2";
            this.str_Language_2.Size = new System.Drawing.Size(79, 16);
            this.str_Language_2.TabIndex = 1;
            this.str_Language_2.Text = "언어 설정(&T) :";
            // 
            // comboBox_language_1
            // 
            this.comboBox_language_1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox_language_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_language_1.FormattingEnabled = true;
            this.comboBox_language_1.Location = new System.Drawing.Point(93, 2);
            this.comboBox_language_1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.comboBox_language_1.Name = "comboBox_language_1";
            this.comboBox_language_1.Size = new System.Drawing.Size(355, 24);
            this.comboBox_language_1.TabIndex = 2;
            this.comboBox_language_1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBox_language_1_DrawItem);
            this.comboBox_language_1.SelectionChangeCommitted += new System.EventHandler(this.comboBox_language_1_SelectionChangeCommitted);
            // 
            // tabPage_advanced
            // 
            this.tabPage_advanced.Controls.Add(this.panel_advanced_1);
            this.tabPage_advanced.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.tabPage_advanced.Location = new System.Drawing.Point(4, 24);
            this.tabPage_advanced.Name = "tabPage_advanced";
            this.tabPage_advanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_advanced.Size = new System.Drawing.Size(612, 382);
            this.tabPage_advanced.TabIndex = 11;
            this.tabPage_advanced.Tag = "Advanced";
            this.tabPage_advanced.Text = "고급";
            this.tabPage_advanced.UseVisualStyleBackColor = true;
            // 
            // panel_advanced_1
            // 
            this.panel_advanced_1.AutoSize = true;
            this.panel_advanced_1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_advanced_1.Controls.Add(this.str_advanced_1);
            this.panel_advanced_1.Controls.Add(this.str_advanced_2);
            this.panel_advanced_1.Controls.Add(this.chk_advanced_1);
            this.panel_advanced_1.Controls.Add(this.str_advanced_3);
            this.panel_advanced_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_advanced_1.Location = new System.Drawing.Point(40, 30);
            this.panel_advanced_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_advanced_1.Name = "panel_advanced_1";
            this.panel_advanced_1.Size = new System.Drawing.Size(430, 98);
            this.panel_advanced_1.TabIndex = 4;
            // 
            // str_advanced_1
            // 
            this.str_advanced_1.AutoSize = true;
            this.str_advanced_1.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_advanced_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_advanced_1.Location = new System.Drawing.Point(0, 0);
            this.str_advanced_1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
            this.str_advanced_1.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_advanced_1.Name = "str_advanced_1";
            this.str_advanced_1.Size = new System.Drawing.Size(268, 18);
            this.str_advanced_1.TabIndex = 0;
            this.str_advanced_1.Text = "누리스위트 2020의 고급 설정을 구성합니다.";
            // 
            // str_advanced_2
            // 
            this.str_advanced_2.AutoSize = true;
            this.str_advanced_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_advanced_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_advanced_2.Location = new System.Drawing.Point(0, 38);
            this.str_advanced_2.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
            this.str_advanced_2.MaximumSize = new System.Drawing.Size(520, 100);
            this.str_advanced_2.Name = "str_advanced_2";
            this.str_advanced_2.Size = new System.Drawing.Size(91, 16);
            this.str_advanced_2.TabIndex = 1;
            this.str_advanced_2.Text = "이미지 효과 처리";
            // 
            // chk_advanced_1
            // 
            this.chk_advanced_1.AutoSize = true;
            this.chk_advanced_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chk_advanced_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.chk_advanced_1.Location = new System.Drawing.Point(26, 58);
            this.chk_advanced_1.Margin = new System.Windows.Forms.Padding(26, 0, 0, 4);
            this.chk_advanced_1.MaximumSize = new System.Drawing.Size(510, 100);
            this.chk_advanced_1.Name = "chk_advanced_1";
            this.chk_advanced_1.Size = new System.Drawing.Size(137, 20);
            this.chk_advanced_1.TabIndex = 2;
            this.chk_advanced_1.Text = "하드웨어 가속 사용(&H)";
            this.chk_advanced_1.UseVisualStyleBackColor = true;
            this.chk_advanced_1.CheckedChanged += new System.EventHandler(this.chk_advanced_1_CheckedChanged);
            // 
            // str_advanced_3
            // 
            this.str_advanced_3.AutoSize = true;
            this.str_advanced_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_advanced_3.Location = new System.Drawing.Point(40, 82);
            this.str_advanced_3.Margin = new System.Windows.Forms.Padding(40, 0, 0, 0);
            this.str_advanced_3.MaximumSize = new System.Drawing.Size(500, 100);
            this.str_advanced_3.Name = "str_advanced_3";
            this.str_advanced_3.Size = new System.Drawing.Size(390, 16);
            this.str_advanced_3.TabIndex = 3;
            this.str_advanced_3.Text = "그래픽 카드를 사용하여 이미지 효과 처리 성능을 높입니다(사용 가능한 경우).";
            // 
            // button_Ok
            // 
            this.button_Ok.AutoSize = true;
            this.button_Ok.BackColor = System.Drawing.Color.White;
            this.button_Ok.FlatAppearance.BorderSize = 0;
            this.button_Ok.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Ok.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Ok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Ok.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.button_Ok.Location = new System.Drawing.Point(540, 0);
            this.button_Ok.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.button_Ok.MinimumSize = new System.Drawing.Size(80, 28);
            this.button_Ok.Name = "button_Ok";
            this.button_Ok.Size = new System.Drawing.Size(80, 28);
            this.button_Ok.TabIndex = 1;
            this.button_Ok.TabStop = false;
            this.button_Ok.Text = "확인(&D)";
            this.button_Ok.UseVisualStyleBackColor = false;
            this.button_Ok.Click += new System.EventHandler(this.button_OK_Click);
            this.button_Ok.Paint += new System.Windows.Forms.PaintEventHandler(this.button_Ok_Paint);
            this.button_Ok.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Ok_MouseDown);
            this.button_Ok.MouseEnter += new System.EventHandler(this.button_Ok_MouseEnter);
            this.button_Ok.MouseLeave += new System.EventHandler(this.button_Ok_MouseLeave);
            this.button_Ok.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_Ok_MouseUp);
            // 
            // button_Cancel
            // 
            this.button_Cancel.AutoSize = true;
            this.button_Cancel.BackColor = System.Drawing.Color.White;
            this.button_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_Cancel.FlatAppearance.BorderSize = 0;
            this.button_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.button_Cancel.Location = new System.Drawing.Point(454, 0);
            this.button_Cancel.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.button_Cancel.MinimumSize = new System.Drawing.Size(80, 28);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(80, 28);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.TabStop = false;
            this.button_Cancel.Text = "취소(&C)";
            this.button_Cancel.UseVisualStyleBackColor = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            this.button_Cancel.Paint += new System.Windows.Forms.PaintEventHandler(this.button_Cancel_Paint);
            this.button_Cancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Cancel_MouseDown);
            this.button_Cancel.MouseEnter += new System.EventHandler(this.button_Cancel_MouseEnter);
            this.button_Cancel.MouseLeave += new System.EventHandler(this.button_Cancel_MouseLeave);
            this.button_Cancel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_Cancel_MouseUp);
            // 
            // panel_Start
            // 
            this.panel_Start.AutoSize = true;
            this.panel_Start.BackColor = System.Drawing.Color.White;
            this.panel_Start.Controls.Add(this.panel_Start_3);
            this.panel_Start.Controls.Add(this.panel_Start_2);
            this.panel_Start.Controls.Add(this.panel_Start_1);
            this.panel_Start.Controls.Add(this.str_Start_1);
            this.panel_Start.Location = new System.Drawing.Point(50, 55);
            this.panel_Start.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Start.Name = "panel_Start";
            this.panel_Start.Size = new System.Drawing.Size(620, 410);
            this.panel_Start.TabIndex = 1;
            this.panel_Start.Paint += new System.Windows.Forms.PaintEventHandler(this.draw_border);
            // 
            // panel_Start_3
            // 
            this.panel_Start_3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.panel_Start_3.Location = new System.Drawing.Point(310, 121);
            this.panel_Start_3.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Start_3.Name = "panel_Start_3";
            this.panel_Start_3.Size = new System.Drawing.Size(1, 210);
            this.panel_Start_3.TabIndex = 12;
            // 
            // panel_Start_2
            // 
            this.panel_Start_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel_Start_2.AutoSize = true;
            this.panel_Start_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel_Start_2.Controls.Add(this.img_Start_2);
            this.panel_Start_2.Controls.Add(this.str_Start_4);
            this.panel_Start_2.Controls.Add(this.str_Start_5);
            this.panel_Start_2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_Start_2.Location = new System.Drawing.Point(321, 121);
            this.panel_Start_2.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Start_2.MaximumSize = new System.Drawing.Size(212, 500);
            this.panel_Start_2.MinimumSize = new System.Drawing.Size(212, 210);
            this.panel_Start_2.Name = "panel_Start_2";
            this.panel_Start_2.Size = new System.Drawing.Size(212, 210);
            this.panel_Start_2.TabIndex = 9;
            this.panel_Start_2.Click += new System.EventHandler(this.panel_2_Click);
            this.panel_Start_2.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.panel_Start_2.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // img_Start_2
            // 
            this.img_Start_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.img_Start_2.ErrorImage = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_Start_2.Image = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_Start_2.InitialImage = global::HConfig110.Properties.Resources.config_ic_user_N;
            this.img_Start_2.Location = new System.Drawing.Point(50, 11);
            this.img_Start_2.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.img_Start_2.Name = "img_Start_2";
            this.img_Start_2.Size = new System.Drawing.Size(112, 112);
            this.img_Start_2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_Start_2.TabIndex = 8;
            this.img_Start_2.TabStop = false;
            this.img_Start_2.Click += new System.EventHandler(this.panel_2_Click);
            this.img_Start_2.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.img_Start_2.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // str_Start_4
            // 
            this.str_Start_4.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_Start_4.AutoSize = true;
            this.str_Start_4.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Start_4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_Start_4.Location = new System.Drawing.Point(0, 139);
            this.str_Start_4.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.str_Start_4.MaximumSize = new System.Drawing.Size(212, 100);
            this.str_Start_4.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_Start_4.Name = "str_Start_4";
            this.str_Start_4.Size = new System.Drawing.Size(212, 18);
            this.str_Start_4.TabIndex = 4;
            this.str_Start_4.Text = "사용자 설정";
            this.str_Start_4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_Start_4.Click += new System.EventHandler(this.panel_2_Click);
            this.str_Start_4.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.str_Start_4.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // str_Start_5
            // 
            this.str_Start_5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_Start_5.AutoSize = true;
            this.str_Start_5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_Start_5.Location = new System.Drawing.Point(0, 167);
            this.str_Start_5.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.str_Start_5.MaximumSize = new System.Drawing.Size(212, 200);
            this.str_Start_5.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_Start_5.Name = "str_Start_5";
            this.str_Start_5.Size = new System.Drawing.Size(212, 32);
            this.str_Start_5.TabIndex = 7;
            this.str_Start_5.Text = "사용자가 필요에 따라 선택 사항을 구성합니다.";
            this.str_Start_5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_Start_5.Click += new System.EventHandler(this.panel_2_Click);
            this.str_Start_5.MouseEnter += new System.EventHandler(this.panel_2_MouseEnter);
            this.str_Start_5.MouseLeave += new System.EventHandler(this.panel_2_MouseLeave);
            // 
            // panel_Start_1
            // 
            this.panel_Start_1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel_Start_1.AutoSize = true;
            this.panel_Start_1.Controls.Add(this.img_Start_1);
            this.panel_Start_1.Controls.Add(this.str_Start_2);
            this.panel_Start_1.Controls.Add(this.str_Start_3);
            this.panel_Start_1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.panel_Start_1.Location = new System.Drawing.Point(88, 121);
            this.panel_Start_1.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Start_1.MaximumSize = new System.Drawing.Size(212, 500);
            this.panel_Start_1.MinimumSize = new System.Drawing.Size(212, 210);
            this.panel_Start_1.Name = "panel_Start_1";
            this.panel_Start_1.Size = new System.Drawing.Size(212, 210);
            this.panel_Start_1.TabIndex = 8;
            this.panel_Start_1.Click += new System.EventHandler(this.panel_1_Click);
            this.panel_Start_1.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.panel_Start_1.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // img_Start_1
            // 
            this.img_Start_1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.img_Start_1.ErrorImage = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_Start_1.Image = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_Start_1.InitialImage = global::HConfig110.Properties.Resources.config_ic_basic_N;
            this.img_Start_1.Location = new System.Drawing.Point(50, 11);
            this.img_Start_1.Margin = new System.Windows.Forms.Padding(0, 11, 0, 0);
            this.img_Start_1.Name = "img_Start_1";
            this.img_Start_1.Size = new System.Drawing.Size(112, 112);
            this.img_Start_1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.img_Start_1.TabIndex = 8;
            this.img_Start_1.TabStop = false;
            this.img_Start_1.Click += new System.EventHandler(this.panel_1_Click);
            this.img_Start_1.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.img_Start_1.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_Start_2
            // 
            this.str_Start_2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_Start_2.AutoSize = true;
            this.str_Start_2.Font = new System.Drawing.Font("한컴 고딕", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Start_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_Start_2.Location = new System.Drawing.Point(0, 139);
            this.str_Start_2.Margin = new System.Windows.Forms.Padding(0, 16, 0, 0);
            this.str_Start_2.MaximumSize = new System.Drawing.Size(212, 100);
            this.str_Start_2.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_Start_2.Name = "str_Start_2";
            this.str_Start_2.Size = new System.Drawing.Size(212, 18);
            this.str_Start_2.TabIndex = 4;
            this.str_Start_2.Text = "기본값으로 설정";
            this.str_Start_2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_Start_2.Click += new System.EventHandler(this.panel_1_Click);
            this.str_Start_2.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.str_Start_2.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_Start_3
            // 
            this.str_Start_3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.str_Start_3.AutoSize = true;
            this.str_Start_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_Start_3.Location = new System.Drawing.Point(0, 167);
            this.str_Start_3.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.str_Start_3.MaximumSize = new System.Drawing.Size(212, 200);
            this.str_Start_3.MinimumSize = new System.Drawing.Size(212, 10);
            this.str_Start_3.Name = "str_Start_3";
            this.str_Start_3.Size = new System.Drawing.Size(212, 32);
            this.str_Start_3.TabIndex = 7;
            this.str_Start_3.Text = "누리스위트 2020을 처음 설치했을 당시의 실행 환경으로 되돌립니다.";
            this.str_Start_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.str_Start_3.Click += new System.EventHandler(this.panel_1_Click);
            this.str_Start_3.MouseEnter += new System.EventHandler(this.panel_1_MouseEnter);
            this.str_Start_3.MouseLeave += new System.EventHandler(this.panel_1_MouseLeave);
            // 
            // str_Start_1
            // 
            this.str_Start_1.AutoEllipsis = true;
            this.str_Start_1.Font = new System.Drawing.Font("한컴 고딕", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Start_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(90)))), ((int)(((byte)(90)))), ((int)(((byte)(90)))));
            this.str_Start_1.Location = new System.Drawing.Point(1, 80);
            this.str_Start_1.Margin = new System.Windows.Forms.Padding(0);
            this.str_Start_1.Name = "str_Start_1";
            this.str_Start_1.Size = new System.Drawing.Size(610, 23);
            this.str_Start_1.TabIndex = 1;
            this.str_Start_1.Text = "누리스위트 2020의 기본 설정을 구성합니다.";
            this.str_Start_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel_Finish_1
            // 
            this.panel_Finish_1.BackColor = System.Drawing.Color.White;
            this.panel_Finish_1.Controls.Add(this.str_Finish_3);
            this.panel_Finish_1.Controls.Add(this.str_Finish_2);
            this.panel_Finish_1.Controls.Add(this.str_Finish_1);
            this.panel_Finish_1.Location = new System.Drawing.Point(0, 161);
            this.panel_Finish_1.Name = "panel_Finish_1";
            this.panel_Finish_1.Size = new System.Drawing.Size(720, 208);
            this.panel_Finish_1.TabIndex = 2;
            // 
            // str_Finish_3
            // 
            this.str_Finish_3.BackColor = System.Drawing.Color.Transparent;
            this.str_Finish_3.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.str_Finish_3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_Finish_3.Location = new System.Drawing.Point(0, 132);
            this.str_Finish_3.Name = "str_Finish_3";
            this.str_Finish_3.Size = new System.Drawing.Size(716, 20);
            this.str_Finish_3.TabIndex = 2;
            this.str_Finish_3.Text = "[마침]을 눌러 구성을 완료하세요.";
            this.str_Finish_3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // str_Finish_2
            // 
            this.str_Finish_2.BackColor = System.Drawing.Color.Transparent;
            this.str_Finish_2.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.str_Finish_2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))));
            this.str_Finish_2.Location = new System.Drawing.Point(0, 109);
            this.str_Finish_2.Name = "str_Finish_2";
            this.str_Finish_2.Size = new System.Drawing.Size(716, 20);
            this.str_Finish_2.TabIndex = 1;
            this.str_Finish_2.Text = "시스템에서 누리스위트 2020을 사용할 수 있습니다.";
            this.str_Finish_2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // str_Finish_1
            // 
            this.str_Finish_1.BackColor = System.Drawing.Color.Transparent;
            this.str_Finish_1.Font = new System.Drawing.Font("한컴 고딕", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.str_Finish_1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_Finish_1.Location = new System.Drawing.Point(0, 64);
            this.str_Finish_1.Name = "str_Finish_1";
            this.str_Finish_1.Size = new System.Drawing.Size(716, 26);
            this.str_Finish_1.TabIndex = 0;
            this.str_Finish_1.Text = "누리스위트 2020 구성을 완료했습니다.";
            this.str_Finish_1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button_Finish
            // 
            this.button_Finish.AutoSize = true;
            this.button_Finish.BackColor = System.Drawing.Color.White;
            this.button_Finish.FlatAppearance.BorderSize = 0;
            this.button_Finish.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Finish.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Finish.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Finish.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.button_Finish.Location = new System.Drawing.Point(368, 0);
            this.button_Finish.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.button_Finish.MinimumSize = new System.Drawing.Size(80, 28);
            this.button_Finish.Name = "button_Finish";
            this.button_Finish.Size = new System.Drawing.Size(80, 28);
            this.button_Finish.TabIndex = 3;
            this.button_Finish.TabStop = false;
            this.button_Finish.Text = "마침(&D)";
            this.button_Finish.UseVisualStyleBackColor = false;
            this.button_Finish.Click += new System.EventHandler(this.button_Finish_Click);
            this.button_Finish.Paint += new System.Windows.Forms.PaintEventHandler(this.button_Finish_Paint);
            this.button_Finish.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Finish_MouseDown);
            this.button_Finish.MouseEnter += new System.EventHandler(this.button_Finish_MouseEnter);
            this.button_Finish.MouseLeave += new System.EventHandler(this.button_Finish_MouseLeave);
            this.button_Finish.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_Finish_MouseUp);
            // 
            // Panel_top
            // 
            this.Panel_top.BackColor = System.Drawing.Color.Transparent;
            this.Panel_top.Controls.Add(this.button_Exit);
            this.Panel_top.Controls.Add(this.img_title_1);
            this.Panel_top.Controls.Add(this.str_Title);
            this.Panel_top.Location = new System.Drawing.Point(0, 0);
            this.Panel_top.Margin = new System.Windows.Forms.Padding(0);
            this.Panel_top.Name = "Panel_top";
            this.Panel_top.Size = new System.Drawing.Size(720, 42);
            this.Panel_top.TabIndex = 4;
            this.Panel_top.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseDown);
            this.Panel_top.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseMove);
            this.Panel_top.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseUp);
            // 
            // button_Exit
            // 
            this.button_Exit.FlatAppearance.BorderSize = 0;
            this.button_Exit.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Exit.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Exit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Exit.Location = new System.Drawing.Point(681, 9);
            this.button_Exit.Margin = new System.Windows.Forms.Padding(0);
            this.button_Exit.Name = "button_Exit";
            this.button_Exit.Size = new System.Drawing.Size(28, 28);
            this.button_Exit.TabIndex = 5;
            this.button_Exit.Click += new System.EventHandler(this.button_Exit_Click);
            this.button_Exit.Paint += new System.Windows.Forms.PaintEventHandler(this.button_Exit_Paint);
            this.button_Exit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.button_Exit_MouseDown);
            this.button_Exit.MouseEnter += new System.EventHandler(this.button_Exit_MouseEnter);
            this.button_Exit.MouseLeave += new System.EventHandler(this.button_Exit_MouseLeave);
            this.button_Exit.MouseUp += new System.Windows.Forms.MouseEventHandler(this.button_Exit_MouseUp);
            // 
            // img_title_1
            // 
            this.img_title_1.ErrorImage = global::HConfig110.Properties.Resources.config_title;
            this.img_title_1.Image = global::HConfig110.Properties.Resources.config_title;
            this.img_title_1.InitialImage = global::HConfig110.Properties.Resources.config_title;
            this.img_title_1.Location = new System.Drawing.Point(0, 0);
            this.img_title_1.Margin = new System.Windows.Forms.Padding(0);
            this.img_title_1.Name = "img_title_1";
            this.img_title_1.Size = new System.Drawing.Size(30, 22);
            this.img_title_1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.img_title_1.TabIndex = 2;
            this.img_title_1.TabStop = false;
            this.img_title_1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseDown);
            this.img_title_1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseMove);
            this.img_title_1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseUp);
            // 
            // str_Title
            // 
            this.str_Title.AutoSize = true;
            this.str_Title.BackColor = System.Drawing.Color.Transparent;
            this.str_Title.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.str_Title.Location = new System.Drawing.Point(33, 5);
            this.str_Title.Margin = new System.Windows.Forms.Padding(0);
            this.str_Title.Name = "str_Title";
            this.str_Title.Size = new System.Drawing.Size(80, 16);
            this.str_Title.TabIndex = 0;
            this.str_Title.Text = "누리 기본 설정";
            this.str_Title.MouseDown += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseDown);
            this.str_Title.MouseMove += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseMove);
            this.str_Title.MouseUp += new System.Windows.Forms.MouseEventHandler(this.top_Panel_MouseUp);
            // 
            // panel_TabControl
            // 
            this.panel_TabControl.BackColor = System.Drawing.Color.Transparent;
            this.panel_TabControl.Controls.Add(this.tabControl1);
            this.panel_TabControl.Location = new System.Drawing.Point(50, 55);
            this.panel_TabControl.Margin = new System.Windows.Forms.Padding(0);
            this.panel_TabControl.Name = "panel_TabControl";
            this.panel_TabControl.Size = new System.Drawing.Size(640, 410);
            this.panel_TabControl.TabIndex = 5;
            // 
            // panel_Finish_2
            // 
            this.panel_Finish_2.BackColor = System.Drawing.Color.White;
            this.panel_Finish_2.BackgroundImage = global::HConfig110.Properties.Resources.bg_pattern;
            this.panel_Finish_2.Location = new System.Drawing.Point(-1, 369);
            this.panel_Finish_2.Name = "panel_Finish_2";
            this.panel_Finish_2.Size = new System.Drawing.Size(720, 160);
            this.panel_Finish_2.TabIndex = 3;
            // 
            // panel_Main
            // 
            this.panel_Main.BackColor = System.Drawing.Color.White;
            this.panel_Main.BackgroundImage = global::HConfig110.Properties.Resources.bg_pattern2;
            this.panel_Main.Controls.Add(this.panel_buttons);
            this.panel_Main.Controls.Add(this.Panel_top);
            this.panel_Main.Controls.Add(this.panel_TabControl);
            this.panel_Main.Controls.Add(this.panel_Start);
            this.panel_Main.Controls.Add(this.panel_Finish_1);
            this.panel_Main.Controls.Add(this.panel_Finish_2);
            this.panel_Main.Location = new System.Drawing.Point(1, 1);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Size = new System.Drawing.Size(718, 528);
            this.panel_Main.TabIndex = 4;
            // 
            // panel_buttons
            // 
            this.panel_buttons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel_buttons.BackColor = System.Drawing.Color.Transparent;
            this.panel_buttons.Controls.Add(this.button_Ok);
            this.panel_buttons.Controls.Add(this.button_Cancel);
            this.panel_buttons.Controls.Add(this.button_Finish);
            this.panel_buttons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.panel_buttons.Location = new System.Drawing.Point(50, 480);
            this.panel_buttons.Margin = new System.Windows.Forms.Padding(0);
            this.panel_buttons.Name = "panel_buttons";
            this.panel_buttons.Size = new System.Drawing.Size(620, 30);
            this.panel_buttons.TabIndex = 0;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new System.Drawing.Size(720, 530);
            this.Controls.Add(this.panel_Main);
            this.Font = new System.Drawing.Font("한컴 고딕", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "누리 기본 설정";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.tabControl1.ResumeLayout(false);
            this.tabPage_Main.ResumeLayout(false);
            this.tabPage_Main.PerformLayout();
            this.panel_main_2.ResumeLayout(false);
            this.panel_main_2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_main_2)).EndInit();
            this.panel_main_1.ResumeLayout(false);
            this.panel_main_1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_main_1)).EndInit();
            this.tabPage_Hwp.ResumeLayout(false);
            this.tabPage_Hwp.PerformLayout();
            this.hwp_panel_2.ResumeLayout(false);
            this.hwp_panel_2.PerformLayout();
            this.panel_hwp_2.ResumeLayout(false);
            this.panel_hwp_1.ResumeLayout(false);
            this.tabPage_Word.ResumeLayout(false);
            this.tabPage_Word.PerformLayout();
            this.panel_hword_1.ResumeLayout(false);
            this.panel_hword_1.PerformLayout();
            this.tabPage_Cell.ResumeLayout(false);
            this.tabPage_Cell.PerformLayout();
            this.panel_cell_2.ResumeLayout(false);
            this.panel_cell_2.PerformLayout();
            this.panel_cell_3.ResumeLayout(false);
            this.panel_cell_1.ResumeLayout(false);
            this.panel_cell_bigCell.ResumeLayout(false);
            this.tabPage_Show.ResumeLayout(false);
            this.tabPage_Show.PerformLayout();
            this.panel_show_1.ResumeLayout(false);
            this.panel_show_1.PerformLayout();
            this.tabPage_Security.ResumeLayout(false);
            this.tabPage_Security.PerformLayout();
            this.panel_security_1.ResumeLayout(false);
            this.panel_security_1.PerformLayout();
            this.tabPage_Theme.ResumeLayout(false);
            this.tabPage_Theme.PerformLayout();
            this.panel_theme_2.ResumeLayout(false);
            this.panel_theme_2.PerformLayout();
            this.panel_theme_1.ResumeLayout(false);
            this.panel_theme_1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_theme_1)).EndInit();
            this.tabPage_Association.ResumeLayout(false);
            this.tabPage_Association.PerformLayout();
            this.panel_association_1.ResumeLayout(false);
            this.panel_association_1.PerformLayout();
            this.tabPage_Update.ResumeLayout(false);
            this.tabPage_Update.PerformLayout();
            this.panel_update_13.ResumeLayout(false);
            this.panel_update_13.PerformLayout();
            this.panel_update_method.ResumeLayout(false);
            this.panel_update_method.PerformLayout();
            this.panel_update_8.ResumeLayout(false);
            this.panel_update_8.PerformLayout();
            this.panel_update_6.ResumeLayout(false);
            this.panel_update_6.PerformLayout();
            this.panel_update_11.ResumeLayout(false);
            this.panel_update_11.PerformLayout();
            this.panel_update_10.ResumeLayout(false);
            this.panel_update_10.PerformLayout();
            this.panel_update_9.ResumeLayout(false);
            this.panel_update_2.ResumeLayout(false);
            this.panel_update_2.PerformLayout();
            this.panel_update_3.ResumeLayout(false);
            this.panel_update_3.PerformLayout();
            this.panel_update_4.ResumeLayout(false);
            this.panel_update_4.PerformLayout();
            this.panel_update_5.ResumeLayout(false);
            this.panel_update_5.PerformLayout();
            this.panel_update_12.ResumeLayout(false);
            this.panel_update_12.PerformLayout();
            this.panel_update_7.ResumeLayout(false);
            this.panel_update_7.PerformLayout();
            this.panel_update_1.ResumeLayout(false);
            this.tabPage_Language.ResumeLayout(false);
            this.tabPage_Language.PerformLayout();
            this.panel_language_2.ResumeLayout(false);
            this.panel_language_2.PerformLayout();
            this.panel_language_1.ResumeLayout(false);
            this.panel_language_1.PerformLayout();
            this.tabPage_advanced.ResumeLayout(false);
            this.tabPage_advanced.PerformLayout();
            this.panel_advanced_1.ResumeLayout(false);
            this.panel_advanced_1.PerformLayout();
            this.panel_Start.ResumeLayout(false);
            this.panel_Start.PerformLayout();
            this.panel_Start_2.ResumeLayout(false);
            this.panel_Start_2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Start_2)).EndInit();
            this.panel_Start_1.ResumeLayout(false);
            this.panel_Start_1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_Start_1)).EndInit();
            this.panel_Finish_1.ResumeLayout(false);
            this.Panel_top.ResumeLayout(false);
            this.Panel_top.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.img_title_1)).EndInit();
            this.panel_TabControl.ResumeLayout(false);
            this.panel_Main.ResumeLayout(false);
            this.panel_Main.PerformLayout();
            this.panel_buttons.ResumeLayout(false);
            this.panel_buttons.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage_Main;
        private System.Windows.Forms.Panel panel_main_3;
        private System.Windows.Forms.FlowLayoutPanel panel_main_2;
        private System.Windows.Forms.PictureBox img_main_2;
        private System.Windows.Forms.Label str_main_4;
        private System.Windows.Forms.Label str_main_5;
        private System.Windows.Forms.FlowLayoutPanel panel_main_1;
        private System.Windows.Forms.PictureBox img_main_1;
        private System.Windows.Forms.Label str_main_2;
        private System.Windows.Forms.Label str_main_3;
        private System.Windows.Forms.Label str_main_1;
        private System.Windows.Forms.TabPage tabPage_Hwp;
        private System.Windows.Forms.FlowLayoutPanel hwp_panel_2;
        private System.Windows.Forms.Label str_hwp_1;
        private System.Windows.Forms.Label str_hwp_3;
        private System.Windows.Forms.FlowLayoutPanel panel_hwp_2;
        private System.Windows.Forms.FlowLayoutPanel panel_hwp_1;
        private System.Windows.Forms.Label str_hwp_path;
        private System.Windows.Forms.Button btn_hwp_1;
        private System.Windows.Forms.Label str_hwp_5;
        private System.Windows.Forms.Label str_hwp_4;
        private System.Windows.Forms.CheckBox chk_hwp_2;
        private System.Windows.Forms.CheckBox chk_hwp_3;
        private System.Windows.Forms.CheckBox chk_hwp_4;
        private System.Windows.Forms.TabPage tabPage_Word;
        private System.Windows.Forms.FlowLayoutPanel panel_hword_1;
        private System.Windows.Forms.Label str_hword_1;
        private System.Windows.Forms.Label str_hword_2;
        private System.Windows.Forms.CheckBox chk_hword_1;
        private System.Windows.Forms.CheckBox chk_hword_2;
        private System.Windows.Forms.TabPage tabPage_Cell;
        private System.Windows.Forms.FlowLayoutPanel panel_cell_2;
        private System.Windows.Forms.Label str_cell_1;
        private System.Windows.Forms.Label str_cell_2;
        private System.Windows.Forms.FlowLayoutPanel panel_cell_3;
        private System.Windows.Forms.FlowLayoutPanel panel_cell_1;
        private System.Windows.Forms.Label str_cell_path;
        private System.Windows.Forms.Button btn_cell_1;
        private System.Windows.Forms.Label str_cell_3;
        private System.Windows.Forms.Label str_cell_4;
        private System.Windows.Forms.CheckBox chk_cell_1;
        private System.Windows.Forms.CheckBox chk_cell_2;
        private System.Windows.Forms.Label str_cell_5;
        private System.Windows.Forms.FlowLayoutPanel panel_cell_bigCell;
        private System.Windows.Forms.Button button_cellax_activate;
        private System.Windows.Forms.Button button_cellax_deactivate;
        private System.Windows.Forms.TabPage tabPage_Show;
        private System.Windows.Forms.FlowLayoutPanel panel_show_1;
        private System.Windows.Forms.Label str_show_1;
        private System.Windows.Forms.Label str_show_2;
        private System.Windows.Forms.CheckBox chk_show_1;
        private System.Windows.Forms.CheckBox chk_show_2;
        private System.Windows.Forms.TabPage tabPage_Security;
        private System.Windows.Forms.FlowLayoutPanel panel_security_1;
        private System.Windows.Forms.Label str_security_1;
        private System.Windows.Forms.CheckBox chk_security_1;
        private System.Windows.Forms.Label str_security_2;
        private System.Windows.Forms.CheckBox chk_security_2;
        private System.Windows.Forms.Label str_security_3;
        private System.Windows.Forms.TabPage tabPage_Theme;
        private System.Windows.Forms.FlowLayoutPanel panel_theme_2;
        private System.Windows.Forms.FlowLayoutPanel panel_theme_1;
        private System.Windows.Forms.Label str_theme_1;
        private System.Windows.Forms.ComboBox comboBox_theme_1;
        private System.Windows.Forms.Label str_theme_2;
        private System.Windows.Forms.PictureBox img_theme_1;
        private System.Windows.Forms.Label str_theme_3;
        private System.Windows.Forms.TabPage tabPage_Association;
        private System.Windows.Forms.FlowLayoutPanel panel_association_1;
        private System.Windows.Forms.Label str_association_1;
        private System.Windows.Forms.Label str_association_2;
        private System.Windows.Forms.ComboBox comboBox_association_1;
        private System.Windows.Forms.Label str_association_3;
        private System.Windows.Forms.TreeView tree_association_1;
        private System.Windows.Forms.TabPage tabPage_Update;
        private System.Windows.Forms.FlowLayoutPanel panel_update_13;
        private System.Windows.Forms.Label str_update_1;
        private System.Windows.Forms.FlowLayoutPanel panel_update_method;
        private System.Windows.Forms.RadioButton radio_update_1;
        private System.Windows.Forms.FlowLayoutPanel panel_update_8;
        private System.Windows.Forms.Label str_update_8;
        private System.Windows.Forms.Panel panel_update_6;
        private System.Windows.Forms.TextBox textBox_URL;
        private System.Windows.Forms.RadioButton radio_update_2;
        private System.Windows.Forms.FlowLayoutPanel panel_update_11;
        private System.Windows.Forms.FlowLayoutPanel panel_update_10;
        private System.Windows.Forms.Label str_update_2;
        private System.Windows.Forms.Label str_update_3;
        private System.Windows.Forms.Label str_update_4;
        private System.Windows.Forms.Label str_update_5;
        private System.Windows.Forms.FlowLayoutPanel panel_update_9;
        private System.Windows.Forms.Panel panel_update_2;
        private System.Windows.Forms.TextBox textBox_Address;
        private System.Windows.Forms.Panel panel_update_3;
        private System.Windows.Forms.TextBox textBox_Id;
        private System.Windows.Forms.Panel panel_update_4;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Panel panel_update_5;
        private System.Windows.Forms.TextBox textBox_Cab_Password;
        private System.Windows.Forms.Label str_update_6;
        private System.Windows.Forms.FlowLayoutPanel panel_update_12;
        private System.Windows.Forms.RadioButton radio_update_3;
        private System.Windows.Forms.RadioButton radio_update_4;
        private System.Windows.Forms.FlowLayoutPanel panel_update_7;
        private System.Windows.Forms.Label str_Update_7;
        private System.Windows.Forms.Panel panel_update_1;
        private System.Windows.Forms.Label str_update_path;
        private System.Windows.Forms.Button btn_update_1;
        private System.Windows.Forms.Panel panel_update_width;
        private System.Windows.Forms.TabPage tabPage_Language;
        private System.Windows.Forms.FlowLayoutPanel panel_language_2;
        private System.Windows.Forms.Label str_Language_1;
        private System.Windows.Forms.FlowLayoutPanel panel_language_1;
        private System.Windows.Forms.Label str_Language_2;
        private System.Windows.Forms.ComboBox comboBox_language_1;
        private System.Windows.Forms.TabPage tabPage_advanced;
        private System.Windows.Forms.FlowLayoutPanel panel_advanced_1;
        private System.Windows.Forms.Label str_advanced_1;
        private System.Windows.Forms.Label str_advanced_2;
        private System.Windows.Forms.CheckBox chk_advanced_1;
        private System.Windows.Forms.Label str_advanced_3;
        private System.Windows.Forms.Button button_Ok;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Panel panel_Start;
        private System.Windows.Forms.Panel panel_Start_3;
        private System.Windows.Forms.FlowLayoutPanel panel_Start_2;
        private System.Windows.Forms.PictureBox img_Start_2;
        private System.Windows.Forms.Label str_Start_4;
        private System.Windows.Forms.Label str_Start_5;
        private System.Windows.Forms.FlowLayoutPanel panel_Start_1;
        private System.Windows.Forms.PictureBox img_Start_1;
        private System.Windows.Forms.Label str_Start_2;
        private System.Windows.Forms.Label str_Start_3;
        private System.Windows.Forms.Label str_Start_1;
        private System.Windows.Forms.Panel panel_Finish_1;
        private System.Windows.Forms.Label str_Finish_3;
        private System.Windows.Forms.Label str_Finish_2;
        private System.Windows.Forms.Label str_Finish_1;
        private System.Windows.Forms.Button button_Finish;
        private System.Windows.Forms.Panel Panel_top;
        private System.Windows.Forms.Button button_Exit;
        private System.Windows.Forms.PictureBox img_title_1;
        private System.Windows.Forms.Label str_Title;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser_hwp;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser_cell;
        private System.Windows.Forms.FolderBrowserDialog folderBrowser_update;
        private System.Windows.Forms.Panel panel_TabControl;
        private System.Windows.Forms.Panel panel_Finish_2;
        private System.Windows.Forms.Panel panel_Main;
        private System.Windows.Forms.FlowLayoutPanel panel_buttons;
    }
}
