namespace Talretec.Controls.Native
{
    /// <summary>
    /// 앱 정보 목록의 항목 모양
    /// </summary>
    public enum AppInfoListStyle
    {
        Card,
        TintIcon
    }
}
