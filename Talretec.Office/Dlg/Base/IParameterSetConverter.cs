using BriraTor;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Turns an engine's parameter set into the set a dialog reads, and the dialog's set back into
    /// the engine's. Each call returns a new set that the caller owns.
    /// </summary>
    public interface IParameterSetConverter
    {
        TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet);

        TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet);
    }
}
