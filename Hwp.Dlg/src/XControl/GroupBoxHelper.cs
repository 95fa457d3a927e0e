#if !VSMACRO_STANDALONE

using AlbeNia;
using BriraTor;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Panels;

namespace Hwp.XControl
{
    public class GroupBoxHelper : WidgetHelper
    {
        GroupBox m_GroupBox;
        public GroupBoxHelper(GroupBox groupBox)
            : base(groupBox)
        {
            m_GroupBox = groupBox;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, ControlType.GroupBox);
            }
            else if (method == "SetWindowText")
            {
                m_GroupBox.Caption = args.GetString(1);
            }
            else
            {
                return base.Invoke(method, ref args, ref result);
            }
            return true;
        }
    }
}
#endif
