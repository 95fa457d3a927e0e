/*
 * Fills a catalog-load request from a folder the user picks. On OK with a non-empty path and an
 * existing IDC_UserCatalogLinear panel, the path goes as a one-element array under 28672 of a 2153
 * set. That set is nested under 28673 of the caller's set, with the panel hash under 28675, and 1
 * is returned. Every other outcome returns 0 and leaves the caller's set unchanged.
 */
using Talretec.Controls;

using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using Hcl;

using BriraTor;

using HclAppModule;

namespace Hcl.Actor.UserCatalog
{
    internal class LoadUsertCatalogActor : HclDlgActor
    {
        protected override int OnModify(TalretecParameterSet set)
        {
            // Without a current frame no dialog is shown.
            if (HclApp.Instance.Current == null)
                return 0;

            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            int nRet = 0;


            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string szFolder = folderBrowser.SelectedPath;
                if (!string.IsNullOrEmpty(szFolder))
                {
                    // Unlike the store request, this path records no expander states in the proxy.
                    Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                    if (linear == null)
                    {
                        folderBrowser.Dispose();
                        folderBrowser = null;
                        return 0;
                    }

                    TalretecParameterSet userCatalogSet = new TalretecParameterSet(2153);
                    TalretecParameterArray catalogArray = new TalretecParameterArray(1);
                    catalogArray.SetString(0, szFolder);
                    userCatalogSet.SetItemArray(28672, catalogArray);

                    set.SetItemSet(28673, userCatalogSet);
                    set.SetUInt(28675, 8, linear.GetHashCode());
                    nRet = 1;
                }
            }



            // The browser is disposed on each path that created it.
            folderBrowser.Dispose();
            folderBrowser = null;

            return nRet;
        }
    }
}
