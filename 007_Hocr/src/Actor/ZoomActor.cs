/*
 * Changes the view scale in percent and redraws the image. The zoom commands share one OnRun that
 * resets the scale to 100 or steps it by 5 within 10 to 300. The slider and zoom-dialog actors
 * override OnRun to take the scale from the slider position or from the dialog's Factor. Every
 * subclass marks the scale dirty in OnInit, which the base Run calls before each OnRun.
 */
using System;
using Talretec.Controls;
using Hocr.View;

namespace Hocr.Actor
{
    class ZoomActor : HocrActor
    {
        protected override bool OnInit()
        {
            // Runs before each OnRun through HocrActor.Run, so the view knows the scale is about
            // to change.
            HocrViewManager.Instance.View.IsScaleDirty = true;

            return true;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Command == null)
                return false;

            // Rounding first keeps the steps on whole numbers; e.g. 33.4 becomes 33, and ZoomInc
            // then gives 38.
            double dScaleX = Math.Round(HocrViewManager.Instance.ScaleX);
            double dScaleY = Math.Round(HocrViewManager.Instance.ScaleY);

            if (args.Command.Name == "Zoom100")
            {
                HocrViewManager.Instance.ScaleX = 100;
                HocrViewManager.Instance.ScaleY = 100;
                // Resetting to 100 percent also scrolls the view back to its start.
                HocrViewManager.Instance.View.ScrollToHome();
            }

            else if (args.Command.Name == "ZoomInc")
            {
                // Near the upper limit the step is clamped: 297 + 5 = 302 is not below 300, so the
                // scale becomes 300.
                if (dScaleX < 300 && dScaleX + 5 < 300)
                {
                    HocrViewManager.Instance.ScaleX = dScaleX + 5;
                    // @Increase 5
                }
                else
                {
                    HocrViewManager.Instance.ScaleX = 300;
                    // @Increase Max 300로 설정.
                }

                if (dScaleX < 300 && dScaleX + 5 < 300)
                {
                    HocrViewManager.Instance.ScaleY = dScaleY + 5;
                    // @Increase 5
                }
                else
                {
                    HocrViewManager.Instance.ScaleY = 300;
                    // @Increase Max 300로 설정.
                }
            }

            else if (args.Command.Name == "ZoomDec")
            {
                // Near the lower limit the step is clamped: 12 - 5 = 7 is not above 10, so the
                // scale is set to 10.
                if (10 < dScaleX && 10 < dScaleX - 5)
                {
                    HocrViewManager.Instance.ScaleX = dScaleX - 5;
                    // @Decrease 5
                }
                else
                {
                    HocrViewManager.Instance.ScaleX = 10;
                    // @Decrease Min 10로 설정
                }

                if (10 < dScaleY && 10 < dScaleY - 5)
                {
                    HocrViewManager.Instance.ScaleY = dScaleY - 5;
                    // @Decrease 5
                }
                else
                {
                    HocrViewManager.Instance.ScaleY = 10;
                    // @Decrease Min 10로 설정
                }
            }
            else
                return false;

            HocrViewManager.Instance.View.DrawImage(HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngle);

            return true;
        }
    }

    class ZoomDecActor : ZoomActor
    {
    }

    class ZoomIncActor : ZoomActor
    {
    }

    class Zoom100Actor : ZoomActor
    {
    }

    class StatusBarZoomSliderActor : ZoomActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Sender == null)
                return false;

            Talretec.Controls.Widgets.Slider tmpSlider = args.Sender as Talretec.Controls.Widgets.Slider;

            if (tmpSlider == null)
                return false;

            // The slider value is used as it is for both axes, without the 10 to 300 clamp of the
            // step commands.
            double dSliderCurPosition = tmpSlider.Cur;
            HocrViewManager.Instance.ScaleX = dSliderCurPosition;
            HocrViewManager.Instance.ScaleY = dSliderCurPosition;

            HocrViewManager.Instance.View.DrawImage(HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngle);

            return true;
        }
    }

    class StatusBarZoomDlgActor : ZoomActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Hocr.Dlg.ZoomDlg tmpZoomDlg = new Dlg.ZoomDlg(HocrApp.ControlEngine);

            // Only an OK result applies the dialog's Factor; cancel leaves the scale untouched but
            // still returns true.
            bool? nRet = tmpZoomDlg.ShowDialog();
            if (nRet == true)
            {
                HocrViewManager.Instance.ScaleX = tmpZoomDlg.Factor;
                HocrViewManager.Instance.ScaleY = tmpZoomDlg.Factor;

                HocrViewManager.Instance.View.DrawImage(HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngle);
            }

            tmpZoomDlg.Dispose();

            return true;
        }
    }

    /// <summary>
    /// Reuses the status bar zoom dialog flow unchanged.
    /// </summary>
    class ZoomDlgActor : StatusBarZoomDlgActor
    {
    }
}
