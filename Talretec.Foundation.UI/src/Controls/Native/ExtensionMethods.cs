using System;
using System.Windows.Input;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 프레임워크 공용 확장 메서드
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// 이벤트 처리기 사슬에서 모든 처리기를 떼어 낸 결과를 돌려준다 (빈 사슬은 null).
        /// 결과를 필드에 다시 넣어야 필드가 비워진다.
        /// </summary>
        public static Delegate Dispose(this Delegate handler)
        {
            if (handler == null)
                return null;
            Delegate result = handler;
            foreach (Delegate item in handler.GetInvocationList())
                result = Delegate.Remove(result, item);
            return result;
        }

        /// <summary>
        /// 실제로 눌린 키. Alt와 함께 눌리면 SystemKey, IME가 처리한 키면 ImeProcessedKey.
        /// </summary>
        public static Key GetRealKey(this KeyEventArgs e)
        {
            if (e.Key == Key.System)
                return e.SystemKey;
            if (e.Key == Key.ImeProcessed)
                return e.ImeProcessedKey;
            return e.Key;
        }
    }
}
