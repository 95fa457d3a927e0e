/*
 * Fills the glow controls of a shape-format panel from the current frame's glow effect set.
 * OnUpdate returns quietly if the widget is not a Linear panel or if there is no frame or
 * UIHelper. With no effect set, it blanks the panel's value controls through DonCareMaker and
 * disables the glow sub-panel. Otherwise it enables the sub-panel and copies color, transparency
 * and size into the matching color button, sliders and spins. Each control found by ID is filled
 * on its own, and a missing item makes that control show don't care instead of a stale value.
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
	internal class GlowEffectUpdater : HclUpdater
	{
		/// <summary>
		/// C# leaves this false, which reads GLOW_EFFECT; true reads TEXT_GLOW_EFFECT instead.
		/// </summary>
		protected bool isTextTab;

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

			TalretecParameterSet pEffectSet = helper.GetEffectSet(isTextTab == false ?
				HclAppModule.ParameterType.GLOW_EFFECT : HclAppModule.ParameterType.TEXT_GLOW_EFFECT);
			if (pEffectSet == null)
			{
#region Don't Care 처리
				//글로우 효과 자체가 없는 경우
				if (panel.Find("IDC_GlowEffectSubPanel", true) != null)
				{
					// Runs before the sub-panel is disabled and covers the whole panel, not just
					// the sub-panel; when the sub-panel ID is absent nothing is blanked and every
					// control keeps its old value.
					DonCareMaker.Set(panel);
					((panel.Find("IDC_GlowEffectSubPanel", true) as Widget)).IsEnabled = false;
				}
				return;
#endregion
			}

			// The sub-panel is re-enabled before the set ID is checked, so a set of another kind
			// leaves it enabled with the controls unchanged.
			if (panel.Find("IDC_GlowEffectSubPanel", true) != null)
			{
				((panel.Find("IDC_GlowEffectSubPanel", true) as Widget)).IsEnabled = true;
			}

			if (pEffectSet.GetSetID() != (Int32)EffectDefine.EFFECT_GLOW_TYPE)
			{
				pEffectSet = null;
				return;
			}

			ColorButton pColorButton_GlowColorButton = panel.Find("IDC_GlowColorButton", true) as ColorButton;
			if (pColorButton_GlowColorButton != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffGlowColorFormID))
				{
					TalretecParameterSet pColorSet = pEffectSet.GetItemSet((Int32)EffectDefine.EffGlowColorFormID);
					ColorInfo pColorInfo = ParameterSetUtil.ToColorInfo(pColorSet);
					// The item set is disposed as soon as it is converted, and the scheme set
					// fetched next is disposed after its own conversion; when the helper returns
					// no scheme set, ColorSchemeRef stays null.
					pColorSet.Dispose();
					TalretecParameterSet pColorScheme_ParameterSet = helper.GetParameterSet(HclAppModule.ParameterType.SCHEME_COLOR, -1, -1);
					ColorScheme pColorScheme_ColorScheme = null;
					if (pColorScheme_ParameterSet != null)
					{
						pColorScheme_ColorScheme = ParameterSetUtil.ToColorScheme(pColorScheme_ParameterSet);
						pColorScheme_ParameterSet.Dispose();
						pColorScheme_ParameterSet = null;
					}
					pColorInfo.ColorSchemeRef = pColorScheme_ColorScheme;
					pColorButton_GlowColorButton.ColorInfo = pColorInfo;
				}
				else
				{
					pColorButton_GlowColorButton.ColorInfo = null;
				}
			}

			Slider pSlider_GlowAlphaSlider = panel.Find("IDC_GlowAlphaSlider", true) as Slider;
			if (pSlider_GlowAlphaSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffGlowAlphaPercent))
				{
					// The stored value is scaled by 100 for display, so 0.4 shows as 40.0; the
					// spin below reads the same item with the same scaling, while the size pair
					// copies its item unscaled.
					pSlider_GlowAlphaSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffGlowAlphaPercent) * 100.0f);
				}
				else
				{
					pSlider_GlowAlphaSlider.IsDontCare = true;
				}
			}

			Spin pSpin_GlowAlphaSpin = panel.Find("IDC_GlowAlphaSpin", true) as Spin;
			if (pSpin_GlowAlphaSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffGlowAlphaPercent))
				{
					pSpin_GlowAlphaSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffGlowAlphaPercent) * 100.0f);
				}
				else
				{
					pSpin_GlowAlphaSpin.IsDontCare = true;
				}
			}

			Slider pSlider_GlowSizeSlider = panel.Find("IDC_GlowSizeSlider", true) as Slider;
			if (pSlider_GlowSizeSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffGlowSize))
				{
					pSlider_GlowSizeSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffGlowSize));
				}
				else
				{
					pSlider_GlowSizeSlider.IsDontCare = true;
				}
			}

			Spin pSpin_GlowSizeSpin = panel.Find("IDC_GlowSizeSpin", true) as Spin;
			if (pSpin_GlowSizeSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffGlowSize))
				{
					pSpin_GlowSizeSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffGlowSize));
				}
				else
				{
					pSpin_GlowSizeSpin.IsDontCare = true;
				}
			}
			pEffectSet = null;
		}
	}
}
