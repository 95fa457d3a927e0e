/*
 * Calls the engine's Redo, then URActor.Reset, so the controls of the shown workspaces are
 * re-initialised after the image changes.
 */
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class RedoActor : URActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HanPhotoApp.Instance.PhotoEngineSite.Redo();
            Reset();
            return true;
        }
    }
}
