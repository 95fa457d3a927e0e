/*
 * Wraps a scroll bar widget for the command interface: it answers "GetControlType" with 12 in
 * result slot 1 and returns true. Every other method name goes to the base WidgetHelper, whose
 * result is returned.
 */
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.UI;

namespace Hwp.XControl {
    public class ScrollBarHelper : WidgetHelper {
        private ScrollBar m_ScrollBar;

        public ScrollBarHelper(ScrollBar scrollBar)
            : base(scrollBar) {
            m_ScrollBar = scrollBar;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) {
            if (method == "GetControlType") {
                result.SetInt(1, 4, 12);
            } else {
                return base.Invoke(method, ref args, ref result);
            }

            return true;
        }
    }
}
