/*
 * Routes string-named requests onto an Edit widget: text, selection, caret position, read-only
 * state, an accumulated extended-style value and a symbol picker dialog. Caret and empty-text
 * requests cast the native implementation to EditImpl with as, so a different implementation type
 * yields null and then a NullReferenceException. CodeTable opens InsertSymbolDlg and, on OK,
 * replaces the text and raises EventEditTextChanged inside an event-lock pair. Names it does not
 * handle go to WidgetHelper.Invoke.
 */
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
   /// <summary>
   ///  Edit 위젯 조작
   /// </summary>
   public class EditHelper : WidgetHelper
   {
      private Edit m_Edit;
      /// <summary>
      /// Starts at 0; requests only OR bits into it, so bits are never cleared here.
      /// </summary>
      private int m_ExtendedStyle; // Multi Line EditControl 등 에 설정해야 하는 Style       
      public EditHelper(Edit edit)
            : base(edit)
      {
         this.m_Edit = edit;
         this.m_ExtendedStyle = 0;
      }

      /// <summary>
      ///  컨트롤을 조작한다.
      /// </summary>
      public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
      {
         if (method == "GetControlType")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, ControlType.Edit);
         }
         else if (method == "SetWindowText")
         {
            m_Edit.Text = args.GetString(ParameterId.FIRST);
         }
         else if (method == "GetWindowText")
         {
            result.SetString(ParameterId.FIRST, m_Edit.Text);
         }
         else if (method == "SetWindowTextConcat")
         {
            // The appended text comes from SECOND, not FIRST.
            string text = args.GetString(ParameterId.SECOND);
            m_Edit.Text = m_Edit.Text + text;
         }
         else if (method == "GetSelectedText")
         {
            result.SetString(ParameterId.FIRST, m_Edit.SelectedText);
         }
         else if (method == "SetLimitText")
         {
            m_Edit.MaxLength = args.GetInt(ParameterId.FIRST);
         }
         else if (method == "SetSel")
         {
            int start = args.GetInt(ParameterId.FIRST);
            int end = args.GetInt(ParameterId.SECOND);
            // A -1 in either position selects all. Otherwise the end becomes a length: start 3 and
            // end 7 give Select(3, 4).
            if(start == -1 || end == -1)
            {
               m_Edit.SelectAll();
            }
            else
            {
               m_Edit.Select(start, end - start);
            }
         }
         else if (method == "GetSel")
         {
            // With no selection both values equal SelectionStart (5 gives 5, 5). A selection at 5
            // of length 3 gives 5 and 8.
            if (m_Edit.SelectionLength > 0)
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Edit.SelectionStart);
               result.SetInt(ParameterId.SECOND, (int)ParameterType.PARAMETER_INT, m_Edit.SelectionStart + m_Edit.SelectionLength);
            }
            else
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Edit.SelectionStart);
               result.SetInt(ParameterId.SECOND, (int)ParameterType.PARAMETER_INT, m_Edit.SelectionStart);
            }
         }
         else if (method == "IsFocused")
         {
             result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Edit.IsFocused ? 1 : 0);
         }
         else if (method == "SetCursorPos")
         {
            int pos = args.GetInt(ParameterId.FIRST);
            int dummy = args.GetInt(ParameterId.SECOND);
            // Negative positions leave the caret where it is.
            if (pos >= 0)
            {
               EditImpl edit_impl = m_Edit.GetNativeImpl() as EditImpl;
               edit_impl.CaretIndex = pos;
            }
         }
         else if (method == "GetCursorPos")
         {
            EditImpl edit_impl = m_Edit.GetNativeImpl() as EditImpl;
			   result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, edit_impl.CaretIndex);
         }
         else if (method == "SetExtendedStyle")
         {
            int style = args.GetInt(ParameterId.FIRST);
            // Bits accumulate: setting 0x1 and then 0x4 stores and returns 0x5.
            m_ExtendedStyle |= style;
			   result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_ExtendedStyle);
         }
         else if (method == "GetExtendedStyle")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_ExtendedStyle);
         }
         else if (method == "SetNoEditText")
         {
            EditImpl edit_impl = m_Edit.GetNativeImpl() as EditImpl;
            edit_impl.EmptyText = args.GetString(ParameterId.FIRST);
         }
         else if (method == "SetReadOnly")
         {
            int mode = args.GetInt(ParameterId.FIRST);
            // Mode 0 makes the edit editable, and any nonzero mode makes it read-only; the reply
            // is always 1.
            m_Edit.IsEditable = (mode == 0);
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 1);
         }
         else if (method == "ReplaceSel")
         {
             int dummy=args.GetInt(ParameterId.FIRST);
             string text = args.GetString(ParameterId.SECOND);
             // The text from SECOND replaces the current selection.
             m_Edit.SelectedText = text;
         }
         else if (method == "Clear")
         {
            EditImpl edit_impl = m_Edit.GetNativeImpl() as EditImpl;
            // Only non-wrapping edits are emptied; an edit with wrapping keeps its text.
            if (edit_impl.TextWrapping == System.Windows.TextWrapping.NoWrap)
            {
               m_Edit.Text = "";
            }
         }
         else if (method == "CodeTable")
         {
            // FIRST is taken as a character code. A code of 0 leaves the initial character empty.
            char ch = (char)args.GetInt(ParameterId.FIRST);
            string insert_char = "";
            if (ch != 0)
            {
               insert_char += ch;
            }
            Talretec.Office.Dlg.InsertSymbolDlg insert_symbol_dlg = new Talretec.Office.Dlg.InsertSymbolDlg(m_Edit.Engine);
            // Key 0 carries the initial character in and the chosen text out. VALIDATE_CHAR
            // carries the current text and is added only when that text is non-empty.
            insert_symbol_dlg.Set = new TalretecParameterSet(0);
            insert_symbol_dlg.Set.SetString(0, insert_char);
            string text_edit_text = m_Edit.Text;
            if (text_edit_text.Length > 0)
            {
               insert_symbol_dlg.Set.SetString((int)INSERT_SYMBOL_DLG_SETID.VALIDATE_CHAR, text_edit_text);
            }
            // Only an OK result (ShowDialog returning true) replaces the text and raises
            // EventEditTextChanged between PushEventLock(false) and PopEventLock.
            if (true == insert_symbol_dlg.ShowDialog())
            {
               m_Edit.Text = insert_symbol_dlg.Set.GetString(0);
               PushEventLock(false);
               XControlImpl.Invoke(m_Edit.Id, "EventEditTextChanged");
               PopEventLock();
            }
            // The dialog is disposed whether it was accepted or cancelled.
            insert_symbol_dlg.Dispose();
         }
         else
         {
            return base.Invoke(method, ref args, ref result);
         }
         return true;
      }
   }
}
