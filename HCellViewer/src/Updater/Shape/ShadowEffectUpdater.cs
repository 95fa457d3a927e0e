/*
 * Fills the outer-shadow controls of a shape-format panel from the current frame's shadow effect
 * set. A missing set and a set whose ID is not the outer-shadow type are both treated as no
 * shadow: the panel is blanked through DonCareMaker and the sub-panel disabled. Otherwise the
 * sub-panel is enabled and the shadow type is read once. Color, transparency, blur, size, distance
 * and angle are then copied into their controls, and a missing item gives don't care, or no color
 * for the color button. The shadow type decides whether the size pair can be edited at all.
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
	internal class ShadowEffectUpdater : HclUpdater
	{
		/// <summary>
		/// C# leaves this false, which reads SHADOW_EFFECT; true reads TEXT_SHADOW_EFFECT instead.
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
				HclAppModule.ParameterType.SHADOW_EFFECT : HclAppModule.ParameterType.TEXT_SHADOW_EFFECT);
			// Unlike the glow, reflection and soft-edge updaters, a set of another kind also takes
			// this don't-care path instead of leaving the sub-panel enabled with stale values.
			if (pEffectSet == null ||
				pEffectSet.GetSetID() != (Int32)EffectDefine.EFFECT_OUTTER_SHADOW_TYPE)
			{
#region Don't Care 처리
				if (panel.Find("IDC_ShadowEffectSubPanel", true) != null)
				{
					// Covers the whole panel before the sub-panel is disabled; when the sub-panel
					// ID is absent no control is touched.
					DonCareMaker.Set(panel);
					((panel.Find("IDC_ShadowEffectSubPanel", true) as Widget)).IsEnabled = false;
				}
				return;
#endregion
			}

			if (panel.Find("IDC_ShadowEffectSubPanel", true) != null)
			{
				((panel.Find("IDC_ShadowEffectSubPanel", true) as Widget)).IsEnabled = true;
			}

			if (pEffectSet.GetSetID() != (Int32)EffectDefine.EFFECT_OUTTER_SHADOW_TYPE)
			{
				pEffectSet = null;
				return;
			}

			// Defaults to 0 when the set has no type item; only the comparisons with
			// SHADOWTYPE_ARBITRARY for the size pair use it.
			Int32 iShadowEffectType = 0;
			if (pEffectSet.ItemExist((Int32)EffectDefine.EffType))
			{
				iShadowEffectType = (Int32)pEffectSet.GetUInt((Int32)EffectDefine.EffType);
			}

			ColorButton pColorButton_ShadowColorButton = panel.Find("IDC_ShadowColorButton", true) as ColorButton;
			if (pColorButton_ShadowColorButton != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterColorFormID))
				{
					// The color item set is disposed right after conversion, and so is the scheme
					// set; ColorSchemeRef stays null when the helper has no scheme set, and a
					// missing color item sets ColorInfo to null instead of don't care.
					TalretecParameterSet pColorSet = pEffectSet.GetItemSet((Int32)EffectDefine.EffOuterColorFormID);
					ColorInfo pColorInfo = ParameterSetUtil.ToColorInfo(pColorSet);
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
					pColorButton_ShadowColorButton.ColorInfo = pColorInfo;
				}
				else
				{
					pColorButton_ShadowColorButton.ColorInfo = null;
				}
			}

			Slider pSlider_ShadowAlphaSlider = panel.Find("IDC_ShadowAlphaSlider", true) as Slider;
			if (pSlider_ShadowAlphaSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterAlphaPercent))
				{
					// Transparency is scaled by 100, so a stored 0.6 shows as 60.0 on both slider
					// and spin.
					pSlider_ShadowAlphaSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterAlphaPercent) * 100.0f);
				}
				else
				{
					pSlider_ShadowAlphaSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ShadowAlphaSpin = panel.Find("IDC_ShadowAlphaSpin", true) as Spin;
			if (pSpin_ShadowAlphaSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterAlphaPercent))
				{
					pSpin_ShadowAlphaSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterAlphaPercent) * 100.0f);
				}
				else
				{
					pSpin_ShadowAlphaSpin.IsDontCare = true;
				}
			}

			Slider pSlider_ShadowBlurSlider = panel.Find("IDC_ShadowBlurSlider", true) as Slider;
			if (pSlider_ShadowBlurSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterBlurSize))
				{
					// Blur, distance and angle are copied unscaled on both slider and spin.
					pSlider_ShadowBlurSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterBlurSize));
				}
				else
				{
					pSlider_ShadowBlurSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ShadowBlurSpin = panel.Find("IDC_ShadowBlurSpin", true) as Spin;
			if (pSpin_ShadowBlurSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterBlurSize))
				{
					pSpin_ShadowBlurSpin.Value = (double)pEffectSet.GetFloat((Int32)EffectDefine.EffOuterBlurSize);
				}
				else
				{
					pSpin_ShadowBlurSpin.IsDontCare = true;
				}
			}

			Slider pSlider_ShadowSizeSlider = panel.Find("IDC_ShadowSizeSlider", true) as Slider;
			if (pSlider_ShadowSizeSlider != null)
			{
				// With the arbitrary shadow type, the size slider is disabled and keeps its
				// previous value. Any other type, including the default 0, enables it and fills it
				// from the size item scaled by 100, so 0.5 shows as 50.0.
				if (iShadowEffectType == (Int32)EffectDefine.SHADOWTYPE_ARBITRARY)
				{
					pSlider_ShadowSizeSlider.IsEnabled = false;
				}
				else
				{
					pSlider_ShadowSizeSlider.IsEnabled = true;
					if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterSize))
					{
						pSlider_ShadowSizeSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterSize) * 100.0f);
					}
					else
					{
						pSlider_ShadowSizeSlider.IsDontCare = true;
					}
				}
			}

			Spin pSpin_ShadowSizeSpin = panel.Find("IDC_ShadowSizeSpin", true) as Spin;
			if (pSpin_ShadowSizeSpin != null)
			{
				if (iShadowEffectType == (Int32)EffectDefine.SHADOWTYPE_ARBITRARY)
				{
					pSpin_ShadowSizeSpin.IsEnabled = false;
				}
				else
				{
					// The spin follows the same type rule as the slider, so the pair is enabled or
					// disabled together.
					pSpin_ShadowSizeSpin.IsEnabled = true;
					if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterSize))
					{
						pSpin_ShadowSizeSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterSize) * 100.0f);
					}
					else
					{
						pSpin_ShadowSizeSpin.IsDontCare = true;
					}
				}
			}

			Slider pSlider_ShadowDistanceSlider = panel.Find("IDC_ShadowDistanceSlider", true) as Slider;
			if (pSlider_ShadowDistanceSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterDistDist))
				{
					pSlider_ShadowDistanceSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterDistDist));
				}
				else
				{
					pSlider_ShadowDistanceSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ShadowDistanceSpin = panel.Find("IDC_ShadowDistanceSpin", true) as Spin;
			if (pSpin_ShadowDistanceSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterDistDist))
				{
					pSpin_ShadowDistanceSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterDistDist));
				}
				else
				{
					pSpin_ShadowDistanceSpin.IsDontCare = true;
				}
			}

			Slider pSlider_ShadowAngleSlider = panel.Find("IDC_ShadowAngleSlider", true) as Slider;
			if (pSlider_ShadowAngleSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterDistDirection))
				{
					pSlider_ShadowAngleSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterDistDirection));
				}
				else
				{
					pSlider_ShadowAngleSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ShadowAngleSpin = panel.Find("IDC_ShadowAngleSpin", true) as Spin;
			if (pSpin_ShadowAngleSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffOuterDistDirection))
				{
					pSpin_ShadowAngleSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffOuterDistDirection));
				}
				else
				{
					pSpin_ShadowAngleSpin.IsDontCare = true;
				}
			}
			pEffectSet = null;
		}
	}
}
