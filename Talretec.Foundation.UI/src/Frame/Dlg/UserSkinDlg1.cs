/*
 * Drives a skin-editing dialog: the user picks a built-in or user skin, edits its colours through
 * colour buttons, chooses a toolbox background image, and previews or saves the result.
 * OnInitDialog fills the skin combo and builds the resourceKey table, which pairs each resource
 * key with the colour button that edits it, then fills the buttons from the live skin dictionary.
 * SetColorButtons reads colours from a dictionary into the buttons, and SetResourceDic writes them
 * back. ChangedDic compares the buttons with originDic so that an edited built-in skin must be
 * saved under a new name. The combo applies skins live, so Cancel and close switch back to
 * originSkinName.
 */
namespace Talretec.Frame.Dlg
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Input;
    using System.Windows.Markup;
    
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;

    using Microsoft.Win32;

    using System.Xml;
    using System.IO;
    using DictionaryColor = System.Windows.Media.Color;
    #endregion

    /// <summary>
    /// Sealed dialog whose layout comes from the file named in the base constructor call. Every
    /// control field is looked up by ID in OnInitDialog and stays null until then.
    /// </summary>
    public sealed class UserSkinDlg1 : Dialog
    {
        #region Private fields

        /// <summary>
        /// Skin that Cancel and close switch back to. OnOK sets it to the saved skin before
        /// base.OnOK, so a later OnClosed reapplies the saved skin rather than the one the dialog
        /// opened with.
        /// </summary>
        private string originSkinName;
        private string previousSkinName;

        private Talretec.Controls.Widgets.Button skinAdd;
        private Combo skinNameCombo;
        private Edit imageFileName;
        private Label previewImage;
        private Talretec.Controls.Widgets.ColorButton titleBarBgColor;
        private Talretec.Controls.Widgets.ColorButton titleBarTextColor;
        private Talretec.Controls.Widgets.ColorButton titleBarIconColor;
        private Talretec.Controls.Widgets.ColorButton menuItemBgColor;
        private Talretec.Controls.Widgets.ColorButton menuItemHoverBgColor;
        private Talretec.Controls.Widgets.ColorButton menuItemSelectedBgColor;
        private Talretec.Controls.Widgets.ColorButton menuItemTextColor;
        private Talretec.Controls.Widgets.ColorButton menuItemHoverTextColor;
        private Talretec.Controls.Widgets.ColorButton menuItemSelectedTextColor;
        private Talretec.Controls.Widgets.ColorButton documentBgColor;
        private Talretec.Controls.Widgets.ColorButton toolBoxBgColor;

        /// <summary>
        /// Colour pickers found under IDs IDC_ColorPicker1 to 6. They are kept so UnregisterEvent
        /// can detach the handler that OnInitDialog attached.
        /// </summary>
        private List<ColorPicker> colorPickers = new List<ColorPicker>();
        /// <summary>
        /// Buttons IDC_FillEmpty1 and 2, kept for the same reason as colorPickers.
        /// </summary>
        private List<Talretec.Controls.Widgets.Button> emptyButtons = new List<Talretec.Controls.Widgets.Button>();
        private DialogButton applyBtn;
        private Talretec.Controls.Widgets.Button defaultColor;
        private Talretec.Controls.Widgets.Button insertPicture;
        /// <summary>
        /// Working dictionary for the selected skin. OnOK writes the button colours into it and
        /// passes it to SkinToXml. MakeResourceDic loads it, giving an empty dictionary for the
        /// default skin path and null for a missing file.
        /// </summary>
        private ResourceDictionary previousSkinDic = new ResourceDictionary();
        /// <summary>
        /// Snapshot of the selected skin from SkinManager.CreateResourceDic. OnCheckValidateValue
        /// compares the buttons against it through ChangedDic to tell whether a built-in skin was
        /// edited.
        /// </summary>
        private ResourceDictionary originDic = new ResourceDictionary();
        /// <summary>
        /// Table of SkinSet entries in add order, each holding key, kind, colour button and IsSub
        /// flag. Entries with IsSub true are written on save but are never read back into buttons
        /// or compared. One button can therefore drive several keys while being read from just one.
        /// </summary>
        private List<SkinSet> resourceKey = new List<SkinSet>();
        /// <summary>
        /// Guards Dispose so its body runs at most once.
        /// </summary>
        bool disposed = false;
        #endregion
        #region Construction/Destruction

        /// <summary>
        /// Records the current skin name from PathManager before any control exists.
        /// </summary>
        public UserSkinDlg1(Engine engine) : base(engine, "common_userskin_dlg.xml")
        {
            this.originSkinName = engine.PathManager.SkinName;
            this.previousSkinName = engine.PathManager.SkinName;
        }
        /// <summary>
        /// UnregisterEvent walks colorPickers and emptyButtons, so it must run before those lists
        /// are set to null. Otherwise the picker and fill-empty handlers would stay attached. The
        /// disposed flag is set only after base.Dispose returns.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                this.UnregisterEvent();
                this.colorPickers = null;
                this.emptyButtons = null;
                this.previousSkinDic = null;
                this.originDic = null;
                this.resourceKey = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }
        /// <summary>
        /// Detaches every handler that OnInitDialog attaches. The null checks let it run even when
        /// the two lists have already been cleared to null.
        /// </summary>
        private void UnregisterEvent()
        {
            applyBtn.Commanding -= ApplyBtn_Commanding;
            defaultColor.Commanding -= defaultColor_Commanding;
            imageFileName.Commanding -= imageFileName_Commanding;
            insertPicture.Commanding -= insertPicture_Commanding;
            skinNameCombo.Commanding -= skinNameCombo_Commanding;
            skinAdd.Commanding -= skinAdd_Commanding;
            if (this.colorPickers != null)
            {
                foreach (ColorPicker colorPicker in this.colorPickers)
                {
                    colorPicker.CurrentColorChanged -= colorPicker_CurrentColorChanged;
                }
            }
            if (this.emptyButtons != null)
            {
                foreach (Talretec.Controls.Widgets.Button emptyButton in this.emptyButtons)
                {
                    emptyButton.Commanding -= emptyButton_Commanding;
                }
            }
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Order matters here. The combo must be filled and selected before originDic and
        /// previousSkinDic are read from the current skin path. resourceKey must be complete before
        /// the final SetColorButtons call reads from it.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            applyBtn = Find("IDC_Apply", true) as DialogButton;
            applyBtn.Commanding += ApplyBtn_Commanding;

            defaultColor = Find("IDC_DefaulColor", true) as Talretec.Controls.Widgets.Button;
            defaultColor.Commanding += defaultColor_Commanding;

            imageFileName = Find("IDC_ImageFieName", true) as Edit;
            imageFileName.Commanding += imageFileName_Commanding;

            previewImage = Find("IDC_PreviewImage", true) as Label;
            insertPicture = Find("IDC_InsertPictureDlg", true) as Talretec.Controls.Widgets.Button;
            insertPicture.Commanding += insertPicture_Commanding;

            skinNameCombo = (Combo)this.Find("IDC_SkinName", true);
            if (skinNameCombo != null)
            {
                // Built-in skins from the executable folder come first, then user skins from the
                // application-data folder. Each item's caption is the file name without extension.
                // Its DirType later picks the file path lookup and decides whether saving needs a
                // new name.
                foreach (string skinXamlFile in this.Engine.PathManager.GetSkinNames())
                {
                    skinNameCombo.AddItem(new SkinFileData(Path.GetFileNameWithoutExtension(skinXamlFile), DirType.ExeDir));
                }

                foreach (string skinXamlFile in this.Engine.PathManager.GetAppDataUserSkinNames())
                {
                    skinNameCombo.AddItem(new SkinFileData(Path.GetFileNameWithoutExtension(skinXamlFile), DirType.AppDataDir));
                }
                // When the current skin name is not in the list, GetItemIndex gives -1. The
                // default skin is then selected and also applied live, so the frame matches the
                // combo.
                skinNameCombo.SelectedIndex= skinNameCombo.GetItemIndex(this.Engine.PathManager.SkinName);
                if (skinNameCombo.SelectedIndex == -1)
                {
                    skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(PathManager.DefaultSkinName);
                    this.Engine.FrameSite.ChangeSkin(PathManager.DefaultSkinName);
                }
                // The handler is attached only after the initial selection is set, so setting
                // SelectedIndex above does not run it.
                skinNameCombo.Commanding += skinNameCombo_Commanding;
                
                originDic = this.Engine.SkinManager.CreateResourceDic(this.Engine.PathManager.SkinXamlPath);
            }
            // Reads the current skin's file into the working dictionary. The default skin path
            // yields a new empty dictionary instead of a parsed one.
            previousSkinDic = MakeResourceDic(this.Engine.PathManager.SkinXamlPath, previousSkinDic);

            skinAdd = this.Find("IDC_SkinAdd", true) as Talretec.Controls.Widgets.Button;
            skinAdd.Commanding += skinAdd_Commanding;

            titleBarBgColor = Find("IDC_TitleBarColor", true) as Talretec.Controls.Widgets.ColorButton;
            titleBarTextColor = Find("IDC_TitleBarTextColor", true) as Talretec.Controls.Widgets.ColorButton;
            titleBarIconColor = Find("IDC_TitleBarIconColor", true) as Talretec.Controls.Widgets.ColorButton;
            // Each SkinSet lists key, kind, button and IsSub. For example, titleBarTextColor is
            // read from and written to "_FrameWindow.TitleBar.Text.Default", and is also written
            // to "_SearchCombo.Text.Default" through the sub entry below.
            resourceKey.Add(new SkinSet("_FrameWindow.Background.Default", KeyType.brush, titleBarBgColor, false));
            resourceKey.Add(new SkinSet("_FrameWindow.TitleBar.Text.Default", KeyType.brush, titleBarTextColor, false));
            resourceKey.Add(new SkinSet("_TitleBar.Icon.Default", KeyType.brush, titleBarIconColor, false));
            resourceKey.Add(new SkinSet("_SearchCombo.Text.Default", KeyType.brush, titleBarTextColor, true));
            resourceKey.Add(new SkinSet("_SearchCombo.Border.Default", KeyType.brush, titleBarIconColor, true));

            menuItemBgColor = Find("IDC_MenuItemBg", true) as Talretec.Controls.Widgets.ColorButton;
            menuItemHoverBgColor = Find("IDC_MenuItemHoverBg", true) as Talretec.Controls.Widgets.ColorButton;
            menuItemSelectedBgColor = Find("IDC_MenuItemSelectedBg", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Default", KeyType.brush, menuItemBgColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Hover", KeyType.brush, menuItemHoverBgColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Background.Checked", KeyType.brush, menuItemSelectedBgColor, false));

            // These buttons are kept only in local variables. After this method they are reachable
            // only through their resourceKey entries.
            Talretec.Controls.Widgets.ColorButton menuItemBorderColor = Find("IDC_MenuItemBorder", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton menuItemHoverBorderColor = Find("IDC_MenuItemHoverBorder", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton menuItemSelectedBorderColor = Find("IDC_MenuItemSelectedBorder", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Default", KeyType.brush, menuItemBorderColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Hover", KeyType.brush, menuItemHoverBorderColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Checked", KeyType.brush, menuItemSelectedBorderColor, false));

            menuItemTextColor = Find("IDC_MenuItemText", true) as Talretec.Controls.Widgets.ColorButton;
            menuItemHoverTextColor = Find("IDC_MenuItemHoverText", true) as Talretec.Controls.Widgets.ColorButton;
            menuItemSelectedTextColor = Find("IDC_MenuItemSelectedText", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_MenuBarItem.Icon.Default", KeyType.brush, menuItemTextColor, true));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Default", KeyType.brush, menuItemTextColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Hover", KeyType.brush, menuItemHoverTextColor, false));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Checked", KeyType.brush, menuItemSelectedTextColor, false));

            Talretec.Controls.Widgets.ColorButton titleLineColor = Find("IDC_TitleFrameLine", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_MenuBar.Tab.Border.Default", KeyType.brush, titleLineColor, false));

            Talretec.Controls.Widgets.ColorButton frameInLineColor = Find("IDC_FrameInLine", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_ToolBox.Border.Default1", KeyType.brush, frameInLineColor, false));
            
            toolBoxBgColor = Find("IDC_ToolBoxColor", true) as Talretec.Controls.Widgets.ColorButton;
            // toolBoxBgColor is read only from "_ToolBar.Background.Default", its one non-sub
            // entry. On save its colour is written to all seven of its keys.
            resourceKey.Add(new SkinSet("_ToolBox.Border.Default2", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_MenuBar.Tab.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_ToolBox.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_ToolBar.Background.Default", KeyType.brush, toolBoxBgColor, false));
            resourceKey.Add(new SkinSet("_FrameWidow.Resize.Background", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_StatusBar.Background.Default", KeyType.brush, toolBoxBgColor, true));
            resourceKey.Add(new SkinSet("_Workspace.Panel.Background.Default", KeyType.brush, toolBoxBgColor, true));
            
            Talretec.Controls.Widgets.ColorButton controlBgColor = Find("IDC_ControlBg", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlHoverBgColor = Find("IDC_ControlHoverBg", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlPushBgColor = Find("IDC_ControlPushBg", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlSelectedBgColor = Find("IDC_ControlSelectedBg", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_Button.Background.Default", KeyType.brush, controlBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.HOver", KeyType.brush, controlHoverBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.Push", KeyType.brush, controlPushBgColor, false));
            resourceKey.Add(new SkinSet("Control.Background.Checked", KeyType.brush, controlSelectedBgColor, false));

            Talretec.Controls.Widgets.ColorButton controlBorderColor = Find("IDC_ControlBorder", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlBorderHoverColor = Find("IDC_ControlBorderHover", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlBorderFocusColor = Find("IDC_ControlBorderFocus", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_ToolBoxGallery.Border.Default", KeyType.brush, controlBorderColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Default", KeyType.brush, controlBorderColor, false));
            resourceKey.Add(new SkinSet("Control.Border.HOver", KeyType.brush, controlBorderHoverColor, false));
            resourceKey.Add(new SkinSet("Control.Border.Push", KeyType.brush, controlBorderHoverColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Checked", KeyType.brush, controlBorderHoverColor, true));
            resourceKey.Add(new SkinSet("Control.Border.Focus", KeyType.brush, controlBorderFocusColor, false));

            Talretec.Controls.Widgets.ColorButton controlTextColor = Find("IDC_ControlText", true) as Talretec.Controls.Widgets.ColorButton;
            Talretec.Controls.Widgets.ColorButton controlTextHoverColor = Find("IDC_ControlTextHover", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("Control.Icon.Default", KeyType.brush, controlTextColor, true));
            resourceKey.Add(new SkinSet("Control.Icon.HOver", KeyType.brush, controlTextHoverColor, true));
            resourceKey.Add(new SkinSet("Control.Text.Default", KeyType.brush, controlTextColor, false));
            resourceKey.Add(new SkinSet("Control.Text.Default2", KeyType.brush, controlTextColor, true));
            resourceKey.Add(new SkinSet("Control.Text.HOver", KeyType.brush, controlTextHoverColor, false));
            resourceKey.Add(new SkinSet("Control.Text.Push", KeyType.brush, controlTextHoverColor, true));
            resourceKey.Add(new SkinSet("Control.Text.Checked", KeyType.brush, controlTextHoverColor, true));

            Talretec.Controls.Widgets.ColorButton separator = Find("IDC_Separator", true) as Talretec.Controls.Widgets.ColorButton;
            // This entry has no button. SetResourceDic therefore always writes a transparent white
            // brush for it, and SetColorButtons skips it because it is a sub entry.
            resourceKey.Add(new SkinSet("_Separator.Border.Default2", KeyType.brush, null, true));
            resourceKey.Add(new SkinSet("_Separator.Border.Default", KeyType.brush, separator, false));

            Talretec.Controls.Widgets.ColorButton titleSeparator = Find("IDC_TitleSeparator", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_Separator.Border.Default.TitleBar", KeyType.brush, titleSeparator, false));

            Talretec.Controls.Widgets.ColorButton workspaceTitleTextColor = Find("IDC_WorkspaceTitleText", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("_Workspace.Title.Text.Default", KeyType.brush, workspaceTitleTextColor, false));

            documentBgColor = Find("IDC_DocumentBackgroundColor", true) as Talretec.Controls.Widgets.ColorButton;
            resourceKey.Add(new SkinSet("Document.Background.Default", KeyType.brush, documentBgColor, false));
            
            // The list is emptied first, and only pickers actually found by ID are kept and
            // hooked. A missing ID is skipped.
            this.colorPickers.Clear();
            for (int i = 1, count = 6; i <= count; ++i)
            {
                ColorPicker colorPicker = this.Find("IDC_ColorPicker" + i.ToString(), true) as ColorPicker;
                if (colorPicker != null)
                {
                    this.colorPickers.Add(colorPicker);
                    colorPicker.CurrentColorChanged += new EventHandler(this.colorPicker_CurrentColorChanged);
                }
            }

            this.emptyButtons.Clear();
            // Looks up IDC_FillEmpty1 and IDC_FillEmpty2 and hooks each one to
            // emptyButton_Commanding.
            for (int i = 1, count = 2; i <= count; ++i)
            {
                Talretec.Controls.Widgets.Button emptyButton = this.Find("IDC_FillEmpty" + i.ToString(), true) as Talretec.Controls.Widgets.Button;
                if (this.emptyButtons != null)
                {
                    this.emptyButtons.Add(emptyButton);
                    emptyButton.Commanding += new EventHandler(this.emptyButton_Commanding);
                }
            }
            // Buttons start from the live SkinManager dictionary rather than from previousSkinDic.
            SetColorButtons(this.Engine.SkinManager.Dic);
        }
        /// <summary>
        /// Reloads the preview from the typed path. Empty text leaves the current preview as it is.
        /// </summary>
        void imageFileName_Commanding(object sender, EventArgs e)
        {
            if (imageFileName.Text != "")
            {
                previewImage.Image = new Talretec.Controls.Image(this.Engine, imageFileName.Text);
            }
        }
        /// <summary>
        /// Lets the user pick a jpg, jpeg or png file. Only a confirmed choice updates both the
        /// path box and the preview. A cancelled dialog changes neither.
        /// </summary>
        void insertPicture_Commanding(object sender, EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.DefaultExt = ".png";
            dialog.Filter = "Image File(*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png|JPG(*.jpg;*.jpeg)|*.jpg;*.jpeg|PNG(*.png)|*.png";
            bool? result = dialog.ShowDialog();

            if (result == true)
            {
                imageFileName.Text = dialog.FileName;
                previewImage.Image = new Talretec.Controls.Image(this.Engine, dialog.FileName);
            }
        }

        /// <summary>
        /// Encodes the bitmap as a single-frame PNG. FileMode.Create replaces any existing file at
        /// the path.
        /// </summary>
        public void SaveImageToFile(BitmapSource image, string filePath)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.Create))
            {
                BitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(image));
                encoder.Save(stream);
            }

        }
        /// <summary>
        /// Returns false when the combo is missing or has no text. A user skin, or an unedited
        /// built-in skin, passes straight through. An edited built-in skin passes only after the
        /// user gives a new name.
        /// </summary>
        protected override bool OnCheckValidateValue()
        {
            if(skinNameCombo != null && skinNameCombo.Text != null)
            {
                // Built-in skins live in the executable folder. Edits to one must go to a new user
                // skin, so the AddSkinDlg prompt shows the IDS_NotSaveName text.
                if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType == DirType.ExeDir && ChangedDic(originDic))
                {
                    AddSkinDlg addSkinDlg = new AddSkinDlg(this.Engine);
                    addSkinDlg.SetOwner(this);
                    addSkinDlg.FileNameCombo = skinNameCombo;
                    addSkinDlg.ExplainText = this.Engine.StringManager.GetString("IDS_NotSaveName");
                    bool? result = addSkinDlg.ShowDialog();
                    if (result == true)
                    {
                        // The new name is added as a user skin and selected, so OnOK then saves
                        // under that name in the application-data folder.
                        skinNameCombo.AddItem(new SkinFileData(addSkinDlg.FileName, DirType.AppDataDir));
                        skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(addSkinDlg.FileName);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Steps run in order. First the buttons are written into previousSkinDic and saved as XAML
        /// under the combo text. Then that name becomes the current skin and the preview is saved
        /// as toolbox_background.png in the skin image folder. Finally the saved skin is applied
        /// live and flagged as changed.
        /// </summary>
        protected override void OnOK()
        {
            SetResourceDic(previousSkinDic);     
            this.Engine.SkinManager.SkinToXml(skinNameCombo.Text, previousSkinDic);
            this.Engine.PathManager.SkinName = skinNameCombo.Text;
            if (previewImage.Image != null)
            {
                // A preview is saved only when an image is set. Without one, no background file is
                // written.
                previewImage.Image.SavePng(this.Engine.PathManager.SkinImagePath + "\\toolbox_background.png");
            }
            this.Engine.FrameSite.ChangeSkin(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            this.Engine.SkinManager.IsSkinChanged = true;
            // Must precede base.OnOK, so any later OnClosed reapplies this skin instead of the one
            // the dialog opened with.
            this.originSkinName = ((SkinFileData)skinNameCombo.GetSelectedItem()).Caption;
            base.OnOK();
        }

        /// <summary>
        /// Switching skins in the combo applies them live, so Cancel reapplies the skin recorded in
        /// originSkinName.
        /// </summary>
        protected override void OnCancel()
        {
            this.Engine.FrameSite.ChangeSkin(this.originSkinName);
            base.OnCancel();
        }
        /// <summary>
        /// Same revert as OnCancel, for any other way of closing the dialog.
        /// </summary>
        protected override void OnClosed()
        {
            this.Engine.FrameSite.ChangeSkin(this.originSkinName);
            base.OnClosed();
        }
        /// <summary>
        /// Previews the edits live without writing a skin file. It builds a dictionary from the
        /// default skin XAML, merges the skin XAML code into it and installs it in SkinManager.
        /// UpdateDic then layers a dictionary holding the current button colours and image on top.
        /// Finally the skin is reapplied and the current frame activated.
        /// </summary>
        private void ApplyBtn_Commanding(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            this.Engine.SkinManager.CreateSkinXamlFile(doc, nsMgr, this.Engine.PathManager.DefaultSkinXamlPath);
            ResourceDictionary dic = this.Engine.SkinManager.XmlToDic(doc);
            this.Engine.SkinManager.MergedSkinXamlCode(dic);
            this.Engine.SkinManager.SetDic(dic);
            UpdateDic(doc, nsMgr);
            this.Engine.FrameSite.ChangeSkin(null);
            this.Engine.FrameSite.CurrentFrame.Activate();
            
        }
        /// <summary>
        /// Asks for a new skin name, then adds it as a user skin and selects it. After a confirmed
        /// name, both the add button and the combo are disabled.
        /// </summary>
        private void skinAdd_Commanding(object sender, EventArgs e)
        {
            AddSkinDlg addSkinDlg = new AddSkinDlg(this.Engine);
            addSkinDlg.SetOwner(this);
            addSkinDlg.FileNameCombo = skinNameCombo;
            bool? result = addSkinDlg.ShowDialog();
            if (result == true)
            {
                skinNameCombo.AddItem(new SkinFileData(addSkinDlg.FileName, DirType.AppDataDir));
                skinNameCombo.SelectedIndex = skinNameCombo.GetItemIndex(addSkinDlg.FileName);
                skinAdd.IsEnabled = false;
                skinNameCombo.IsEnabled = false;
            }
        }
        /// <summary>
        /// Builds the XAML path from the user skin folder or the built-in folder according to the
        /// item's DirType. It then applies that skin live, reloads the working and snapshot
        /// dictionaries from the file, and reads the buttons back from SkinManager.Dic.
        /// </summary>
        private void skinNameCombo_Commanding(object sender, EventArgs e)
        {

            string xamlFilePath = "";
            if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType == DirType.AppDataDir)
            {
                xamlFilePath = this.Engine.PathManager.GetUserSkinFilePath(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            }
            else
            {
                xamlFilePath = this.Engine.PathManager.GetSkinFilePath(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            }
            this.Engine.FrameSite.ChangeSkin(((SkinFileData)skinNameCombo.GetSelectedItem()).Caption);
            // If the file fails to load or parse, MakeResourceDic returns the dictionary it was
            // given, so the previous working dictionary is kept. A missing file yields null
            // instead.
            previousSkinDic = MakeResourceDic(xamlFilePath, previousSkinDic);
            // Clears the image carried over from the previous skin. SetColorButtons refills the
            // preview if the new dictionary holds an "ImageBrush.ToolBoxImage" entry.
            previewImage.Image = null;
            imageFileName.Text = "";
            originDic = this.Engine.SkinManager.CreateResourceDic(xamlFilePath);
            SetColorButtons(this.Engine.SkinManager.Dic);
        }
        /// <summary>
        /// Resets the buttons to the default colours read from the default skin; the working
        /// dictionary takes them from the buttons on OK. Buttons whose key the default skin does
        /// not hold keep their colour. If parsing fails, the buttons are left unchanged.
        /// </summary>
        private void defaultColor_Commanding(object sender, EventArgs e)
        {
            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            this.Engine.SkinManager.CreateSkinXamlFile(doc, nsMgr, this.Engine.PathManager.DefaultSkinXamlPath);
            ResourceDictionary skinDic = null;
            try
            {
                skinDic = XamlReader.Parse(doc.InnerXml) as ResourceDictionary;
            }
            catch(Exception)
            {
                return;
            }
            // An empty dictionary has none of the table's keys, so no button changes in that case.
            if (skinDic == null)
            {
                skinDic = new ResourceDictionary();
            }
            // The reset is skipped when previousSkinDic is null, which happens when the selected
            // skin's file was missing.
            if (previousSkinDic != null)
            {
                SetColorButtons(skinDic);
            }
        }
        /// <summary>
        /// Returns a new empty dictionary for the default skin path, and null when a different path
        /// has no file. Otherwise it returns the parsed dictionary. If loading or parsing throws,
        /// the resourceDic argument comes back unchanged. A parse result that is not a
        /// ResourceDictionary becomes null through the as cast.
        /// </summary>
        private ResourceDictionary MakeResourceDic(string xamlFilePath, ResourceDictionary resourceDic)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external resources referenced by the file.
            doc.XmlResolver = null;
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            if (!xamlFilePath.Equals(this.Engine.PathManager.DefaultSkinXamlPath))
            {
                try
                {
                    if (!File.Exists(xamlFilePath))
                    {
                        return null;
                    }
                    // The file is loaded as XML first, and its text is then parsed as XAML.
                    doc.Load(xamlFilePath);
                    resourceDic = XamlReader.Parse(doc.InnerXml) as ResourceDictionary;

                }
                catch (Exception)
                {
                }
            }
            else
            {
                resourceDic = new ResourceDictionary();
            }
            return resourceDic;
        }
        /// <summary>
        /// A picker sits two levels inside its ColorButton. Its new colour is copied to that button
        /// only when the grandparent really is a ColorButton.
        /// </summary>
        private void colorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;
            if (colorPicker.Parent != null && colorPicker.Parent.Parent is Talretec.Controls.Widgets.ColorButton)
            {
                (colorPicker.Parent.Parent as Talretec.Controls.Widgets.ColorButton).ColorInfo = colorPicker.CurrentColor;
            }
        }
        /// <summary>
        /// Sets the owning ColorButton to "no colour" and closes its drop-down. SetResourceDic
        /// later writes a no-colour button as a transparent white brush.
        /// </summary>
        void emptyButton_Commanding(object sender, EventArgs e)
        {
            Talretec.Controls.Widgets.Button emptyButton = sender as Talretec.Controls.Widgets.Button;
            if (emptyButton.Parent != null && emptyButton.Parent is Talretec.Controls.Widgets.ColorButton)
            {
                (emptyButton.Parent as Talretec.Controls.Widgets.ColorButton).ColorInfo = null;
                (emptyButton.Parent as Talretec.Controls.Widgets.ColorButton).IsSubmenuOpen = false;
            }
        }
        /// <summary>
        /// Handles resources stored as a raw Color. A missing key or a value of another type leaves
        /// the button unchanged.
        /// </summary>
        private void GetColor(Talretec.Controls.Widgets.ColorButton colorButton, ResourceDictionary dic, string key)
        {

            if (dic.Contains(key))
            {
                if (dic[key] is DictionaryColor)
                {
                    colorButton.ColorInfo = new ColorInfo((DictionaryColor)dic[key]);
                }
            }
        }
        /// <summary>
        /// An alpha of 0 maps to a null ColorInfo, the reverse of how SetResourceDic saves a
        /// no-colour button. For example, a brush of A=0, R=G=B=255 clears the button. A null
        /// button is skipped.
        /// </summary>
        private void GetSolidBrushColor(Talretec.Controls.Widgets.ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is SolidColorBrush && colorButton != null)
                {
                    if (((SolidColorBrush)dic[key]).Color.A == 0)
                    {
                        colorButton.ColorInfo = null;
                        return;
                    }
                    colorButton.ColorInfo = new ColorInfo(((SolidColorBrush)dic[key]).Color);
                }
            }
        }
        /// <summary>
        /// Takes the colour of the second gradient stop. With stops [red, blue] the button becomes
        /// blue. A gradient with fewer than two stops leaves the button unchanged.
        /// </summary>
        private void GetLinearGradientBrushColor(Talretec.Controls.Widgets.ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is LinearGradientBrush)
                {
                    if (((LinearGradientBrush)dic[key]).GradientStops.Count > 1)
                    {
                        colorButton.ColorInfo = new ColorInfo(((LinearGradientBrush)dic[key]).GradientStops[1].Color);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the brush's bitmap in the preview label. It also puts the URI path of the
        /// "Image.ToolBoxImage" entry into the file name box.
        /// </summary>
        private void GetImageBrush(Label label, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is ImageBrush)
                {
                    ImageBrush imageBrush = dic[key] as ImageBrush;
                    if (imageBrush != null && imageBrush.ImageSource != null)
                    {
                        label.Image = new Talretec.Controls.Image(this.Engine, (imageBrush.ImageSource as BitmapSource));
                        if ((BitmapImage)dic["Image.ToolBoxImage"] != null)
                        {
                            imageFileName.Text = ((BitmapImage)dic["Image.ToolBoxImage"]).UriSource.AbsolutePath;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the value only when the key exists and already holds a double. Otherwise the
        /// dictionary is left as it is.
        /// </summary>
        private void GetDouble(double height, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is Double)
                {
                    dic[key] = height;
                }
            }
        }
        /// <summary>
        /// Same pattern as GetDouble, but for an existing Thickness entry.
        /// </summary>
        private void GetBorderThickness(Thickness thickness, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is Thickness)
                {
                    dic[key] = thickness;
                }
            }
        }
        /// <summary>
        /// Builds a dictionary from the current skin file, which is empty for the default skin
        /// path, and writes the button colours into it. It then makes sure both toolbox image
        /// entries exist, lets SkinManager refresh them, and merges the result into the live
        /// dictionary.
        /// </summary>
        private void UpdateDic(XmlDocument doc, XmlNamespaceManager nsMgr)
        {
            ResourceDictionary dic = new ResourceDictionary();
            dic = MakeResourceDic(this.Engine.PathManager.SkinXamlPath, dic);
            SetResourceDic(dic);

            // "Image.ToolBoxImage" starts as the path string when missing, so UpdateBitmapImage
            // always finds the key.
            if (!dic.Contains("Image.ToolBoxImage"))
            {
                dic.Add("Image.ToolBoxImage", imageFileName.Text);
            }
            this.Engine.SkinManager.UpdateBitmapImage(dic, "Image.ToolBoxImage", imageFileName.Text);

            if (!dic.Contains("ImageBrush.ToolBoxImage"))
            {
                // New brushes draw the image unscaled and right-aligned, using the preview's
                // source when a preview exists.
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.Stretch = Stretch.None;
                imageBrush.AlignmentX = AlignmentX.Right;
                if (previewImage.Image != null)
                {
                    imageBrush.ImageSource = previewImage.Image.Source;
                }
                dic.Add("ImageBrush.ToolBoxImage", imageBrush);
            }

            this.Engine.SkinManager.UpdateImageBrush(dic, "ImageBrush.ToolBoxImage", "Image.ToolBoxImage");
            // After merging, the buttons are read back from the combined live dictionary.
            this.Engine.SkinManager.Dic.MergedDictionaries.Add(dic);
            SetColorButtons(this.Engine.SkinManager.Dic);
        }
        /// <summary>
        /// For each non-sub entry, the reader is chosen by the stored value's type: solid brush,
        /// raw Color or linear gradient. A missing key or any other type leaves the button as it
        /// is. The toolbox image is read last.
        /// </summary>
        private void SetColorButtons(ResourceDictionary dic)
        {
            foreach (SkinSet set in resourceKey)
            {
                if (!set.IsSub)
                {
                    if (dic[set.Key] is SolidColorBrush)
                    {
                        GetSolidBrushColor(set.ColorButton, dic, set.Key);
                    }
                    else if (dic[set.Key] is DictionaryColor)
                    {
                        GetColor(set.ColorButton, dic, set.Key);
                    }
                    else if (dic[set.Key] is LinearGradientBrush)
                    {
                        GetLinearGradientBrushColor(set.ColorButton, dic, set.Key);
                    }
                }
            }
            GetImageBrush(previewImage, dic, "ImageBrush.ToolBoxImage");
        }

        /// <summary>
        /// A brush entry whose button is missing or has no colour gets a transparent white brush
        /// (A=0), which GetSolidBrushColor reads back as no colour. Otherwise it gets a solid brush
        /// of the button's ARGB. Sub entries are written too. Every entry in the table built in
        /// OnInitDialog uses KeyType.brush.
        /// </summary>
        private void SetResourceDic(ResourceDictionary dic)
        {
            foreach (SkinSet set in resourceKey)
            {
                if (set.Type == KeyType.brush)
                {
                    if (set.ColorButton == null || set .ColorButton.ColorInfo == null)
                    {
                        this.Engine.SkinManager.AddResourceDicAttribute(dic, set.Key, new SolidColorBrush(DictionaryColor.FromArgb(0, 255, 255, 255)));
                    }
                    else
                    {
                        this.Engine.SkinManager.AddResourceDicAttribute(dic, set.Key, new SolidColorBrush(set.ColorButton.ColorInfo.ArgbValue));
                    }
                }
                else if (set.Type == KeyType.color)
                {
                    this.Engine.SkinManager.AddResourceDicAttribute(dic, set.Key, set.ColorButton.ColorInfo.ArgbValue);
                }
            }
            // Skins outside the executable folder also get "_MenuBar.Tab.Height" set to 1.0.
            if (((SkinFileData)skinNameCombo.GetSelectedItem()).DirType != DirType.ExeDir)
            {
                this.Engine.SkinManager.AddResourceDicAttribute(dic, "_MenuBar.Tab.Height", 1.0);
            }
        }

        /// <summary>
        /// Compares only non-sub entries whose key exists in dic, and returns true at the first
        /// difference. A button with no colour matches any stored value with alpha 0. A button of
        /// #FF336699 matches a solid brush of the same ARGB. When every colour matches, the result
        /// depends on ChangedImage.
        /// </summary>
        private bool ChangedDic(ResourceDictionary dic)
        {
            foreach (SkinSet set in resourceKey)
            {
                if (!set.IsSub && dic.Contains(set.Key))
                {
                    if (set.Type == KeyType.brush)
                    {
                        if (set.ColorButton.ColorInfo == null)
                        {
                            // The stored value is read as a colour the same way SetColorButtons
                            // reads it.
                            DictionaryColor color = GetDicColor(dic[set.Key]);
                            if (color.A == 0)
                            {
                                continue;
                            }
                            return true;
                        }
                        else
                        {
                            DictionaryColor color = set.ColorButton.ColorInfo.ArgbValue;
                            if (color.Equals(GetDicColor(dic[set.Key])))
                            {
                                continue;
                            }
                            return true;
                        }
                    }
                    else if (set.Type == KeyType.color)
                    {
                        // Color entries are compared against the raw Color stored under the key.
                        if (!set.ColorButton.ColorInfo.ArgbValue.Equals((DictionaryColor)dic[set.Key]))
                        {
                            return true;
                        }
                    }
                }
            }
            if (ChangedImage(dic))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Reports no change when the preview and the stored brush both have no image, or when the
        /// preview's source equals the brush's source. Every other combination counts as changed.
        /// </summary>
        private bool ChangedImage(ResourceDictionary dic)
        {
            if (previewImage.Image == null && ((ImageBrush)dic["ImageBrush.ToolBoxImage"]).ImageSource == null)
            {
                return false;
            }
            else if (previewImage.Image != null && previewImage.Image.Source.Equals(((ImageBrush)dic["ImageBrush.ToolBoxImage"]).ImageSource as BitmapSource))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads a dictionary value as one colour, matching SetColorButtons: a solid brush's
        /// colour, a raw Color, or a gradient's second stop. Anything else gives the default Color
        /// with alpha 0, which ChangedDic treats like an empty button.
        /// </summary>
        private static DictionaryColor GetDicColor(object value)
        {
            if (value is SolidColorBrush)
            {
                return ((SolidColorBrush)value).Color;
            }
            if (value is DictionaryColor)
            {
                return (DictionaryColor)value;
            }
            LinearGradientBrush gradient = value as LinearGradientBrush;
            if (gradient != null && gradient.GradientStops.Count > 1)
            {
                return gradient.GradientStops[1].Color;
            }
            return new DictionaryColor();
        }
        #endregion
    }

}
