/*
 * Maps the selected page of the marker fill tab to an action: page 0 runs the MarkerFillEmpty
 * actor, pages 1 to 4 apply a recent brush fetched through the frame's UI helper, and page 6 runs
 * MarkerFillAuto when a chart form is selected. A missing tab, frame or helper yields false.
 */
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hcl;
using Hcl.Actor;
using Hcl.Actor.Office;

namespace Hcl.Actor.Shape
{
    /// <summary>
    /// 표식채우기색
    /// </summary>
    class MarkerFillTabActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            Tab tab = args.Sender as Tab;
            if (tab == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.UIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return false;
            int index = tab.SelectedIndex;

            if (index == 0)
                return HclApp.ActorManager.Run("MarkerFillEmpty", Marker);
            else if (index >= 1 && index <= 4)
            {
                // Pages 3 and 4 swap before the lookup, so page 3 asks GetRecentBrush for index 4
                // and page 4 for index 3; pages 1 and 2 pass through unchanged.
                if (index == 3)
                    index = 4;
                else if (index == 4)
                    index = 3;

                BriraTor.TalretecParameterSet set = helper.GetRecentBrush(index, false, false);
                if (set == null)
                    return false;

                // Runs the fixed MarkerFillTab action rather than this actor's ActionId, then
                // disposes the brush set it was given.
                bool returnval = frame.ExecuteSetAction((int)ActionID.MarkerFillTab, set);
                set.Dispose();
                set = null;
                return returnval;
            }
            else if (index == 6)
            {
                //자동으로 설정
                if (helper.GetSelectedChartForm() != (int)ChartForm.ChartForm_None)
                    return HclApp.ActorManager.Run("MarkerFillAuto", Marker);
            }

            // Reached for page 5, any index below 0 or above 6, and page 6 when no chart form is
            // selected.
            return false;
        }

    }
}
