/*
 * Adapts a rich text edit widget to a string-named command interface: Invoke matches the method
 * name, reads inputs from numbered slots of args and writes replies into numbered slots of result.
 * Names it does not recognize go to the base WidgetHelper, and every handled name returns true.
 * Most commands act on the widget itself, while appending text and moving the caret go through to
 * the underlying WPF RichTextBox.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using Talretec.Office.UI;

namespace Hwp.XControl {
    public class RichEditHelper : WidgetHelper {
        private Talretec.Controls.Widgets.RichEdit m_Edit;

        public RichEditHelper(Talretec.Controls.Widgets.RichEdit edit)
            : base(edit) {
            m_Edit = edit;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) {
            if (method == "GetControlType") {
                result.SetInt(1, 4, 6);
            } else if (method == "SetWindowText") {
                m_Edit.Text = args.GetString(1);
            } else if (method == "GetWindowText") {
                result.SetString(1, m_Edit.Text);
            } else if (method == "SetWindowTextConcat") {
                // Appending collapses the selection to an empty range at the document end and sets
                // its text. In WPF the selection then spans the inserted text, so the colour set
                // afterwards lands on the new text rather than on earlier content.
                RichEditImpl impl = m_Edit.GetNativeImpl() as RichEditImpl;
                
                int text_type = args.GetInt(1);
                String text = args.GetString(2);
                (impl as System.Windows.Controls.RichTextBox).Selection.Select((impl as System.Windows.Controls.RichTextBox).Document.ContentEnd, (impl as System.Windows.Controls.RichTextBox).Document.ContentEnd);
                (impl as System.Windows.Controls.RichTextBox).Selection.Text = text;
                 // Irregular text is shown in pure red. Anything else takes the default text brush
                 // from the skin dictionary, which must hold a SolidColorBrush or the cast throws.
                 if (text_type == Native.TALRETEC_CS_IRREGULAR)
                 {
                    m_Edit.SelectionColor = new SolidColorBrush(Color.FromRgb(255, 0, 0));
                 }
                 else
                 {
                 m_Edit.SelectionColor = (SolidColorBrush)(m_Edit.Engine.SkinManager.Dic["Control.Text.Default"]);
                 }
            } else if (method == "IsFocused") {
                result.SetInt(1, 4, m_Edit.IsFocused ? 1 : 0);
            } else if (method == "SetReadOnly") {
                int readOnly = args.GetInt(1);
                // A zero argument keeps the edit editable, and any nonzero value makes it
                // read-only.
                m_Edit.IsEditable = readOnly == 0;
                result.SetInt(1, 4, 1);
            } else if (method == "CodeTable") {
                // A code of 0 means no starting character, so the dialog opens with an empty
                // string.
                char c = (char)args.GetInt(1);
                string szChar = "";
                if (c != 0) {
                    szChar = szChar + c.ToString();
                }
                InsertSymbolDlg dlg = new InsertSymbolDlg(m_Edit.Engine);
                dlg.Set = new TalretecParameterSet(0);
                dlg.Set.SetString(0, szChar);

                // Only a confirmed dialog replaces the whole edit text with the dialog's string,
                // and the dialog is disposed either way.
                bool? ret = dlg.ShowDialog();
                if (ret == true) {
                    m_Edit.Text = dlg.Set.GetString(0);
                }
                dlg.Dispose();
            } else if (method == "SetSelectionCharShape") {
                string faceName = args.GetString(1);

                m_Edit.FontFamily = new FontFamily(faceName);
            } else if (method == "SetCursorPos") {
                int para = args.GetInt(1);
                int chr = args.GetInt(2);
                if (para >= 0) {
                    // The position counts characters, like the edit's caret index; a position past
                    // the end puts the caret at the end.
                    System.Windows.Controls.RichTextBox rtb = m_Edit.GetNativeImpl() as System.Windows.Controls.RichTextBox;
                    // Starts at the first insertion position and steps forward para times,
                    // stopping early at the last position. For example, para 3 in a document with
                    // two positions leaves the caret on the second one.
                    System.Windows.Documents.TextPointer pos = rtb.Document.ContentStart.GetInsertionPosition(System.Windows.Documents.LogicalDirection.Forward);
                    for (int i = 0; i < para && pos.GetNextInsertionPosition(System.Windows.Documents.LogicalDirection.Forward) != null; i++) {
                        pos = pos.GetNextInsertionPosition(System.Windows.Documents.LogicalDirection.Forward);
                    }
                    rtb.CaretPosition = pos;
                }
            } else {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
