/*
 * Modal dialog that asks for one font-category name, either for a new category or as the new name
 * of an existing one. Before showing it, the caller sets the mode, the caption, the lists of names
 * already taken and the starting text. After OK, it reads NewCategory. OK is refused while the
 * typed name appears in either list. The OK button is disabled whenever the text is empty or only
 * whitespace.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Hwp
{
    /// <summary>
    /// Dialog for adding new font list category
    /// </summary>
    internal sealed class FontListAddEditDlg : Dialog
    {
        #region Property
        /// <summary>
        /// When false, the dialog takes MsgBoxCaption as its title and relabels the OK button from
        /// the string table.
        /// </summary>
        public bool IsAddMode { get; set; }

        /// <summary>
        /// Built-in category names; OnOK rejects any name found here.
        /// </summary>
        public IList<String> DefaultCategoryList { get; set; }

        /// <summary>
        /// Names currently shown in the caller's category list; OnOK also rejects these, which
        /// includes the name being edited.
        /// </summary>
        public IList<String> CurCategoryList { get; set; }

        public String NewCategory { get; set; }

        public string MsgBoxCaption { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// new 글꼴 범주 명 입력 엣지
        /// </summary>
        Edit fontListNameWidget;

        /// <summary>
        /// 추가, 수정 버튼
        /// </summary>
        DialogButton addEditWidget;
        #endregion

        #region Constructor
        /// <summary>
        /// Defaults are add mode, empty lists and an empty name, so OnOK can run even if the caller
        /// sets nothing.
        /// </summary>
        public FontListAddEditDlg(Engine engine) : base(engine, "common_fontlist_add_edit_dlg.xml")
        {
            IsAddMode = true;
            DefaultCategoryList = new List<string>();
            CurCategoryList = new List<string>();
            NewCategory = "";
        }
        #endregion

        #region Override Methods
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitControl();
        }

        /// <summary>
        /// If the edit box was not found, or either list is null, OK does nothing and the dialog
        /// stays open.
        /// </summary>
        protected override void OnOK()
        {
            if (fontListNameWidget == null)
            {
                return;
            }

            if (DefaultCategoryList == null ||
                CurCategoryList == null)
            {
                return;
            }

            // NewCategory is updated even when the name is then rejected. With the default
            // List<string> lists the match is exact and case-sensitive, so "abc" passes when only
            // "Abc" is taken.
            NewCategory = fontListNameWidget.Text;
            if (DefaultCategoryList.Contains(NewCategory)
                || CurCategoryList.Contains(NewCategory))
            {
                // The dialog stays open with the text selected, so the user can type a replacement
                // straight away.
                Engine.Framework.ErrorMessage(Engine.StringManager.GetString("IDS_CartegoryNameDuplicatedMsg"), MsgBoxCaption);
                fontListNameWidget.SelectAll();

                return;
            }

            base.OnOK();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Runs after the base initialisation, so Find can reach the widgets loaded from the layout
        /// file.
        /// </summary>
        private void InitControl()
        {
            if (!IsAddMode)
            {
                Caption = MsgBoxCaption;
            }

            fontListNameWidget = Find("IDC_FontListNameEdit", true) as Edit;
            if (fontListNameWidget != null)
            {
                fontListNameWidget.Text = NewCategory;
                fontListNameWidget.SelectAll();
                // The handler is attached after the starting text is set, so it first runs on the
                // user's first edit, not for the initial value.
                fontListNameWidget.TextChanged += FontListAddEditDlg_FontListNameWidget_TextChanged;
            }

            addEditWidget = Find("IDC_Ok", true) as DialogButton;
            if (addEditWidget != null && (!IsAddMode))
            {
                addEditWidget.Caption = Engine.StringManager.GetString("IDS_Modify");
                addEditWidget.Desc = Engine.StringManager.GetString("IDS_FONTLIST_ADD_EDIT");
            }
        }

        #endregion

        #region event handler
        /// <summary>
        /// Example: "  " disables OK and " a" enables it, because IsNullOrWhiteSpace is false as
        /// soon as one non-whitespace character is present.
        /// </summary>
        private void FontListAddEditDlg_FontListNameWidget_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (fontListNameWidget == null ||
                addEditWidget == null)
            {
                return;
            }

            addEditWidget.IsEnabled = !string.IsNullOrWhiteSpace(fontListNameWidget.Text);
        }
        #endregion
    }
}
