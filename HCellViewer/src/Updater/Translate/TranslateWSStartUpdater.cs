/*
 * Enables the translate button only when the inherited network check passes and the translate
 * manager's state is above 1. It also switches the button caption between cancel and start
 * depending on whether the state is 3.
 */
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Translate
{
    class TranslateWSStartUpdater : HclTranslateUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (base.OnIsEnabled() == false)
            {
                return false;
            }
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            HclAppModule.TranslateManager translate = frame.FrameProxy.GetTranslateManager();
            if (translate == null)
            {
                return false;
            }
            // States 0 and 1 keep the button disabled even when the network is available.
            if (translate.GetTranslateState() > 1)
            {
                return true;
            }
            return false;
        }
        protected override void OnUpdate(Widget widget, int flag)
        {
            if ((widget is Button) == false)
            {
                return;
            }

            Button button = widget as Button;
            if (button == null)
            {
                return;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }

            // State 3 turns the button into a cancel action; every other state shows the normal
            // translate caption.
            if (frame.FrameProxy.GetTranslateManager().GetTranslateState() == 3)
            {
                button.Caption = HclApp.StringManager.GetString("IDS_CancelTranslate", false);
            }
            else
            {
                button.Caption = HclApp.StringManager.GetString("IDS_TranslateCaption", false);


            }
        }
    }
}
