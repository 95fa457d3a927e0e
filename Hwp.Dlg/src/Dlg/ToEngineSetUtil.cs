using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    /// <summary>
    /// The dialog-to-engine halves of the dialog set converters.
    /// </summary>
    public static class ToEngineSetUtil
    {
        // the search history set of the engine: list array, one row's set, its text and check
        // state, and the option item
        private const int HistoryList = 40961;
        private const int HistoryItemSet = 40962;
        private const int HistoryText = 40963;
        private const int HistoryChecked = 40964;
        private const int HistoryOption = 40966;

        /// <summary>
        /// The reverse of the search history dialog's rows: each row (text in item 2, check
        /// state in item 3) goes back into the engine's list, item 5 into the option item.
        /// </summary>
        public static ParameterSet ToRemoveSearchHistoryDlgEngineSet(ParameterSet dlgSet, int engineSetId)
        {
            ParameterSet engineSet = new ParameterSet(engineSetId);

            ParameterArray rows = dlgSet.GetItemArray(0);
            if (rows != null)
            {
                ParameterArray list = new ParameterArray(rows.GetCount());
                for (int i = 0; i < rows.GetCount(); i++)
                {
                    ParameterSet row = rows.GetItemSet(i);
                    ParameterSet item = new ParameterSet(HistoryItemSet);
                    if (row != null)
                    {
                        if (row.ItemExist(2))
                            item.SetString(HistoryText, row.GetString(2));
                        if (row.ItemExist(3))
                            item.SetInt(HistoryChecked, 5, row.GetInt(3));
                    }
                    list.SetItemSet(i, item);
                }
                engineSet.SetItemArray(HistoryList, list);
            }

            if (dlgSet.ItemExist(5))
                engineSet.SetInt(HistoryOption, 5, dlgSet.GetInt(5));

            return engineSet;
        }
    }
}
