namespace Talretec.Frame.UxXml
{
    /// <summary>
    /// 사용자 단축키 노드의 변경 종류 (changeType 속성 값).
    /// </summary>
    public enum ShortCutChangeType
    {
        Add,
        Modify,
        Remove,
    }
}
