/*
 * Sends preview-mode commands straight to the current frame's proxy: OnExecute passes ActionId to
 * FrameProxy.OnCommandAction. OnInit latches ActionId and SetId from the first command, and
 * OnModify always returns 1.
 */
using HclAppModule;
using Talretec.Controls;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hcl.Actor
{
    internal abstract class HclPreviewFrameActor : HclParamActor
    {
        protected override bool OnInit(HclCommand command)
        {
            if (command == null)
            {
                return false;
            }

            if (IsInit)
            {
                return true;
            }

            base.ActionId = command.ActionId;
            base.SetId = command.ParameterSetId;

            IsInit = true;

            return true;
        }

        protected override int OnModify(TalretecParameterSet set)
        {
            return 1;
        }

        protected override bool OnExecute(TalretecParameterSet set)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            HclFrameProxy frameproxy = frame.FrameProxy;
            bool retValue = false;
            // The proxy's out flag is ignored; success depends only on a current frame existing.
            frameproxy.OnCommandAction(base.ActionId, ref retValue);

            return true;
        }
    }
}
