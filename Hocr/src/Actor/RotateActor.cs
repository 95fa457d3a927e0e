/*
 * Rotates the current image by one right-angle step per command and then redraws the view. The
 * angle is kept both in HocrViewManager.RotateAngles and in the thumbnail's ThumbnailInfo, and the
 * two are changed together. The empty subclasses only give separate actor types; the direction
 * comes from args.Command.Name.
 */
using Talretec.Controls;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using Hocr.View;

namespace Hocr.Actor
{
    class RotateActor : HocrActor
    {
        /// <summary>
        /// Once an angle reaches one of these bounds, the next step in that direction restarts from
        /// a single step instead of growing further.
        /// </summary>
        protected const int minRotateAngle = -360;
        protected const int maxRotateAngle = 360;

        protected override bool OnRun(RunEventArgs args)
        {
            // Both the thumbnail item and its ThumbnailInfo tag must exist, because the
            // thumbnail's angle is updated along with the shared array.
            ITalretecData data = HocrViewManager.Instance.MainView.ThumbnailCtrl.GetItemAt(OcrManager.Instance.currentImageIndex);

            if (data == null) {
                return false;
            }

            ThumbnailInfo thumbInfo = data.GetImage().Tag as ThumbnailInfo;
            if (thumbInfo == null)
            {
                return false;
            }

            if (args == null || args.Command == null)
            {
                return false;
            }

            if (args.Command.Name == "ImageRotate270")
            {
                // For a step of 90, -270 becomes -360, and a further press at -360 resets to -90
                // rather than going to -450.
                if (HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] > minRotateAngle)
                {
                    HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] -= HocrViewManager.rightAngle;

                    thumbInfo.RotateAngle -= HocrViewManager.rightAngle;
                }
                else
                {
                    HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] = -HocrViewManager.rightAngle;

                    thumbInfo.RotateAngle = -HocrViewManager.rightAngle;
                }
            }
            else if (args.Command.Name == "ImageRotate90")
            {
                // This mirrors the branch above: for a step of 90, a press at 360 resets the angle
                // to 90.
                if (HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] < maxRotateAngle)
                {
                    HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] += HocrViewManager.rightAngle;

                    thumbInfo.RotateAngle += HocrViewManager.rightAngle;
                }
                else
                {
                    HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex] = HocrViewManager.rightAngle;

                    thumbInfo.RotateAngle = HocrViewManager.rightAngle;
                }
            }
            else
            {
                // Any other command name leaves both angles untouched and skips the redraw.
                return false;
            }

            HocrViewManager.Instance.MainView.ImageView.DrawImage(
                HocrViewManager.Instance.ScaleX,
                HocrViewManager.Instance.ScaleY,
                HocrViewManager.Instance.RotateAngles[OcrManager.Instance.currentImageIndex]);

            return true;
        }
    }

    class ImageRotate270Actor : RotateActor
    {
    }

    class ImageRotate90Actor : RotateActor
    {
    }
}
