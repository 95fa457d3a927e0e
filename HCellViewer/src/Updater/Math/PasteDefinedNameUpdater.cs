/*
 * Fills the defined-name list with the current document's cell names. It then adjusts the
 * surrounding layout: the enclosing scroll box gets a fixed default height for long lists, and the
 * ancestor button recomputes its height.
 */
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Hcl.Widgets;
using BriraTor;
using BrineVo;

namespace Hcl.Updater.Math
{
	class PasteDefinedNameUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, int flag)
		{
			DefinedNameList dnList = widget as DefinedNameList;
			if (dnList == null)
				return;

			// The null-conditional read means that having no current frame is handled the same way
			// as having no document: nothing is updated.
			HclAppModule.HclDocProxy doc = HclApp.Instance.Current?.DocProxy;
			if (doc == null)
				return;

			List<string> names = doc.GetCellNames();
			dnList.SetDefinedNameList(names);

			// list의 개수가 지정한 크기보다 커질 경우 

			Scroll parentBox = dnList.Parent as Scroll;
			if (parentBox != null)
			{
				// More than 10 names fixes the scroll box's default height at 220. Ten or fewer
				// clear the default height, so the box takes whatever height applies without it.
				if (10 < dnList.GetListCount())
				{
					parentBox.DefaultHeight = 220;
				}
				else
				{
					parentBox.DefaultHeight = null;
				}
			}

			// Button FixedHeight 재계산
			Button button = dnList.FindAncestor<Talretec.Controls.Widgets.Button>();
			if (button != null)
			{
				// The list's size may have changed, so the enclosing button's stored height
				// measurement is reset and will be recomputed.
				button.ResetHeightMeasure();
			}
		}
	}
}
