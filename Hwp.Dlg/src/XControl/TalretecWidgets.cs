using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using BrineVo;
using Talretec.Office.Controls.Widgets;
using BriraTor;

namespace Hwp.XControl
{
	#region AttributeGridHelper
	/// <summary>
	/// AttributeGrid 컨트롤에 대한 Helper를 구현한다.
	/// </summary>
	public partial class AttributeGridHelper : WidgetHelper
	{
		private AttributeGrid	m_Grid;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="grid">특성 Grid 컨트롤</param>
		public AttributeGridHelper(AttributeGrid grid) : base(grid)
		{
			m_Grid = grid;
		}

		/// <summary>
		/// 지정한 method를 호출하면 DLL 내의 함수가 호출된다.
		/// </summary>
		/// <remarks>args 파라메터는 메서드 호출시 새로운 값이나 XML로부터 정보가 전달된다.
		/// 따라서 args 파라메터로부터 값을 얻어내는 것이 필요하다.
		/// result 파라메터는 요구처로 돌아갈 때 값이 전달된다.
		/// 따라서 result 파라메터에 값을 저장해 두면 자동으로 반환 결과값이 전달된다.
		/// </remarks>
		/// <param name="method">대상 메서드명</param>
		/// <param name="args">인수 값</param>
		/// <param name="result">반환 값</param>
		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			if (method == "GetControlType")
			{
				// Reports the control type to the engine; the result set holds the type only if it
				// is written here.
				result.SetInt(1, 4, 8 );				// 새로운 컨트롤 Type을 지정하지 않으면 result로 반환되지 않는다.
			}
			else if (method == "InsertItemText")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);
				string strText = args.GetString(3);

				AttrItem temp = new AttrItem();
				temp.DataType = ItemType.ITtext;
				temp.Group = strGroup;
				temp.Caption = strCaption;
				temp.Data = strText;
				m_Grid.AddItem(temp);

				// Items are appended, so the new item's index is count - 1.
				result.SetInt(1, 5, this.GetItemCount() - 1);
			}
			else if (method == "InsertItemNumber")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);
				int nNumber = args.GetInt(3);

				AttrItem temp = new AttrItem();
				temp.DataType = ItemType.ITnumber;
				temp.Group = strGroup;
				temp.Caption = strCaption;
				temp.Data = nNumber;
				m_Grid.AddItem(temp);

				result.SetInt(1, 5, this.GetItemCount() - 1);
			}
			else if (method == "InsertItemBool")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);
				// Any nonzero input is stored as 1, so the data only ever holds 0 or 1.
				int nBool;				if (args.GetInt(3) == 0) nBool = 0; else nBool = 1;

				AttrItem temp = new AttrItem();
				temp.DataType = ItemType.ITbool;
				temp.Group = strGroup;
				temp.Caption = strCaption;
				temp.Data = nBool;
				m_Grid.AddItem(temp);

				result.SetInt(1, 5, this.GetItemCount() - 1);
			}
			else if (method == "InsertItemFloat2")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);
				double dValue = args.GetDouble(3);

				AttrItem temp = new AttrItem();
				temp.DataType = ItemType.ITfloat2;
				temp.Group = strGroup;
				temp.Caption = strCaption;
				temp.Data = dValue;
				m_Grid.AddItem(temp);

				result.SetInt(1, 5, this.GetItemCount() - 1);
			}
			else if (method == "DeleteAll")
			{
				m_Grid.Clear();
			}
			else if (method == "GetItemText")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);

				AttrItem temp = this.GetItem(strGroup, strCaption);
				// If the item is missing or of another type, nothing is written to result, yet
				// true is still returned.
				if (temp != null && temp.DataType == ItemType.ITtext)
				{
					result.SetString(1, temp.Data as string);
				}
			}
			else if (method == "GetItemNumber")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);

				AttrItem temp = this.GetItem(strGroup, strCaption);
				if (temp != null && temp.DataType == ItemType.ITnumber)
				{
					result.SetInt(1, 5, Convert.ToInt32(temp.Data));
				}
			}
			else if (method == "GetItemBool")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);

				AttrItem temp = this.GetItem(strGroup, strCaption);
				if (temp != null && temp.DataType == ItemType.ITbool)
				{
					result.SetInt(1, 5, (Int32)temp.Data == 0 ? 0 : 1);
				}
			}
			else if (method == "GetItemFloat2")
			{
				string strGroup = args.GetString(1);
				string strCaption = args.GetString(2);

				AttrItem temp = this.GetItem(strGroup, strCaption);
				if (temp != null && temp.DataType == ItemType.ITfloat2)
				{
					// Float data goes back as a double because the engine reads float values with
					// GetDouble().
					result.SetDouble(1, 10, (double)temp.Data);	// TALRETEC engine 측에서 float 형의 데이터는 GetDouble()로 가져온다.
				}
			}
			else
			{
				// Methods not handled here fall through to the base helper.
				return base.Invoke(method, ref args, ref result);
			}

			return true;
		}
	}
	#endregion

	#region IncSearchComboHelper
	public class IncSearchComboHelper : WidgetHelper
	{
		IncSearchCombo m_Combo;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="combo">대상 Combo 컨트롤</param>
		public IncSearchComboHelper(IncSearchCombo combo) : base(combo)
		{
			m_Combo = combo;
		}

		/// <summary>
		/// 지정한 method를 호출하면 DLL 내의 함수가 호출된다.
		/// </summary>
		/// <remarks>args 파라메터는 메서드 호출시 새로운 값이나 XML로부터 정보가 전달된다.
		/// 따라서 args 파라메터로부터 값을 얻어내는 것이 필요하다.
		/// result 파라메터는 요구처로 돌아갈 때 값이 전달된다.
		/// 따라서 result 파라메터에 값을 저장해 두면 자동으로 반환 결과값이 전달된다.
		/// </remarks>
		/// <param name="method">대상 메서드명</param>
		/// <param name="args">인수 값</param>
		/// <param name="result">반환 값</param>
		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			if (method == "GetControlType") { result.SetInt(1, 4, 7); }
			else if (method == "GetCount") { result.SetInt(1, 4, m_Combo.ItemsCount); }
			else if (method == "SetCurSel") { m_Combo.SelectedIndex = args.GetInt(1); result.SetInt(1, 4, m_Combo.SelectedIndex); }
			else if (method == "GetCurSel") { result.SetInt(1, 4, m_Combo.SelectedIndex); }
			else if (method == "ResetContent") { m_Combo.RemoveAll(); ((ITalretecTextable)m_Combo).Text = ""; }
			else if (method == "AddString") { m_Combo.AddItem(new ItemData(args.GetString(1), null, 0)); result.SetInt(1, 4, m_Combo.ItemsCount - 1); }
			else if (method == "SetWindowText") { string str = args.GetString(1); ((ITalretecTextable)m_Combo).Text = str; }
			else if (method == "GetWindowText") { ITalretecTextable temp = m_Combo as ITalretecTextable; result.SetString(1, temp.Text); }
			else if (method == "SetLimitText") { m_Combo.MaxLength = args.GetInt(1); if (result != null) result.SetInt(1, 4, 1); }
			else if (method == "SetSel") { int nStart = args.GetInt(1); int nEnd = args.GetInt(2); if (nStart == -1 || nEnd == -1) { m_Combo.SelectAll(); } else { m_Combo.Select(nStart, nEnd - nStart); } result.SetInt(1, 4, 1); }
			else if (method == "GetSel") { int nStart = m_Combo.SelectionStart; int nLength = m_Combo.SelectionLength; result.SetInt(1, 4, 1); result.SetInt(2, 4, nStart); result.SetInt(3, 4, nStart + nLength); }
			else if (method == "InsertString") { var nIndex = args.GetInt(1); if (m_Combo.ItemsCount == 0 || nIndex < 0 || nIndex > m_Combo.ItemsCount) { nIndex = m_Combo.ItemsCount; m_Combo.AddItem(new ItemData(args.GetString(2), null, 0)); } else { m_Combo.InsertItem(nIndex, new ItemData(args.GetString(2), null, 0)); } result.SetInt(1, 4, nIndex); }
			else if (method == "InsertItem") 
			{
				// An index that is out of range, negative or on an empty list appends the item
				// instead, and the index actually used is returned.
				var nIndex = args.GetInt(1);
				var item = new ItemData(args.ItemExist(2) ? args.GetString(2) : null, GetImage(args.GetInt(4)), args.GetInt(3));
				if (m_Combo.ItemsCount == 0 || nIndex < 0 || nIndex > m_Combo.ItemsCount) 
				{
					nIndex = m_Combo.ItemsCount; 
					m_Combo.AddItem(item); 
				} 
				else 
				{ 
					m_Combo.InsertItem(nIndex, item); 
				} 
				result.SetInt(1, 4, nIndex); 
			}
			else if (method == "DeleteString") { var nIndex = args.GetInt(1); m_Combo.RemoveItemAt(nIndex); result.SetInt(1, 4, 1); }
			else if (method == "GetLBTextLen") { var nIndex = args.GetInt(1); if (nIndex >= 0 && nIndex < m_Combo.ItemsCount) { result.SetInt(1, 4, m_Combo.GetItemAt(nIndex).Caption.Length); } }
			else if (method == "GetLBText") { var nIndex = args.GetInt(1); if (nIndex >= 0 && nIndex < m_Combo.ItemsCount) { result.SetString(1, m_Combo.GetItemAt(nIndex).Caption); } }
            else if (method == "FindStringExact"|| method == "FindString")
            {
                // Matching ignores case; a negative start is treated as 0; -1 is written first so
                // "not found" is the default.
                int nStartPos = args.GetInt(1);
                string strFind = args.GetString(2);

                result.SetInt(1, 4, -1);
                if (strFind != null)
                {
                    strFind = strFind.ToLower();
                    for (int i = Math.Max(nStartPos, 0); i < m_Combo.ItemsCount; i++)
                    {
                        string strItem = m_Combo.GetItemAt(i).Caption.ToLower();
                        bool bFind = false;
                        if (method == "FindStringExact")
                        {
                            bFind = strItem == strFind;
                        }
                        else
                        {
                            // FindString is a prefix match: "ar" finds "Arial"; FindStringExact
                            // needs the whole caption to match.
                            bFind = strItem == strFind || (strItem.Length >= strFind.Length && strItem.Substring(0, strFind.Length) == strFind);
                        }

                        if (bFind)
                        {
                            result.SetInt(1, 4, i);
                            break;
                        }
                    }
                }
            }
			else if (method == "IsFocused") { result.SetInt(1, 4, (m_Combo as View).GetNativeImpl().IsFocused ? 1 : 0); }
            else if (method == "SelectString")
            {
                // Reuses the exact search, then selects the found index; when nothing is found the
                // selection is left as it was.
                if (Invoke("FindStringExact", ref args, ref result) && result.ItemExist(1))
                {
                    int nFind = result.GetInt(1);
                    if (nFind >= 0)
                    {
                        m_Combo.SelectedIndex = nFind;
                    }
                }
            }
			else if (method == "GetItemData")
			{
				var nIndex = args.GetInt(1);
				// An out-of-range index gives -1 instead of throwing.
				if (nIndex >= 0 && nIndex < m_Combo.ItemsCount)
				{
					result.SetInt(1, 4, (m_Combo.GetItemAt(nIndex) as ItemData).m_Data);
				}
				else
				{
					result.SetInt(1, 4, -1);
				}
			}
			else if (method == "SetItemData")
			{
				var nIndex = args.GetInt(1);
				var nData = args.GetInt(2);
				if (nIndex >= 0 && nIndex < m_Combo.ItemsCount)
				{
					(m_Combo.GetItemAt(nIndex) as ItemData).m_Data = nData;
					result.SetInt(1, 4, 0);
				}
				else
				{
					result.SetInt(1, 4, -1);
				}
			}
			else if (method == "SortItems")
			{
                // Only key 33 (font name) triggers a sort; every other key is accepted and
                // ignored.
                if (args.GetInt(1) == 33) // FontDataComparer 34 폰트종류 33 폰트이름 의미상수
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
	}
	#endregion

	#region ProgressHelper

	/// <summary>
	/// 진행 컨트롤에 대한 Helper를 구현한다.
	/// </summary>
	public class ProgressHelper : WidgetHelper
	{
		private Progress	m_Progress;

		/// <summary>
		/// 생성자
		/// </summary>
		/// <param name="progress">진행 컨트롤</param>
		public ProgressHelper(Progress progress) : base(progress)
		{
			m_Progress = progress;
		}

		/// <summary>
		/// 지정한 method를 호출하면 DLL 내의 함수가 호출된다.
		/// </summary>
		/// <remarks>args 파라메터는 메서드 호출시 새로운 값이나 XML로부터 정보가 전달된다.
		/// 따라서 args 파라메터로부터 값을 얻어내는 것이 필요하다.
		/// result 파라메터는 요구처로 돌아갈 때 값이 전달된다.
		/// 따라서 result 파라메터에 값을 저장해 두면 자동으로 반환 결과값이 전달된다.
		/// </remarks>
		/// <param name="method">대상 메서드명</param>
		/// <param name="args">인수 값</param>
		/// <param name="result">반환 값</param>
		public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
		{
			if (method == "GetControlType")
			{
				result.SetInt(1, 4, 18 );				// 새로운 컨트롤 Type을 지정하지 않으면 result로 반환되지 않는다.
			}
			else if (method == "SetRange")
			{
				// Min and max are passed through unchecked, so callers keep min <= max.
				int nMin = args.GetInt(1);
				int nMax = args.GetInt(2);

				m_Progress.Min = nMin;
				m_Progress.Max = nMax;
			}
			else if (method == "SetPos")
			{
				int nPos = args.GetInt(1);

				m_Progress.Cur = nPos;
				// Returns the position the control actually holds after the set.
				result.SetInt(1, 5, (int)m_Progress.Cur);
			}
			else
			{
				return base.Invoke(method, ref args, ref result);
			}

			return true;
		}
	}
	#endregion
}
