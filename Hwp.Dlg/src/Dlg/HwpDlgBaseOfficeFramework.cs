/*
 * Acts as the shared OfficeFramework for the dialog assemblies: it maps image keys to resource
 * file paths, skin keys to colors, and dialog keys to dialog objects. Image paths come from a
 * key-to-relative-path dictionary that is built on first use and joined to the engine's resource
 * directory. A dialog key that starts with '@' loses that character and goes to HwpDlgFactory. A
 * key with a dialog id table in the XControl manager goes to the base framework, and any other key
 * goes to HwpDlgFactory unchanged. Parameter-set conversion, set updates and dialog init are
 * passed to whatever IDlgDelegator DlgDelegateManager holds for the key.
 */
using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Forms;
using System.Collections.Generic;

using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hwp.Dlg
{
    /// <summary>
    /// OfficeFramework Override
    /// dll별 공통 OfficeFramework
    /// </summary>
    public class HwpDlgBaseOfficeFramework : OfficeFramework
    {
        // image key를 이미지 파일명으로 변환하는 맵
        protected Dictionary<string, string> imageMap;

        /// <summary>
        /// The map is built lazily on first use, so an override of InitImageMap runs only then and
        /// must add to the field, not replace it.
        /// </summary>
        protected Dictionary<string, string> ImageMap
        {
            get 
            {
                if (imageMap == null)
                {
                    // The field is assigned before InitImageMap runs because InitImageMap adds
                    // straight into imageMap and would fail on a null field.
                    imageMap = new Dictionary<string, string>();
                    InitImageMap();
                }
                return imageMap; 
            }
        }

        /// <summary>
        /// The image map is not built here; the first read of ImageMap builds it.
        /// </summary>
        public HwpDlgBaseOfficeFramework() : base()
        {
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so an override that re-adds one of these keys
        /// must not call this method too.
        /// </summary>
        protected virtual void InitImageMap()
        {
            // Ruler images for tab stops, indents, margins, columns and cell resizing, each in an
            // active form and most in an inactive form, all under Common\Ruler.
            imageMap.Add("IDB_RULER_LEFT_TAB", @"Common\Ruler\ruler_left_tab.png");
            imageMap.Add("IDB_RULER_RIGHT_TAB", @"Common\Ruler\ruler_right_tab.png");
            imageMap.Add("IDB_RULER_CENTER_TAB", @"Common\Ruler\ruler_center_tab.png");
            imageMap.Add("IDB_RULER_DECIMAL_TAB", @"Common\Ruler\ruler_decimal_tab.png");
            imageMap.Add("IDB_RULER_BAR_TAB", @"Common\Ruler\ruler_bar_tab.png");
            imageMap.Add("IDB_RULER_INACTIVE_LEFT_TAB", @"Common\Ruler\ruler_inactive_left_tab.png");
            imageMap.Add("IDB_RULER_INACTIVE_RIGHT_TAB", @"Common\Ruler\ruler_inactive_right_tab.png");
            imageMap.Add("IDB_RULER_INACTIVE_CENTER_TAB", @"Common\Ruler\ruler_inactive_center_tab.png");
            imageMap.Add("IDB_RULER_INACTIVE_DECIMAL_TAB", @"Common\Ruler\ruler_inactive_decimal_tab.png");
            imageMap.Add("IDB_RULER_INACTIVE_BAR_TAB", @"Common\Ruler\ruler_inactive_bar_tab.png");
            imageMap.Add("IDB_RULER_FIRST_LINE_INDENT", @"Common\Ruler\ruler_first_line_indent.png");
            imageMap.Add("IDB_RULER_LEFT_INDENT", @"Common\Ruler\ruler_left_indent.png");
            imageMap.Add("IDB_RULER_RIGHT_INDENT", @"Common\Ruler\ruler_right_indent.png");
            imageMap.Add("IDB_RULER_GUTTER_INDENT", @"Common\Ruler\ruler_gutter_indent.png");
            imageMap.Add("IDB_RULER_TOP_MARGIN_INDENT", @"Common\Ruler\ruler_top_margin_indent.png");
            imageMap.Add("IDB_RULER_BOTTOM_MARGIN_INDENT", @"Common\Ruler\ruler_bottom_margin_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_FIRST_LINE_INDENT", @"Common\Ruler\ruler_inactive_first_line_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_LEFT_INDENT", @"Common\Ruler\ruler_inactive_left_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_RIGHT_INDENT", @"Common\Ruler\ruler_inactive_right_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_GUTTER_INDENT", @"Common\Ruler\ruler_inactive_gutter_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_TOP_MARGIN_INDENT", @"Common\Ruler\ruler_inactive_top_margin_indent.png");
            imageMap.Add("IDB_RULER_INACTIVE_BOTTOM_MARGIN_INDENT", @"Common\Ruler\ruler_inactive_bottom_margin_indent.png");
            imageMap.Add("IDB_RULER_MOVE_COLUMN", @"Common\Ruler\ruler_move_column.png");
            // The file names here end in _w while the keys do not, so a file name cannot be
            // derived from its key.
            imageMap.Add("IDB_RULER_PARA_START_INDENT", @"Common\Ruler\ruler_para_start_indent_w.png");
            imageMap.Add("IDB_RULER_PARA_END_INDENT", @"Common\Ruler\ruler_para_end_indent_w.png");
            imageMap.Add("IDB_RULER_PARA_LIMIT_INDENT", @"Common\Ruler\ruler_para_limit_indent_w.png");
            imageMap.Add("IDB_RULER_INACTIVE_PARA_START_INDENT", @"Common\Ruler\ruler_inactive_para_start_indent_w.png");
            imageMap.Add("IDB_RULER_INACTIVE_PARA_END_INDENT", @"Common\Ruler\ruler_inactive_para_end_indent_w.png");
            imageMap.Add("IDB_RULER_RESIZE_CELL", @"Common\Ruler\ruler_resize_cell.png");
            imageMap.Add("IDB_RULER_RESIZE_CELL_V", @"Common\Ruler\ruler_resize_cell_v.png");

            // Mark icons under Hwp come in numbered variants 1 to 3, mostly with a _VERT twin;
            // keys with the IDI_ prefix map to .ico files and those with IDB_ to .png or .wmf.
            imageMap.Add("IDI_MARK_PARA_1", @"Hwp\mpara1.ico");
            imageMap.Add("IDI_MARK_PARA_2", @"Hwp\mpara2.ico");
            imageMap.Add("IDI_MARK_PARA_3", @"Hwp\mpara3.ico");
            imageMap.Add("IDI_MARK_PARA_1_VERT", @"Hwp\mpara1v.ico");
            imageMap.Add("IDI_MARK_PARA_2_VERT", @"Hwp\mpara2v.ico");
            imageMap.Add("IDI_MARK_PARA_3_VERT", @"Hwp\mpara3v.ico");
            imageMap.Add("IDI_MARK_SPACE_1", @"Hwp\mspace1.ico");
            imageMap.Add("IDI_MARK_SPACE_2", @"Hwp\mspace2.ico");
            imageMap.Add("IDI_MARK_SPACE_3", @"Hwp\mspace3.ico");
            // The space-mark _VERT files use the short msp prefix rather than mspace, unlike their
            // non-vertical siblings.
            imageMap.Add("IDI_MARK_SPACE_1_VERT", @"Hwp\msp1v.ico");
            imageMap.Add("IDI_MARK_SPACE_2_VERT", @"Hwp\msp2v.ico");
            imageMap.Add("IDI_MARK_SPACE_3_VERT", @"Hwp\msp3v.ico");
            imageMap.Add("IDI_MARK_CTRL_1", @"Hwp\mctrl1.ico");
            imageMap.Add("IDI_MARK_CTRL_2", @"Hwp\mctrl2.ico");
            imageMap.Add("IDI_MARK_CTRL_3", @"Hwp\mctrl3.ico");
            imageMap.Add("IDI_MARK_CTRL_1_VERT", @"Hwp\mctrl1v.ico");
            imageMap.Add("IDI_MARK_CTRL_2_VERT", @"Hwp\mctrl2v.ico");
            imageMap.Add("IDI_MARK_CTRL_3_VERT", @"Hwp\mctrl3v.ico");
            imageMap.Add("IDI_MARK_TAB_1", @"Hwp\mtab1.ico");
            imageMap.Add("IDI_MARK_TAB_2", @"Hwp\mtab2.ico");
            imageMap.Add("IDI_MARK_TAB_3", @"Hwp\mtab3.ico");
            imageMap.Add("IDI_MARK_TAB_1_VERT", @"Hwp\mtab1v.ico");
            imageMap.Add("IDI_MARK_TAB_2_VERT", @"Hwp\mtab2v.ico");
            imageMap.Add("IDI_MARK_TAB_3_VERT", @"Hwp\mtab3v.ico");
            imageMap.Add("IDI_MARK_LINE_1", @"Hwp\mline1.ico");
            imageMap.Add("IDI_MARK_LINE_2", @"Hwp\mline2.ico");
            imageMap.Add("IDI_MARK_LINE_3", @"Hwp\mline3.ico");
            imageMap.Add("IDI_MARK_LINE_1_VERT", @"Hwp\mline1v.ico");
            imageMap.Add("IDI_MARK_LINE_2_VERT", @"Hwp\mline2v.ico");
            imageMap.Add("IDI_MARK_LINE_3_VERT", @"Hwp\mline3v.ico");
            imageMap.Add("IDI_MARK_MEMO_1", @"Hwp\mmemo1.ico");
            imageMap.Add("IDI_MARK_MEMO_2", @"Hwp\mmemo2.ico");
            imageMap.Add("IDI_MARK_MEMO_3", @"Hwp\mmemo3.ico");
            // Current-cell images follow the mark icons; like the others, they are looked up only
            // through GetPathName.
            imageMap.Add("IDI_CUR_CELL", @"Hwp\cur_cell.ico");
            imageMap.Add("IDI_CUR_CELL_STRICT", @"Hwp\cur_cell_strict.ico");
            imageMap.Add("IDB_CURRENT_CELL_HANDLE", @"Hwp\handle_current_cell.png");
            imageMap.Add("IDB_HANCOMAI", @"Hwp\sm_hancomai.wmf");
        }

        /// <summary>
        /// An unknown key gives an empty string rather than null. The relative file is appended
        /// straight to ResourceDir, so that directory must end with a separator.
        /// </summary>
        public override string GetPathName(string key)
        {
            string path = "";
            string file;
            // The first call to this method triggers the lazy build of the map;
            // Dictionary.TryGetValue throws on a null key.
            if (ImageMap.TryGetValue(key, out file))
            {
                // For example, a ResourceDir of R\ and the key IDI_MARK_PARA_1 give
                // R\Hwp\mpara1.ico.
                path = string.Format(@"{0}{1}", Engine.PathManager.ResourceDir, file);
            }
            return path;
        }

        /// <summary>
        /// A missing key gives opaque black. A value that is neither a SolidColorBrush nor a Color
        /// makes the cast throw.
        /// </summary>
        public override System.Windows.Media.Color GetColor(string key)
        {
            if (!Engine.SkinManager.Dic.Contains(key))
            {
                return System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            }

            object value = Engine.SkinManager.Dic[key];

            // Skin entries may hold brushes or raw colors; a brush contributes its Color.
            if (value is SolidColorBrush)
            {
                return (value as SolidColorBrush).Color;
            }

            // Every value that is not a brush is unboxed as a Color.
            return (Color)value;
        }

        /// <summary>
        /// Always reports that no equation editor was run.
        /// </summary>
        public override bool RunEqEditor(BrineVo.CEqDataSet managedSet, IntPtr hParent)
        {
            return false;
        }


        protected override ParameterSetDlg OnCreateDlg(string key, BriraTor.TalretecParameterSet set)
        {
            // The key must hold at least one character, because its first character is read before
            // any length check.
            string temp = key;
            // '@'로 시작하면 xml any dlg로 간주한다.
            if (temp != null && temp[0] == '@')
            {
                // The '@' is stripped, and the rest of the key is the name HwpDlgFactory is asked
                // to create.
                temp = temp.Substring(1);
            }
            else if( ( Engine as HwpControlEngine ).XDialogManager.GetXControlManager().GetDialogIdTable( key ) != null )
            {
                // A key registered in the XControl dialog id table is cleared, so it skips
                // HwpDlgFactory and falls through to the base creation.
                temp = null;
            }

            if (temp != null)
            {
                // A key with no '@' and no id table also reaches here with its text unchanged.
                return new HwpDlgFactory(Engine).Create(temp);
            }

            return base.OnCreateDlg(key, set);
        }

        protected override IParameterSetConverter OnGetParameterSetConverter(string key)
        {
            // A registered delegator's converter takes precedence; the base converter is used only
            // when no delegator exists for the key.
            IDlgDelegator d = DlgDelegateManager.Instance.GetDlgDelegator(key);
            if (d != null)
                return d.OnParameterSetConverter();

            return base.OnGetParameterSetConverter(key);
        }

        protected override void OnUpdateDlgSet(string key, BriraTor.TalretecParameterSet set)
        {
            // The base method is not called, so a key without a delegator leaves the dialog set
            // untouched.
            IDlgDelegator d = DlgDelegateManager.Instance.GetDlgDelegator(key);
            if (d != null)
                d.OnUpdateDlgSet(set);
        }

        protected override void OnUpdateEngineSet(string key, BriraTor.TalretecParameterSet set)
        {
            // As in OnUpdateDlgSet, only a registered delegator copies values into the engine set;
            // otherwise nothing happens.
            IDlgDelegator d = DlgDelegateManager.Instance.GetDlgDelegator(key);
            if (d != null)
                d.OnUpdateEngineSet(set);
        }

        /// <summary>
        /// Returns true even when no delegator is registered for the key.
        /// </summary>
        protected override bool OnInitDlg(string key, ParameterSetDlg dlg)
        {
            // The delegator gets the dialog object itself, not a parameter set.
            IDlgDelegator d = DlgDelegateManager.Instance.GetDlgDelegator(key);
            if (d != null)
                d.OnInitDlg( dlg );

            return true;
        }
    }
}
