using System;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 한 개의 값을 전달하는 이벤트 인자. 처리기는 EventData를 바꿔 결과를 돌려줄 수 있다.
    /// </summary>
    public class ItemEventArgs<T> : EventArgs
    {
        public T EventData { get; set; }

        public ItemEventArgs(T eventData)
        {
            EventData = eventData;
        }
    }
}
