namespace Talretec.Controls.Native
{
    /// <summary>
    /// bool 값을 전달하는 이벤트 처리기
    /// </summary>
    public delegate void BoolEventHandler(object sender, bool value);
}
