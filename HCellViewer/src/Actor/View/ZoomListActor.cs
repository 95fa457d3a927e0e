/*
 * Forwards a zoom combo box selection change to the current frame's UI helper together with this
 * actor's ActionId, and returns the helper's result. It returns false when the sender is not a
 * Combo or no frame or helper exists.
 */
using HclAppModule;
using HclEngineWrapper;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Actor.View
{
    class ZoomListActor : HclFrameActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Combo combo = args.Sender as Combo;
            if (null == combo)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (null == frame)
                return false;
            
            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (null == uiHelper)
                return false;

            return uiHelper.OnComboBoxSelChange(ActionId, combo);
        }
    }
}
