/*
 * Supplies default hooks for an action's three phases: defaults always succeed, the dialog reports
 * IDOK, and execution succeeds.
 */
using HwpEngineWrapper;
using BriraTor;
using HwpAppModule;

namespace Hwp.Actor
{
    internal class HwpActionImplFrameActor : HwpActor
    {
        virtual public bool OnGetDefault(ref TalretecParameterSet set) { return true; }
        virtual public int OnPopupDialog(ref TalretecParameterSet set) { return Talretec.Controls.Framework.IDOK; }
        virtual public bool OnExecute(TalretecParameterSet set) { return true; }
    }
}
