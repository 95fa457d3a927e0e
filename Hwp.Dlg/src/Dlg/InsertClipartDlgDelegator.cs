/*
 * Supplies a converter and a dialog-initialization hook for the clipart dialog. Toward the dialog,
 * the converter returns an empty set of the dialog id. Toward the engine, it builds a set of the
 * engine id that wraps a nested set 615 filled from dialog items 0, 1 and 2. OnInitDlg takes a
 * converter from OnParameterSetConverter and creates a dialog set when the dialog has none. It
 * then gives the dialog a new HwpInsertClipartSite built from the dialog's engine, the dialog and
 * that converter.
 */
using System.Text;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using BriraTor;
using ParameterSet = BriraTor.TalretecParameterSet;
using ParameterArray = BriraTor.TalretecParameterArray;

namespace Hwp.Dlg
{
    public class InsertClipartDlgDelegator : DlgDelegator
    {
        class InsertClipartDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Both ids are set once in the constructor and used on every conversion.
            /// </summary>
            private int dlgSetId = 0;
            private int engineSetId = 0;

            public InsertClipartDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            /// <summary>
            /// engineSet is ignored, so every call yields a new, empty set of the stored dialog id.
            /// </summary>
            public ParameterSet ToDlgSet(ParameterSet engineSet)
            {
                return new ParameterSet(dlgSetId);
            }

            /// <summary>
            /// Returns null if the dialog set is null, lacks any of items 0, 1 and 2, or item 0
            /// yields no array. Otherwise the result holds the nested set under 615.
            /// </summary>
            public ParameterSet ToEngineSet(ParameterSet dlgSet)
            {
                if (dlgSet == null)
                    return null;

                if (!dlgSet.ItemExist(0) ||
                    !dlgSet.ItemExist(1) ||
                    !dlgSet.ItemExist(2))
                    return null;

                ParameterSet engineParameterSet = new ParameterSet(engineSetId);

                ParameterSet insClipartParameterSet = new ParameterSet(615);

                ParameterArray arr = dlgSet.GetItemArray(0);
                if (arr == null)
                    return null;

                // Only the first string of array item 0 is used, and the array is disposed right
                // after reading it.
                insClipartParameterSet.SetString(16414, arr.GetString(0));
                arr.Dispose();
                arr = null;

                // Unsigned item 1 goes to 16415 with the argument 6, and string item 2 goes to
                // 16435.
                insClipartParameterSet.SetUInt(16415, 6, dlgSet.GetUInt(1));
                insClipartParameterSet.SetString(16435, dlgSet.GetString(2));

                engineParameterSet.SetItemSet(615, insClipartParameterSet);

                // The nested set is disposed once it has been stored under 615 in the outer set.
                insClipartParameterSet.Dispose();
                insClipartParameterSet = null;

                return engineParameterSet;
            }
        }

        public override IParameterSetConverter OnParameterSetConverter()
        {
            // The dialog set id is fixed at 0 and the engine set id at 518.
            return new InsertClipartDlgParameterSetConvert(0, 518);
        }

        public override bool OnInitDlg(ParameterSetDlg dlg)
        {
            // The as-cast gives null for any other dialog type, so dlg must be the clipart dialog
            // for the Site assignment below.
            Talretec.Office.Dlg.InsertClipartDlg insertClipartDlg = dlg as Talretec.Office.Dlg.InsertClipartDlg;
            IParameterSetConverter converter = this.OnParameterSetConverter();

            if (dlg.Set == null)
            {
                // A set created here also goes through OnUpdateDlgSet, which this class inherits
                // as the base's empty hook.
                dlg.Set = converter.ToDlgSet(null);
                this.OnUpdateDlgSet(dlg.Set);
            }

            insertClipartDlg.Site = new HwpInsertClipartSite((dlg as Talretec.Office.Dlg.InsertClipartDlg).Engine, dlg as Talretec.Office.Dlg.InsertClipartDlg, converter);

            return true;                
        }
    }
}
