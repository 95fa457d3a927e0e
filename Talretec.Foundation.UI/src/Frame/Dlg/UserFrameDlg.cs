/*
 * Lets the user pick the frame skin, either a built-in theme from a radio group or a user skin
 * from a combo, plus a toolbox background image, and previews each choice live through
 * Engine.FrameSite.ChangeSkin. SkinFileData extends Data with a DirType and serves both as the
 * combo items and as the record of the skin that was active when the dialog opened. OnInitDialog
 * finds the controls, attaches the handlers, fills the combo and selects whatever matches
 * PathManager.SkinName. The handlers then update currentSkinName, the preview Border and the skin
 * dictionary's "ImageBrush.ToolBoxImage" entry. OnOK writes the result to disk and applies it,
 * while OnCancel reapplies the original skin.
 */
namespace Talretec.Frame.Dlg
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;

    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using Talretec.Controls.Views;
    using Talretec.Controls.Widgets;

    /// <summary>
    /// 프레임 설정 파일에 추가 정보를 넣기 위함함.
    /// </summary>
    public class SkinFileData : Data
    {
        /// <summary>
        /// Gets or sets the directory type of the UI xml file.
        /// </summary>
        public DirType DirType
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the SkinFileData class.
        /// </summary>
        /// <param name="caption">string Caption</param>
        /// <param name="dirType">directory type</param>
        public SkinFileData(string caption, DirType dirType)
            : base(null, null, null)
        {
            this.Caption = caption;
            // DirType records where the skin lives: ExeDir for the three built-in themes and
            // AppDataDir for user skins, as OnInitDialog and skinAdd_Commanding assign it.
            this.DirType = dirType;
            this.IsEnabled = true;
        }
    }

    /// <summary>
    /// 프레임 설정 탭을 위한 다이얼로그
    /// </summary>
    public sealed class UserFrameDlg : Dialog
    {
        #region Event
        /// <summary>
        /// on initialize dialog
        /// </summary>
        protected override void OnInitDialog()
        {
            // The radio selects a built-in theme (0 Drameza2016, 1 PastelTheme, 2 DarkTheme), or
            // 3 for a user skin picked in the combo. originSkin remembers the skin active at
            // opening, which is restored on Cancel or after a skin is deleted.
            base.OnInitDialog();
            // Most of these lookups are used without a null check, so the dialog layout must
            // define each of these IDs.
            this.okBtn = this.Find("IDC_Ok", true) as DialogButton;
            this.skinModify = this.Find("IDC_SkinModify", true) as Button;
            // Modify starts disabled and is enabled below only when a user skin is active and is
            // not one of the "_Image" variants.
            this.skinModify.IsEnabled = false;
            this.skinModify.Commanding += this.skinModify_Commanding;
            Button skinAdd = this.Find("IDC_SkinAdd", true) as Button;
            skinAdd.Commanding += this.skinAdd_Commanding;
            Button skinDelete = this.Find("IDC_SkinDelete", true) as Button;
            skinDelete.Commanding += this.skinDelete_Commanding;

            this.imageFileName = this.Find("IDC_ImageFieName", true) as Edit;
            this.imageFileName.Commanding += this.imageFileName_Commanding;

            this.previewImage = this.Find("IDC_PreviewImage", true) as Border;

            this.insertPicture = this.Find("IDC_InsertPictureDlg", true) as Button;
            this.insertPicture.Commanding += this.insertPicture_Commanding;

            Button imageDelete = this.Find("IDC_ImageDelete", true) as Button;
            imageDelete.Commanding += this.imageDelete_Commanding;

            this.normalTheme = this.Find("IDC_NormalTheme", true) as Radio;
            this.normalTheme.Commanding += this.normalTheme_Commanding;

            Find("IDC_PastelTheme", true);
            Find("IDC_DarkTheme", true);

            Find("IDC_UserTheme", true);

            this.skinNameCombo = (Combo)this.Find("IDC_SkinName", true);
            if (this.skinNameCombo != null)
            {
                // Extensions are stripped so captions match the bare names that
                // PathManager.SkinName holds and that GetItemIndex later searches for.
                IList<String> files = Engine.PathManager.GetAppDataUserSkinNames();
                foreach (String file in files)
                {
                    this.skinNameCombo.AddItem(new SkinFileData(Path.GetFileNameWithoutExtension(file), DirType.AppDataDir));
                }

                if (0 < this.skinNameCombo.ItemsCount)
                {
                    // Preselecting the first item keeps GetSelectedItem non-null in the handlers
                    // whenever the list has entries.
                    this.skinNameCombo.SelectedIndex = 0;
                }

                this.skinNameCombo.Commanding += this.skinNameCombo_Commanding;
            }
            // currentSkinName tracks the skin being previewed; OnOK builds the "<name>_Image"
            // variant from it.
            this.currentSkinName = Engine.PathManager.SkinName;
            if (Engine.PathManager.SkinName == "Drameza2016")
            {
                this.normalTheme.SelectedIndex = 0;
                this.originSkin = new SkinFileData("Drameza2016", DirType.ExeDir);
            }
            else if (Engine.PathManager.SkinName == "PastelTheme")
            {
                this.normalTheme.SelectedIndex = 1;
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.ExeDir);
            }
            else if (Engine.PathManager.SkinName == "DarkTheme")
            {
                this.normalTheme.SelectedIndex = 2;
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.ExeDir);
            }
            else
            {
                // Any name other than the three built-in ones is treated as a user skin in app
                // data, including the "_Image" variants.
                this.originSkin = new SkinFileData(Engine.PathManager.SkinName, DirType.AppDataDir);
                this.normalTheme.SelectedIndex = 3;
                // A name that is not in the combo yields -1, which the branch below handles.
                this.skinNameCombo.SelectedIndex = this.skinNameCombo.GetItemIndex(Engine.PathManager.SkinName);
                
                // With no user skins there is nothing to preview in user mode, so the frame falls
                // back to the default skin at once and OK stays disabled until another choice is
                // made.
                if (this.skinNameCombo.ItemsCount == 0)
                {
                    this.currentSkinName = PathManager.DefaultSkinName;
                    Engine.FrameSite.ChangeSkin(PathManager.DefaultSkinName);
                    this.okBtn.IsEnabled = false;
                }
                else if (this.skinNameCombo.SelectedIndex == -1)
                {
                    // An active skin that is missing from the combo resets both selections to
                    // their first entries.
                    this.skinNameCombo.SelectedIndex = 0;
                    this.normalTheme.SelectedIndex = 0;
                }

                if (this.skinNameCombo.ItemsCount == 0)
                {
                    this.skinModify.IsEnabled = false;
                }
                else if (this.currentSkinName == "Drameza2016_Image" || this.currentSkinName == "PastelTheme_Image" || this.currentSkinName == "DarkTheme_Image")
                {
                    this.skinModify.IsEnabled = false;
                }
                else
                {
                    this.skinModify.IsEnabled = true;
                }
            }

            // Shows the active skin's toolbox background and its file path when the dialog opens.
            this.GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");
        }

        /// <summary>
        /// If the key is absent, nothing changes and the label keeps its previous background. If
        /// the entry is not an ImageBrush with a source, the path text is cleared and the label
        /// turns white. The path is always read from the separate "Image.ToolBoxImage" entry,
        /// whatever key is passed.
        /// </summary>
        private void GetImageBrush(Border label, ResourceDictionary dic, String key)
        {
            if (dic.Contains(key))
            {
                if (dic[key] is ImageBrush && ((ImageBrush)dic[key]).ImageSource != null)
                {
                    label.BackgroundBrush = (ImageBrush)dic[key];
                    // ResourceDictionary returns null for a missing key, which skips the path
                    // text; an entry of another type would make the BitmapImage cast throw.
                    if (((System.Windows.Media.Imaging.BitmapImage)dic["Image.ToolBoxImage"]) != null)
                    {
                        try
                        {
                            // AbsolutePath throws for a relative URI, so the catch falls back to
                            // the URI's raw string form.
                            this.imageFileName.Text = ((System.Windows.Media.Imaging.BitmapImage)dic["Image.ToolBoxImage"]).UriSource.AbsolutePath;
                        }
                        catch
                        {
                            this.imageFileName.Text = ((System.Windows.Media.Imaging.BitmapImage)dic["Image.ToolBoxImage"]).UriSource.ToString();
                        }
                    }
                }
                else
                {
                    this.imageFileName.Text = "";
                    label.Background = System.Windows.Media.Colors.White;
                }
            }
        }

        /// <summary>
        /// Save 'PNG' file using local file path.
        /// </summary>
        /// <param name="pathName">local file path</param>
        /// <returns>whether success or failure</returns>
        private bool SavePng(string pathName, System.Windows.Media.ImageSource source)
        {
            try
            {
                string pngFile = pathName;
                // The parent directory is created only when the file does not exist yet; an
                // existing file implies its directory exists.
                if (!File.Exists(pngFile))
                {
                    string pngDir = Path.GetDirectoryName(pngFile);
                    if (!Directory.Exists(pngDir))
                    {
                        Directory.CreateDirectory(pngDir);
                    }
                }

                // FileMode.Create truncates any earlier file at this path. A source that is not a
                // BitmapSource becomes null through the as-cast, so BitmapFrame.Create throws and
                // the method returns false.
                using (FileStream pngStream = new FileStream(pngFile, FileMode.Create))
                {
                     System.Windows.Media.Imaging.PngBitmapEncoder png = new System.Windows.Media.Imaging.PngBitmapEncoder();
                     png.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(source as System.Windows.Media.Imaging.BitmapSource));
                     png.Save(pngStream);
                     pngStream.Close();
                }

                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// handle 'Ok' synthetic events.
        /// </summary>
        protected override void OnOK()
        {
            // Returning here skips base.OnOK, so the dialog stays open.
            if (this.previewImage == null)
            {
                return;
            }

            ImageBrush imageBrush = this.previewImage.BackgroundBrush as ImageBrush;
            // User-skin mode: the chosen skin name becomes the persisted one.
            if (this.normalTheme.SelectedIndex == 3 && this.skinNameCombo.Text != null)
            {
                this.currentSkinName = this.skinNameCombo.Text;
                // SkinName is assigned before the image check, so the invalid-image return below
                // leaves it changed while the dialog stays open.
                Engine.PathManager.SkinName = this.skinNameCombo.Text;
                if (imageBrush != null)
                {
                    if (imageBrush.ImageSource == null)
                    {
                        string message = string.Format(Engine.StringManager.GetString("IDS_PrintErrorInvalidImage", false));
                        Talretec.Controls.MessageBox.Show(Engine, message, Engine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                        this.imageFileName.Text = null;
                        this.imageFileName.Focus();
                        return;
                    }
                    else
                    {
                        // The background is always stored under the fixed name
                        // toolbox_background.png, replacing the previous one.
                        this.SavePng(Engine.PathManager.SkinImagePath + "\\toolbox_background.png", imageBrush.ImageSource);
                    }
                }
                else
                {
                    // With no image brush in the preview, the whole skin image directory is
                    // removed recursively; any failure, such as a missing directory, is ignored.
                    try
                    {
                        Directory.Delete(Engine.PathManager.SkinImagePath, true);
                    }
                    catch
                    {
                    }
                }
            }
            else
            {
                string message = "";
                if (this.previewImage == null)
                {
                    message = string.Format(Engine.StringManager.GetFormatString("IDS_NotExsitSkinImage", ContainerType.Dialog), this.imageFileName.Text);
                    Talretec.Controls.MessageBox.Show(Engine, message, Engine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                    this.imageFileName.Text = null;
                    this.imageFileName.Focus();
                    return;
                }
                else if (imageBrush != null)
                {
                    if (imageBrush.ImageSource == null)
                    {
                        message = string.Format(Engine.StringManager.GetString("IDS_PrintErrorInvalidImage", false));
                        Talretec.Controls.MessageBox.Show(Engine, message, Engine.StringManager.AppName, Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Warning);
                        this.imageFileName.Text = null;
                        this.imageFileName.Focus();
                        return;
                    }
                    else
                    {
                        // For example, currentSkinName "PastelTheme" resolves to the user skin
                        // file path for "PastelTheme_Image".
                        string skinFile = Engine.PathManager.GetUserSkinFilePath(this.currentSkinName + "_Image");
                        if (!File.Exists(skinFile))
                        {
                            string skinDir = Path.GetDirectoryName(skinFile);
                            if (!Directory.Exists(skinDir))
                            {
                                Directory.CreateDirectory(skinDir);
                            }
                        }
                        else
                        {
                            // Deleting first lets File.Copy below succeed, since it does not
                            // overwrite an existing file.
                            File.Delete(skinFile);
                        }

                        // For index 0 (Drameza2016) no xaml is copied, so after the delete above
                        // no file exists at skinFile.
                        if (this.normalTheme.SelectedIndex != 0)
                        {
                            File.Copy(Engine.PathManager.SkinXamlPath, skinFile);
                        }

                        // SkinName is switched to the variant before SavePng reads SkinImagePath.
                        Engine.PathManager.SkinName = this.currentSkinName + "_Image";
                        this.SavePng(Engine.PathManager.SkinImagePath + "\\toolbox_background.png", imageBrush.ImageSource);
                    }
                }
            }

            // Applies whichever name PathManager now holds and flags the change before the base
            // class closes the dialog.
            Engine.FrameSite.ChangeSkin(Engine.PathManager.SkinName);
            Engine.SkinManager.IsSkinChanged = true;
            base.OnOK();
        }

        /// <summary>
        /// on cancel event.
        /// </summary>
        protected override void OnCancel()
        {
            // Reverts only the displayed skin; files already written or deleted by Add, Modify or
            // Delete stay as they are.
            Engine.FrameSite.ChangeSkin(this.originSkin.Caption);         
            base.OnCancel();
        }

        /// <summary>
        /// on closed event.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();
        }

        #region control event
        /// <summary>
        /// The cast relies on every combo item being a SkinFileData, which holds for all items this
        /// dialog adds. The skin is switched first so that GetImageBrush reads the new skin's
        /// dictionary.
        /// </summary>
        private void skinNameCombo_Commanding(object sender, EventArgs e)
        {
            this.currentSkinName = ((SkinFileData)this.skinNameCombo.GetSelectedItem()).Caption;
            Engine.FrameSite.ChangeSkin(this.currentSkinName);
            this.GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");
            // OK stays usable unless user mode is selected with an empty combo text.
            if (this.normalTheme.SelectedIndex == 3 && this.skinNameCombo.Text == "")
            {
                this.okBtn.IsEnabled = false;
            }
            else
            {
                this.okBtn.IsEnabled = true;
            }

            if (this.currentSkinName == "Drameza2016_Image" || this.currentSkinName == "PastelTheme_Image" || this.currentSkinName == "DarkTheme_Image")
            {
                this.skinModify.IsEnabled = false;
            }
            else
            {
                this.skinModify.IsEnabled = true;
            }
        }

        /// <summary>
        /// Indexes 0 to 2 map to fixed built-in names, and 3 takes the combo's selection. With an
        /// empty combo the method returns before ChangeSkin, so the frame keeps its current skin.
        /// </summary>
        private void normalTheme_Commanding(object sender, EventArgs e)
        {
            this.okBtn.IsEnabled = true;
            if (this.normalTheme.SelectedIndex == 0)
            {
                this.currentSkinName = "Drameza2016";
            }
            else if (this.normalTheme.SelectedIndex == 1)
            {
                this.currentSkinName = "PastelTheme";
            }
            else if (this.normalTheme.SelectedIndex == 2)
            {
                this.currentSkinName = "DarkTheme";
            }
            else
            {
                if (this.skinNameCombo.ItemsCount == 0)
                {
                    this.okBtn.IsEnabled = false;
                    return;
                }
                else if (this.skinNameCombo.SelectedIndex == -1)
                {
                    this.skinNameCombo.SelectedIndex = 0;
                    this.currentSkinName = ((SkinFileData)this.skinNameCombo.GetSelectedItem()).Caption;
                }
                else
                {
                    this.currentSkinName = ((SkinFileData)this.skinNameCombo.GetSelectedItem()).Caption;
                }

                if (this.currentSkinName == "Drameza2016_Image" || this.currentSkinName == "PastelTheme_Image" || this.currentSkinName == "DarkTheme_Image")
                {
                    this.skinModify.IsEnabled = false;
                }
                else
                {
                    this.skinModify.IsEnabled = true;
                }
            }

            Engine.FrameSite.ChangeSkin(this.currentSkinName);
            // The preview is reloaded only for user skins. For built-in themes the current preview
            // is kept, and applyImage carries it into the newly loaded theme.
            if (this.normalTheme.SelectedIndex == 3)
            {
                this.GetImageBrush(this.previewImage, Engine.SkinManager.Dic, "ImageBrush.ToolBoxImage");
            }
            this.applyImage();
        }

        /// <summary>
        /// Only an existing file updates the preview; empty or missing paths leave it as it is.
        /// Unlike insertPicture_Commanding, this does not call applyImage, so the live frame is not
        /// updated.
        /// </summary>
        private void imageFileName_Commanding(object sender, EventArgs e)
        {
            if (this.imageFileName.Text != "")
            {
                if (!File.Exists(this.imageFileName.Text))
                {
                    return;
                }

                Talretec.Controls.Image image = new Controls.Image(Engine, this.imageFileName.Text);
                ImageBrush imageBrush = new ImageBrush(image.Source);
                imageBrush.Stretch = Stretch.Uniform;
                imageBrush.AlignmentX = AlignmentX.Right;
                this.previewImage.BackgroundBrush = imageBrush;
            }
        }

        /// <summary>
        /// ShowDialog returns a nullable bool, so the comparison with true treats cancel (false)
        /// and null alike.
        /// </summary>
        private void insertPicture_Commanding(object sender, EventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.DefaultExt = ".png";
            dialog.Filter = Engine.StringManager.GetString("IDS_OpenFillOverlayFileFilter", false);
            if (dialog.ShowDialog() == true)
            {
                this.imageFileName.Text = dialog.FileName;
                Talretec.Controls.Image image = new Controls.Image(Engine, dialog.FileName);
                ImageBrush imageBrush = new ImageBrush(image.Source);
                imageBrush.Stretch = Stretch.Uniform;
                imageBrush.AlignmentX = AlignmentX.Right;
                this.previewImage.BackgroundBrush = imageBrush;
                this.applyImage();
            }
        }

        /// <summary>
        /// Writes the preview into the live skin dictionary, but only when the key already exists.
        /// An ImageBrush preview replaces the entry, and anything else stores an empty ImageBrush
        /// with a null ImageSource, which GetImageBrush then treats as no image.
        /// </summary>
        private void applyImage()
        {
            if (Engine.SkinManager.Dic.Contains("ImageBrush.ToolBoxImage"))
            {
                if (Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] is ImageBrush && this.previewImage.BackgroundBrush is ImageBrush)
                {
                    Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] = this.previewImage.BackgroundBrush;
                    return;
                }
                else
                {
                    Engine.SkinManager.Dic["ImageBrush.ToolBoxImage"] = new ImageBrush();
                }
            }
        }

        /// <summary>
        /// The directory is named &lt;user skin dir&gt;\&lt;caption&gt;. Nothing happens if it is
        /// absent. If deletion throws, the combo item stays and the skin selection is left
        /// unchanged.
        /// </summary>
        private void skinDelete_Commanding(object sender, EventArgs e)
        {
            if (this.skinNameCombo.GetSelectedItem() == null)
            {
                return;
            }

            if (Directory.Exists(Engine.PathManager.GetUserSkinFileDir() + "\\" + this.skinNameCombo.GetSelectedItem().Caption))
            {
                try
                {
                    Directory.Delete(Engine.PathManager.GetUserSkinFileDir() + "\\" + this.skinNameCombo.GetSelectedItem().Caption, true);
                    // After removal the frame reverts to the skin active at opening, and OK and
                    // Modify are disabled until another choice is made.
                    this.skinNameCombo.RemoveItemAt(this.skinNameCombo.GetItemIndex(this.skinNameCombo.GetSelectedItem().Caption));
                    this.okBtn.IsEnabled = false;
                    this.skinModify.IsEnabled = false;
                    Engine.FrameSite.ChangeSkin(this.originSkin.Caption);
                    this.currentSkinName = this.originSkin.Caption;
                }
                catch
                {
                }

                return;
            }
        }

        /// <summary>
        /// Opens UserSkinDlg in modify mode for the selected skin. A true result returns at once,
        /// and any other result applies the combo's selected skin through ChangeSkin again.
        /// </summary>
        private void skinModify_Commanding(object sender, EventArgs e)
        {
            UserSkinDlg dlg = new UserSkinDlg(Engine);
            dlg.SetOwner(this);
            dlg.Modify = true;
            if (this.skinNameCombo.GetSelectedItem() != null)
            {
                dlg.SkinName = this.skinNameCombo.GetSelectedItem().Caption;
            }
            else
            {
                dlg.SkinName = null;
            }

            if (dlg.ShowDialog() == true)
            {
                return;
            }

            Engine.FrameSite.ChangeSkin(this.skinNameCombo.GetSelectedItem().Caption);
        }

        /// <summary>
        /// Next(10000) yields 0 to 9999, so the suggested name is the localized prefix followed by
        /// that number, for example prefix plus 4821. The name is read back from dlg.SkinName
        /// afterwards because the child dialog may change it.
        /// </summary>
        private void skinAdd_Commanding(object sender, EventArgs e)
        {
            UserSkinDlg dlg = new UserSkinDlg(Engine);
            dlg.SetOwner(this);
            string newSkinName = Engine.StringManager.GetString("IDS_UserDefineSkin", false);
            dlg.SkinName = newSkinName + new Random().Next(10000);
            if (dlg.ShowDialog() == true)
            {
                this.skinNameCombo.AddItem(new SkinFileData(dlg.SkinName, DirType.AppDataDir));
                // Selecting the new item by name makes it the current user skin, and applyImage
                // then pushes the preview background into its dictionary.
                this.skinNameCombo.SelectedIndex = this.skinNameCombo.GetItemIndex(dlg.SkinName);
                this.okBtn.IsEnabled = true;
                this.skinModify.IsEnabled = true;
                this.applyImage();
                return;
            }

            // On cancel, the frame shows the combo's selection, or the original skin when nothing
            // is selected.
            if (this.skinNameCombo.GetSelectedItem() != null)
            {
                Engine.FrameSite.ChangeSkin(this.skinNameCombo.GetSelectedItem().Caption);
            }
            else
            {
                Engine.FrameSite.ChangeSkin(this.originSkin.Caption);
            }
        }

        /// <summary>
        /// Clears the path and turns the preview white, then applyImage copies that preview state
        /// into the skin dictionary.
        /// </summary>
        private void imageDelete_Commanding(object sender, EventArgs e)
        {
            this.imageFileName.Text = "";
            this.previewImage.Background = System.Windows.Media.Colors.White;
            this.applyImage();
        }
        #endregion
        #endregion
        #region Implementation of IDisposable
        private bool disposed;
        /// <summary>
        /// The disposed flag makes repeat calls no-ops, and base.Dispose runs on the first call
        /// whatever the disposing value.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                this.UnregisterEvent();
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }
        #endregion Implementation of IDisposable

        /// <summary>
        /// Name of the skin currently previewed; the handlers share it, and OnOK persists it.
        /// </summary>
        private string currentSkinName;
        private Radio normalTheme;
        private Combo skinNameCombo;
        /// <summary>
        /// Skin active when the dialog opened; Cancel and Delete reapply its Caption.
        /// </summary>
        private SkinFileData originSkin;
        private Edit imageFileName;
        /// <summary>
        /// Preview of the toolbox background; OnOK treats an ImageBrush here as the image to save.
        /// </summary>
        private Border previewImage;
        private Button insertPicture;
        private DialogButton okBtn;
        private Button skinModify;

        /// <summary>
        /// Initializes a new instance of the UserFrameDlg class.
        /// </summary>
        /// <param name="engine">library engine</param>
        public UserFrameDlg(Engine engine)
            : base(engine, "common_userframe_dlg.xml")
        {
        }
    }
}
