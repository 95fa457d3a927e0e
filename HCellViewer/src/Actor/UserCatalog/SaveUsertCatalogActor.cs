/*
 * Saves the user catalog shown in the panel that holds the sender. The IDC_UserCatalogLinear panel
 * is searched from the sender's grandparent, and each expander's open state is stored in the
 * catalog proxy under that panel's hash. ActionId then runs with a 2251 set carrying the hash
 * under 28675. A framework update follows, and the action's result is returned.
 */
using Talretec.Controls;

using Talretec.Controls.Widgets;

using Talretec.Controls.Panels;

using Hcl;

using BriraTor;

using HclAppModule;



namespace Hcl.Actor.UserCatalog
{
    internal class SaveUsertCatalogActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            // The explicit cast throws for a sender that is not a View; only a grandparent that is
            // not a Linear leads to the false return below.
            Linear Sender = ((Talretec.Controls.Views.View)args.Sender).Parent.Parent as Linear;
            if (Sender == null)
                return false;

            HclFrame frame = HclApp.Instance.Current as HclFrame;

            if (frame == null)
                return false;

            if (frame.GetUIHelper() == null)
                return false;

            Linear parentPanel = Sender.Find("IDC_UserCatalogLinear", true) as Linear;
            if (parentPanel == null)
                return false;

            
            HclWSUserCatalogProxy.GetInstance().SetUserHashCode(parentPanel.GetHashCode());
            for (int i = 0; i < parentPanel.Children.Count; i++)
            {
                Expander expander = parentPanel.GetAt(i) as Expander;
                if (expander != null)
                {
                    HclWSUserCatalogProxy.GetInstance().SetUserCatalogOpenStatus((uint)i, expander.IsExpand);
                }
            }

            TalretecParameterSet parameterSet = new TalretecParameterSet(2251);
            parameterSet.SetUInt(28675, 8, parentPanel.GetHashCode());
            bool runResult = frame.ExecuteSetAction(ActionId, parameterSet);
            
            HclApp.Framework.Update(1);
            return runResult;
        }
    }
}
