/*
 * Sets the enabled and checked states of the summarize value buttons for the selected pivot table.
 * SummarizeValueButtonUpdater disables a button when the selected pivot is OLAP, or when the UI
 * helper's APivotDataFuncUpdateUI returns -1. The per-function updaters each pass a fixed,
 * distinct code to SummarizeButtonCheckUtil.SetCheck. For any one value the UI helper reports, at
 * most one of those buttons ends up checked.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    class SummarizeValueButtonUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
            {
                return;
            }

            CHclPivotObjProxy pivotObj = hclFrame.DocProxy.GetPivotLayoutManager().GetSelectedPivotObj();
            // With no selected pivot object, nothing is changed; the UI helper and Button checks
            // run only inside this branch.
            if (pivotObj != null)
            {
                // An OLAP pivot is disabled before the UI helper is consulted, so the data
                // function value is never read for it.
                if (pivotObj.IsOLAPPivotTable())
                {
                    widget.IsEnabled = false;

                    return;
                }

                UIHelper uiHelper = hclFrame.GetUIHelper();
                if (uiHelper == null)
                {
                    return;
                }

                if (!(widget is Talretec.Controls.Widgets.Button))
                {
                    return;
                }

                // A result of -1 disables the button; any other value leaves IsEnabled as it was.
                if (uiHelper.APivotDataFuncUpdateUI() == -1)
                {
                    widget.IsEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Shared by the per-function updaters below. It writes IsChecked on every call, clearing it on
    /// a mismatch rather than leaving the previous state. It returns early without a current frame,
    /// a UI helper, or a Button widget.
    /// </summary>
    class SummarizeButtonCheckUtil
    {
        public static void SetCheck(Widget widget, int type)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
            {
                return;
            }

            UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button == null)
            {
                return;
            }

            // For example, a reported value of 2 checks only the button whose updater passes 2,
            // and unchecks those passing 0, 1, 3, 4, 5 or 8.
            if (uiHelper.APivotDataFuncUpdateUI() == type)
            {
                button.IsChecked = true;
            }
            else
            {
                button.IsChecked = false;
            }
        }
    }

    class SummarizeValueTotalUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 0);
        }
    }

    class SummarizeValueCountUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 1);
        }
    }

    class SummarizeValueAverageUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 2);
        }
    }

    class SummarizeValueMaxUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 3);
        }
    }

    class SummarizeValueMinUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 4);
        }
    }

    class SummarizeValueProductUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 5);
        }
    }

    class SummarizeValueStddevpUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            SummarizeButtonCheckUtil.SetCheck(widget, 8);
        }
    }
}
