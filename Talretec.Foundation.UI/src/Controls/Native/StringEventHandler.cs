namespace Talretec.Controls.Native
{
    /// <summary>
    /// 문자열 값을 전달하는 이벤트 처리기
    /// </summary>
    public delegate void StringEventHandler(object sender, string e);
}
