using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;
using BrineVo;
using BriraTor;

namespace Hwp
{
	#region 메모 속성 대화상자
	/// <summary>
	/// 메모 속성 대화상자
	/// </summary>
	internal sealed class MemoPropertyDlg : XControl.Dialog
	{
		/// <summary>
		/// 생성자
		/// </summary>
		public MemoPropertyDlg(Engine engine) : base(engine, "hwp_memo_property_dlg.xml", "MemoPropertyDlg")
		{
			// The engine is not allowed to call InsertItem on the line-width combo.
			AddForbiddenMethod("IDC_COMBO_MEMO_PROP_LINE_WIDTH", "InsertItem");
		}

		/// <summary>
		/// 컨트롤의 호환 여부를 결정한다.
		/// </summary>
		/// <param name="compatOption">호환 옵션</param>
		/// <param name="widget">대상 위젯</param>
		/// <returns>이 대상 컨트롤이 호환 옵션에 부합할 경우 true, 아니면 false</returns>
		public override bool IsCompat(string compatOption, Widget widget)
		{
			// For the "word" option, the apply-to combo is incompatible only while it reads "from
			// this point forward"; every other widget and option counts as compatible.
			if (widget.Id == "IDC_COMBO_MEMO_PROP_APPLYTO" && compatOption == "word")
			{
				Combo combo = widget as Combo;
				string text = string.Empty;
				// Typed text wins over the selection; with no selection the typed text is used
				// even when empty; only a selection with empty typed text falls back to the item
				// caption.
				if (combo.EditingText.Length > 0 && combo.GetSelectedItem() != null)
				{
					text = combo.EditingText;
				}
				else if (combo.GetSelectedItem() == null)
				{
					text = combo.EditingText;
				}
				else
				{
					text = combo.GetSelectedItem().Caption;
				}

				if (Engine.StringManager.GetString("IDS_APPLYTO_THIS_POINT_FORWARD", false).Equals(text))
				{
					return false;
				}
				else
				{
					return true;
				}
			}

			return true;
		}
	}
	#endregion
}
