/*
 * Chart-format actors that each turn one control event into a single set action on the
 * application's current frame. Most classes override OnRun: they read the sender as a checkbox,
 * text box or selector, build a parameter set under the actor's SetId, run frame.ExecuteSetAction
 * with ActionId, and dispose the sets from innermost to outermost. The outer set holds a group set
 * keyed 40966 or 40968 (40970 in one class), and some classes nest a further 40961 set inside
 * 40966 or 40968. Two classes derive from HclSelectEditableActor and instead return the built set
 * from OnGetParameterSet. Their caller runs and releases that set. In OnRun, missing args or frame
 * gives false, and empty or unparseable text gives true without running the action.
 */
using Hcl;
using BrineVo;
using BriraTor;
using Talretec.Foundation.Interface;
using Talretec.Controls;

namespace Hcl.Actor.Chart
{
	/// <summary>
	/// 범례 겹침 허용
	/// </summary>
	internal class LegendOverlayActor : HclFrameActor
	{
		/// <summary>
		/// Writes the checkbox state under key 40962 in a 40970 set: checked sends 1 and unchecked
		/// sends 0. This is not inverted, unlike most of the "auto" actors below.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			// Null args means there is no sender to read, so the run reports failure.
			if (args == null)
				return false;

			// The target is whatever frame HclApp currently holds. With no open frame there is
			// nothing to change, so false is returned before any parameter set is created.
			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			// Only a checkable sender is accepted. Any other sender type returns false and builds
			// no parameters.
			var chk = args.Sender as ITalretecCheckable;
			if (chk == null)
				return false;

			var val = chk.IsChecked;

			// The outer set is keyed by the actor's SetId and carries the group set. Only this
			// outer set is handed to ExecuteSetAction.
			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40970);
			param1.SetUInt(
				40962,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 1 : 0);
			setParam.SetItemSet(40970, param1);
			// The result is kept in rv so it can still be returned after the sets are released
			// below.
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			// Disposal comes only after ExecuteSetAction has used the sets. The inner set goes
			// first, then the outer set that contains it.
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최소 자동값 설정
	/// </summary>
	internal class AxisMinValueAutoActor : HclFrameActor
	{
		/// <summary>
		/// Sends the checkbox state through three levels: SetId, then group 40966, then sub-set
		/// 40961, with the flag under key 40961 in the innermost set. The value is inverted:
		/// checked sends 0 and unchecked sends 1.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			// For example, a ticked box gives IsChecked true, which writes 0; a cleared box writes
			// 1.
			var val = chk.IsChecked;
			param2.SetUInt(
				40961,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			// The nesting is built from the inside out: param2 goes into param1 under 40961, then
			// param1 goes into setParam under 40966.
			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최소 값
	/// </summary>
	internal class AxisMinValueActor : HclFrameActor
	{
		/// <summary>
		/// Parses the text box as a double and writes it under key 40962 in the same 40966/40961
		/// path that AxisMinValueAutoActor uses for its flag.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			// Empty text counts as "nothing to apply", not as an error. It returns true before any
			// set is created and without running the action.
			if (string.IsNullOrEmpty(txt.Text))
				return true;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			double val = double.NaN;
			// double.TryParse uses the current culture. Text such as "abc" fails, and the method
			// returns true without calling ExecuteSetAction. "2.5" parses to 2.5 where '.' is the
			// decimal separator.
			if (!double.TryParse(txt.Text, out val))
				return true;
			param2.SetDouble(
				40962,
				(int)TalretecObjectType.basetype_real,
				val);
			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최대 자동값 설정
	/// </summary>
	internal class AxisMaxValueAutoActor : HclFrameActor
	{
		/// <summary>
		/// Same shape as AxisMinValueAutoActor, but the inverted flag goes under key 40963 in the
		/// 40966/40961 path.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			var val = chk.IsChecked;
			param2.SetUInt(
				40963,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최대 값
	/// </summary>
	internal class AxisMaxValueActor : HclFrameActor
	{
		/// <summary>
		/// Same flow as AxisMinValueActor: empty text returns true, and unparseable text returns
		/// true without the action. The parsed double is written under key 40964.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			if (string.IsNullOrEmpty(txt.Text))
				return true;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			double val = double.NaN;
			if (!double.TryParse(txt.Text, out val))
				return true;
			param2.SetDouble(
				40964,
				(int)TalretecObjectType.basetype_real,
				val);
			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최소 날짜 자동값 설정
	/// </summary>
	internal class AxisMinDateAutoActor : HclFrameActor
	{
		/// <summary>
		/// Uses group 40968 instead of 40966. The inverted checkbox flag goes under key 40961
		/// inside a 40961 sub-set.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var param2 = new TalretecParameterSet(40961);
			var val = chk.IsChecked;
			param2.SetUInt(
				40961,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40968, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최소 날짜
	/// </summary>
	internal class AxisMinDateActor : HclFrameActor
	{
		/// <summary>
		/// Passes the raw text as a string under key 40970 in the 40968 set. There is no emptiness
		/// check and no parsing, so empty text is sent as it is and the action still runs.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			param1.SetString(
				40970,
				txt.Text);
			setParam.SetItemSet(40968, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최대 날짜 자동값 설정
	/// </summary>
	internal class AxisMaxDateAutoActor : HclFrameActor
	{
		/// <summary>
		/// Like AxisMinDateAutoActor, but the inverted flag goes under key 40963 in the 40968/40961
		/// path.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var param2 = new TalretecParameterSet(40961);
			var val = chk.IsChecked;
			param2.SetUInt(
				40963,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40968, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 최대 날짜
	/// </summary>
	internal class AxisMaxDateActor : HclFrameActor
	{
		/// <summary>
		/// Like AxisMinDateActor: raw text with no check, sent under key 40971 in the 40968 set.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			param1.SetString(
				40971,
				txt.Text);
			setParam.SetItemSet(40968, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 주 단위 값 자동
	/// </summary>
	internal class MajorUnitAutoActor : HclFrameActor
	{
		/// <summary>
		/// Writes the inverted flag under key 40964 directly in the 40966 set, with no 40961
		/// sub-set, so the set has only two levels.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var val = chk.IsChecked;
			param1.SetUInt(
				40964,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			setParam.SetItemSet(40966, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 주 단위 값
	/// </summary>
	internal class MajorUnitActor : HclFrameActor
	{
		/// <summary>
		/// Parses the text and writes the double under key 40965 in the 40966 set. Empty or
		/// unparseable text returns true without running the action.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			if (string.IsNullOrEmpty(txt.Text))
				return true;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			double val = double.NaN;
			if (!double.TryParse(txt.Text, out val))
				return true;
			param1.SetDouble(
				40965,
				(int)TalretecObjectType.basetype_real,
				val);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 보조 단위 값 자동
	/// </summary>
	internal class MinorUnitAutoActor : HclFrameActor
	{
		/// <summary>
		/// The inverted flag goes under key 40966 inside the group set that is also keyed 40966.
		/// The same number serves as a group id and as a key within that group.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var val = chk.IsChecked;
			param1.SetUInt(
				40966,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 0 : 1);

			setParam.SetItemSet(40966, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 보조 단위 값
	/// </summary>
	internal class MinorUnitActor : HclFrameActor
	{
		/// <summary>
		/// Same as MajorUnitActor, but the parsed value goes under key 40967.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt == null)
				return false;

			if (string.IsNullOrEmpty(txt.Text))
				return true;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			double val = double.NaN;
			if (!double.TryParse(txt.Text, out val))
				return true;
			param1.SetDouble(
				40967,
				(int)TalretecObjectType.basetype_real,
				val);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 주 단위 값 자동
	/// </summary>
	internal class MajorDateUnitAutoActor : HclFrameActor
	{
		/// <summary>
		/// Unlike the earlier checkbox actors, a non-checkable sender does not fail. The 40968 set
		/// is still attached, empty, and the action runs. A checkable sender writes the inverted
		/// flag under key 40962.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			// Both sets are created before the sender check, so the checkable path and the
			// non-checkable path both reach ExecuteSetAction and the disposal below.
			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk != null)
			{
				var val = chk.IsChecked;
				param1.SetUInt(
					40962,
					(int)TalretecObjectType.basetype_boolean,
					val.Value ? 0 : 1);
			}

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 주 단위 값
	/// </summary>
	internal class MajorDateUnitActor : HclFrameActor
	{
		/// <summary>
		/// Writes a parsed double under key 40963 in the 40968 set, clamped at 30000. A sender that
		/// is not a text box skips the block, and the empty set is still executed.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt != null)
			{
				if (string.IsNullOrEmpty(txt.Text))
				{
					// The sets already exist at this point, so the empty-text path releases both
					// before returning true.
					param1.Dispose();
					param1 = null;
					setParam.Dispose();
					setParam = null;
					return true;
				}
				double val = double.NaN;
				if (!double.TryParse(txt.Text, out val))
					return true;

				// Values of 30000 or more are capped. For example, 45000 becomes 30000 and 30000
				// stays 30000. There is no lower bound, so 0 or negative numbers pass unchanged.
				const int MAX = 30000;
				if (val >= MAX)
					val = MAX;

				param1.SetDouble(
					40963,
					(int)TalretecObjectType.basetype_real,
					val);
			}

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 주 단위 값
	/// </summary>
	internal class MajorDateBaseUnitActor : HclFrameActor
	{
		/// <summary>
		/// Writes the selector's SelectedIndex unchanged under key 40966 in the 40968 set; choosing
		/// the third entry sends 2. Any other sender type leaves the set empty, and the action
		/// still runs.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
			if (txt != null)
				param1.SetUInt(
					40966,
					(int)TalretecObjectType.basetype_boolean,
					txt.SelectedIndex);

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 보조 단위 값 자동
	/// </summary>
	internal class MinorDateUnitAutoActor : HclFrameActor
	{
		/// <summary>
		/// Same shape as MajorDateUnitAutoActor: the inverted flag goes under key 40964. A
		/// non-checkable sender still runs the action with an empty 40968 set.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk != null)
			{
				var val = chk.IsChecked;
				param1.SetUInt(
					40964,
					(int)TalretecObjectType.basetype_boolean,
					val.Value ? 0 : 1);
			}

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 보조 단위 값
	/// </summary>
	internal class MinorDateUnitActor : HclFrameActor
	{
		/// <summary>
		/// Same flow as MajorDateUnitActor, but the value goes under key 40965, and no upper clamp
		/// is applied here.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt != null)
			{
				if (string.IsNullOrEmpty(txt.Text))
				{
					param1.Dispose();
					param1 = null;
					setParam.Dispose();
					setParam = null;
					return true;
				}
				double val = double.NaN;
				if (!double.TryParse(txt.Text, out val))
					return true;
				param1.SetDouble(
					40965,
					(int)TalretecObjectType.basetype_real,
					val);
			}

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 보조 단위 값
	/// </summary>
	internal class MinorDateBaseUnitActor : HclFrameActor
	{
		/// <summary>
		/// Sends SelectedIndex unchanged under key 40967 in the 40968 set, mirroring
		/// MajorDateBaseUnitActor.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
			if (txt != null)
				param1.SetUInt(
					40967,
					(int)TalretecObjectType.basetype_boolean,
					txt.SelectedIndex);

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 기준 단위 값 자동
	/// </summary>
	internal class BaseDateUnitAutoActor : HclFrameActor
	{
		/// <summary>
		/// The inverted checkbox flag goes under key 40968 inside the 40968 group set. A
		/// non-checkable sender still executes with the set empty.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk != null)
			{
				var val = chk.IsChecked;
				param1.SetUInt(
					40968,
					(int)TalretecObjectType.basetype_boolean,
					val.Value ? 0 : 1);
			}

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 기준 단위 값
	/// </summary>
	internal class BaseDateUnitActor : HclFrameActor
	{
		/// <summary>
		/// Sends SelectedIndex under key 40969 in the 40968 set. A non-selector sender runs the
		/// action with nothing written.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40968);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable;
			if (txt != null)
				param1.SetUInt(
					40969,
					(int)TalretecObjectType.basetype_boolean,
					txt.SelectedIndex);

			setParam.SetItemSet(40968, param1);

			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 표시 단위 표시
	/// </summary>
	internal class ShowDisplayUnitsActor : HclFrameActor
	{
		/// <summary>
		/// Writes the checkbox state under key 40963 in the 40966 set, not inverted: checked sends
		/// 1. This is the same key that DisplayUnitsActor derives from the chosen item.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var chk = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (chk == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var val = chk.IsChecked;
			param1.SetUInt(
				40963,
				(int)TalretecObjectType.basetype_boolean,
				val.Value ? 1 : 0);

			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 표시 단위 값
	/// </summary>
	internal class DisplayUnitsActor : HclSelectEditableActor
	{
		/// <summary>
		/// Returns the parameter set instead of executing it. The returned setParam belongs to the
		/// caller, which must run and release it. Only the inner set is disposed here.
		/// </summary>
		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			// An index of -1 means nothing is selected, so null is returned and no set is built.
			if (itemIndex == -1)
				return null;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			param1.SetUInt(
				40962,
				(int)TalretecObjectType.basetype_boolean,
				itemIndex);

			// The second key is derived from the index: item 0 writes 40963 = 0, and any other
			// item writes 1. For example, item 2 writes 40962 = 2 and 40963 = 1.
			bool val = true;
			if (itemIndex == 0)
				val = false;
			param1.SetUInt(
				40963,
				(int)TalretecObjectType.basetype_boolean,
				val ? 1 : 0);

			setParam.SetItemSet(40966, param1);
			// param1 is released once it has been attached. setParam is returned without being
			// disposed because the caller still needs it.
			param1.Dispose();
			param1 = null;

			return setParam;
		}
	}

	/// <summary>
	/// 로그 밑 표시
	/// </summary>
	internal class ShowLogBaseActor : HclFrameActor
	{
		/// <summary>
		/// Writes a real value under key 40973 in the 40966/40961 path: 10.0 when checked, 0.0 when
		/// cleared. If the sender is not checkable, the inner set stays empty and the action still
		/// runs.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecCheckable;
			if (txt != null)
			{
				if (txt.IsChecked.Value)
					param2.SetDouble(40973, (int)TalretecObjectType.basetype_real, 10.0);
				else
					param2.SetDouble(40973, (int)TalretecObjectType.basetype_real, 0.0); // 선형 모드 이떄 값이 없다...
			}

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// 로그 밑 값
	/// </summary>
	internal class LogBaseValueActor : HclFrameActor
	{
		/// <summary>
		/// Parses the text and writes it under key 40973, the same key ShowLogBaseActor sets to
		/// 10.0 or 0.0. A sender that is not a text box sends the nested sets empty.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt != null)
			{
				if (string.IsNullOrEmpty(txt.Text))
				{
					// The empty-text path releases the outer and middle sets before returning true
					// without running the action.
					param1.Dispose();
					param1 = null;
					setParam.Dispose();
					setParam = null;
					return true;
				}
				double val = double.NaN;
				if (!double.TryParse(txt.Text, out val))
					return true;

				// Only values above 1000 are capped. For example, 2500 becomes 1000 and 1000 is
				// kept. There is no lower bound.
				const double MAX = 1000;
				if (val > MAX)
					val = MAX;

				param2.SetDouble(
					40973,
					(int)TalretecObjectType.basetype_real,
					val);
			}

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}

	/// <summary>
	/// ?? 교차 값
	/// </summary>
	internal class AxisCrossesValueActor : HclSelectEditableActor
	{
		/// <summary>
		/// Maps the chosen item to a stored code under key 40969 in the 40966/40961 path. The
		/// caller receives the outer set and runs it.
		/// </summary>
		protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
		{
			if (itemIndex == -1)
				return null;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);

			// Item 0 maps to 0, item 1 to 3, and every index of 2 or more to 1. For example,
			// choosing item 2 writes 1.
			int index = 0;
			if (itemIndex == 0) // 0( 자동 )
				index = 0;
			else if (itemIndex == 1) // 최소
				index = 3;
			else
				index = 1;

			param2.SetUInt(
				40969,
				(int)TalretecObjectType.basetype_boolean,
				index);

			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			// The inner and middle sets are released after nesting. The outer set is returned for
			// the caller to execute and dispose.
			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;

			return setParam;
		}
	}

	/// <summary>
	/// ?? 지점
	/// </summary>
	internal class AxisCrossesValueAtActor : HclFrameActor
	{
		/// <summary>
		/// Parses the text box into a double and writes it under key 40970 in the 40966/40961 path.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			if (args == null)
				return false;

			var frame = HclApp.Instance.Current;
			if (frame == null)
				return false;

			var setParam = new TalretecParameterSet(SetId);
			var param1 = new TalretecParameterSet(40966);
			var param2 = new TalretecParameterSet(40961);
			// val starts at 0, so a sender that is not a text box still runs the action with 0
			// written under key 40970.
			double val = 0;
			var txt = args.Sender as Talretec.Foundation.Interface.ITalretecTextEditable;
			if (txt != null)
			{
				// Empty text releases all three sets and returns true without executing anything.
				if (string.IsNullOrEmpty(txt.Text))
				{
					param2.Dispose();
					param2 = null;
					param1.Dispose();
					param1 = null;
					setParam.Dispose();
					setParam = null;
					return true;
				}
				// Unparseable text returns true and the action is not run. A successful parse
				// overwrites the default 0.
				if (!double.TryParse(txt.Text, out val))
					return true;
			}
			param2.SetDouble(
				40970,
				(int)TalretecObjectType.basetype_real,
				val);
			param1.SetItemSet(40961, param2);
			setParam.SetItemSet(40966, param1);
			var rv = frame.ExecuteSetAction(ActionId, setParam);

			param2.Dispose();
			param2 = null;
			param1.Dispose();
			param1 = null;
			setParam.Dispose();
			setParam = null;

			return rv;
		}
	}
}
