/*
 * Shows one misspelled word with its suggestions and turns the user's choice into a command code
 * plus replacement text in the dialog's parameter set. OnInitDialog looks up the controls, hooks
 * their events, and fills the word, the suggestion list and the change-to box from the set. The
 * command buttons, OK and a double-click on a suggestion all end in ApplyCommand. ApplyCommand
 * writes PARA_COMMAND_ID and PARA_CHANGE_TO_ID and then closes the dialog with OK. Dispose
 * detaches the same handlers that initialization attached.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Frame;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Spelling check of one word. The dialog set brings the word and its suggestions; the
    /// button pressed goes back as a command with the replacement text.
    /// </summary>
    public class SpellingDlg : ParameterSetDlg
    {
        /// <summary>The word not found in the dictionary (string, in).</summary>
        public const int PARA_WORD_ID = 0;
        /// <summary>The suggested words (array of strings, in).</summary>
        public const int PARA_SUGGESTIONS_ID = 1;
        /// <summary>The replacement (string, out).</summary>
        public const int PARA_CHANGE_TO_ID = 2;
        /// <summary>What to do with the word (uint, out): one of the COMMAND_* values.</summary>
        public const int PARA_COMMAND_ID = 3;

        public const int COMMAND_IGNORE = 0;
        public const int COMMAND_IGNORE_ALL = 1;
        public const int COMMAND_CHANGE = 2;
        public const int COMMAND_CHANGE_ALL = 3;
        public const int COMMAND_ADD_TO_DICTIONARY = 4;

        /// <summary>
        /// Maps each command button's control id to the code it stores. commandButton_Commanding
        /// looks up the sender's Id here, so a button whose id is not listed does nothing.
        /// </summary>
        private readonly Dictionary<string, int> commandButtons = new Dictionary<string, int>()
        {
            { "IDC_Ignore", COMMAND_IGNORE },
            { "IDC_IgnoreAll", COMMAND_IGNORE_ALL },
            { "IDC_Change", COMMAND_CHANGE },
            { "IDC_ChangeAll", COMMAND_CHANGE_ALL },
            { "IDC_AddToDictionary", COMMAND_ADD_TO_DICTIONARY },
        };
        /// <summary>
        /// Holds only the buttons actually found in the layout, so Dispose can detach the handler
        /// from each one it hooked.
        /// </summary>
        private readonly List<Button> buttons = new List<Button>();
        private Edit wordEdit;
        private Edit changeToEdit;
        private List suggestionList;
        /// <summary>
        /// Makes a repeated Dispose return at once, so base.Dispose runs only once.
        /// </summary>
        private bool disposed;

        public SpellingDlg(FrameEngine frameEngine)
            : base(frameEngine, "common_spelling_dlg.xml")
        {
        }

        public SpellingDlg(Engine engine)
            : base(engine, "common_spelling_dlg.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                foreach (Button button in buttons)
                {
                    button.Commanding -= new EventHandler(commandButton_Commanding);
                }
                buttons.Clear();
                if (suggestionList != null)
                {
                    suggestionList.Commanding -= new EventHandler(suggestionList_Commanding);
                    suggestionList.ItemDoubleClick -= new MouseButtonEventHandler(suggestionList_ItemDoubleClick);
                    suggestionList = null;
                }
                wordEdit = null;
                changeToEdit = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            // Without a set, the dialog still opens with an empty one, so the Set reads below and
            // in ApplyCommand have an object to work on.
            if (Set == null)
            {
                Set = new TalretecParameterSet(0);
            }

            // Controls are looked up and events hooked only while wordEdit is null. Once the word
            // box has been found, a later OnInitDialog refills the controls without attaching the
            // handlers twice.
            if (wordEdit == null)
            {
                wordEdit = Find("IDC_NotInDictionary") as Edit;
                changeToEdit = Find("IDC_ChangeTo") as Edit;
                suggestionList = Find("IDC_Suggestions") as List;
                if (suggestionList != null)
                {
                    suggestionList.Commanding += new EventHandler(suggestionList_Commanding);
                    suggestionList.ItemDoubleClick += new MouseButtonEventHandler(suggestionList_ItemDoubleClick);
                }
                foreach (string id in commandButtons.Keys)
                {
                    Button button = Find(id) as Button;
                    if (button != null)
                    {
                        button.Commanding += new EventHandler(commandButton_Commanding);
                        buttons.Add(button);
                    }
                }
            }

            string word = Set.ItemExist(PARA_WORD_ID) ? Set.GetString(PARA_WORD_ID) : string.Empty;
            if (wordEdit != null)
            {
                wordEdit.Text = word;
            }

            List<string> suggestions = GetSuggestions();
            if (suggestionList != null)
            {
                suggestionList.Clear();
                foreach (string suggestion in suggestions)
                {
                    suggestionList.Add(new Data(suggestion));
                }
                // The first suggestion is selected and becomes the default change-to text; with no
                // suggestions, the word itself is used. For example, "teh" with ["the","ten"] puts
                // "the" in the box, and "teh" with no suggestions puts "teh".
                if (suggestions.Count > 0)
                {
                    suggestionList.SelectedIndex = 0;
                }
            }

            if (changeToEdit != null)
            {
                changeToEdit.Text = suggestions.Count > 0 ? suggestions[0] : word;
            }
        }

        /// <summary>
        /// OK is the same as Change.
        /// </summary>
        protected override void OnOK()
        {
            ApplyCommand(COMMAND_CHANGE);
        }

        /// <summary>
        /// Null and empty entries are dropped, so {"the","",null} yields one item. A missing item
        /// or a null array gives an empty list. The array is disposed here after reading.
        /// </summary>
        private List<string> GetSuggestions()
        {
            List<string> suggestions = new List<string>();
            if (Set.ItemExist(PARA_SUGGESTIONS_ID) == false)
            {
                return suggestions;
            }

            TalretecParameterArray array = Set.GetItemArray(PARA_SUGGESTIONS_ID);
            if (array == null)
            {
                return suggestions;
            }

            for (int i = 0; i < array.GetCount(); i++)
            {
                string suggestion = array.GetString(i);
                if (string.IsNullOrEmpty(suggestion) == false)
                {
                    suggestions.Add(suggestion);
                }
            }
            array.Dispose();
            return suggestions;
        }

        /// <summary>
        /// Stores the command and the replacement, then closes with OK. Changing needs a
        /// replacement.
        /// </summary>
        private void ApplyCommand(int command)
        {
            string changeTo = changeToEdit != null ? changeToEdit.Text : string.Empty;
            // Change and Change All with an empty box leave the dialog open and store nothing.
            // Ignore, Ignore All and Add to Dictionary pass even with an empty box.
            if ((command == COMMAND_CHANGE || command == COMMAND_CHANGE_ALL) && string.IsNullOrEmpty(changeTo))
            {
                return;
            }

            // Both items are written before base.OnOK closes the dialog, so the caller finds them
            // in the set afterwards.
            Set.SetUInt(PARA_COMMAND_ID, BriraTor.Def.PIT_UI, command);
            Set.SetString(PARA_CHANGE_TO_ID, changeTo ?? string.Empty);
            base.OnOK();
        }

        private void commandButton_Commanding(object sender, EventArgs e)
        {
            Button button = sender as Button;
            int command;
            if (button != null && commandButtons.TryGetValue(button.Id, out command))
            {
                ApplyCommand(command);
            }
        }

        private void suggestionList_Commanding(object sender, EventArgs e)
        {
            // Copies the selected suggestion's caption into the change-to box. With no selection,
            // the box keeps its current text.
            if (changeToEdit != null && suggestionList.SelectedItem != null)
            {
                changeToEdit.Text = suggestionList.SelectedItem.Caption;
            }
        }

        /// <summary>
        /// Copies the selected suggestion first, so ApplyCommand stores it as the replacement,
        /// exactly as if Change had been pressed.
        /// </summary>
        private void suggestionList_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            suggestionList_Commanding(sender, e);
            ApplyCommand(COMMAND_CHANGE);
        }
    }
}
