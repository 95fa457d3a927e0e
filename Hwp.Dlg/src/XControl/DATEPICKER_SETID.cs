namespace Hwp.XControl
{
    /// <summary>
    /// Item ids of a date picker's time set (the fields of a SYSTEMTIME).
    /// </summary>
    public static class DATEPICKER_SETID
    {
        public const int TIME_YEAR = 1;
        public const int TIME_MONTH = 2;
        public const int TIME_DAY_OF_WEEK = 3;
        public const int TIME_DAY = 4;
        public const int TIME_HOUR = 5;
        public const int TIME_MINUTE = 6;
        public const int TIME_SECOND = 7;
        public const int TIME_MILLISECONDS = 8;
    }
}
