/*
 * Maps scroll commands onto the ScrollData object held in the panel's Properties.Data1, so that
 * object must be stored there before any scroll command arrives. Replies use type code 5 in the
 * result slots, and unknown names go to the base PanelHelper.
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
    public class ScrollHelper : PanelHelper {
        private Scroll m_Scroll;

        public ScrollHelper(Scroll scroll)
            : base(scroll) {
            m_Scroll = scroll;
        }

        public override bool Invoke(string method, ref TalretecParameterSet args, ref TalretecParameterSet result) {
            if (method == "GetControlType") {
                result.SetInt(1, 4, 12);
            } else if (method == "SetScrollPos") {
                int pos = args.GetInt(1);
                // Negative positions become 0, not the range minimum. The reply is the position
                // read back after scrolling.
                if (pos < 0) {
                    pos = 0;
                }
                result.SetInt(1, 5, ScrollData.SetScrollPos(pos));
            } else if (method == "GetScrollPos") {
                result.SetInt(1, 5, ScrollData.GetScrollPos());
            } else if (method == "SetScrollInfo") {
                int nMin = args.GetInt(1);
                int nMax = args.GetInt(2);
                int nPage = args.GetInt(3);

                ScrollData.ResetScrollSize(nMin, nMax, nPage);

                result.SetInt(1, 5, 1);
            } else if (method == "GetScrollInfo") {
                // Slots 1 to 4 carry min, max, page and the current position.
                result.SetInt(1, 5, ScrollData.GetMin());
                result.SetInt(2, 5, ScrollData.GetMax());
                result.SetInt(3, 5, ScrollData.GetPage());
                result.SetInt(4, 5, ScrollData.GetScrollPos());
            } else {
                return base.Invoke(method, ref args, ref result);
            }

            return true;
        }

        private ScrollData ScrollData {
            get {
                // The as cast yields null when Data1 holds anything other than a ScrollData.
                return Properties.Data1 as ScrollData;
            }
        }
    }
}
