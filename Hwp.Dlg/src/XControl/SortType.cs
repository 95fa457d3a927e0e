namespace Hwp.XControl
{
    /// <summary>
    /// The sort key of "SortItems": 33 sorts the items by font name.
    /// </summary>
    public static class SortType
    {
        public const int T_INT32 = 33;
    }
}
