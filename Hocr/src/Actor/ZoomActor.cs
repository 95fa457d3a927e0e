/*
 * Changes the view's zoom and redraws the current page. Every zoom actor marks the image view's
 * scale dirty in OnInit. The three button actors share one OnRun that picks the action from the
 * command name, while the slider and dialog actors replace it. Each sets ScaleX and ScaleY, then
 * redraws with them and the current page's rotation from RotateAngles.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Widgets;

using Hocr.View;

namespace Hocr.Actor;

internal class ZoomActor : HocrActor
{
	protected override bool OnInit()
	{
		HocrViewManager.Instance.MainView.ImageView.IsScaleDirty = true;

		return true;
	}

	protected override bool OnRun(RunEventArgs args)
	{
		if (args == null || args.Command == null)
			return false;

		// Scales are rounded to whole percents before stepping, so a scale of 87.6 steps from 88.
		double currentXRatio = Math.Round(HocrViewManager.Instance.ScaleX);
		double currentYRatio = Math.Round(HocrViewManager.Instance.ScaleY);

		// Zoom100 resets both scales to 100; any name other than the three handled ones returns
		// false without redrawing.
		if (args.Command.Name == "Zoom100")
		{
			HocrViewManager.Instance.ScaleX = 100;
			HocrViewManager.Instance.ScaleY = 100;

			// Each button action also scrolls the view back to its home position.
			HocrViewManager.Instance.MainView.ImageView.ScrollToHome();
		}
		else if (args.Command.Name == "ZoomInc")
		{
			// A step that would reach or pass maxScaleValue is clamped to maxScaleValue.
			if (currentXRatio < HocrViewManager.maxScaleValue && currentXRatio + HocrViewManager.scaleValueInc < HocrViewManager.maxScaleValue)
				HocrViewManager.Instance.ScaleX = currentXRatio + HocrViewManager.scaleValueInc;
			else
				HocrViewManager.Instance.ScaleX = HocrViewManager.maxScaleValue;

			if (currentXRatio < HocrViewManager.maxScaleValue && currentXRatio + HocrViewManager.scaleValueInc < HocrViewManager.maxScaleValue)
				HocrViewManager.Instance.ScaleY = currentYRatio + HocrViewManager.scaleValueInc;
			else
				HocrViewManager.Instance.ScaleY = HocrViewManager.maxScaleValue;

			HocrViewManager.Instance.MainView.ImageView.ScrollToHome();
		}
		else if (args.Command.Name == "ZoomDec")
		{
			// Likewise, a step down that would reach or go below minScaleValue is clamped to
			// minScaleValue.
			if (HocrViewManager.minScaleValue < currentXRatio && HocrViewManager.minScaleValue < currentXRatio - HocrViewManager.scaleValueInc)
				HocrViewManager.Instance.ScaleX = currentXRatio - HocrViewManager.scaleValueInc;
			else
				HocrViewManager.Instance.ScaleX = HocrViewManager.minScaleValue;

			if (HocrViewManager.minScaleValue < currentYRatio && HocrViewManager.minScaleValue < currentYRatio - HocrViewManager.scaleValueInc)
				HocrViewManager.Instance.ScaleY = currentYRatio - HocrViewManager.scaleValueInc;
			else
				HocrViewManager.Instance.ScaleY = HocrViewManager.minScaleValue;

			HocrViewManager.Instance.MainView.ImageView.ScrollToHome();
		}
		else
			return false;

		HocrViewManager.Instance.MainView.ImageView.DrawImage(
			HocrViewManager.Instance.ScaleX,
			HocrViewManager.Instance.ScaleY,
			HocrViewManager.Instance.RotateAngles[Talretec.Office.Dlg.OcrManager.Instance.currentImageIndex]);

		return true;
	}
}

// zoom down
internal class ZoomDecActor : ZoomActor
{
}

// zoom up
internal class ZoomIncActor : ZoomActor
{
}

// 100
internal class Zoom100Actor : ZoomActor
{
}

// 배율 막대기.
internal class StatusBarZoomSliderActor : ZoomActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		if (args == null || args.Sender == null)
			return false;

		Slider slider = args.Sender as Slider;
		if (slider == null)
			return false;

		// 배율.
		double scale = slider.Cur;
		// The slider's current value is used directly as both scales, without rounding or
		// clamping.
		HocrViewManager.Instance.ScaleX = scale;
		HocrViewManager.Instance.ScaleY = scale;

		HocrViewManager.Instance.MainView.ImageView.DrawImage(
			HocrViewManager.Instance.ScaleX,
			HocrViewManager.Instance.ScaleY,
			HocrViewManager.Instance.RotateAngles[Talretec.Office.Dlg.OcrManager.Instance.currentImageIndex]);

		return true;
	}
}

// 상태바 배율 다이얼로그.
internal class StatusBarZoomDlgActor : ZoomActor
{
	protected override bool OnRun(RunEventArgs args)
	{
		Hocr.Dlg.ZoomDlg dlg = new Hocr.Dlg.ZoomDlg(HocrApp.ControlEngine);
		bool? bRet = dlg.ShowDialog();
		// Only OK applies the dialog's Factor; on cancel the scale is unchanged, and true is
		// returned either way.
		if (bRet == true)
		{
			HocrViewManager.Instance.ScaleX = dlg.Factor;
			HocrViewManager.Instance.ScaleY = dlg.Factor;

			HocrViewManager.Instance.MainView.ImageView.DrawImage(
			HocrViewManager.Instance.ScaleX,
			HocrViewManager.Instance.ScaleY,
			HocrViewManager.Instance.RotateAngles[Talretec.Office.Dlg.OcrManager.Instance.currentImageIndex]);
		}
		dlg.Dispose();

		return true;
	}
}

// 배율 다이얼로그.
internal class ZoomDlgActor : StatusBarZoomDlgActor
{
}
