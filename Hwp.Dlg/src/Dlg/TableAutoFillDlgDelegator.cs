/*
 * Converter pair for the table auto-fill dialog. ToDlgSet copies the engine's array item 40963
 * into a dialog array of sets with id 1, with strings 40965 and 40966 stored as items 2 and 3.
 * ToEngineSet copies dialog unsigned items 4 and 5 into engine items 40961 and 40962. The
 * delegator fixes dialog set id 0 and engine set id 40960.
 */
using System.Text;
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    public class TableAutoFillDlgDelegator : DlgDelegator
    {
        class TableAutoFillDlParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Both ids are set once in the constructor and used on every conversion.
            /// </summary>
            private int dlgSetId = 0;
            private int engineSetId = 0;

            public TableAutoFillDlParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// Without array 40963, the dialog set comes back empty of the same dialog id.
            /// </summary>
            public ParameterSet ToDlgSet(ParameterSet engineSet)
            {
                ParameterSet dlgSet = new ParameterSet(dlgSetId);

                string str = null;

                ParameterArray AutoCorrect_List = engineSet.GetItemArray(40963);
                if (AutoCorrect_List != null)
                {
                    ParameterArray ResultSetArr = new ParameterArray(AutoCorrect_List.GetCount());

                    for (int i = 0; i < AutoCorrect_List.GetCount(); i++)
                    {
                        // A null source entry leaves its result slot unset, and the ResultItemSet
                        // made for it is not stored.
                        ParameterSet ResultItemSet = new ParameterSet(1);
                        ParameterSet itemSet = AutoCorrect_List.GetItemSet(i);

                        if (itemSet != null)
                        {
                            str = itemSet.GetString(40965);
                            ResultItemSet.SetString(2, str);

                            str = itemSet.GetString(40966);
                            ResultItemSet.SetString(3, str);


                            ResultSetArr.SetItemSet(i, ResultItemSet);

                            // Each source entry is disposed once its two strings are copied, and
                            // the source array is disposed after the loop.
                            itemSet.Dispose();
                            itemSet = null;
                        }
                    }
                    AutoCorrect_List.Dispose();
                    AutoCorrect_List = null;

                    dlgSet.SetItemArray(0, ResultSetArr);
                }

                return dlgSet;
            }

            /// <summary>
            /// Both values are written with the argument 9. For example, colInc 2 and rowInc 1
            /// become 40961 = 2 and 40962 = 1.
            /// </summary>
            public ParameterSet ToEngineSet(ParameterSet dlgSet)
            {
                ParameterSet engineSet = new ParameterSet(engineSetId);

                int colInc = dlgSet.GetUInt(4);
                int rowInc = dlgSet.GetUInt(5);
                engineSet.SetUInt(40961, 9, colInc);
                engineSet.SetUInt(40962, 9, rowInc);

                return engineSet;
            }
        }

        public override IParameterSetConverter OnParameterSetConverter()
        {
            return new TableAutoFillDlParameterSetConvert(0, 40960);
        }
    }
}
