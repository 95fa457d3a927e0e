/*
 * A button whose picture follows the selection in an attached popup list. PopupList must be
 * assigned before any method runs, because each one reads it directly. SetCurSel selects an item
 * and copies its image onto the button, and GetCurSel reports the current selection.
 */
using System;
using System.Collections.Generic;

namespace Hwp.XControl
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;

    public sealed class XGroupButton : Button
    {
		#region Constructor
		private XGroupButton(Engine engine)
			: base(engine)
		{
		}

		public static XGroupButton Create(Engine engine)
		{
			XGroupButton view = new XGroupButton(engine);
			view.Init();
			return view;
		}

		protected override void Init()
		{
			base.Init();
		}

		#endregion
		public List PopupList { get; set; }


		#region Public Function

		public void UpdateContent()
		{
			// The button keeps its current image when nothing is selected or the selected item has
			// no image.
			if (PopupList.SelectedItem != null && PopupList.SelectedItem.Image != null) //리스트에 아이템이 있을 경우, 그리고 해당 아이템에 이미지가 있을 경우 세팅
			{
				Image = PopupList.SelectedItem.Image;
			}
		}

		public void SetCurSel(int groupIndex, int itemIndex)
		{
			// Only group 0 exists for this button; other group indices are ignored and the
			// selection stays unchanged.
			if (0 == groupIndex)
			{
				// An index equal to or beyond Count is ignored.
				if (itemIndex < PopupList.Count)
				{
					PopupList.SelectedIndex = itemIndex;
					UpdateContent();
				}
			}
		}

		/// <summary>
		/// groupIndex is always reported as 0. With no selected item the method returns false and
		/// itemIndex stays 0.
		/// </summary>
		public bool GetCurSel(out int groupIndex, out int itemIndex)
		{
			groupIndex = 0;
			itemIndex = 0;
			if (PopupList.SelectedItem == null)
				return false;
			itemIndex = PopupList.SelectedIndex;
			return true;
		}

		#endregion
    }
}
