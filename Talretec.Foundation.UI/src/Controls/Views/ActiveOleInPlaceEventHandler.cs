using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// OLE 개체의 제자리 활성화 여부가 바뀔 때의 처리기. e.EventData가 활성화 여부.
    /// </summary>
    public delegate void ActiveOleInPlaceEventHandler(object sender, ItemEventArgs<bool> e);
}
