/*
 * Adapts a slider widget to the command interface, mapping range and position commands onto its
 * Min, Max and Cur properties. Unknown names go to the base WidgetHelper.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System.Windows;
using Talretec.Foundation.UI;

namespace Hwp.XControl {
    public class SliderHelper : WidgetHelper {
        private Slider m_Slider;

        public SliderHelper(Slider slider)
            : base(slider) {
            m_Slider = slider;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) {
            if (method == "GetControlType") {
                result.SetInt(1, 4, 15);
            } else if (method == "SetRange") {
                m_Slider.Min = args.GetInt(1);
                m_Slider.Max = args.GetInt(2);

            } else if (method == "SetPos") {
                m_Slider.Cur = args.GetDouble(1);
            } else if (method == "GetPos") {
                // Slot 1 tells whether a value exists. It is 0 in the don't-care state, with no
                // slot 2; otherwise it is 1, followed by the current value as a double.
                if (m_Slider.IsDontCare) {
                    result.SetInt(1, 4, 0);
                } else {
                    result.SetInt(1, 4, 1);
                    result.SetDouble(2, 11, m_Slider.Cur);
                }
            } else if (method == "GetPageSize") {
                // Page and key step sizes are not kept, so each of these four commands only
                // answers 0 in slot 1.
                result.SetInt(1, 4, 0);
            } else if (method == "SetPageSize") {
                result.SetInt(1, 4, 0);
            } else if (method == "GetKeyScrollSize") {
                result.SetInt(1, 4, 0);
            } else if (method == "SetKeyScrollSize") {
                result.SetInt(1, 4, 0);
            } else {
                return base.Invoke(method, ref args, ref result);
            }

            return true;
        }
    }
}
