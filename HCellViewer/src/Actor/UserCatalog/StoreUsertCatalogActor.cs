/*
 * Fills a catalog-store request from a folder the user picks. After OK, the IDC_UserCatalogLinear
 * panel is found and every expander's open state is written to the catalog proxy under the panel's
 * hash, before the chosen path is checked. A non-empty path is then sent as a one-element array
 * under 28672 of a 2153 set. That set is nested under 28673 of the caller's set, with the panel
 * hash under 28675, and 1 is returned. Cancel, a missing panel or an empty path return 0.
 */
using Talretec.Controls;

using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

using Hcl;

using BriraTor;

using HclAppModule;

namespace Hcl.Actor.UserCatalog
{
    internal class StoreUsertCatalogActor : HclDlgActor
    {
        protected override int OnModify(TalretecParameterSet set)
        {
            if (HclApp.Instance.Current == null)
                return 0;

            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowser.ShowNewFolderButton = true;
            int nRet = 0;


            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                if (linear == null)
                {
                    folderBrowser.Dispose();
                    folderBrowser = null;
                    return 0;
                }

                // The open states are stored even when the selected path turns out to be empty and
                // 0 is returned.
                HclWSUserCatalogProxy.GetInstance().SetUserHashCode(linear.GetHashCode());

                for (int i = 0; i < linear.Children.Count; i++)
                {
                    Expander expander = linear.GetAt(i) as Expander;
                    if (expander != null)
                    {
                        HclWSUserCatalogProxy.GetInstance().SetUserCatalogOpenStatus((uint)i, expander.IsExpand);
                    }
                }

                string szFolder = folderBrowser.SelectedPath;
                if (!string.IsNullOrEmpty(szFolder))
                {

                    TalretecParameterSet userCatalogSet = new TalretecParameterSet(2153);
                    TalretecParameterArray catalogArray = new TalretecParameterArray(1);
                    catalogArray.SetString(0, szFolder);
                    userCatalogSet.SetItemArray(28672, catalogArray);

                    set.SetItemSet(28673, userCatalogSet);
                    set.SetUInt(28675, 8, linear.GetHashCode());
                    nRet = 1;
                }
            }


            // Disposed on both the cancel path and the success path.
            folderBrowser.Dispose();
            folderBrowser = null;

            return nRet;
        }
    }
}
