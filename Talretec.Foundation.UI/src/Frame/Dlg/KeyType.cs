namespace Talretec.Frame.Dlg
{
    /// <summary>
    /// 스킨 리소스 키의 종류 (SkinSet.Type): 브러시 또는 색.
    /// </summary>
    public enum KeyType
    {
        brush,
        color,
    }
}
