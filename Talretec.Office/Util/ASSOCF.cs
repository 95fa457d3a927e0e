using System;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Search flags of the shell's file association query (shlwapi ASSOCF). Callers spell the
    /// members with and without the ASSOCF_ prefix; both names carry the shell's value.
    /// </summary>
    [Flags]
    public enum ASSOCF
    {
        INIT_NOREMAPCLSID = 0x00000001,
        ASSOCF_INIT_NOREMAPCLSID = INIT_NOREMAPCLSID,
        ASSOCF_OPEN_BYEXENAME = 0x00000002,
    }
}
