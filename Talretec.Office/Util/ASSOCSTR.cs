namespace Talretec.Office.Util
{
    /// <summary>
    /// The string the shell's file association query returns (shlwapi ASSOCSTR). Callers spell
    /// the member with and without the ASSOCSTR_ prefix; both names carry the shell's value.
    /// </summary>
    public enum ASSOCSTR
    {
        EXECUTABLE = 2,
        ASSOCSTR_EXECUTABLE = EXECUTABLE,
    }
}
