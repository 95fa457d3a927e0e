/*
 * Shows the user configuration dialog modally once the DRM manager allows this command for the
 * frame window, and disposes the dialog when it closes.
 */
using Talretec.Controls;
using Talretec.Frame.Dlg;
using HclEngineWrapper;
using HclAppModule;

namespace Hcl.Actor
{
    class UserConfigDlgActor: IActor
    {
        public bool Run(RunEventArgs args)
        {
            // Drm check
            if (!HclDRMManagerProxy.Instance.CheckActionExecute(args.Command.Name, HclApp.Instance.Current.FrameWindow.GetWindowHandle(true)))
            {
                return false;
            }

            using (var dlg = new UserConfigDlg(args.Engine, HclApp.Instance.FrameEngine))
                dlg.ShowDialog();

            return true;
        }

        public void Dispose()
        {
        }
    }
}
