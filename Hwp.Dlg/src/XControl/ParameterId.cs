namespace Hwp.XControl
{
    /// <summary>
    /// Item ids of the argument and result sets of a control helper call.
    /// </summary>
    public static class ParameterId
    {
        public const int FIRST = 1;
        public const int SECOND = 2;
        public const int THIRD = 3;
        public const int FOURTH = 4;
    }
}
