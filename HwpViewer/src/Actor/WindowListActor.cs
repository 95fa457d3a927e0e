/*
 * Activates the frame and document chosen in a WindowList sender by matching the list's SelectedId
 * against each frame in turn. Diff-mode frames match on the active document's title or either
 * compared file name. Other frames match on each document tab's path name or caption, and the
 * matching tab is then selected. The first match ends the search.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hwp.Actor
{
	class WindowListActor : HwpFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			WindowList list = (args.Sender as WindowList);

			if (null == list)
			{
				return false;
			}

			// select frame
			HwpFrame sFrame = null;

			for (int i = 0; i < HwpBaseFrameManager<HwpViewerFrame>.Instance.Count; i++)
			{
				sFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);

				if (sFrame.IsDiffFrameMode())
				{
					string szComp = sFrame.GetActiveDocument().GetTitle();
					string szCompSrc = sFrame.GetCompSrcFileName();
					string szCompTgt = sFrame.GetCompTgtFileName();

					if (szComp == list.SelectedId || szCompSrc == list.SelectedId || szCompTgt == list.SelectedId)
					{
						sFrame.FrameWindow.ActivateFrame();

						return true;
					}
				}
				else
				{
					for( int j = 0; j < sFrame.LayoutManager.DocCount; j++)
					{
						if( sFrame.LayoutManager.DocTab.GetTabPathName(j) == list.SelectedId || sFrame.LayoutManager.DocTab.GetAt(j).Caption == list.SelectedId )
						{
							HwpFrame sTargetFrame = HwpBaseFrameManager<HwpViewerFrame>.Instance.GetAt(i);
							if (false == sTargetFrame.FrameWindow.IsActive)
							{
								sTargetFrame.FrameWindow.ActivateFrame();
							}
							if (sTargetFrame.LayoutManager.DocTab.SelectedIndex != j)
							{
								sTargetFrame.LayoutManager.DocTab.SelectedIndex = j;
							}

							// Invoking an empty delegate at ContextIdle priority blocks until the
							// dispatcher has processed pending work of higher priority, such as
							// that queued by the activation and tab change above.
							System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(delegate { }), System.Windows.Threading.DispatcherPriority.ContextIdle);

							return true;
						}
					}
				}
			}

			// No match still returns true; only a sender that is not a WindowList returns false.
			return true;
		}
	}
}
