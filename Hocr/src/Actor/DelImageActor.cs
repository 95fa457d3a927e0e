/*
 * Deletes a thumbnail through the main view's thumbnail control and always reports success.
 */
using Hocr.View;

namespace Hocr.Actor
{
    class DelImageActor : HocrActor
    {
        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            HocrViewManager.Instance.MainView.ThumbnailCtrl.DelThumbnail();
            return true;
        }
    }
}
