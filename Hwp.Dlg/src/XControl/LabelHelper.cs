#if !VSMACRO_STANDALONE

using AlbeNia;
using BriraTor;
using System.Text;
using System.Windows;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hwp.XControl
{
    public class LabelHelper : WidgetHelper
    {
        Label m_Label;

        public LabelHelper(Label label)
            : base(label)
        {
            m_Label = label;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result)
        {
            if (method == "GetControlType")
            {
                result.SetInt(1, ControlType.Static);
            }
            else if (method == "SetWindowText")
            {
                string text = args.GetString(1);
                m_Label.Caption = Utility.GetTextWithoutMnemonic(text);
                m_Label.Mnemonic = Utility.GetMnemonicText(text);
            }
            else if (method == "GetWindowText")
            {
                result.SetString(1, m_Label.Caption);
            }
            else if (method == "SetImageIndex")
            {
                int index = args.ItemExist(1) ? args.GetInt(1) : 0;
                m_Label.Image = GetImage(index);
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
