namespace Hwp.Dlg
{
    /// <summary>
    /// Page of the table row/column insertion: where the new lines go (left, right, above,
    /// below the current cell) and how many.
    /// </summary>
    internal sealed class HwpInsertTableRowColumnPage : DialogPage
    {
        // items of the insertion set
        private const int DirectionID = 16384;
        private const int CountID = 16385;

        // the number of lines one insertion adds
        private const int MinCount = 1;
        private const int MaxCount = 256;

        protected override void OnBindData(ParameterSetBinder binder)
        {
            base.OnBindData(binder);

            // The four direction radios form one group bound as a selectable index.
            binder.BindGroupButtons(new string[] { "IDC_RADIO_LEFT", "IDC_RADIO_RIGHT", "IDC_RADIO_ABOVE", "IDC_RADIO_BELOW" }, DirectionID);
            binder.BindRangeable("IDC_SPIN_COUNT", CountID, 5);
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();

            AbstractControlGroup.Get("IDC_SPIN_COUNT").SetRange(MinCount, MaxCount, true);
        }
    }
}
