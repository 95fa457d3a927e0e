using System;

namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// Message-box options and results, passed to and returned from
    /// ITalretecFrameEngine.ShowMessageBox.
    /// </summary>
    public sealed class MBType
    {
        public enum ButtonStyle
        {
            Ok,              // OK 버튼.
            OkCancel,        // OK, Cancel 버튼.
            YesNo,           // Yes, No 버튼.
            YesNoCancel,     // Yes, No, Cancel 버튼.
            YesNoAllCancel,  // Yes, No, All, Cancel 버튼.
            AbortRetryIgnore, // Abort, Retry, Ignore 버튼
            RetryCancel, 	// Retry, Cancel 버튼.
        } /* ButtonStyle */

        public enum IconStyle
        {
            None,            // 아이콘 표시 없음.
            Information,     // Information 아이콘.
            Error,           // Error 아이콘.
            Warning,         // Warning 아이콘.
            Question,        // Question 아이콘.
        } /* IconStyle */


        public enum Result
        {
            /// <summary>
            /// Returned when no dialog was shown or no button was pressed, so callers must handle
            /// it as well as the button results.
            /// </summary>
            None,	// 띄운 다이얼로그가 없거나, 아무 버튼도 누르지 않았을 때 나오는 값.
            Yes,    // Yes 버튼을 눌렀을 때 나오는 값.
            Ok,     // OK 버튼을 눌렀을 때 나오는 값.
            No,     // No 버튼을 눌렀을 때 나오는 값.
            Cancel, // Cancel 버튼을 눌렀을 때 나오는 값.
            Abort,  // Abort 버튼을 눌렀을 때 나오는 값.
            Retry,  // Retry 버튼을 눌렀을 때 나오는 값.
            Ignore, // Ignore 버튼을 눌렀을 때 나오는 값.
            All,    // All 버튼을 눌렀을 때 나오는 값.
        } /* Result */
    }

    public static class AttrType
    {
        /// <summary>
        /// Negative sentinels reserved as size values, so they cannot be confused with a real
        /// non-negative size.
        /// </summary>
        public const Int32 s_Fit = -1;
        public const Int32 s_Fill = -2;

        public enum Dock
        {
            None,
            Left,
            Right,
        } /* Dock */

        public enum HorizAlign
        {
            None,
            Left,
            Center,
            Right
        } /* HorizAlign */

        public enum VertAlign
        {
            None,
            Top,
            Middle,
            Bottom
        } /* VertAlign */

        public enum Visibility
        {
            /// <summary>
            /// None is meant only for setting a value.
            /// </summary>
            None,       // setting only
            Show,       // default, 가시화
            Hide,       // 비가시화, 공간을 그대로 둔다.
            /// <summary>
            /// Collapse frees the layout space, whereas Hide keeps it.
            /// </summary>
            Collapse,   // 비가시화, 공간을 비운다.
        }
    }
}
