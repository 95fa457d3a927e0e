/*
 * Fills the soft-edge size slider and spin from the current frame's soft-edge effect set; with no
 * text-tab switch, this is always the SOFT_EDGE set. With no set, the panel is blanked through
 * DonCareMaker and its sub-panel disabled. Otherwise the sub-panel is enabled and, if the set has
 * the soft-edge ID, the radius item fills both controls.
 */
using System;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;


using BriraTor;
using Talretec.Office.Util;
using Talretec.Foundation.Interface;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	internal class SoftEdgeEffectUpdater : HclUpdater
	{
		protected override void OnUpdate(Widget widget, System.Int32 flag)
		{
			//widget이 없으면 return;
			if (widget == null)
			{
				return;
			}

			Linear panel = widget as Linear;
			if (panel == null)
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

			TalretecParameterSet pEffectSet = helper.GetEffectSet(HclAppModule.ParameterType.SOFT_EDGE);
			if (pEffectSet == null)
			{
#region Don't Care 처리
				if (panel.Find("IDC_SoftEdgeEffectSubPanel", true) != null)
				{
					DonCareMaker.Set(panel);
					((panel.Find("IDC_SoftEdgeEffectSubPanel", true) as Widget)).IsEnabled = false;
				}
				return;
#endregion
			}

			if (panel.Find("IDC_SoftEdgeEffectSubPanel", true) != null)
			{
				((panel.Find("IDC_SoftEdgeEffectSubPanel", true) as Widget)).IsEnabled = true;
			}

			// A set of another kind returns after the sub-panel was enabled, leaving both controls
			// with their previous values.
			if (pEffectSet.GetSetID() != (Int32)EffectDefine.EFFECT_SOFT_EDGE_TYPE)
			{
				pEffectSet = null;
				return;
			}

			Slider pSlider_SoftEdgeSizeSlider = panel.Find("IDC_SoftEdgeSizeSlider", true) as Slider;
			if (pSlider_SoftEdgeSizeSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffSoftEdgeRad))
				{
					// The radius is copied unscaled; without that item both controls show don't
					// care.
					pSlider_SoftEdgeSizeSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffSoftEdgeRad));
				}
				else
				{
					pSlider_SoftEdgeSizeSlider.IsDontCare = true;
				}
			}

			Spin pSpin_SoftEdgeSizeSpin = panel.Find("IDC_SoftEdgeSizeSpin", true) as Spin;
			if (pSpin_SoftEdgeSizeSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffSoftEdgeRad))
				{
					pSpin_SoftEdgeSizeSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffSoftEdgeRad));
				}
				else
				{
					pSpin_SoftEdgeSizeSpin.IsDontCare = true;
				}
			}
			pEffectSet = null;
		}
	}
}
