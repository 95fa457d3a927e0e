/*
 * Calls the engine's Undo, then URActor.Reset, so the controls of the shown workspaces are
 * re-initialised after the image changes.
 */
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class UndoActor : URActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HanPhotoApp.Instance.PhotoEngineSite.Undo();
            Reset();
            return true;
        }
    }
}
