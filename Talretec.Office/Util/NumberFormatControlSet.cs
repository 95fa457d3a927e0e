using Talretec.Controls.Widgets;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The controls of a number format panel, bound by the panel's updater and filled and read
    /// by NumberFormatManager.
    /// </summary>
    public sealed class NumberFormatControlSet
    {
        public Combo comboCategory;
        public Edit editDecimalPlace;
        public Check checkUnitComma;
        public List listNegativeNumber;
        public Combo comboSymbol;
        public Combo comboPreset;
        public Combo comboCountry;
        public Edit editFormatCode;

        public Label comboSymbol_Label;
        public Label comboPreset_Label;
        public Label comboCountry_Label;
        public Label editDecimalPlace_Label;
        public Label listNegativeNumber_Label;

        public Check checkFormatLink;
    }
}
