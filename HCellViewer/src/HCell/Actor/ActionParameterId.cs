namespace HCell.Actor
{
    /// <summary>
    /// Item ids of the translate actions' parameter sets: one translated block (its text, place
    /// and state) and the list that carries several.
    /// </summary>
    internal enum ActionParameterId
    {
        PARAMETER_TRANSLATE_TEXT_TYPE = 1,
        PARAMETER_TRANSLATE_SHAPE_ID = 2,
        PARAMETER_TRANSLATE_TRANSLATEDTEXT = 3,
        PARAMETER_TRANSLATE_ORIGINTEXT = 4,
        PARAMETER_TRANSLATE_BLOCK_START = 5,
        PARAMETER_TRANSLATE_BLOCK_END = 6,
        PARAMETER_TRANSLATE_ISMODIFY = 7,
        PARAMETER_TRANSLATE_ISEDITING = 8,
        PARAMETER_TRANSLATE_ROW = 9,
        PARAMETER_TRANSLATE_COL = 10,
        PARAMETER_TRANSLATE_MEMOID = 11,
        PARAMETER_TRANSLATE_LIST = 12,
    }
}
