namespace HwpEngineWrapper
{
    /// <summary>
    /// The page the character shape dialog opens on.
    /// </summary>
    public static class CharShapeDlgShowType
    {
        public const int CharShapeDlgShowType_CharInfo = 0;
    }
}
