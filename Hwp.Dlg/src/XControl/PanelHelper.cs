/*
 * Wraps a Panel and forwards every call, with its arguments and result, unchanged to
 * WidgetHelper.Invoke.
 */
using BriraTor;

using Talretec.Controls.Panels;

namespace Hwp.XControl
{
    public class PanelHelper : WidgetHelper
    {
        private Panel m_Panel;

        public PanelHelper(Panel panel) : base(panel)
        {
            m_Panel = panel;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            return base.Invoke(method, ref args, ref result);
        }
    }
}
