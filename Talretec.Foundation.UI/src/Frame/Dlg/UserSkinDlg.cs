/*
 * Lets the user edit the colors of a custom skin and apply or save them. OnInitDialog finds the
 * dialog's color buttons and records each one against a resource key in an ordered list of SkinSet
 * entries, then fills the buttons from the engine's skin resource dictionary. The Preview handler
 * and OnOK walk the same list to write the button colors back into that dictionary; OnOK first
 * checks the entered name against existing skin names, then passes the name to SkinToXml and
 * ChangeSkin. Color pickers and fill-empty buttons inside a color button's dropdown set or clear
 * that button's color. The other classes hold resource-key string constants and the SkinSet
 * record.
 */
namespace Talretec.Frame.Dlg
{
	using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using Talretec.Controls;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;
    using MessageBox = Talretec.Controls.MessageBox;

    /// <summary>
    /// 사용자스킨 다이얼로그
    /// </summary>
    public sealed class UserSkinDlg : Dialog
    {
        #region Properties
        /// <summary>
        /// Read in OnInitDialog to fill the name box, and replaced with the box's text once OnOK
        /// passes validation.
        /// </summary>
        public string SkinName { get; set; }
        /// <summary>
        /// When true, the name box is read-only and CheckValidateValue accepts the name without any
        /// checks.
        /// </summary>
        public bool Modify { get; set; }
        
        #endregion

        #region fields
        /// <summary>
        /// Holds the IDC_FillEmpty1 and IDC_FillEmpty2 buttons found at init, each wired to
        /// emptyButton_Commanding.
        /// </summary>
        private List<Button> emptyButtons = new List<Button>(); //temp

        /// <summary>
        /// Holds whichever of IDC_ColorPicker1 to IDC_ColorPicker6 were found, each wired to
        /// colorPicker_CurrentColorChanged.
        /// </summary>
        private List<ColorPicker> colorPickers = new List<ColorPicker>(); //temp

        /// <summary>
        /// Ordered key-to-button bindings that both SetColorButtons and SetResourceDic walk. One
        /// button may back several keys; for example, titleBarTextColor drives both the title bar
        /// text and the search combo text.
        /// </summary>
        private List<SkinSet> resourceKey = new List<SkinSet>();
       
        private ColorButton titleBarBgColor;
        private ColorButton titleBarTextColor;
        private ColorButton titleBarIconColor;
        private ColorButton menuItemTextColor;
        private ColorButton documentBgColor;

        private DialogButton applyBtn;
        private Edit skinNameEdit;

        /// <summary>
        /// Makes a second Dispose call return at once.
        /// </summary>
        private bool disposed;
        #endregion

        #region constructor/destructor
        public UserSkinDlg(Engine engine)
            : base(engine, "common_userskin_dlg.xml")
        {
        }

        /// <summary>
        /// Events are unregistered only for an explicit dispose (disposing true). The base class is
        /// disposed before the flag is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                this.UnregisterEvent();
            }

            base.Dispose(disposing);

            this.disposed = true;
        }

        private void UnregisterEvent()
        {
        }
        #endregion

        #region Methods
        //override function
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // The control must exist and be a DialogButton, because the next line subscribes
            // without a null check.
            applyBtn = Find("IDC_Preview", true) as DialogButton;
            applyBtn.Commanding += new EventHandler(applyBtn_Commanding);

            // A direct cast, so a control of another type throws InvalidCastException here.
            skinNameEdit = (Edit)Find("IDC_SkinName", true);
            skinNameEdit.Text = SkinName;

            // Keeps the name fixed when an existing skin is modified, matching CheckValidateValue,
            // which skips all name checks in that mode.
            skinNameEdit.IsEditable = Modify ? false : true;

            string appName = Engine.PathManager.AppName;

            // For these two app names only, the editing group box is collapsed; the buttons inside
            // it are still looked up and bound below.
            if (appName == "HCell" || appName == "Hpdf")
            {
                Widget gb = Find("IDC_GroupBox_EditingPart", true) as Widget;
                gb.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
            }

            //title bar
            titleBarBgColor = (ColorButton)Find("IDC_TitleBarColor", true);
            titleBarTextColor = (ColorButton)Find("IDC_TitleBarTextColor", true);
            titleBarIconColor = (ColorButton)Find("IDC_TitleBarIconColor", true);

            //키 등록
            resourceKey.Add(new SkinSet("_FrameWindow.Background.Default", KeyType.brush, titleBarBgColor, false));
            // Each SkinSet binds a resource key to the button that supplies its color;
            // KeyType.brush makes SetResourceDic write a SolidColorBrush.
            resourceKey.Add(new SkinSet("_FrameWindow.TitleBar.Text.Default", KeyType.brush, titleBarTextColor, false));
            resourceKey.Add(new SkinSet("_TitleBar.Icon.Default", KeyType.brush, titleBarIconColor, false));
            // IsSub true means the key is written from the button on apply but skipped when the
            // buttons are filled. The search combo text and border therefore follow the title bar
            // text and icon buttons.
            resourceKey.Add(new SkinSet("_SearchCombo.Text.Default", KeyType.brush, titleBarTextColor, true));
            resourceKey.Add(new SkinSet("_SearchCombo.Border.Default", KeyType.brush, titleBarIconColor, true));

            //menuItem
            menuItemTextColor = (ColorButton)Find("IDC_MenuItemText", true);
            // Kept only as a local; its color is reached later through the SkinSet entry.
            ColorButton menuItemSelectedBorderColor = (ColorButton)Find("IDC_MenuItemSelectedBorder", true);
            resourceKey.Add(new SkinSet("_MenuBarItem.Border.Checked", KeyType.brush, menuItemSelectedBorderColor, false));

            menuItemTextColor = (ColorButton)Find("IDC_MenuItemText", true);
            // The menu icon follows the menu text button. Only the text key, which is not a sub
            // entry, sets the button's starting color.
            resourceKey.Add(new SkinSet("_MenuBarItem.Icon.Default", KeyType.brush, menuItemTextColor, true));
            resourceKey.Add(new SkinSet("_MenuBarItem.Text.Default", KeyType.brush, menuItemTextColor, false));


            //separator
            ColorButton titleSeparartor = (ColorButton)Find("IDC_TitleSeparator", true);

            // The title bar separator key gets its own button.
            resourceKey.Add(new SkinSet("_Separator.Border.Default.TitleBar", KeyType.brush, titleSeparartor, false));

            documentBgColor = (ColorButton)Find("IDC_DocumentBackgroundColor", true);
            // This key has no leading underscore, unlike the other registered keys; it matches
            // SolidBrushKey.documentBg.
            resourceKey.Add(new SkinSet("Document.Background.Default", KeyType.brush, documentBgColor, false));

            // Clearing first stops a repeated init from adding the same pickers to the list twice.
            colorPickers.Clear();

            // Tries IDs 1 to 6 inclusive; IDs that Find does not return are skipped.
            for (int i = 1, index = 6; i <= index; i++)
            {
                ColorPicker gradientColorPicker = (ColorPicker)Find("IDC_ColorPicker" + i.ToString(), true);
                if (gradientColorPicker != null)
                {
                    colorPickers.Add(gradientColorPicker);
                    gradientColorPicker.CurrentColorChanged += new EventHandler(colorPicker_CurrentColorChanged);
                }
            }

            emptyButtons.Clear();
            // Tries IDs 1 and 2 inclusive, with the same skipping of missing controls.
            for (int i = 1, index = 2; i <= index; i++)
            {
                Button emptyButton = (Button)Find("IDC_FillEmpty" + i.ToString(), true);
                if (emptyButton != null)
                {
                    emptyButtons.Add(emptyButton);
                    emptyButton.Commanding += new EventHandler(emptyButton_Commanding);
                }
            }

            // Runs only after every SkinSet is registered, so all primary buttons show the current
            // skin's colors.
            SetColorButtons(Engine.SkinManager.Dic);
        }

        /// <summary>
        /// Writes the button colors into the live dictionary and calls ChangeSkin with null instead
        /// of a name, then reactivates the current frame. Nothing is saved here, and SkinName is
        /// left unchanged.
        /// </summary>
        private void applyBtn_Commanding(object sender, EventArgs e)
        {
            SetResourceDic(Engine.SkinManager.Dic);

            Engine.FrameSite.ChangeSkin(null);

            Engine.FrameSite.CurrentFrame.Activate();
        }

        /// <summary>
        /// Chooses a reader by the runtime type of the stored value. A missing key returns null
        /// from the ResourceDictionary indexer and matches no branch, so that button keeps its
        /// previous color.
        /// </summary>
        private void SetColorButtons(ResourceDictionary dic)
        {
            foreach (SkinSet set in resourceKey)
            {
                if (set.IsSub)
                {
                    continue;
                }

                if (dic[set.Key] is SolidColorBrush)
                {
                    GetSolidBrushColor(set.ColorButton, dic, set.Key);
                }
                else if (dic[set.Key] is Color)
                {
                    GetColor(set.ColorButton, dic, set.Key);
                }
                else if (dic[set.Key] is LinearGradientBrush)
                {
                    GetLinearGradientBrushColor(set.ColorButton, dic, set.Key);
                }
            }
        }

        /// <summary>
        /// The Color is used as is, including its alpha, unlike the solid-brush reader.
        /// </summary>
        private void GetColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is Color)
            {
                colorButton.ColorInfo = new ColorInfo((Color)dic[key], null, null);
            }
        }

        /// <summary>
        /// A fully transparent brush (alpha 0) clears the button instead. This matches
        /// SetResourceDic: a cleared button is written as ARGB (0,255,255,255), and on reload that
        /// alpha of 0 clears the button again, so "empty" survives a round trip.
        /// </summary>
        private void GetSolidBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is SolidColorBrush && colorButton != null)
            {
                if (((SolidColorBrush)dic[key]).Color.A == 0)
                {
                    colorButton.ColorInfo = null;
                    return;
                }

                colorButton.ColorInfo = new ColorInfo(((SolidColorBrush)dic[key]).Color, null, null);
            }
        }

        /// <summary>
        /// Shows the second gradient stop (index 1). With stops [red, blue] the button shows blue;
        /// with zero or one stop, the button is left unchanged.
        /// </summary>
        private void GetLinearGradientBrushColor(ColorButton colorButton, ResourceDictionary dic, string key)
        {
            if (dic.Contains(key) && dic[key] is LinearGradientBrush)
            {
                if ((((LinearGradientBrush)dic[key]).GradientStops.Count) > 1)
                {
                    colorButton.ColorInfo = new ColorInfo(((LinearGradientBrush)dic[key]).GradientStops[1].Color, null, null);
                }
            }
        }

        /// <summary>
        /// Each brush entry becomes a new SolidColorBrush from the button's ArgbValue, or
        /// transparent white when there is no button or no color. A color entry writes the raw
        /// ArgbValue, so it needs both the button and its ColorInfo to be present.
        /// </summary>
        private void SetResourceDic(ResourceDictionary dic)
        {
            foreach (SkinSet set in resourceKey)
            {
                if (set.Type == KeyType.brush)
                {
                    if (set.ColorButton == null || set.ColorButton.ColorInfo == null)
                    {
                        Engine.SkinManager.AddResourceDicAttribute(dic,set.Key, new SolidColorBrush(Color.FromArgb(0,255,255,255)));
                    }
                    else
                    {
                        Engine.SkinManager.AddResourceDicAttribute(dic, set.Key, new SolidColorBrush(set.ColorButton.ColorInfo.ArgbValue) );
                    }
                }
                else if (set.Type == KeyType.color)
                {
                    Engine.SkinManager.AddResourceDicAttribute(dic, set.Key, set.ColorButton.ColorInfo.ArgbValue);
                }
            }

            // Runs after the loop on every call, setting the menu bar tab height to 1.0 whatever
            // the buttons hold. This is the key named in the Double class.
            Engine.SkinManager.AddResourceDicAttribute(dic, "_MenuBar.Tab.Height", (double)1);
        }

        /// <summary>
        /// The picker sits two levels below its ColorButton in the dropdown, so the grandparent is
        /// checked and given the picked color.
        /// </summary>
        private void colorPicker_CurrentColorChanged(object sender, EventArgs e)
        {
            ColorPicker colorPicker = sender as ColorPicker;

            if ((colorPicker.Parent != null) && (colorPicker.Parent.Parent is ColorButton))
            {
                ((ColorButton)colorPicker.Parent.Parent).ColorInfo = colorPicker.CurrentColor;
            }
        }

        /// <summary>
        /// The fill-empty button is a direct child of its ColorButton. Clearing ColorInfo makes
        /// SetResourceDic write transparent white for the keys that button backs, and the dropdown
        /// is then closed.
        /// </summary>
        private void emptyButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;

            if ((button.Parent != null) && (button.Parent is ColorButton))
			{
                ((ColorButton)button.Parent).ColorInfo = null;
				((ColorButton)button.Parent).IsSubmenuOpen = false;
			}
        }
        
        /// <summary>
        /// Returns true to let OnOK continue. A null or empty name shows the empty-value message
        /// and returns false. Otherwise the name is compared, case-sensitively, with each listed
        /// skin's file name without its extension. A match shows the duplicate message and returns
        /// false.
        /// </summary>
        private bool CheckValidateValue()
        {
            if (Modify == true)
                return true;

            if (skinNameEdit.Text != null && skinNameEdit.Text != "")
            {
                // Fetched once, before the loops, because every duplicate case shows the same
                // message.
                string errorMsg = Engine.StringManager.GetString("IDS_DuplicationName", false);

                IList<string> revertSkinNames = Engine.PathManager.GetSkinNames();
                foreach (string skinName in revertSkinNames)
                {
                    if (skinNameEdit.Text.Equals(Path.GetFileNameWithoutExtension(skinName)))
                    {
                        MessageBox.Show(Engine, errorMsg, Engine.StringManager.AppName,
                            MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);

                        return false;
                    }

                    // The suffix is appended before the extension is stripped. For "Blue" this
                    // compares against "Blue_Image". For "Blue.xml" it gives "Blue.xml_Image",
                    // whose extension ".xml_Image" is stripped, so it compares against "Blue"
                    // again.
                    if (skinNameEdit.Text.Equals(Path.GetFileNameWithoutExtension(skinName + "_Image")))
                    {
                        MessageBox.Show(Engine, errorMsg, Engine.StringManager.AppName,
                            MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);

                        return false;
                    }
                }

                // User skins from the app-data location get only the plain-name comparison,
                // without the "_Image" variant.
                IList<string> commonSkinNames = Engine.PathManager.GetAppDataUserSkinNames();
                foreach (string skinName in commonSkinNames)
                {
                    if (skinNameEdit.Text.Equals(Path.GetFileNameWithoutExtension(skinName)))
                    {
                        MessageBox.Show(Engine, errorMsg, Engine.StringManager.AppName,
                            MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);

                        return false;
                    }
                }

                return true;
            }

            else
            {
                string name = Engine.StringManager.GetString("IDS_CustomSkin", false);
                string error = Engine.StringManager.GetString("IDS_NullSpinValue", false);

                MessageBox.Show(Engine, error,
                                name, MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Information);

                return false;
            }
        }

        #endregion

        #region event/override methods

        /// <summary>
        /// On failed validation it returns before base.OnOK, so nothing is written or saved. The
        /// dictionary is filled before SkinToXml, so that call receives the edited colors.
        /// </summary>
        protected override void OnOK()
        {
            if (CheckValidateValue()== false)
                return;

            base.OnOK();

            SkinName = skinNameEdit.Text;

            SetResourceDic(Engine.SkinManager.Dic);
            Engine.SkinManager.SkinToXml(skinNameEdit.Text, Engine.SkinManager.Dic);
            Engine.FrameSite.ChangeSkin(skinNameEdit.Text);
        }

        protected override void OnCancel()
        {
            base.OnCancel();
        }

        protected override void OnClosed()
        {
            base.OnClosed();
        }
        #endregion
        
    }

    public class ImageKey
    {
        //toolbox
        public const string toolBoxImage = "Image.ToolBoxImage";
    }

    public class ImageBrushKey
    {
        //toolbox
        public const string toolBoxImageBrush = "ImageBrush.ToolBoxImage";
    }

    /// <summary>
    /// Several of these values equal the literals registered in UserSkinDlg. MenuBarText and
    /// menuItemText share one key, as do MenuBarIcon and menuItemIcon.
    /// </summary>
    public class SolidBrushKey
    {
        //title bar
        public const string titleBarBg = "_FrameWindow.Background.Default";
        public const string titleBarText = "_FrameWindow.TitleBar.Text.Default"; 
        public const string titleBarIcon = "_TitleBar.Icon.Default";

        //search combo
        public const string searchComboText = "_SearchCombo.Text.Default";
        public const string searchComboBorder = "_SearchCombo.Border.Default";

        //Frame window border
        public const string frameInLine = "_FrameWindow.Border.Default";

        //ToolBarBox border
        public const string ToolBarLine = "_ToolBox.Border.Default1";
        public const string ToolBarLine2 = "_ToolBox.Border.Default2";

        //Menu Bar Separator line
        public const string menubarLine = "_MenuBar.Tab.Border.Default";
        public const string menubarLine2 = "_MenuBar.Tab.Background.Default";

        //menu item
        public const string menuItemBg = "_MenuBarItem.Background.Default"; 
        public const string menuItemHoverBg = "_MenuBarItem.Background.Hover";
        public const string menuItemSelectedBg = "_MenuBarItem.Background.Checked";
        public const string menuItemBorder = "_MenuBarItem.Border.Default";
        public const string menuItemHoverBorder = "_MenuBarItem.Border.Hover";
        public const string menuItemSelectedBorder = "_MenuBarItem.Border.Checked";
        public const string menuItemIcon = "_MenuBarItem.Icon.Default";
        public const string menuItemText = "_MenuBarItem.Text.Default";
        public const string menuItemHoverText = "_MenuBarItem.Text.Hover";
        public const string menuItemSelectedText = "_MenuBarItem.Text.Checked";

        public const string MenuBarText = "_MenuBarItem.Text.Default";
        public const string MenuBarIcon = "_MenuBarItem.Icon.Default";

        //resize bar
        public const string resizeBarBg = "_FrameWidow.Resize.Background";

        //tool bar
        public const string toolBarBg = "_ToolBar.Background.Default";

        //Status bar
        public const string statusBarBg = "_StatusBar.Background.Default";

        //workspace
        public const string workspaceBg = "_Workspace.Panel.Background.Default";

        //etc control
        public const string controlBg = "_Button.Background.Default";
        public const string controlHoverBg = "Control.Background.HOver";
        public const string controlPushBg = "Control.Background.Push";
        public const string controlSelectedBg = "Control.Background.Checked";
        public const string controlBorder = "Control.Border.Default";
		public const string toolBoxGalleryBorder = "_ToolBoxGallery.Border.Default";
        public const string controlBorderHover = "Control.Border.HOver";
        public const string controlBorderPush = "Control.Border.Push";
        public const string controlBorderChecked = "Control.Border.Checked";
        public const string controlBorderFocus = "Control.Border.Focus";
        public const string controlText = "Control.Text.Default";
        public const string controlText2 = "Control.Text.Default2";
        public const string controlTextHover = "Control.Text.HOver";
        public const string controlIcon = "Control.Icon.Default";
        public const string controlIconHover = "Control.Icon.HOver";
        public const string controlTextPush = "Control.Text.Push";
        public const string controlTextChecked = "Control.Text.Checked";

        //Separator
        public const string separator = "_Separator.Border.Default";
        public const string separator2 = "_Separator.Border.Default2";
        public const string titleBarSeparator = "_Separator.Border.Default.TitleBar";

        //Workspace title
        public const string workspaceTitleText = "_Workspace.Title.Text.Default";
		public const string documentBg = "Document.Background.Default";
    }

    public class LinearGradientBrushKey
    {
        //toolbox
        public const string toolBoxBg = "_ToolBox.Background.Default";
    }

    public class GradientStopKey
    {
        //toolbox
        public const string toolBoxBgGradientStop1 = "_ToolBox.GradientStop1";
        public const string toolBoxBgGradientStop2 = "_ToolBox.GradientStop2";
    }

    public class BorderThicknessKey
    {
        //toolbox
        public const string toolboxBorder = "_ToolBox.Thickness1";
    }

    /// <summary>
    /// Inside this namespace, an unqualified Double names this class and not System.Double; the
    /// double keyword still means System.Double.
    /// </summary>
    public class Double
    {
        public const string menubarHeight = "_MenuBar.Tab.Height";
    }

    /// <summary>
    /// One binding between a resource key and a color button. Type chooses how SetResourceDic
    /// writes the value, and IsSub excludes the entry when buttons are filled from the dictionary.
    /// </summary>
    public class SkinSet
    {
        public string Key
        {
            get; set;
        }

        public KeyType Type
        {
            get; set;
        }

        public ColorButton ColorButton
        {
            get; set;
        }

        public bool IsSub
        {
            get; set;
        }

        /// <summary>
        /// isSub defaults to false; every call in UserSkinDlg passes it explicitly.
        /// </summary>
        public SkinSet(string key, KeyType type, ColorButton colorButton, bool isSub = false)
        {
            this.Key = key;
            this.Type = type;
            this.ColorButton = colorButton;
            this.IsSub = isSub;
        }
    }
}
