namespace Talretec.Controls.Native
{
    /// <summary>
    /// 뷰 호스트가 쓰는 윈도우 메시지 번호
    /// </summary>
    public static class NativeConst
    {
        public const int WM_SETFOCUS = 0x0007;
        public const int WM_LBUTTONDOWN = 0x0201;
    }
}
