/*
 * Keeps one shared lookup from a dialog name string to a delegator object. The constructor fills
 * it with twelve fixed entries. Callers reach it through the lazily created Instance and ask
 * GetDlgDelegator for a name.
 */
using System.Collections.Generic;

namespace Hwp.Dlg
{
    public class DlgDelegateManager
    {
        /// <summary>
        /// Keys are matched with the dictionary's default, case-sensitive string comparison. Each
        /// key can appear only once, since Add throws on a duplicate.
        /// </summary>
        private Dictionary<string, IDlgDelegator> DlgDelegatorMap;

        private static DlgDelegateManager s_Instance;
        /// <summary>
        /// Builds the manager on the first read and hands back that same object on every later
        /// read.
        /// </summary>
        public static DlgDelegateManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new DlgDelegateManager();
                }
                return s_Instance;
            }
        }

        public DlgDelegateManager()
        {
            DlgDelegatorMap = new Dictionary<string, IDlgDelegator>();
            DlgDelegatorMap.Add("InsertSymbolDlg", new InsertSymbolDlgDelegator());
            DlgDelegatorMap.Add("InsertClipartDlg", new InsertClipartDlgDelegator());
            DlgDelegatorMap.Add("RegisterHanjaWordDlg", new RegisterHanjaWordDlgDelegator());
            DlgDelegatorMap.Add("ConvertKoreanDlg", new ConvertKoreanDlgDelegator());
            DlgDelegatorMap.Add("ConvertCaseDlg", new ConvertCaseDlgDelegator());
            DlgDelegatorMap.Add("ConvertFullHalfWidthDlg", new ConvertFullHalfWidthDlgDelegator());
            DlgDelegatorMap.Add("ConvertJapaneseDlg", new ConvertJapaneseDlgDelegator());
            DlgDelegatorMap.Add("ConvertJianFanDlg", new ConvertJianFanDlgDelegator());
            DlgDelegatorMap.Add("ConvertRomanDlg", new ChangeRomanDlgDelegator());
            DlgDelegatorMap.Add("RemoveSearchHistoryDlg", new RemoveSearchHistoryDlgDelegator());
            DlgDelegatorMap.Add("TableAutoFillDlg", new TableAutoFillDlgDelegator());
            DlgDelegatorMap.Add("ChartDataDlg", new ChartDataDlgDelegator());
        }

        /// <summary>
        /// Returns null both for a null name and for a name with no entry, so callers can't tell
        /// these two cases apart.
        /// </summary>
        public IDlgDelegator GetDlgDelegator(string dlgName)
        {
            if (dlgName == null)
                return null;

            IDlgDelegator dlg;
            if (DlgDelegatorMap.TryGetValue(dlgName, out dlg))
            {
                return dlg;
            }
            return null;
        }
    }
}
