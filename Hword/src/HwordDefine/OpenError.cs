namespace HwordDefine
{
    /// <summary>
    /// The engine's last error after a failed open (HwordDocProxy.GetDocLastError).
    /// </summary>
    public enum OpenError
    {
        HWORDOPEN_RESULT_OK = 0,
        HWORDOPEN_RESULT_FAIL = 1,
        HWORDOPEN_RESULT_NEED_PASSWORD = 2,
        HWORDOPEN_RESULT_INVALID_PASSWORD = 3,
        HWORDOPEN_RESULT_MALICIOUS_FILE = 4,
        HWORDOPEN_RESULT_NOT_FOUND_ODF_FILTER = 5,
    }
}
