/*
 * Asks the current frame's translate manager whether the payment flag is set for argument 2, and
 * returns false when there is no frame or no manager.
 */
using Talretec.Controls;

using Hcl.Define;
using Talretec.Controls.Widgets;
namespace Hcl.Updater.Translate
{
    class TranslateUtil
    {
        public static bool IsPayment()
        {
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
            return translate.GetIsPaymentFlag(2);
        }
    }
}
