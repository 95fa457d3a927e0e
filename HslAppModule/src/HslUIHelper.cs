/*
 * Answers UI-state queries, such as checked actions, style and brush indexes, counts, selection
 * and media flags, by forwarding them to native functions on Module1 through a frame proxy. Each
 * query first resolves a native helper pointer through GetNative. That pointer is recomputed from
 * the frame on every call and never stored, so a helper that appears or disappears between calls
 * is picked up. When the frame has no native object, or the helper lookup yields null, a method
 * skips the native call and returns a fixed fallback: mostly -1 for indexes, 0 for counts and
 * false for flags, with the exceptions noted at each method. A few methods instead read nested
 * parameter sets from GetBrushSet, GetTextBrushSet or GetImageEffectSet by numeric key. Disposal
 * only drops the frame reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using BrineVo;
using HslAppModule;
using BriraTor;

namespace HslAppModule
{
	public unsafe partial class HslUIHelper : IDisposable
	{
		/// <summary>
		/// The proxy must be non-null, because GetNative calls GetNativeFrame on m_Frame without a
		/// null check on every query.
		/// </summary>
		public HslUIHelper(HslFrameProxy frame)
		{
			this.m_Frame = frame;
		}

		/// <summary>
		/// Clearing m_Frame is all that either release path does. The helper pointer is never kept
		/// in a field, so there is nothing of it to free here. Once cleared, the instance must not
		/// be queried again, since GetNative dereferences m_Frame directly.
		/// </summary>
		private void ReleaseManaged()
		{
			this.m_Frame = null;
		}

		private void ReleaseUnmanaged()
		{
			this.m_Frame = null;
		}

		/// <summary>
		/// With disposing true, ReleaseManaged runs and the early return skips ReleaseUnmanaged, so
		/// ReleaseUnmanaged runs only for a false argument. Both paths leave m_Frame null, so the
		/// resulting state is the same either way.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.ReleaseManaged();
				return;
			}
			this.ReleaseUnmanaged();
		}

		/// <summary>
		/// Passes true and then suppresses finalization for this object. A second call is harmless
		/// because it only assigns null to an already-null field.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// actionId goes to native unchanged. A false result covers both "not checked" and "no
		/// native helper", so callers cannot tell the two apart.
		/// </summary>
		public bool IsCheckedAction(int actionId)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dsr(hslUIHelper, actionId);
			}
			return result;
		}

		/// <summary>
		/// groupIndex and itemIndex are not range-checked here; they pass straight to native, and
		/// -1 marks the missing-helper case.
		/// </summary>
		public int GetGeometryShapeType(int groupIndex, int itemIndex)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dsq(hslUIHelper, groupIndex, itemIndex);
			}
			return result;
		}

		public int GetBackgroundStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dsp(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// False here means either that no helper exists or that the native load reported failure.
		/// The next two loaders behave the same way.
		/// </summary>
		public bool LoadFormatSchemes()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dsn(hslUIHelper);
			}
			return result;
		}

		public bool LoadFontSchemes()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dsm(hslUIHelper);
			}
			return result;
		}

		public bool ReloadColorScheme()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dsl(hslUIHelper);
			}
			return result;
		}

		public bool IsReloadColorScheme()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dsk(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Count queries fall back to 0 rather than -1, so a caller's loop such as for (i = 0; i
		/// &lt; count; i++) runs zero times when no helper exists. The three count methods that
		/// follow share this fallback.
		/// </summary>
		public int GetThemeCount(int type)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dsj(hslUIHelper, type);
			}
			return result;
		}

		public int GetFormatSchemeCount(int type)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dsi(hslUIHelper, type);
			}
			return result;
		}

		public int GetFontSchemeCount(int type)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dsh(hslUIHelper, type);
			}
			return result;
		}

		public int GetColorSchemeCount(int type)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dsg(hslUIHelper, type);
			}
			return result;
		}

		/// <summary>
		/// The -1 fallback is kept apart from 0 because 0 can be a valid first theme index;
		/// isSlidePage goes to native unchanged.
		/// </summary>
		public int GetCurrentThemeIndex(bool isSlidePage)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dse(hslUIHelper, isSlidePage);
			}
			return result;
		}

		/// <summary>
		/// The selection-mode and style-index getters from here on use -1 as their "no helper"
		/// sentinel.
		/// </summary>
		public int GetSelectionMode()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dry(hslUIHelper);
			}
			return result;
		}

		public int GetShapeStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drx(hslUIHelper);
			}
			return result;
		}

		public int GetGradientGroupType()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drw(hslUIHelper);
			}
			return result;
		}

		public int GetHatchBrushIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drp(hslUIHelper);
			}
			return result;
		}

		public int GetBackgroundHatchBrushIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dro(hslUIHelper);
			}
			return result;
		}

		public int GetMarkerHatchBrushIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drn(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// A count query, so the fallback is 0. groupIndex is forwarded unchecked.
		/// </summary>
		public int GetFillOverlayCount(int groupIndex)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.drm(hslUIHelper, groupIndex);
			}
			return result;
		}

		/// <summary>
		/// Each user-catalog method forwards the caller's hashCode unchanged. This class keeps no
		/// per-hashCode state of its own, and reLoad is likewise only passed through.
		/// </summary>
		public int GetUserCatalogGroupCount(bool reLoad, int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.drl(hslUIHelper, reLoad, hashCode);
			}
			return result;
		}

		public int GetUserCatalogCount(int groupIndex, int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.drk(hslUIHelper, groupIndex, hashCode);
			}
			return result;
		}

		public bool IsReloadUserCatalog(int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.drj(hslUIHelper, hashCode);
			}
			return result;
		}

		/// <summary>
		/// The native result is cast to int. Unlike most index getters, the fallback is 0, which
		/// matches whatever a native 0 result means.
		/// </summary>
		public int GetUserCatalogThumbType(int groupIndex, int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = (int)Module1.dri(hslUIHelper, groupIndex, hashCode);
			}
			return result;
		}

		/// <summary>
		/// This and the other void forwarding methods silently do nothing when no helper exists,
		/// and the caller gets no signal that the call was skipped.
		/// </summary>
		public void ReloadUserCatalogComplete(int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				Module1.drh(hslUIHelper, hashCode);
			}
		}

		public void SetUserCatalogOpenStatus(int groupIndex, bool open, int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				Module1.drg(hslUIHelper, groupIndex, open, hashCode);
			}
		}

		public void UserCatalogClear(int hashCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				Module1.drf(hslUIHelper, hashCode);
			}
		}

		/// <summary>
		/// Line-format index getters: dash style, thickness and arrow info all fall back to -1.
		/// </summary>
		public int GetDashStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dre(hslUIHelper);
			}
			return result;
		}

		public int GetThicknessIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drd(hslUIHelper);
			}
			return result;
		}

		public int GetArrowInfoIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.drc(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// actionID is reinterpreted as uint before the native call. A non-negative id keeps its
		/// value, while -1 arrives as 4294967295. The same cast is applied in GetTextEffectUIIndex.
		/// </summary>
		public int GetShapeEffectUIIndex(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dra(hslUIHelper, (uint)actionID);
			}
			return result;
		}

		public int GetCameraType()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqw(hslUIHelper);
			}
			return result;
		}

		public int GetTextEffectUIIndex(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqu(hslUIHelper, (uint)actionID);
			}
			return result;
		}

		/// <summary>
		/// isOutline selects which text gradient group native reports. The -1 fallback matches the
		/// other text-format getters below.
		/// </summary>
		public int GetTextGradientGroupType(bool isOutline)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqp(hslUIHelper, isOutline);
			}
			return result;
		}

		public int GetTextStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqt(hslUIHelper);
			}
			return result;
		}

		public int GetTextHatchBrushIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqs(hslUIHelper);
			}
			return result;
		}

		public int GetTextDashStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqr(hslUIHelper);
			}
			return result;
		}

		public int GetTextThicknessIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dqq(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Falls back to 0, not -1, so a missing helper cannot be distinguished from a native
		/// result of index 0.
		/// </summary>
		public int GetPictrueArtEffectIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dqa(hslUIHelper);
			}
			return result;
		}

		public int GetTableDashStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dpz(hslUIHelper);
			}
			return result;
		}

		public int GetTablePenWidthStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dpy(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The border conversions in both directions fall back to 0, so a round trip
		/// ToBorderIndex(ToBorderStyle(i)) gives 0 for any i when no helper exists.
		/// </summary>
		public int ToBorderStyle(int index)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpx(hslUIHelper, index);
			}
			return result;
		}

		public int ToBorderIndex(int borderStyle)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpw(hslUIHelper, borderStyle);
			}
			return result;
		}

		/// <summary>
		/// The native result is cast to int, and 0 is returned without a helper.
		/// </summary>
		public int GetTextDirection()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = (int)Module1.dnk(hslUIHelper);
			}
			return result;
		}

		public int GetCellMarginIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dnj(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The &amp;&amp; short-circuit means dps is only called with a non-null pointer.
		/// Is3DChart, IsVtChart and IsTable use the same shape.
		/// </summary>
		public bool GetTrendlineErrData()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper != null;
			return flag && Module1.dps(hslUIHelper);
		}

		/// <summary>
		/// The chart style and layout getters fall back to 0, including the index getters, unlike
		/// the -1 used by most other index queries.
		/// </summary>
		public int GetChartStyleCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpr(hslUIHelper);
			}
			return result;
		}

		public int GetChartStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpq(hslUIHelper);
			}
			return result;
		}

		public int GetChartLayoutCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpp(hslUIHelper);
			}
			return result;
		}

		public int GetChartLayoutGroupIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dpo(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Returns -1 when there is no helper, unlike the chart count and index getters just above,
		/// which return 0.
		/// </summary>
		public int GetSelectedChartForm()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper != null;
			int result;
			if (flag)
			{
				result = Module1.dpl(hslUIHelper);
			}
			else
			{
				result = -1;
			}
			return result;
		}

		public bool Is3DChart()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			return hslUIHelper != null && Module1.dpk(hslUIHelper);
		}

		public bool IsVtChart()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			return hslUIHelper != null && Module1.dpj(hslUIHelper);
		}

		public bool IsTable()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			return hslUIHelper != null && Module1.dph(hslUIHelper);
		}

		public int GetThemeShowType()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dpg(hslUIHelper);
			}
			return result;
		}

		public bool IsShowMediaCtrls()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dpf(hslUIHelper);
			}
			return result;
		}

		public bool IsShowAutoTransition()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dpe(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Returns -1 without a helper. The matching setter below does nothing in that case, so a
		/// value written then cannot be read back.
		/// </summary>
		public int GetMonitorSelectInfo()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dpd(hslUIHelper);
			}
			return result;
		}

		public void SetMonitorSelectInfo(int monitor)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper != null;
			if (flag)
			{
				Module1.dpc(hslUIHelper, monitor);
			}
		}

		public bool IsCheckedTextVAlignAnchorCenter()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.doz(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Without a helper, bulletCode is returned unchanged and faceCode is ignored. For example,
		/// a code of 7 comes back as 7 rather than a sentinel.
		/// </summary>
		public int ConvertBulletCode(int bulletCode, int faceCode)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = bulletCode;
			}
			else
			{
				result = Module1.doy(hslUIHelper, bulletCode, faceCode);
			}
			return result;
		}

		/// <summary>
		/// Returns a pair of (found flag, value). Key is false when there is no image-effect set or
		/// when itemSet is absent from the inner set. Key is true with 0 when imageEffectsSetId is
		/// absent or its inner set is null. Otherwise Key is true with the read value.
		/// </summary>
		private KeyValuePair<bool, float> GetColorImageSet(int imageEffectsSetId, int itemSet, bool isFloat)
		{
			TalretecParameterSet imageEffectSet = this.GetImageEffectSet();
			bool flag = imageEffectSet == null;
			KeyValuePair<bool, float> result;
			if (flag)
			{
				result = new KeyValuePair<bool, float>(false, 0f);
			}
			else
			{
				if (!imageEffectSet.ItemExist(imageEffectsSetId))
				{
					result = new KeyValuePair<bool, float>(true, 0f);
				}
				else
				{
					TalretecParameterSet effectItemSet = imageEffectSet.GetItemSet(imageEffectsSetId);
					if (effectItemSet == null)
					{
						result = new KeyValuePair<bool, float>(true, 0f);
					}
					else
					{
						if (!effectItemSet.ItemExist(itemSet))
						{
							result = new KeyValuePair<bool, float>(false, 0f);
						}
						else
						{
							float value;
							// A float item is multiplied by 100.0 in double arithmetic and then
							// narrowed, so a stored 0.35 yields 35. An int item is only converted,
							// so 12 yields 12f.
							if (isFloat)
							{
								value = (float)(effectItemSet.GetFloat(itemSet) * 100.0);
							}
							else
							{
								value = (float)effectItemSet.GetInt(itemSet);
							}
							result = new KeyValuePair<bool, float>(true, value);
						}
					}
				}
			}
			return result;
		}

		public int GetBulletListIndex(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dox(hslUIHelper, actionID);
			}
			return result;
		}

		public int GetCommentBGColorIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dow(hslUIHelper);
			}
			return result;
		}

		public int GetCommentBGAlphaIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dov(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The fallback is the fixed constant 34058 rather than -1, so a caller testing for -1 will
		/// not detect a missing helper here.
		/// </summary>
		public int GetLasterSlideMasterLayoutObject()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 34058;
			}
			else
			{
				result = Module1.dou(hslUIHelper);
			}
			return result;
		}

		public void SetLasterSlideMasterLayoutObject(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				Module1.dot(hslUIHelper, actionID);
			}
		}

		public bool IsPlayMedia()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dos(hslUIHelper);
			}
			return result;
		}

		public bool IsMediaAutoPlay()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.doo(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Returns 0f without a helper, which a caller cannot tell apart from a zero-length
		/// selection reported by native.
		/// </summary>
		public float GetSelectMediaTotalDuration()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			float result;
			if (hslUIHelper == null)
			{
				result = 0f;
			}
			else
			{
				result = Module1.don(hslUIHelper);
			}
			return result;
		}

		public bool IsInk()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dom(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The angle is passed to native as a float with no conversion or range check.
		/// </summary>
		public int GetGradientLinearDirectionIndex(float angle)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.doj(hslUIHelper, angle);
			}
			return result;
		}

		/// <summary>
		/// This count falls back to -1, not 0, unlike the other counts. A for loop still runs zero
		/// times, but arithmetic such as count - 1 gives -2.
		/// </summary>
		public int GetGradientBrushCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.doi(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// set is dereferenced through its GetNative only after the helper check passes, so it must
		/// be non-null whenever a helper exists. A null native set pointer yields -1.
		/// </summary>
		public int GetGradientFaceDirectionIndex(TalretecParameterSet set)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper == null;
			int result;
			if (flag)
			{
				result = -1;
			}
			else
			{
				CTalretecParameterSet* nativeSet = (CTalretecParameterSet*)set.GetNative();
				if (nativeSet == null)
				{
					result = -1;
				}
				else
				{
					result = Module1.doh(hslUIHelper, nativeSet);
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the non-pen brush set (argument false). Missing set or missing key 40962 gives -1.
		/// </summary>
		public int GetBrushType()
		{
			TalretecParameterSet brushSet = this.GetBrushSet(false);
			bool flag = brushSet != null && brushSet.ItemExist(40962);
			int result;
			if (flag)
			{
				int brushType = brushSet.GetInt(40962);
				// Stored codes are remapped: 3 and 4 are swapped, 6 becomes 5 and 7 becomes 6. Any
				// other stored value, for example 1, is returned as is.
				switch (brushType)
				{
				case 3:
					result = 4;
					return result;
				case 4:
					result = 3;
					return result;
				case 6:
					result = 5;
					return result;
				case 7:
					result = 6;
					return result;
				}
				result = brushType;
			}
			else
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Reads the same key from the pen brush set but applies no remapping. A stored 3 therefore
		/// returns 3 here, while GetBrushType would return 4 for it.
		/// </summary>
		public int GetPenBrushType()
		{
			TalretecParameterSet brushSet = this.GetBrushSet(true);
			bool flag = brushSet != null && brushSet.ItemExist(40962);
			int result;
			if (flag)
			{
				result = brushSet.GetInt(40962);
			}
			else
			{
				result = -1;
			}
			return result;
		}

		/// <summary>
		/// Unlike the two brush-type methods above, the text variant asks native directly rather
		/// than reading a parameter set.
		/// </summary>
		public int GetTextBrushType(bool isPen)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dof(hslUIHelper, isPen);
			}
			return result;
		}

		public void SetRecentBrush(bool isPen)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				Module1.dod(hslUIHelper, isPen);
			}
		}

		/// <summary>
		/// Both overloads call the same native function. This one passes the set's native pointer
		/// and does nothing if either that pointer or the helper is null. set itself must be
		/// non-null once a helper exists.
		/// </summary>
		public void SetRecentBrush(TalretecParameterSet set, bool isPen)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			if (hslUIHelper != null)
			{
				CTalretecParameterSet* nativeSet = (CTalretecParameterSet*)set.GetNative();
				if (nativeSet != null)
				{
					Module1.dod(hslUIHelper, nativeSet, isPen);
				}
			}
		}

		/// <summary>
		/// Unlike every other flag query in this file, this one and the next two default to true
		/// when no helper exists.
		/// </summary>
		public bool IsSupportedBevel()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = true;
			}
			else
			{
				result = Module1.dob(hslUIHelper);
			}
			return result;
		}

		public bool IsEnableSp3D()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = true;
			}
			else
			{
				result = Module1.doa(hslUIHelper);
			}
			return result;
		}

		public bool IsEmptyShape3DSet()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = true;
			}
			else
			{
				result = Module1.dnz(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// duotoneSet is unwrapped only after the helper check. A null native set pointer gives
		/// false, not an exception.
		/// </summary>
		public bool IsSepia(TalretecParameterSet duotoneSet)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper == null;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				CTalretecParameterSet* nativeSet = (CTalretecParameterSet*)duotoneSet.GetNative();
				if (nativeSet == null)
				{
					result = false;
				}
				else
				{
					result = Module1.dns(hslUIHelper, nativeSet);
				}
			}
			return result;
		}

		/// <summary>
		/// ParameterType is converted to HslParameterType by numeric value, so the two enums must
		/// keep matching underlying values for the query to mean the same thing.
		/// </summary>
		public bool ContainsInnerShadow(ParameterType type)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dnr(hslUIHelper, (HslParameterType)type);
			}
			return result;
		}

		public bool IsObjectSelected(int checkingType)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dnl(hslUIHelper, checkingType);
			}
			return result;
		}

		public bool IsViewSoftKeyboard()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dnh(hslUIHelper);
			}
			return result;
		}

		public bool IsAutoCorrect()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dng(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The zoom falls back to 0. IsFitZoom below is queried separately and falls back to false.
		/// </summary>
		public int GetZoom()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dnb(hslUIHelper);
			}
			return result;
		}

		public bool IsFitZoom()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dna(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Returns 0 without a helper, which cannot be told apart from a native result of 0.
		/// </summary>
		public int GetEmphasisColor()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dmx(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The view-state and text-box autofit getters both use -1 as their "no helper" sentinel.
		/// </summary>
		public int GetShowPreviewViewState()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dmw(hslUIHelper);
			}
			return result;
		}

		public int GetTextBoxAutoFit()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dmv(hslUIHelper);
			}
			return result;
		}

		public bool IsCheckedSegmentEdtPoint(int actionId)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmt(hslUIHelper, actionId);
			}
			return result;
		}

		/// <summary>
		/// actionID is forwarded unchanged, and -1 marks a missing helper.
		/// </summary>
		public int GetStampIndex(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dms(hslUIHelper, actionID);
			}
			return result;
		}

		/// <summary>
		/// The native return is converted to a pointer and wrapped in IntPtr, with IntPtr.Zero when
		/// there is no helper. Nothing in this class frees or tracks the returned handle.
		/// </summary>
		public IntPtr GetOleUIAddVerbMenu()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper == null;
			IntPtr result;
			if (flag)
			{
				result = IntPtr.Zero;
			}
			else
			{
				IntPtr value = new IntPtr((void*)Module1.dmr(hslUIHelper));
				result = value;
			}
			return result;
		}

		public bool IsSlideTranslate()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmp(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// The width and height getters each fall back to 0f independently, and each resolves the
		/// helper on its own call.
		/// </summary>
		public float GetFirstShapeWidth()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			float result;
			if (hslUIHelper == null)
			{
				result = 0f;
			}
			else
			{
				result = Module1.dqn(hslUIHelper);
			}
			return result;
		}

		public float GetFirstShapeHeight()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			float result;
			if (hslUIHelper == null)
			{
				result = 0f;
			}
			else
			{
				result = Module1.dql(hslUIHelper);
			}
			return result;
		}

		public bool IsEnableFillOverlay()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmo(hslUIHelper);
			}
			return result;
		}

		public bool IsSelectedPictures()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dqo(hslUIHelper);
			}
			return result;
		}

		public bool ContainsImage()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmn(hslUIHelper);
			}
			return result;
		}

		public bool ContainsPicture()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmm(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// Walks brush set, then nested set under key 40964, then int under key 40961. A missing
		/// set, a missing key or a null nested set at any level gives -1. isPen chooses which brush
		/// set GetBrushSet returns.
		/// </summary>
		public int GetGradientStyle(bool isPen)
		{
			TalretecParameterSet brushSet = this.GetBrushSet(isPen);
			bool flag = brushSet == null;
			int result;
			if (flag)
			{
				result = -1;
			}
			else
			{
				if (!brushSet.ItemExist(40964))
				{
					result = -1;
				}
				else
				{
					TalretecParameterSet itemSet = brushSet.GetItemSet(40964);
					if (itemSet == null)
					{
						result = -1;
					}
					else
					{
						if (!itemSet.ItemExist(40961))
						{
							result = -1;
						}
						else
						{
							result = itemSet.GetInt(40961);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Follows the same three-level key path as GetGradientStyle, but over the set from
		/// GetTextBrushSet. The -1 rules at each level are identical.
		/// </summary>
		public int GetTextGradientStyle(bool isPen)
		{
			TalretecParameterSet textBrushSet = this.GetTextBrushSet(isPen);
			bool flag = textBrushSet == null;
			int result;
			if (flag)
			{
				result = -1;
			}
			else
			{
				if (!textBrushSet.ItemExist(40964))
				{
					result = -1;
				}
				else
				{
					TalretecParameterSet itemSet = textBrushSet.GetItemSet(40964);
					if (itemSet == null)
					{
						result = -1;
					}
					else
					{
						if (!itemSet.ItemExist(40961))
						{
							result = -1;
						}
						else
						{
							result = itemSet.GetInt(40961);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Chart markers are asked of native directly rather than through a parameter set. isPen is
		/// forwarded.
		/// </summary>
		public int GetChartMarkerGradientStyle(bool isPen)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dmk(hslUIHelper, isPen);
			}
			return result;
		}

		/// <summary>
		/// Chart series and category counts fall back to 0.
		/// </summary>
		public int GetChartSeriesCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dmi(hslUIHelper);
			}
			return result;
		}

		public int GetChartCategoryCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dmh(hslUIHelper);
			}
			return result;
		}

		public bool IsEnableOutlineEditor(int actionID)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmg(hslUIHelper, actionID);
			}
			return result;
		}

		public bool IsEnableMathEditor()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmf(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// schemeStyle is forwarded unchanged. The fallback is 0 rather than the input value,
		/// unlike ConvertBulletCode.
		/// </summary>
		public int ColorMapping(int schemeStyle)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dme(hslUIHelper, schemeStyle);
			}
			return result;
		}

		public bool IsTextParaRTL()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmd(hslUIHelper);
			}
			return result;
		}

		public bool Is3DChartPenEnable()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dmc(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// For the same groupIndex, the count falls back to 0 while GetDiagramColorsIndex falls
		/// back to -1.
		/// </summary>
		public int GetDiagramColorsCount(int groupIndex)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dma(hslUIHelper, groupIndex);
			}
			return result;
		}

		public int GetDiagramColorsIndex(int groupIndex)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dlz(hslUIHelper, groupIndex);
			}
			return result;
		}

		public int GetDiagramStyleCount()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = 0;
			}
			else
			{
				result = Module1.dly(hslUIHelper);
			}
			return result;
		}

		public int GetDiagramStyleIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dlx(hslUIHelper);
			}
			return result;
		}

		public int GetDiagramLayoutIndex()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			int result;
			if (hslUIHelper == null)
			{
				result = -1;
			}
			else
			{
				result = Module1.dlw(hslUIHelper);
			}
			return result;
		}

		public bool IsPreviewRunning()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dor(hslUIHelper);
			}
			return result;
		}

		public bool IsBackgroundRemovalNeedToResizeImage()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.doq(hslUIHelper);
			}
			return result;
		}

		public bool IsUseOriginTheme()
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool result;
			if (hslUIHelper == null)
			{
				result = false;
			}
			else
			{
				result = Module1.dlv(hslUIHelper);
			}
			return result;
		}

		/// <summary>
		/// addinType is cast to HslExternalAddinType without checking that it is a defined member.
		/// The managed set's native pointer is handed over, so any writes made through it land in
		/// that same set. set must be non-null once a helper exists.
		/// </summary>
		public bool GetExternalAddInCommandValue(int addinType, int actionId, TalretecParameterSet set)
		{
			CHslUIHelper* hslUIHelper = this.GetNative();
			bool flag = hslUIHelper == null;
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				CTalretecParameterSet* nativeSet = (CTalretecParameterSet*)set.GetNative();
				if (nativeSet == null)
				{
					result = false;
				}
				else
				{
					result = Module1.dlu(hslUIHelper, (HslExternalAddinType)addinType, actionId, nativeSet);
				}
			}
			return result;
		}

		/// <summary>
		/// Looks up the native frame on each call rather than caching a helper. Because m_Frame is
		/// used unguarded, it must not be null here.
		/// </summary>
		private CHslUIHelper* GetNative()
		{
			CHslFrame* hslFramePtr = this.m_Frame.GetNativeFrame();
			// The native frame address is advanced by 68 bytes and reinterpreted as a
			// CHslBaseFrame pointer before dmj looks up the helper; a frame at 0x1000 is passed as
			// 0x1044. The offset must match the native frame layout. A null frame short-circuits
			// to null, which drives every fallback in this class.
			return (hslFramePtr != null) ? Module1.dmj((CHslBaseFrame*)((byte*)hslFramePtr + 68)) : null;
		}

		/// <summary>
		/// The only field of this class. It is set by the constructor and cleared by both release
		/// paths.
		/// </summary>
		private HslFrameProxy m_Frame;
	}
}
