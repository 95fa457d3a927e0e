/*
 * Shows or hides the top and bottom bevel group boxes of a 3D-effect panel, depending on whether
 * the current UIHelper supports bevels.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Shape
{
	#region - class : Shape3DEffectPanelUpdater -
	internal class Shape3DEffectPanelUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, Int32 flag)
		{
			//widget이 없으면 return;
			if (widget == null)
			{
				return;
			}

			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
			{
				return;
			}

			HclAppModule.UIHelper helper = frame.GetUIHelper();
			if (helper == null)
			{
				return;
			}

			// Both group boxes are searched for anywhere under the widget; if either is missing,
			// or there is no frame or helper, neither visibility is changed.
			Talretec.Controls.Panels.GroupBox pPanel_BevelTop = widget.Find("IDC_ShapeBevelTop", true) as Talretec.Controls.Panels.GroupBox;
			if(pPanel_BevelTop == null)
			{
				return;
			}
			Talretec.Controls.Panels.GroupBox pPanel_BevelBottom = widget.Find("IDC_ShapeBevelBottom", true) as Talretec.Controls.Panels.GroupBox;
			if (pPanel_BevelBottom == null)
			{
				return;
			}
			if( !helper.IsSupportedBevel() )
			{
				pPanel_BevelTop.Visibility = AttrType.Visibility.Hide;
				pPanel_BevelBottom.Visibility = AttrType.Visibility.Hide;
				return;
			}
			else
			{
				// Shows both again, so boxes hidden on an earlier update reappear.
				pPanel_BevelTop.Visibility = AttrType.Visibility.Show;
				pPanel_BevelBottom.Visibility = AttrType.Visibility.Show;
			}
		}
	}
	#endregion
}
