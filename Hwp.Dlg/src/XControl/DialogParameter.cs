namespace Hwp.XControl
{
    /// <summary>
    /// Set ids of the calls a dialog makes on itself and of their answers, and the answer item
    /// that tells how a modal dialog ended (1 for OK).
    /// </summary>
    public enum DialogParameter
    {
        CALL_SET = ID.ArgsSet,
        RESULT_SET = ID.ResultSet,
        RESULT_CODE = ID.Result_1
    }
}
