/*
 * Marks the edit as applied in the static applyFlag, then closes the photo frame. The flag is set
 * first so it is already true while Close runs.
 */
using Talretec.Controls;

namespace HanPhoto.Actor
{
    class ApplyButtonActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            HanPhotoApp.applyFlag = true;
            HanPhotoApp.Instance.HanPhotoFrame.Close();
            
            return true;
        }

        public void Dispose()
        {
        }

        #endregion
        
    }
}
