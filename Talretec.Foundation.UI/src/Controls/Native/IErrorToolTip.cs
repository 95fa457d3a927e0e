namespace Talretec.Controls.Native
{
    /// <summary>
    /// 입력 오류 풍선을 띄우는 요소
    /// </summary>
    public interface IErrorToolTip
    {
        void CloseToolTip();
    }
}
