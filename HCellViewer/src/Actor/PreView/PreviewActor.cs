/*
 * Actors that enter and leave preview by switching the current frame's active layout once the base
 * module action succeeds: preview selects layout 2, and close returns to layout 1 and then runs
 * the delayed document open.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using BrineVo;
using Talretec.Office.UI;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Hcl.Actor.PreView
{
    internal class PreviewActor : HclAppModuleActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            if (base.OnExecute(set))
            {
                var frame = HclApp.Instance.Current;
                frame.SetActiveLayout(2);
                return true;
            }
            return false;
        }
    }

    internal class CloseActor : HclAppModuleActor
    {
        protected override bool OnExecute(TalretecParameterSet set)
        {
            // The incoming set is ignored; the base action always receives null.
            if (base.OnExecute(null))
            {
                HclApp.Instance.Current.SetActiveLayout(1);
                // The delayed document open runs after layout 1 is restored, and only if the base
                // action succeeded.
                HclFileManager.Instance.DelayOpenDocument();
                return true;
            }
            return false;
        }
    }
}
