namespace HCell.Actor
{
    /// <summary>
    /// Set ids of one translated block handed to the translate actions: overwrite or insert, for
    /// every pending block or for the selected one.
    /// </summary>
    internal enum TranslateActionId
    {
        TRANS_OVERWRITEALL_ACTION = 42497,
        TRANS_INSERTALL_ACTION = 42498,
        TRANS_OVERWRITEONE_ACTION = 42499,
        TRANS_INSERTONE_ACTION = 42500,
    }
}
