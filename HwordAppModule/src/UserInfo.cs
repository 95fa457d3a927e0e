namespace HwordAppModule
{
    /// <summary>
    /// Kinds of user information that the UI helper gives and keeps.
    /// </summary>
    public enum UserInfo
    {
        USER_NAME = 0,
        USER_MACHINE = 1,
        SECURITY_ID = 2,
    }
}
