/*
 * Converts search-history data between engine and dialog sets. ToDlgSet maps the engine's array
 * item 40961 into a dialog array of sets with id 1. Each entry's string 40963 becomes item 2 and
 * its int 40964 becomes item 3, each only when present, and int 40966 goes to dialog item 5.
 * ToEngineSet hands the work to ToEngineSetUtil with the stored engine id. The delegator fixes
 * dialog id 0 and engine id 40960.
 */
using System.Text;
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    public class RemoveSearchHistoryDlgDelegator : DlgDelegator
    {
        class RemoveSearchHistoryDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Both ids are set once in the constructor and used on every conversion.
            /// </summary>
            private int dlgSetId = 0;
            private int engineSetId = 0;

            public RemoveSearchHistoryDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Without array 40961, the result is an empty set of the dialog id. Item 5 is written
            /// only when the array exists.
            /// </summary>
            public ParameterSet ToDlgSet(ParameterSet engineSet)
            {
                ParameterSet dlgSet = new ParameterSet(dlgSetId);

                ParameterArray listViewArr = engineSet.GetItemArray(40961);
                if (listViewArr != null)
                {
                    ParameterArray ResultSetArr = new ParameterArray(listViewArr.GetCount());
                    ParameterSet itemSet = null;
                    for (int i = 0; i < listViewArr.GetCount(); i++)
                    {
                        // Every position gets a result set even when its source entry holds
                        // neither item. For example, an entry with only 40963 yields a set with
                        // item 2 and no item 3.
                        ParameterSet ResultItemSet = new ParameterSet(1);

                        itemSet = listViewArr.GetItemSet(i);
                        if (itemSet.ItemExist(40963))
                        {
                            string szString = itemSet.GetString(40963);
                            ResultItemSet.SetString(2, szString);
                        }

                        if (itemSet.ItemExist(40964))
                        {
                            int nChecked = itemSet.GetInt(40964);
                            // The checked value is written with the argument 5, the same form used
                            // for item 5 below.
                            ResultItemSet.SetInt(3, 5, nChecked);
                        }

                        ResultSetArr.SetItemSet(i, ResultItemSet);
                    }

                    dlgSet.SetItemArray(0, ResultSetArr);
                    dlgSet.SetInt(5, 5, engineSet.GetInt(40966));
                }

                return dlgSet;
            }

            public ParameterSet ToEngineSet(ParameterSet dlgSet)
            {
                return ToEngineSetUtil.ToRemoveSearchHistoryDlgEngineSet(dlgSet, engineSetId);
            }
        }

        public override IParameterSetConverter OnParameterSetConverter()
        {            
            return new RemoveSearchHistoryDlgParameterSetConvert(0, 40960);
        }
    }
}
