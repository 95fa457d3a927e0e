/*
 * Routes string-named requests onto a Combo widget: item list edits, selection, text, searching
 * and per-item integer data. Invoke reads inputs from args by ParameterId and writes answers into
 * result. Names it does not handle go to WidgetHelper.Invoke, and every name it handles returns
 * true. The constructor resets SelectedIndex to -1 before any request arrives. IsTextChanged reads
 * the base Properties.Data2 flag to decide which text GetWindowText reports. SelectString reuses
 * the FindStringExact branch through a nested Invoke that shares the same result set.
 */
using System;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using BriraTor;
using Talretec.Controls;

namespace Hwp.XControl
{
   /// <summary>
   ///  Combo 위젯 조작
   /// </summary>
   public class ComboHelper : WidgetHelper
   {
      /// <summary>
      /// The same widget handed to the base class, kept with its Combo type so Combo-only members
      /// such as Count, Insert and EditingText are reachable.
      /// </summary>
      private Combo m_Combo;
      public ComboHelper(Combo combo) : base(combo)
      {
         this.m_Combo = combo;
         // C++ 의 ComboBox 는 -1 일때가 디폴트입니다
         this.m_Combo.SelectedIndex = -1;
      }

      /// <summary>
      ///  컨트롤을 조작한다.
      /// </summary>
      public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
      {
         // Each branch handles one method name and falls through to the final return true; a
         // branch that sets nothing leaves result untouched.
         if (method == "GetControlType")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, ControlType.Combo);
         }
         else if (method == "GetCount")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.Count);
         }
         else if (method == "SetCurSel")
         {
            m_Combo.SelectedIndex = args.GetInt(ParameterId.FIRST);
            // SelectedIndex is read back after the assignment, so the reply is whatever the
            // property holds afterwards, not an echo of the requested index.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.SelectedIndex);
         }
         else if (method == "GetCurSel")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.SelectedIndex);
         }
         else if (method == "ResetContent")
         {
            // ResetContent empties the list and writes nothing into result.
            m_Combo.Clear();
         }
         else if (method == "AddString")
         {
            m_Combo.Add(new ItemData(args.GetString(ParameterId.FIRST)));
            // Add appends, so the new item's index is Count - 1: with 3 items before the call,
            // Count becomes 4 and 3 is returned.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.Count - 1);
         }
         else if (method == "SetWindowText")
         {
            string text = args.GetString(ParameterId.FIRST);
            // Editable combos take the text directly. Non-editable ones store it as ItemData
            // through SetNoneEditableText, which GetWindowText reads back from the native
            // NoneEditData.
            if (m_Combo.IsEditable)
            {
               m_Combo.Text = text;
            }
            else
            {
               m_Combo.SetNoneEditableText(new ItemData(text));
            }
         }
         else if (method == "GetWindowText")
         {
            ITalretecTextEditable text_edit = m_Combo;
            string text = "";
            // Because && binds tighter than ||, this is IsEditable || (Text non-null and
            // non-empty). Fallback order: edit text, then the selected item's caption, then the
            // NoneEditData caption, else "".
            if (m_Combo.IsEditable || text_edit.Text != null && text_edit.Text.Length > 0)
            {
               // EditingText is preferred only when the Data2 flag is set and EditingText is
               // non-null; otherwise the committed Text is used.
               if (IsTextChanged() && m_Combo.EditingText != null)
               {
                  text = m_Combo.EditingText;
               }
               else
               {
                  text = text_edit.Text;
               }
            }
            // 스스로 에디팅은 하지않는 콤보박스
            else if (0 <= m_Combo.SelectedIndex && m_Combo.SelectedIndex < m_Combo.Count)
            {
               text = m_Combo.GetItemAt(m_Combo.SelectedIndex).Caption;
            }
            else
            {
               // The direct cast is needed to reach NoneEditData and throws InvalidCastException
               // if the native implementation is of another type.
               ComboImpl impl = (ComboImpl)m_Combo.GetNativeImpl();
               if (impl.NoneEditData != null && impl.NoneEditData.Caption.Length > 0)
               {
                  text = impl.NoneEditData.Caption;
               }
            }
            result.SetString(ParameterId.FIRST, text);
         }
         else if (method == "SetLimitText")
         {
            m_Combo.MaxLength = args.GetInt(ParameterId.FIRST);
            // This branch null-checks result before writing the constant 1.
            if (result != null)
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 1);
            }
         }
         else if (method == "SetSel")
         {
            int start = args.GetInt(ParameterId.FIRST);
            int end = args.GetInt(ParameterId.SECOND);
            // A -1 in either position selects everything. Otherwise the (start, end) pair becomes
            // (start, length): start 2 and end 5 give Select(2, 3).
            if (start == -1 || end == -1) 
            {
               m_Combo.SelectAll();
            }
            else
            {
               m_Combo.Select(start, end - start);
            }
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 1);
         }
         else if (method == "GetSel")
         {
            int start = m_Combo.SelectionStart;
            int length = m_Combo.SelectionLength;
            // The reply is 1 in FIRST, the start in SECOND and the end as start + length in THIRD:
            // start 4 with length 3 gives 4 and 7.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 1);
            result.SetInt(ParameterId.SECOND, (int)ParameterType.PARAMETER_INT, start);
            result.SetInt(ParameterId.THIRD, (int)ParameterType.PARAMETER_INT, start + length);
         }
         else if (method == "InsertString")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            // An empty list or an index outside 0..Count appends and reports the real position.
            // With 3 items, idx 7 becomes 3. idx equal to Count passes the test and goes to
            // Insert.
            if (0 == m_Combo.Count || idx < 0 || idx > m_Combo.Count)
            {
               idx = m_Combo.Count;
               m_Combo.Add(new ItemData(args.GetString(ParameterId.SECOND)));
            }
            else
            {
               m_Combo.Insert(idx, new ItemData(args.GetString(ParameterId.SECOND)));
            }
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, idx);
         }
         else if (method == "InsertItem")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            // The caption is null when SECOND is absent; THIRD and FOURTH are read unconditionally
            // as the item's data value and image number.
            string text = args.ItemExist(ParameterId.SECOND) ? args.GetString(ParameterId.SECOND) : null;
            int nData = args.GetInt(ParameterId.THIRD);
            int nImage = args.GetInt(ParameterId.FOURTH);
            // GetImage comes from the base helper and turns the image number into an Image.
            Talretec.Controls.Image image = GetImage(nImage);
            if (0 == m_Combo.Count || idx < 0 || idx > m_Combo.Count)
            {
               idx = m_Combo.Count;
               m_Combo.Add(new ItemData(text, image, nData));
            }
            else
            {
               m_Combo.Insert(idx, new ItemData(text, image, nData));
            }
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, idx);
         }
         else if (method == "DeleteString")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            // The index is not range-checked here, and the reply is always 1.
            m_Combo.RemoveAt(idx);
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 1);
         }
         else if (method == "GetLBTextLen")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            // For out-of-range indices nothing is written, so result keeps whatever it held
            // before.
            if (0 <= idx && idx < m_Combo.Count)
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.GetItemAt(idx).Caption.Length);
            }
         }
         else if (method == "GetLBText")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            if (0 <= idx && idx < m_Combo.Count)
            {
               result.SetString(ParameterId.FIRST, m_Combo.GetItemAt(idx).Caption);
            }
         }
         else if (method == "FindStringExact" || method == "FindString")
         {
            int start = args.GetInt(ParameterId.FIRST);
            string text = args.GetString(ParameterId.SECOND);
            // -1 is written first, so a null search text or no match leaves -1 as the answer.
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, -1);
            if (null != text)
            {
               text = text.ToLower();
               // Matching ignores case because both sides go through ToLower. A negative start is
               // clamped to 0: start -1 scans from item 0.
               for (int n = Math.Max(start, 0); n < m_Combo.Count; n++)
               {
                  string item_text = m_Combo.GetItemAt(n).Caption.ToLower();
                  bool result_found = false;
                  if (method == "FindStringExact")
                  {
                     result_found = item_text == text;
                  }
                  else
                  {
                     // FindString also accepts prefix matches: "ab" matches "Abc" because the
                     // first text.Length characters compare equal after lowering.
                     result_found = item_text == text ||
                        (item_text.Length >= text.Length && item_text.Substring(0, text.Length) == text);
                  }
                  if (result_found)
                  {
                     result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, n);
                     break;
                  }
               }
            }
         }
         else if (method == "IsFocused")
         {
            result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, m_Combo.GetNativeImpl().IsFocused ? 1 : 0);
         }
         else if (method == "SelectString")
         {
            // After the nested call, FIRST holds the found index or -1. Selection changes only for
            // a non-negative index.
            if (this.Invoke("FindStringExact", ref args, ref result))
            {
               if (result.ItemExist(ParameterId.FIRST))
               {
                  int idx = result.GetInt(ParameterId.FIRST);
                  if (0 <= idx)
                  {
                     m_Combo.SelectedIndex = idx;
                  }
               }
            }
         }
         else if (method == "GetItemData")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            if (0 <= idx && idx < m_Combo.Count)
            {
               // The cast to ItemData exposes m_Data. Out-of-range indices answer -1, which is
               // indistinguishable from a stored -1.
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, ((ItemData)m_Combo.GetItemAt(idx)).m_Data);
            }
            else
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, -1);
            }
         }
         else if (method == "SetItemData")
         {
            int idx = args.GetInt(ParameterId.FIRST);
            int data = args.GetInt(ParameterId.SECOND);
            if (0 <= idx && idx < m_Combo.Count)
            {
               ((ItemData)m_Combo.GetItemAt(idx)).m_Data = data;
               // 0 signals the value was stored, -1 that the index was out of range.
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, 0);
            }
            else
            {
               result.SetInt(ParameterId.FIRST, (int)ParameterType.PARAMETER_INT, -1);
            }
         }
         else if (method == "SortItems")
         {
            // Sorting happens only for SortType.T_INT32, using FontDataComparer on ItemsSource.
            // Other sort types do nothing but still return true.
            if (args.GetInt(ParameterId.FIRST) == (int)SortType.T_INT32)
            {
               m_Combo.ItemsSource.Sort(new FontDataComparer());
            }
         }
         else
         {
            return base.Invoke(method, ref args, ref result);
         }
         return true;
      }

      /// <summary>
      /// True only when Data2 is non-null and holds a boxed true. The unboxing cast throws if Data2
      /// holds a non-bool value.
      /// </summary>
      private bool IsTextChanged()
      {
         return Properties.Data2 != null && (bool)Properties.Data2;
      }
   }
}
