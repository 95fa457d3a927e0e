/*
 * Runs a recolor preset from one of three buttons. The button Id becomes a recolor index in list
 * 0, and that pair is passed to the OnGetParameterSet and OnGetActionId overloads inherited from
 * PictureRecolorListActor.
 */
using Hcl.Actor;
using Hcl.Actor.Help;
using Hcl.Actor.Picture;
using Hcl.Actor.Shape;
using Hcl.Controls;
using HclAppModule;
using Talretec.Controls;
using Talretec.Controls.Views;
using BriraTor;

namespace Hcl.Actor.Shape
{
    class PictureRecolorActor : PictureRecolorListActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            Talretec.Controls.Widgets.Button button = args.Sender as Talretec.Controls.Widgets.Button;
            if (button == null)
            {
                return false;
            }
            // The list index is fixed at 0. Only the recolor index varies, taking 0, 1 or 2 for
            // grayscale, black-or-white and sepia.
            int list_index = 0;
            int recolor_index = -1;
            if (button.Id == "IDC_Grayscale")
            {
                recolor_index = 0;
            }
            else if (button.Id == "IDC_BlackOrWhite")
            {
                recolor_index = 1;
            }
            else if (button.Id == "IDC_Sepia")
            {
                recolor_index = 2;
            }
            // A button Id outside the three known ones returns false before any action is looked
            // up.
            if (recolor_index == -1)
            {
                return false;
            }
            TalretecParameterSet paramSet = OnGetParameterSet(list_index, recolor_index);
            int actionId = OnGetActionId(list_index, recolor_index);
            // An action Id of -1 skips execution but still returns true, unlike the earlier
            // failures, which return false.
            if (actionId != -1)
            {
                if (paramSet == null)
                {
                    frame.ExecuteAction(actionId);
                }
                else
                {
                    // The set is disposed right after the action runs.
                    frame.ExecuteSetAction(actionId, paramSet);
                    paramSet.Dispose();
                    paramSet = null;
                }
            }
            return true;
        }
    }
}
