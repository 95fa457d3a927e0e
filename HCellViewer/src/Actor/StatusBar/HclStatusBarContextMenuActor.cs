/*
 * Toggles the visibility of one status-bar item from its context menu. The base actor reads the
 * checkable sender's current check state and sets the item returned by GetContextId to the
 * opposite. Each small subclass only overrides GetContextId to name a different item. The base
 * default is CellMode, which StatusBarCellModeCtxActor also returns.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Hcl;

using Id_H = Hcl.HclStatusbarManager.Id;


namespace Hcl.Actor.StatusBar
{
	internal class HclStatusBarContextMenuActor : HclFrameActor
	{
		/// <summary>
		/// A sender that is not checkable changes nothing, yet the run still reports true.
		/// </summary>
		protected override bool OnRun(RunEventArgs args)
		{
			ITalretecCheckable checkable = args.Sender as ITalretecCheckable;
			if (null != checkable)
			{
				// The item becomes visible when the entry is unchecked or its state is null, and
				// hidden when it is checked; for example, a checked menu entry hides its item.
				HclApp.Instance.Current.StatusbarManager.SetVisible(
					GetContextId(),
					!checkable.IsChecked.HasValue || !checkable.IsChecked.Value);
			}
			return true;
		}

		/// <summary>
		/// Overridden by each subclass below to pick which status-bar item the menu entry controls.
		/// </summary>
		protected virtual Id_H GetContextId() { return Id_H.CellMode; }
		/// <summary>
		/// Raw priority value 1 of FrameWindow.UpdatePriority; none of the subclasses below
		/// override it.
		/// </summary>
		protected override FrameWindow.UpdatePriority OnGetUpdatePriority() { return (FrameWindow.UpdatePriority)1; }
	}

	/// <summary>
	/// Not a context-menu actor: it derives from HclParamActor and adds nothing.
	/// </summary>
	internal class StatusBarCellModeActor : HclParamActor { }
	/// <summary>
	/// Returns the same id as the base default.
	/// </summary>
	internal class StatusBarCellModeCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.CellMode; }
	}
	/// <summary>
	/// Each class from here on differs only in the status-bar id it returns.
	/// </summary>
	internal class StatusBarKeyCapsCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.KeyCaps; }
	}
	internal class StatusBarKeyNumCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.KeyNum; }
	}
	internal class StatusBarKeyScrlCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.KeyScrl; }
	}
	internal class StatusBarSelEndCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.SelEnd; }
	}
	internal class StatusBarSelModeCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.SelMode; }
	}
	internal class StatusBarMacroRecordCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.RecordMacro; }
	}
	internal class StatusBarAddInCountCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.AddInCount; }
	}
	internal class StatusBarPageNumCountCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.PageNumCount; }
	}
	internal class StatusBarFuncAverageCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Average; }
	}
	internal class StatusBarFuncCountCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Count; }
	}
	internal class StatusBarFuncMaxCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Max; }
	}
	internal class StatusBarFuncMinCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Min; }
	}
	internal class StatusBarFuncSumCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Sum; }
	}
	internal class StatusBarViewCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.ViewMode; }
	}
	internal class StatusBarZoomSliderCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.ZoomSlider; }
	}
	internal class StatusBarZoomCtxActor : HclStatusBarContextMenuActor
	{
		protected override Id_H GetContextId() { return Id_H.Zoom; }
	}
}
