using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Input method extension of the edit widgets: the typing language and keyboard layout, and
    /// prefix matching that accepts a Hangul syllable still being composed. One instance per
    /// process, started by the app with its input method site.
    /// </summary>
    public sealed class EditExt
    {
        private static readonly EditExt instance = new EditExt();

        // Initial consonants, medial vowels and final consonants of a precomposed syllable, as
        // compatibility jamo (the letters a composing IME shows).
        private const string Initials = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        private const string Medials = "ㅏㅐㅑㅒㅓㅔㅕㅖㅗㅘㅙㅚㅛㅜㅝㅞㅟㅠㅡㅢㅣ";
        private static readonly string[] Finals =
        {
            "", "ㄱ", "ㄲ", "ㄱㅅ", "ㄴ", "ㄴㅈ", "ㄴㅎ", "ㄷ", "ㄹ", "ㄹㄱ", "ㄹㅁ", "ㄹㅂ", "ㄹㅅ", "ㄹㅌ",
            "ㄹㅍ", "ㄹㅎ", "ㅁ", "ㅂ", "ㅂㅅ", "ㅅ", "ㅆ", "ㅇ", "ㅈ", "ㅊ", "ㅋ", "ㅌ", "ㅍ", "ㅎ"
        };

        [DllImport("user32.dll")]
        private static extern IntPtr GetKeyboardLayout(uint idThread);

        private IEditExtSite site;

        private EditExt()
        {
        }

        public static EditExt Instance
        {
            get { return instance; }
        }

        public bool IsStarted { get; private set; }

        public Engine Engine { get; private set; }

        public void Start(Engine engine, IEditExtSite site)
        {
            this.Engine = engine;
            this.site = site;
            this.IsStarted = true;
        }

        /// <summary>
        /// The Windows language id of the current keyboard (1042 Korean, 1033 US English).
        /// </summary>
        public int GetHimLang()
        {
            return (int)(GetKeyboardLayout(0).ToInt64() & 0xFFFF);
        }

        /// <summary>
        /// The keyboard layout of the input method; -1 while no input method site is started.
        /// </summary>
        public int GetHimKeyboard()
        {
            if (!this.IsStarted || this.site == null)
                return -1;
            return this.site.GetHimKeyboard();
        }

        /// <summary>
        /// Whether item starts with the typed text, where the last typed syllable may still be
        /// incomplete: "가나다" matches "가", "가ㄴ" and "가나". Letters compare case-insensitively.
        /// </summary>
        public bool IsTypingPrefix(string item, string typed)
        {
            if (string.IsNullOrEmpty(typed))
                return true;
            if (string.IsNullOrEmpty(item))
                return false;

            if (item.StartsWith(typed, StringComparison.CurrentCultureIgnoreCase))
                return true;

            return ToJamo(item).StartsWith(ToJamo(typed), StringComparison.CurrentCultureIgnoreCase);
        }

        #region Edit context menu

        /// <summary>
        /// Items of the edit context menu ("-" is a separator); each has the id "IDC_EditExt" +
        /// name and the caption "IDS_EditExt" + name.
        /// </summary>
        private static readonly string[] MenuItemNames =
        {
            "Cut", "Copy", "Paste", "Delete", "-", "SelectAll", "-", "Symbol", "HanjaInput",
        };

        private const string MenuIdPrefix = "IDC_EditExt";

        /// <summary>
        /// An empty edit context menu, to attach to the edit at once; CreateMenu(menu) fills it on
        /// its first opening.
        /// </summary>
        public ContextMenu CreateMenu()
        {
            return new ContextMenu(this.Engine);
        }

        /// <summary>
        /// Fills the menu (a new one when null) with the edit items, unless it has them already.
        /// The items act on the menu's ContextMenuableTarget.
        /// </summary>
        public ContextMenu CreateMenu(ContextMenu menu)
        {
            if (menu == null)
                menu = new ContextMenu(this.Engine);
            if (menu.FindMenuItem(MenuIdPrefix + MenuItemNames[0], false) != null)
                return menu;

            ContextMenu owner = menu;
            foreach (string name in MenuItemNames)
            {
                if (name == "-")
                {
                    menu.Add(new Separator(this.Engine), null);
                    continue;
                }

                MenuItemBase item = menu.Add(this.Engine.StringManager.GetString("IDS_EditExt" + name), null, null);
                if (item == null)
                    continue;
                item.Id = MenuIdPrefix + name;
                string itemName = name;
                item.Commanding += (sender, e) => RunMenuItem(itemName, owner.ContextMenuableTarget as IContextMenuable);
            }
            return menu;
        }

        /// <summary>
        /// Readies the menu for the target before it shows (ShowMenu): binds it to the target and
        /// enables only the items that can act on the target's text, selection and the clipboard.
        /// </summary>
        public void ChangeMenuMode(IContextMenuable target, ref ContextMenu menu, ContextMenuStyle style = ContextMenuStyle.ShowMenu)
        {
            menu = CreateMenu(menu);
            menu.ContextMenuableTarget = target;
            if (target == null || style != ContextMenuStyle.ShowMenu)
                return;

            bool hasSelection = target.SelectionLength > 0;
            bool editable = target.IsEditable;
            menu.EnableMenuItem(MenuIdPrefix + "Cut", editable && hasSelection);
            menu.EnableMenuItem(MenuIdPrefix + "Copy", hasSelection);
            menu.EnableMenuItem(MenuIdPrefix + "Paste", editable && Clipboard.ContainsText());
            menu.EnableMenuItem(MenuIdPrefix + "Delete", editable && hasSelection);
            menu.EnableMenuItem(MenuIdPrefix + "SelectAll", !string.IsNullOrEmpty(target.Text));
            menu.EnableMenuItem(MenuIdPrefix + "Symbol", editable && !target.IsNumeric);
            menu.EnableMenuItem(MenuIdPrefix + "HanjaInput", editable && !target.IsNumeric);
        }

        private void RunMenuItem(string name, IContextMenuable target)
        {
            if (target == null)
                return;

            switch (name)
            {
                case "Cut":
                    Clipboard.SetText(target.SelectedText);
                    target.SelectedText = string.Empty;
                    break;
                case "Copy":
                    Clipboard.SetText(target.SelectedText);
                    break;
                case "Paste":
                    target.SelectedText = Clipboard.GetText();
                    break;
                case "Delete":
                    target.SelectedText = string.Empty;
                    break;
                case "SelectAll":
                    target.Select(0, target.Text == null ? 0 : target.Text.Length);
                    break;
                case "Symbol":
                    DoSymbolDlg(target);
                    break;
                case "HanjaInput":
                    DoHanjaDlg(target);
                    break;
            }
        }

        #endregion

        #region Input dialogs

        /// <summary>
        /// The dialogs come from the app's input method site; nothing happens before Start.
        /// </summary>
        public void DoSymbolDlg(IContextMenuable target)
        {
            if (this.site != null)
                this.site.DoSymbolDlg(target);
        }

        public void DoHanjaDlg(IContextMenuable target)
        {
            if (this.site != null)
                this.site.DoHanjaDlg(target);
        }

        public void DoHanjaBusuDlg(IContextMenuable target)
        {
            if (this.site != null)
                this.site.DoHanjaBusuDlg(target);
        }

        public void DoHanjaMeanDlg(IContextMenuable target)
        {
            if (this.site != null)
                this.site.DoHanjaMeanDlg(target);
        }

        #endregion

        private static string ToJamo(string text)
        {
            StringBuilder jamo = new StringBuilder(text.Length * 3);
            foreach (char c in text)
            {
                if (c >= '\uAC00' && c <= '\uD7A3')
                {
                    int index = c - 0xAC00;
                    jamo.Append(Initials[index / 588]);
                    jamo.Append(Medials[(index % 588) / 28]);
                    jamo.Append(Finals[index % 28]);
                }
                else
                {
                    jamo.Append(c);
                }
            }
            return jamo.ToString();
        }
    }
}
