using System;
using System.Runtime.InteropServices;
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Manager;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The input method site of an office app for EditExt: the keyboard layout, and the symbol
    /// and Hanja dialogs of the app's framework for the edit widgets' context menus. What the
    /// user picks replaces the target's selection.
    /// </summary>
    public class OfficeEditExtSite : IEditExtSite
    {
        private const int LayoutNameLength = 9;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetKeyboardLayoutName(StringBuilder klid);

        public OfficeEditExtSite(Engine engine)
        {
            Engine = engine;
        }

        protected Engine Engine { get; private set; }

        /// <summary>
        /// The layout of the current keyboard in the numbering of its language: 0 for the
        /// standard layout (Korean: 2-beolsik, English: QWERTY), 1 for the English Dvorak
        /// layout; -1 when the system cannot tell.
        /// </summary>
        public int GetHimKeyboard()
        {
            StringBuilder klid = new StringBuilder(LayoutNameLength);
            try
            {
                if (!GetKeyboardLayoutName(klid))
                {
                    return -1;
                }
            }
            catch (DllNotFoundException)
            {
                return -1;
            }
            catch (EntryPointNotFoundException)
            {
                return -1;
            }

            // The layout id is the language id with the layout variant in front of it, e.g.
            // 00000409 (US) and 00010409 (US Dvorak).
            switch (klid.ToString().ToUpperInvariant())
            {
                case "00010409":
                case "00030409":
                case "00040409":
                    return 1;
                default:
                    return 0;
            }
        }

        public void DoSymbolDlg(IContextMenuable target)
        {
            if (!CanInsert(target))
            {
                return;
            }
            string output = string.Empty;
            if (Engine.Framework.ShowSymbolDlg(target.SelectedText ?? string.Empty, ref output) == Framework.IDOK)
            {
                Insert(target, output);
            }
        }

        /// <summary>
        /// Converts the selection, or the character before the caret when nothing is selected.
        /// </summary>
        public void DoHanjaDlg(IContextMenuable target)
        {
            if (!CanInsert(target))
            {
                return;
            }
            if (target.SelectionLength == 0 && target.SelectionStart > 0)
            {
                target.Select(target.SelectionStart - 1, 1);
            }

            string input = target.SelectedText ?? string.Empty;
            string output = string.Empty;
            if (Engine.Framework.ShowHanjaDlg(input, false, input.Length > 1, false, false, false, false, ref output) == Framework.IDOK)
            {
                Insert(target, output);
            }
        }

        public void DoHanjaBusuDlg(IContextMenuable target)
        {
            if (!CanInsert(target))
            {
                return;
            }
            string output = string.Empty;
            if (Engine.Framework.ShowHanjaBusuDlg(ref output) == Framework.IDOK)
            {
                Insert(target, output);
            }
        }

        public void DoHanjaMeanDlg(IContextMenuable target)
        {
            if (!CanInsert(target))
            {
                return;
            }
            string output = string.Empty;
            if (Engine.Framework.ShowHanjaMeanDlg(ref output) == Framework.IDOK)
            {
                Insert(target, output);
            }
        }

        private bool CanInsert(IContextMenuable target)
        {
            return target != null && target.IsEditable && Engine != null && Engine.Framework != null;
        }

        /// <summary>
        /// Replaces the selection with text, cut to what the target still takes (MaxLength).
        /// </summary>
        private static void Insert(IContextMenuable target, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (target.MaxLength > 0)
            {
                int length = (target.Text == null ? 0 : target.Text.Length) - target.SelectionLength;
                int room = target.MaxLength - length;
                if (room <= 0)
                {
                    return;
                }
                if (text.Length > room)
                {
                    text = text.Substring(0, room);
                }
            }
            target.SelectedText = text;
        }
    }
}
