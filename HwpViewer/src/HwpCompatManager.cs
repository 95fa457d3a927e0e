/*
 * Decides whether a widget counts as compatible with a named compatibility option. It looks at the
 * paragraph or character shape at the marker of the current frame's active view. Only the
 * LineSpaceCombo and FontNameCombo commands are checked; every other widget is reported as not
 * compatible. Whenever the frame, the marker or a needed property is missing, the answer falls
 * back to compatible.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using HwpEngineWrapper;
using BriraTor;
using HwpDialogModule;

namespace Hwp
{
    internal class HwpCompatManager : CompatManager
    {
        #region Compat Option Key
        static private string COMPAT_OPTION_HWP70 = @"hwp70";
        static private string COMPAT_OPTION_WORD  = @"word";
        #endregion

        #region Instance Method
        public override bool IsCompat(string compatOption, Widget widget)
        {
            if (widget.CommandRef.Name == "LineSpaceCombo") {
                return this.IsCompat_LineSpacing(compatOption);
            }
            else if (widget.CommandRef.Name == "FontNameCombo") {
                return this.IsCompat_FontName(compatOption);
            }
            return false;
        }

        private bool IsCompat_LineSpacing(string compatOption)
        {
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null) return true;

            var marker = frame.ActiveView.GetNative().GetMarker();
            if (marker == null) return true;

            // Under COMPAT_OPTION_HWP70 a line-spacing type of 3 is incompatible, and under
            // COMPAT_OPTION_WORD a type of 2 is. Any other value, any other option or a missing
            // item counts as compatible.
            if (compatOption == COMPAT_OPTION_HWP70) {
                var paraset = marker.GetParaShapeProperties();
                if (paraset.ItemExist(16389)) {
                    var spcType = paraset.GetUInt(16389);
                    return spcType != 3;
                }
            } else if (compatOption == COMPAT_OPTION_WORD) {
                var paraset = marker.GetParaShapeProperties();
                if (paraset.ItemExist(16389)) {
                    var spcType = paraset.GetUInt(16389);
                    return spcType != 2;
                }
            }
            return true;
        }

        private bool IsCompat_FontName(string compatOption)
        {
            var frame = HwpBaseFrameManager<HwpViewerFrame>.Instance.Current;
            if (frame == null) return true;

            var marker = frame.ActiveView.GetNative().GetMarker();
            if (marker == null) return true;

            if (compatOption == COMPAT_OPTION_WORD) {
                // Seven font-face entries, keys 16384 through 16390, are read in order. If any one
                // entry is missing, the whole check returns compatible.
                string[] fontFaceName = new string[7];
                var charset = marker.GetCharShapeProperties();
                for (int n = 0 ; n < 7 ; n++) {
                    if (charset.ItemExist(16384 + n)) {
                        fontFaceName[n] = charset.GetString(16384 + n);
                    }
                    else {
                        return true;
                    }
                }
                // The result is compatible only when entries 2, 3 and 6 all equal entry 0. For
                // example, A,B,A,A,C,D,A passes but A,B,A,B,C,D,A fails on entry 3. Entries 1, 4
                // and 5 are never compared.
                if (fontFaceName[0] != fontFaceName[2]
                 || fontFaceName[0] != fontFaceName[3]
                 || fontFaceName[0] != fontFaceName[6]) {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
