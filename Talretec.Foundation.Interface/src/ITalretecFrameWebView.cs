using System;

namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// TalretecFrameWebView의 이벤트를 정의한 열거형 타입.
    /// </summary>
    public enum FrameWebViewEvent
    {
        /// <summary>
        /// Event codes follow one after another starting from Base, so a new event should take the
        /// next free value.
        /// </summary>
        Base = 0x464,               // 기본 값
        AfterCreated = 0x465,       // 웹 브라우저 생성 완료
        LoadStart = 0x466,          // 로딩 시작
        LoadEnd = 0x467,            // 로딩 종료
        LoadError = 0x468,          // 로딩 에러
        NotifyDownload = 0x469,     // 다운로드
        BrowserClosed = 0x46A,      // 현재 WebView를 관리하는 TalretecFrameWebView가 닫혔음을 메시지로 보냄.
        InitBrowser = 0x46B,        // 브라우저를 초기화하기 위해 호출.
        TitleChanged = 0x46C,       // 웹 브라우저의 타이틀이 바뀌었음.
        UrlChanged = 0x46D,         // 웹 URL이 바뀜.
        ExecuteCommand = 0x46E,     // CEF 명령어 실행.
        LoadingStateChange = 0x46F,     // 브라우저 이동 등 상태변화 감지(로딩, 뒤로, 앞으로 등)
        External_Addin = 0x470,     // 애드인에 메시지
    }

    public interface ITalretecFrameWebView : IDisposable
    {
        void LoadUrl(string url);
        /// <summary>
        /// The listener receives events of this web view; its second argument is the event kind.
        /// </summary>
        void RegisterMessageListener(Action<string, FrameWebViewEvent, string> listener);
        void SendMessageToBrowser(string title, string message);
        string GetUrl();

        bool SetCookie(string url, string name, string locale, string domain, string path);

        bool DeleteCookie(string url, string name);

        void ShowDevTools();

        void CloseDevTools();

        void SetUserAgent(string userAgent);

        void SetDefaultContextMenuDisabled(bool disabled);
    }
}
