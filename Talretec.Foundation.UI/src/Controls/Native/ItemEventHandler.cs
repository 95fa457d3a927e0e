namespace Talretec.Controls.Native
{
    /// <summary>
    /// ItemEventArgs를 전달하는 이벤트 처리기
    /// </summary>
    public delegate void ItemEventHandler<T>(object sender, ItemEventArgs<T> e);
}
