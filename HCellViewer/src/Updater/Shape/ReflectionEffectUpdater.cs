/*
 * Fills the reflection controls of a shape-format panel from the current frame's reflection effect
 * set. It returns quietly without a Linear panel, frame or UIHelper. When no set exists, it blanks
 * the panel through DonCareMaker and disables the sub-panel; otherwise it enables the sub-panel
 * before checking the set ID. Transparency, size, distance and blur each drive a slider and spin
 * pair. The size pair is also disabled when two items of the set show the end position can't be
 * changed.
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
	internal class ReflectionEffectUpdater : HclUpdater
	{
		/// <summary>
		/// C# leaves this false, which reads REFLECTION_EFFECT; true reads TEXT_REFLECTION_EFFECT
		/// instead.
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
				HclAppModule.ParameterType.REFLECTION_EFFECT : HclAppModule.ParameterType.TEXT_REFLECTION_EFFECT);
			if (pEffectSet == null)
			{
#region Don't Care 처리
				if (panel.Find("IDC_ReflectionEffectSubPanel", true) != null)
				{
					// Blanks the whole panel first, then disables the sub-panel; when the
					// sub-panel ID is absent no control is touched.
					DonCareMaker.Set(panel);
					((panel.Find("IDC_ReflectionEffectSubPanel", true) as Widget)).IsEnabled = false;
				}
				return;
#endregion
			}

			if (panel.Find("IDC_ReflectionEffectSubPanel", true) != null)
			{
				((panel.Find("IDC_ReflectionEffectSubPanel", true) as Widget)).IsEnabled = true;
			}

			// A set of another kind returns after the sub-panel was enabled, leaving every control
			// with its previous value.
			if (pEffectSet.GetSetID() != (Int32)EffectDefine.EFFECT_REFLECTION_TYPE)
			{
				pEffectSet = null;
				return;
			}

			Slider pSlider_ReflectionAlphaSlider = panel.Find("IDC_ReflectionAlphaSlider", true) as Slider;
			if (pSlider_ReflectionAlphaSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionEndAlphaPercent))
				{
					// Scaled by 100 for display, so a stored 0.25 shows as 25.0; the spin below
					// uses the same scaling.
					pSlider_ReflectionAlphaSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionEndAlphaPercent) * 100.0f);
				}
				else
				{
					pSlider_ReflectionAlphaSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ReflectionAlphaSpin = panel.Find("IDC_ReflectionAlphaSpin", true) as Spin;
			if (pSpin_ReflectionAlphaSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionEndAlphaPercent))
				{
					pSpin_ReflectionAlphaSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionEndAlphaPercent) * 100.0f);
				}
				else
				{
					pSpin_ReflectionAlphaSpin.IsDontCare = true;
				}
			}

			// True only when both the end alpha and end position items exist and the end position
			// equals the end alpha value or exactly 0.5, compared as floats. For example, end pos
			// 0.5 gives true, end pos 0.3 with end alpha 0.3 gives true, and end pos 0.9 with end
			// alpha 0.2 gives false.
			bool bCannotChangeEndPos = false;
			if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionEndAlphaPercent) &&
				pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionEndPos))
			{
				float endPos = pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionEndPos);
				if(endPos == pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionEndAlphaPercent) ||
					endPos == 0.5f)
				{
					bCannotChangeEndPos = true;
				}
			}

			Slider pSlider_ReflectionSizeSlider = panel.Find("IDC_ReflectionSizeSlider", true) as Slider;
			if (pSlider_ReflectionSizeSlider != null)
			{
				// When the end position is locked, the slider is only disabled and keeps its old
				// value; otherwise it is re-enabled and filled from item 40973 scaled by 100, or
				// set to don't care when that item is missing, and the spin below follows the same
				// rule.
				if (bCannotChangeEndPos)
				{
					pSlider_ReflectionSizeSlider.IsEnabled = false;
				}
				else
				{
					pSlider_ReflectionSizeSlider.IsEnabled = true;
					if (pEffectSet.ItemExist(40973))
					{
						pSlider_ReflectionSizeSlider.Value = (double)(pEffectSet.GetFloat(40973) * 100.0f);
					}
					else
					{
						pSlider_ReflectionSizeSlider.IsDontCare = true;
					}
				}
			}

			Spin pSpin_ReflectionSizeSpin = panel.Find("IDC_ReflectionSizeSpin", true) as Spin;
			if (pSpin_ReflectionSizeSpin != null)
			{
				if (bCannotChangeEndPos)
				{
					pSpin_ReflectionSizeSpin.IsEnabled = false;
				}
				else
				{
					pSpin_ReflectionSizeSpin.IsEnabled = true;
					if (pEffectSet.ItemExist(40973))
					{
						pSpin_ReflectionSizeSpin.Value = (double)(pEffectSet.GetFloat(40973) * 100.0f);
					}
					else
					{
						pSpin_ReflectionSizeSpin.IsDontCare = true;
					}
				}
			}

			Slider pSlider_ReflectionDistanceSlider = panel.Find("IDC_ReflectionDistanceSlider", true) as Slider;
			if (pSlider_ReflectionDistanceSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionDistDist))
				{
					// Distance and blur are copied unscaled on both slider and spin, unlike
					// transparency and size.
					pSlider_ReflectionDistanceSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionDistDist));
				}
				else
				{
					pSlider_ReflectionDistanceSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ReflectionDistanceSpin = panel.Find("IDC_ReflectionDistanceSpin", true) as Spin;
			if (pSpin_ReflectionDistanceSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionDistDist))
				{
					pSpin_ReflectionDistanceSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionDistDist));
				}
				else
				{
					pSpin_ReflectionDistanceSpin.IsDontCare = true;
				}
			}

			Slider pSlider_ReflectionBlurSlider = panel.Find("IDC_ReflectionBlurSlider", true) as Slider;
			if (pSlider_ReflectionBlurSlider != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionBlurSize))
				{
					pSlider_ReflectionBlurSlider.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionBlurSize));
				}
				else
				{
					pSlider_ReflectionBlurSlider.IsDontCare = true;
				}
			}

			Spin pSpin_ReflectionBlurSpin = panel.Find("IDC_ReflectionBlurSpin", true) as Spin;
			if (pSpin_ReflectionBlurSpin != null)
			{
				if (pEffectSet.ItemExist((Int32)EffectDefine.EffReflectionBlurSize))
				{
					pSpin_ReflectionBlurSpin.Value = (double)(pEffectSet.GetFloat((Int32)EffectDefine.EffReflectionBlurSize));
				}
				else
				{
					pSpin_ReflectionBlurSpin.IsDontCare = true;
				}
			}
			pEffectSet = null;
		}
	}
}
