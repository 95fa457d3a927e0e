using System;

using BriraTor;

namespace Hwp.Dlg
{
    /// <summary>
    /// Moves a paper layout between HWPPAPERINFO and the parameter sets: the page definition
    /// set of a section, the preview set.
    /// </summary>
    public static class PaperLayoutHelper
    {
        /// <summary>
        /// The layout of the section set's page definition; what it does not hold is "don't
        /// care".
        /// </summary>
        public static HWPPAPERINFO CreatePaperLayoutInfo(TalretecParameterSet set)
        {
            TalretecParameterSet pageDef = set != null && set.ItemExist((int)ESetIDs.Set_PageDef)
                ? set.GetItemSet((int)ESetIDs.Set_PageDef) : null;
            return FromPageDef(pageDef);
        }

        /// <summary>
        /// A layout read from a page definition set (null gives an all "don't care" layout).
        /// </summary>
        public static HWPPAPERINFO FromPageDef(TalretecParameterSet pageDef)
        {
            HWPPAPERINFO paper = new HWPPAPERINFO();
            paper.landscape = Read(pageDef, ETwips.valueLandscape, -1);
            paper.guttertype = Read(pageDef, ETwips.valueGuttertype, -1);
            paper.pagewid = Read(pageDef, ETwips.valueWidth, Int32.MaxValue);
            paper.pagelen = Read(pageDef, ETwips.valueHeight, Int32.MaxValue);
            paper.leftmargin = Read(pageDef, ETwips.valueMarginLeft, Int32.MaxValue);
            paper.rightmargin = Read(pageDef, ETwips.valueMarginRight, Int32.MaxValue);
            paper.topmargin = Read(pageDef, ETwips.valueMarginTop, Int32.MaxValue);
            paper.bottommargin = Read(pageDef, ETwips.valueMarginBottom, Int32.MaxValue);
            paper.headerlen = Read(pageDef, ETwips.valueMarginHead, Int32.MaxValue);
            paper.footerlen = Read(pageDef, ETwips.valueMarginFoot, Int32.MaxValue);
            paper.gutterlen = Read(pageDef, ETwips.valueMarginGutter, Int32.MaxValue);
            return paper;
        }

        /// <summary>
        /// Writes the known parts of a layout into a page definition set.
        /// </summary>
        public static void ToPageDef(HWPPAPERINFO paper, TalretecParameterSet pageDef)
        {
            Write(pageDef, (int)ETwips.valueLandscape, paper.landscape, -1);
            Write(pageDef, (int)ETwips.valueGuttertype, paper.guttertype, -1);
            Write(pageDef, (int)ETwips.valueWidth, paper.pagewid, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueHeight, paper.pagelen, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginLeft, paper.leftmargin, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginRight, paper.rightmargin, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginTop, paper.topmargin, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginBottom, paper.bottommargin, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginHead, paper.headerlen, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginFoot, paper.footerlen, Int32.MaxValue);
            Write(pageDef, (int)ETwips.valueMarginGutter, paper.gutterlen, Int32.MaxValue);
        }

        /// <summary>
        /// True when the size (and, with margins, any margin, the direction or the gutter
        /// type) is "don't care".
        /// </summary>
        public static bool IsDontcarePaperLayout(HWPPAPERINFO paper, bool margins)
        {
            if (paper.pagewid == Int32.MaxValue || paper.pagelen == Int32.MaxValue)
                return true;
            if (!margins)
                return false;
            return paper.landscape == -1 || paper.guttertype == -1
                || paper.leftmargin == Int32.MaxValue || paper.rightmargin == Int32.MaxValue
                || paper.topmargin == Int32.MaxValue || paper.bottommargin == Int32.MaxValue
                || paper.headerlen == Int32.MaxValue || paper.footerlen == Int32.MaxValue
                || paper.gutterlen == Int32.MaxValue;
        }

        /// <summary>
        /// The layout as the preview draws it; "don't care" parts are left out.
        /// </summary>
        public static void PaperInfoToParameterSet(HWPPAPERINFO paper, TalretecParameterSet set)
        {
            Write(set, (int)EPreview.valueLandscape, paper.landscape, -1);
            Write(set, (int)EPreview.valueGuttertype, paper.guttertype, -1);
            Write(set, (int)EPreview.valueWidth, paper.pagewid, Int32.MaxValue);
            Write(set, (int)EPreview.valueHeight, paper.pagelen, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginLeft, paper.leftmargin, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginRight, paper.rightmargin, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginTop, paper.topmargin, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginBottom, paper.bottommargin, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginHead, paper.headerlen, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginFoot, paper.footerlen, Int32.MaxValue);
            Write(set, (int)EPreview.valueMarginGutter, paper.gutterlen, Int32.MaxValue);
        }

        private static int Read(TalretecParameterSet set, ETwips item, int dontCare)
        {
            return set != null && set.ItemExist((int)item) ? set.GetInt((int)item) : dontCare;
        }

        private static void Write(TalretecParameterSet set, int item, int value, int dontCare)
        {
            if (value != dontCare)
                set.SetInt(item, (int)EUnit.HwpUnit, value);
        }
    }
}
