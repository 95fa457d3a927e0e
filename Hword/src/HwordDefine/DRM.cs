namespace HwordDefine
{
    public static class DRM
    {
        /// <summary>
        /// Tests only bit value 2; other bits in flags do not affect the result, so for example 3
        /// and 6 both pass and 1 and 4 do not.
        /// </summary>
        public static bool HWORDDOC_IS_EDIT_AUTHORITY(int flags) => (flags & 2) == 2; //!< 문서가 편집 권한을 가지는 지 체크하는 매크로.
    }
}
