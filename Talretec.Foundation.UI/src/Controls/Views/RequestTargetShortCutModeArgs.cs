using System;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 단축키를 처리할 모드를 앱에 묻는다. 처리기는 TargetMode를 바꾼다.
    /// </summary>
    public class RequestTargetShortCutModeArgs : EventArgs
    {
        public int ContextId { get; private set; }
        public ShortCutMode TargetMode { get; set; }

        public RequestTargetShortCutModeArgs(int contextId)
        {
            ContextId = contextId;
            TargetMode = ShortCutMode.Default;
        }
    }
}
