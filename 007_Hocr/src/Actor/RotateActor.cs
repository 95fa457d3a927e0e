/*
 * Rotates the displayed image by 90 degrees per command, keeps the angle in the view manager, and
 * redraws the image at the current scale.
 */
using Talretec.Controls;
using Hocr.View;

namespace Hocr.Actor
{
    class RotateActor : HocrActor
    {
        protected const int minRotateAngle = -360;
        protected const int maxRotateAngle = 360;

        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Command == null)
                return false;

            if (args.Command.Name == "ImageRotate270")
            {
                // Steps down while the angle is above -360; at -360 it wraps to -90, e.g. -270 →
                // -360 → -90.
                if (minRotateAngle < HocrViewManager.Instance.RotateAngle)
                {
                    HocrViewManager.Instance.RotateAngle -= 90;
                }
                else // 회전 범위 벗어나면
                {
                    HocrViewManager.Instance.RotateAngle = -90;
                }
            }
            else if (args.Command.Name == "ImageRotate90")
            {
                // Mirror of the other branch: 270 → 360, then 360 → 90 on the next press.
                if (HocrViewManager.Instance.RotateAngle < maxRotateAngle)
                {
                    HocrViewManager.Instance.RotateAngle += 90;
                }
                else // 회전 범위 벗어나면
                {
                    HocrViewManager.Instance.RotateAngle = 90;
                }
            }
            else
                return false;

            HocrViewManager.Instance.View.DrawImage(HocrViewManager.Instance.ScaleX, HocrViewManager.Instance.ScaleY, HocrViewManager.Instance.RotateAngle);

            return true;
        }
    }

    /// <summary>
    /// These subclasses add nothing; the command name alone picks the direction in OnRun.
    /// </summary>
    class ImageRotate270Actor : RotateActor
    {

    }
    class ImageRotate90Actor : RotateActor
    {

    }
}
