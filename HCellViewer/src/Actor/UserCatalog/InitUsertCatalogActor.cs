/*
 * On a Yes answer, finds the user catalog panel in the current frame's workspace and runs the base
 * execute with a new set that carries the panel's hash code, then refreshes the UI.
 */
using Talretec.Controls;

using Talretec.Controls.Panels;

using Hcl;

using BriraTor;

namespace Hcl.Actor.UserCatalog
{
    /// <summary>
    /// Resets the user catalog after a Yes/No confirmation.
    /// </summary>
    internal class InitUsertCatalogActor : HclParamActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            string message = HclApp.StringManager.GetString("IDS_UserCatalogConfirm", (ContainerType)15, false);
            string caption = HclApp.StringManager.GetString("IDS_UserCatalog", (ContainerType)14, false);
            if (HclApp.Framework.InfoMessage(message, caption, (int)System.Windows.Forms.MessageBoxButtons.YesNo) == (int)System.Windows.Forms.DialogResult.Yes)
            {
                Linear linear = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_UserCatalogLinear", true) as Linear;
                // Without the panel there is no hash code to send, so the reset is skipped.
                if (linear == null)
                    return false;

                // The incoming set is replaced, so nothing the caller passed in reaches the reset.
                set = new TalretecParameterSet(2251);
                // Item 28675 carries the panel's hash code, as in the add, save and list actors.
                set.SetUInt(28675, 8, linear.GetHashCode());

                bool ret = base.OnExecute(set);

                // The refresh runs whether or not the base execute succeeded.
                HclApp.Framework.Update(1);

                return ret;
            }
            // Any answer other than Yes returns false.
            return false;
        }
    }
}
