/*
 * Fills a label with the translation amount for the current frame, choosing between a total-only
 * text and a remaining/total text by the translate manager's state and amounts. When the localized
 * format string is missing, a plain numeric fallback is used instead.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
namespace Hcl.Updater.Translate
{
    class TranslateWSRemainUpdater : HclTranslateUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            Label label = widget as Label;
            if (label == null)
            {
                return;
            }

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return;
            }
            // All three values are read up front; the branches below pick which of them appear.
            int State = frame.FrameProxy.GetTranslateManager().GetTranslateState();
            int Total = frame.FrameProxy.GetTranslateManager().GetTranslateTotalAmount();
            int Remain = frame.FrameProxy.GetTranslateManager().GetTranslateRemainAmount();

            // States 0 and 1 show only the total. The TFOffice option swaps in its own total
            // format.
            if (State == 0 || State == 1)
            {
                string format = HclApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat", ContainerType.None);
                if (HclApp.ControlEngine.Framework.IsOption("TFOffice"))
                {
                    format = HclApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTFOffice", ContainerType.None);
                }

                // With no format string the caption is just the number, e.g. Total 500 gives
                // "500".
                if (format != null)
                {
                    label.Caption = string.Format(format, Total);
                }
                else
                {
                    label.Caption = Total.ToString();
                }
            }
            else
            {
                // The remaining amount is shown only while it is below the total, e.g. Remain 120
                // and Total 500 give "120/500" with the fallback format.
                if (Remain < Total)
                {
                    string format = HclApp.StringManager.GetFormatString("IDS_TraslateRemainFormat", ContainerType.None);
                    if (format != null)
                    {
                        label.Caption = string.Format(format, Remain, Total);
                    }
                    else
                    {
                        label.Caption = string.Format("{0}/{1}", Remain, Total);
                    }

                }
                else
                {
                    // Remain equal to or above Total (e.g. 500 of 500) falls back to the same
                    // total-only text as states 0 and 1.
                    string format = HclApp.StringManager.GetFormatString("IDS_TranslateTotalRemainFormat", ContainerType.None);
                    if (HclApp.ControlEngine.Framework.IsOption("TFOffice"))
                    {
                        format = HclApp.StringManager.GetFormatString("IDS_TranslateTotalRemainTFOffice", ContainerType.None);
                    }

                    if (format != null)
                    {
                        label.Caption = string.Format(format, Total);
                    }
                    else
                    {
                        label.Caption = Total.ToString();
                    }
                }
            }

        }

    }
}
