namespace HwpEngineWrapper
{
    /// <summary>
    /// Set and item ids of the password dialog's parameter set.
    /// </summary>
    public static class PasswordDlgConstant
    {
        public const int Password = 0x8020;
        public const int Document = 0x8021;
        public const int Type = 1;
    }
}
