/*
 * Reports the fixed value 13 for GetControlType on an owner-drawn widget. Every other method is
 * sent unchanged to WidgetHelper.Invoke, and no further state is used.
 */
using Talretec.Controls.Widgets;

using BriraTor;

namespace Hwp.XControl
{
    public class OwnerDrawWidgetHelper : WidgetHelper
    {
        private OwnerDrawWidget m_OwnerDrawWidget;

        public OwnerDrawWidgetHelper(OwnerDrawWidget ownerDrawWidget) : base(ownerDrawWidget)
        {
            m_OwnerDrawWidget = ownerDrawWidget;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, 4, 13);
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
