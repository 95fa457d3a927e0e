/*
 * Coordinates scrolling of the document comparison views, where a view's Type picks origin (0),
 * target (1) or merged (2). Native views push ranges through SetScrollInfo, which updates the base
 * class scroll bar data and caches the last ScrollInfo per view and axis; GetScrollInfo reads
 * these caches back. Scroll bar events from the base class reach the handlers, which forward the
 * command to the matching view through compManager. When IsSyncScrolling is on, origin and target
 * events are mirrored to the other side, rescaling one command type by page size, and ThumbTrack
 * bursts are thinned by a TickCounter per bar.
 */
using System;

using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using HwpAppModule;
using Hwp.Dlg;

using System.Windows.Controls.Primitives;

namespace Hwp
{
	public class HwpDocumentDiff : DocumentDiff, IHwpFrameLayoutManager
	{
		/// <summary>
		/// When the converted command equals this value, the mirrored vertical position is rescaled
		/// between the two page sizes instead of copied.
		/// </summary>
		private const int ScrollExCode = 5;

		/// <summary>
		/// Last ScrollInfo reported per view and axis; null until SetScrollInfo has run for that
		/// slot, and read by the rescaling in the vertical sync handlers.
		/// </summary>
		private ScrollInfo curOriginVertScrollInfo;
		private ScrollInfo curOriginHorzScrollInfo;
		private ScrollInfo curTargetVertScrollInfo;
		private ScrollInfo curTargetHorzScrollInfo;
		private ScrollInfo curMergedVertScrollInfo;
		private ScrollInfo curMergedHorzScrollInfo;

		private HwpCompManager compManager;

		private HwpAppCompView activeView;
		private bool disposed;
		/// <summary>
		/// With a maximum of 1, Tick returns 0, 1, 0, 1, …, so every second ThumbTrack event of
		/// each bar is handled.
		/// </summary>
		private TickCounter OriginVertScrollTickCounter = new TickCounter(1);
		private TickCounter OriginHorzScrollTickCounter = new TickCounter(1);
		private TickCounter TargetVertScrollTickCounter = new TickCounter(1);
		private TickCounter TargetHorzScrollTickCounter = new TickCounter(1);
		private TickCounter MergedVertScrollTickCounter = new TickCounter(1);
		private TickCounter MergedHorzScrollTickCounter = new TickCounter(1);

		/// <summary>
		/// Starts at 1 and drops to 0 once CloseActiveTab runs.
		/// </summary>
		private int docCount = 1;
		public HwpDocumentDiff(HwpCompManager compManager) : base(HwpApp.ControlEngine)
		{
			ViewMode = HwpDef.ViewAreaMode.Diff;
			this.compManager = compManager;

			this.OriginDocHorizScrolling += OnOriginDocHorizScrolling;
			this.OriginDocVertScrolling += OnOriginDocVertScrolling;

			this.TargetDocHorizScrolling += OnTargetDocHorizScrolling;
			this.TargetDocVertScrolling += OnTargetDocVertScrolling;

			this.MergedDocHorizScrolling += OnMergedDocHorizScrolling;
			this.MergedDocVertScrolling += OnMergedDocVertScrolling;

			// Origin and target views start out scrolling together.
			IsSyncScrolling = true;
			docCount = 1;
		}
		/// <summary>
		/// The comparison manager is disposed along with this object, only on the managed path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposed == true)
				return;

			if (disposing == true)
			{
				this.compManager.Dispose();
			}
			base.Dispose(disposing);

			this.disposed = true;

		}
		#region Event
		private void OnMergedDocVertScrolling(object sender, ScrollEventArgs e)
		{
			// Because of short-circuit evaluation, only ThumbTrack events advance the counter;
			// other scroll types always pass.
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				MergedVertScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;

			// The merged view has no partner, so it is never mirrored.
			this.compManager.OnGetMergeView().OnVScroll(command, pos);


			e.Handled = true;
		}

		private void OnMergedDocHorizScrolling(object sender, ScrollEventArgs e)
		{
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				 MergedHorzScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;

			this.compManager.OnGetMergeView().OnHScroll(command, pos);

			e.Handled = true;
		}

		private void OnTargetDocVertScrolling(object sender, ScrollEventArgs e)
		{
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				 TargetVertScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;
			this.compManager.OnGetRightView().OnVScroll(command, pos);
			if (IsSyncScrolling)
			{
				// Example: target nPos 100 moved to 130 gives diff 30; with origin page 40 and
				// target page 80, n = 30*40/80 = 15, so an origin at 200 goes to 215. A diff of 1
				// gives n = 0, raised to 1 so a forward step always moves; a negative diff
				// truncates toward zero.
				if (command == ScrollExCode)
				{
					ScrollInfo targetInfo = curTargetVertScrollInfo;
					ScrollInfo originInfo = curOriginVertScrollInfo;
					int diff = pos - targetInfo.nPos;

					int n = diff * originInfo.nPage / targetInfo.nPage;
					if (diff > 0 && n == 0)
						n = 1;
					pos = originInfo.nPos + n;
				}

				this.compManager.OnGetLeftView().OnVScroll(command, pos);
				// Only the rescaled case refreshes the left bar, since its position was computed
				// rather than copied.
				if (command == ScrollExCode)
					this.compManager.OnGetLeftView().RefreshScrollBar();
			}

			e.Handled = true;
		}
		private void OnTargetDocHorizScrolling(object sender, ScrollEventArgs e)
		{
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				 TargetHorzScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;

			this.compManager.OnGetRightView().OnHScroll(command, pos);
			// Horizontal positions are copied unchanged, without rescaling.
			if (IsSyncScrolling)
				this.compManager.OnGetLeftView().OnHScroll(command, pos);

			e.Handled = true;
		}
		private void OnOriginDocVertScrolling(object sender, ScrollEventArgs e)
		{
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				 OriginVertScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;

			this.compManager.OnGetLeftView().OnVScroll(command, pos);
			if (IsSyncScrolling)
			{
				if (command == ScrollExCode)
				{
					ScrollInfo origin = curOriginVertScrollInfo;
					ScrollInfo dest = curTargetVertScrollInfo;

					int diff = pos - origin.nPos;
					int n = diff * dest.nPage / origin.nPage;
					if (diff > 0 && n == 0)
						n = 1;
					pos = dest.nPos + n;
				}

				this.compManager.OnGetRightView().OnVScroll(command, pos);
				if (command == ScrollExCode)
					this.compManager.OnGetRightView().RefreshScrollBar();
			}
			e.Handled = true;
		}
		private void OnOriginDocHorizScrolling(object sender, ScrollEventArgs e)
		{
			if (e.ScrollEventType == ScrollEventType.ThumbTrack &&
				 OriginHorzScrollTickCounter.Tick() != 0)
			{
				return;
			}

			int command = HwpFrameUtil.ConvertScrollCommandType(e.ScrollEventType);
			int pos = (int)e.NewValue;

			this.compManager.OnGetLeftView().OnHScroll(command, pos);
			if (IsSyncScrolling)
				this.compManager.OnGetRightView().OnHScroll(command, pos);

			e.Handled = true;
		}
		#endregion
		/// <summary>
		/// 문서비교에서 Wheel이벤트 발생시 Origin과 Target 문서를 동기화 발생시킴
		/// </summary>
		public void OnSyncMouseWheel(IntPtr wParam, IntPtr lParam)
		{
			// Both sides receive the same wheel message; HwpCompViewHost calls this only when not
			// merged and without Ctrl.
			if (this.IsSyncScrolling == true)
			{
				this.compManager.OnGetLeftView().OnMouseWheel((int)HwpMessage.WM_MOUSEWHEEL, wParam, lParam);
				this.compManager.OnGetRightView().OnMouseWheel((int)HwpMessage.WM_MOUSEWHEEL, wParam, lParam);
			}
		}
		#region Split Merge Row Column
		public void SplitRow()
		{

		}
		public void SplitColumn()
		{

		}
		public void MergeRow()
		{

		}
		public void MergeColumn()
		{

		}
		#endregion

		#region 재정희함수 - HwpAppView, FrameWindow에서 호출 (IHwpView, IHwpViewSiteCli,...)

		/// <summary>
		/// Maximum subtracts the page because a WPF scroll bar's Maximum is the highest Value, e.g.
		/// nMin 0, nMax 1000, nPage 200 gives Maximum 800. A negative nPage keeps the previous
		/// viewport size. The cache then keeps the passed object for the view's Type and axis; a
		/// Type above 2 updates the merged bar but is not cached.
		/// </summary>
		public void SetScrollInfo(IHwpAppView appView, int bar, ScrollInfo scInfo)
		{
			if ((appView is HwpAppCompView) == true)
			{
				HwpAppCompView hancompview = (appView as HwpAppCompView);

				ScrollBarInfo info = GetScrollBarInfo(hancompview.Type, bar);

				if (info != null)
				{
					info.Minimum = scInfo.nMin;
					info.Maximum = scInfo.nMax - scInfo.nPage;
					info.ViewportSize = scInfo.nPage < 0 ? info.ViewportSize : scInfo.nPage;
					info.Value = scInfo.nPos;

					SetScrollBarInfo(info, hancompview.Type, bar);

					// bar 1 is the vertical axis; any other value is treated as horizontal.
					if (bar == 1)
					{
						if (hancompview.Type == 0)
							this.curOriginVertScrollInfo = scInfo;
						else if (hancompview.Type == 1)
							this.curTargetVertScrollInfo = scInfo;
						else if (hancompview.Type == 2)
							this.curMergedVertScrollInfo = scInfo;
					}
					else
					{
						if (hancompview.Type == 0)
							this.curOriginHorzScrollInfo = scInfo;
						else if (hancompview.Type == 1)
							this.curTargetHorzScrollInfo = scInfo;
						else if (hancompview.Type == 2)
							this.curMergedHorzScrollInfo = scInfo;
					}

				}
			}
		}

		/// <summary>
		/// Fills the caller's object from the cache; it is left untouched when the slot is empty or
		/// Type is not 0, 1 or 2.
		/// </summary>
		public void GetScrollInfo(IHwpAppView appView, int bar, ScrollInfo scInfo)
		{
			if ((appView is HwpAppCompView) == true)
			{
				HwpAppCompView compview = (appView as HwpAppCompView);

				ScrollInfo headInfo = null;
				if (bar == 1)
				{
					if (compview.Type == 0)
						headInfo = this.curOriginVertScrollInfo;
					else if (compview.Type == 1)
						headInfo = this.curTargetVertScrollInfo;
					else if (compview.Type == 2)
						headInfo = this.curMergedVertScrollInfo;
				}
				else
				{
					if (compview.Type == 0)
						headInfo = this.curOriginHorzScrollInfo;
					else if (compview.Type == 1)
						headInfo = this.curTargetHorzScrollInfo;
					else if (compview.Type == 2)
						headInfo = this.curMergedHorzScrollInfo;
				}

				if (headInfo != null)
				{
					scInfo.nMin = headInfo.nMin;
					scInfo.nMax = headInfo.nMax;
					scInfo.nPage = headInfo.nPage;
					scInfo.nPos = headInfo.nPos;
				}
			}
		}

		/// <summary>
		/// Any Type other than 0 or 1 falls to the merged bar.
		/// </summary>
		private ScrollBarInfo GetScrollBarInfo(int type, int bar)
		{
			if (bar == 1)
			{
				switch (type)
				{
					case 0:
						return this.OriginDocVertScrollBarInfo;
					case 1:
						return this.TargetDocVertScrollBarInfo;
					default:
						return this.MergedDocVertScrollBarInfo;
				}
			}
			else
			{
				switch (type)
				{
					case 0:
						return this.OriginDocHorizScrollBarInfo;
					case 1:
						return this.TargetDocHorizScrollBarInfo;
					default:
						return this.MergedDocHorizScrollBarInfo;
				}
			}
		}
		/// <summary>
		/// Stores the updated data back into the base class property for the same slot.
		/// </summary>
		private void SetScrollBarInfo(ScrollBarInfo sb, int type, int bar)
		{
			if (bar == 1)
			{
				switch (type)
				{
					case 0:
						this.OriginDocVertScrollBarInfo = sb;
						break;
					case 1:
						this.TargetDocVertScrollBarInfo = sb;
						break;
					default:
						this.MergedDocVertScrollBarInfo = sb;
						break;
				}
			}
			else
			{
				switch (type)
				{
					case 0:
						this.OriginDocHorizScrollBarInfo = sb;
						break;
					case 1:
						this.TargetDocHorizScrollBarInfo = sb;
						break;
					default:
						this.MergedDocHorizScrollBarInfo = sb;
						break;
				}
			}
		}
		#endregion

		/// <summary>
		/// All parameters are ignored; it deletes the comparison temp files, zeroes the document
		/// count and always returns true.
		/// </summary>
		public bool CloseActiveTab(bool updateTitle = true, bool askSave = true, bool closeFrame = false, HwpDocumentTabItem tabItem = null)
		{
			compManager.DeleteTempFile();
			docCount = 0;
			return true;
		}
		public HwpAppDocProxy GetActiveDocument()
		{
			if (this.ActiveView == null)
				return null;
			else
				return this.ActiveView.GetDocument();
		}

		public void SetVisibleRuler(HwpDef.Orientation orientation, bool visible)
		{

		}
		/// <summary>
		/// Reports rulers as visible while there is no active view.
		/// </summary>
		public bool IsVisibleRuler(HwpDef.Orientation orientation)
		{
			if (this.ActiveView == null)
				return true;
			else
				return this.ActiveView.IsRulerVisible(orientation);
		}
		/// <summary>
		/// The flag is ignored; every update goes to the comparison manager.
		/// </summary>
		public override void Update(int flag)
		{
			compManager.Update();
		}
		public void OnIdle()
		{
			if (activeView != null)
				activeView.OnIdle();
		}

		public void MergeMemo() { }
		public void SplitMemo() { }

		public HwpDef.ViewAreaMode ViewMode { get; set; }
		public int SelectedIndex { get { return 0; } set { } }
		public HwpDef.SplitViewState SplitState
		{
			get { return default(HwpDef.SplitViewState); }
			set { }
		}

		/// <summary>
		/// A view that is not an HwpAppCompView is stored as null locally, but compManager still
		/// receives the original value.
		/// </summary>
		public IHwpAppView ActiveView
		{
			get { return this.activeView; }
			set
			{
				this.activeView = value as HwpAppCompView;
				compManager.FrameActiveView = value;
			}
		}
		public HwpAppDocProxy ActiveAppDocProxy { get { return activeView?.GetDocument(); } }
		public HwpDocumentTab DocTab { get { return null; } }
		public HwpDocumentDiff DocDiff { get { return this; } }

		public int DocCount { get { return docCount; } }
	}
    /// <summary>
    /// Tick returns 0 up to Max and then starts over, giving a cycle of Max + 1 calls, e.g. 0, 1,
    /// 0, 1 for Max 1.
    /// </summary>
    internal class TickCounter
    {
        private int Cur = 0;
        private int Max = 1;

        public TickCounter(int max)
        {
            this.Max = max;
        }
        public int Tick()
        {
            if (this.Cur > this.Max)
                this.Cur = 0;
            return this.Cur++;
        }
    }
}
