/*
 * Connects the slide-list dialog to the engine through a custom converter. Toward the dialog, it
 * copies the engine's slide item list into a fresh array and the active index into the title
 * control. Back toward the engine, it sends only the selected index, so the dialog never writes
 * the engine's list.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hsl.Actor.SlideShow
{
    class ShowPageListDlgActor : HslDlgActor
    {
        public ShowPageListDlgActor()
            : base()
        {

        }

        #region dlgconvert
        /// <summary>
        /// Holds the two set ids given at construction; each set it builds uses one of them.
        /// </summary>
        class ShowPageListDlgParameterSetConvert : IParameterSetConverter
        {
            int dlgSetId = 0;
            int engineSetId = 0;
            public ShowPageListDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }

            public BriraTor.TalretecParameterSet ToDlgSet(BriraTor.TalretecParameterSet engineSet)
            {

                BriraTor.TalretecParameterSet dlgSet = new BriraTor.TalretecParameterSet(dlgSetId);

                BriraTor.TalretecParameterArray arr = engineSet.GetItemArray((int)BriraTor.TalretecParameterID.SLIDESHOWOPT_ShowPageOption_ItemList);

                // The copy is sized to arr's count and filled by Clone, so the dialog set holds a
                // separate array rather than the engine set's instance.
                BriraTor.TalretecParameterArray arrCopy = new BriraTor.TalretecParameterArray(arr.GetCount());
                arr.Clone(arrCopy);

                dlgSet.SetItemArray((int)Hsl.Dlg.ShowPageListDlg.ItemId.IDC_SlideTitleData, arrCopy);
                // The index goes under IDC_SlideTitle with value type 8, in the same set as the
                // list.
                dlgSet.SetUInt((int)Hsl.Dlg.ShowPageListDlg.ItemId.IDC_SlideTitle, 8 /*OFD_Iter*/, engineSet.GetUInt((int)BriraTor.TalretecParameterID.SLIDESHOWOPT_ShowPageOption_ActiveItemIndex));

                return dlgSet;
            }

            public BriraTor.TalretecParameterSet ToEngineSet(BriraTor.TalretecParameterSet dlgSet)
            {


                BriraTor.TalretecParameterSet engineSet = new BriraTor.TalretecParameterSet(engineSetId);
                // The returned set carries only the active index, read back from IDC_SlideTitle.
                engineSet.SetUInt((int)BriraTor.TalretecParameterID.SLIDESHOWOPT_ShowPageOption_ActiveItemIndex, 8 /*OFD_Iter*/, dlgSet.GetUInt((int)Hsl.Dlg.ShowPageListDlg.ItemId.IDC_SlideTitle));

                return engineSet;
            }
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // The dialog set id is 0 and the engine set id is this actor's SetId.
            return new ShowPageListDlgActor.ShowPageListDlgParameterSetConvert(0, this.SetId);
        }
        #endregion

    }
}
