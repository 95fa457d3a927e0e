namespace Talretec.Foundation.Interface
{
    /// <summary>
    /// 오피스 서버에 대한 정보와 서비스를 제공한다.
    /// </summary>
    public interface ITalretecOfficeEngine
    {

        /// <summary>
        /// 현재 열려있는 문서의 로컬 파일 경로를 반환한다.
        /// </summary>
        string CurrentFileName { get;  }

        /// <summary>
        /// 오피스 인증에 사용되는 Office Token
        /// </summary>
        string OTT { get; }

        /// <summary>
        /// 계정 SID
        /// </summary>
        string AccountSid { get; }

        /// <summary>
        /// 계정 OTT가 유효하고 로그인이 되어있는기 확인한다.
        /// </summary>
        bool IsSessionValid { get; }
    }
}
