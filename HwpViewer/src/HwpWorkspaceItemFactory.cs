/*
 * Maps a workspace id to its item. The distance and outline ids get their own workspace classes,
 * and any other id, including null, gets a plain WorkspaceItem bound to the application's control
 * engine.
 */
using Talretec.Controls.Views;
using Talretec.Frame.Loader;
using HwpEngineWrapper;

namespace Hwp
{
    /// <remarks>
    /// <hwpref type="sample-workspace-factory"/>
    /// </remarks>
    public class HwpWorkspaceItemFactory : IWorkspaceItemFactory
    {
        public WorkspaceItem Create(string id)
        {
            WorkspaceItem ws = null;
            switch(id)
            {
                case "IDC_WS_Distance":
                    ws = new DistanceWS();
                    break;
                case "IDC_WS_Outline":                    
                    ws = new OutlineWS();
                    break;
                default:
                    ws = new WorkspaceItem(HwpApp.ControlEngine);
                    break;
            }
            return ws;
        }
    }
}
