using System;
using System.Collections.Generic;

namespace EvriLor.Update.UpdateControl.Protocol
{
    /// <summary>
    /// Protocol의 부모클래스이다.
    /// Status Report: ReportNetfficeAuthStatus, ReportPatchStatus, ReportDownloadStatus, ReportUpdateStatus
    /// </summary>
    internal class ProtocolBase
    {
        // Only an inherited class can call the ProtocolBase constructor.
        protected ProtocolBase() {}
	
        /// <summary>
        /// FTP나 HTTP와 같은 프로토콜을 초기화하고 접속함
        /// </summary>
        /// <returns></returns>
        public virtual UpdateServerResult Initialize()
        {
            // The parameterless overload passes an empty product name so subclasses override only
            // one method.
            return Initialize("");
        }

        /// <summary>
        /// FTP나 HTTP와 같은 프로토콜을 초기화하고 접속함
        /// </summary>
        /// <param name="productName">제품의 이름</param>
        /// <returns></returns>
        public virtual UpdateServerResult Initialize(string productName)
        {
            // The base returns an initialize failure so that a protocol with no subclass never
            // reports success.
            return UpdateServerResult.Error_Fail_Protocol_Initialize;
        }

        /// <summary>
        /// 서버의 파일을 로컬로컬로 다운로드 한다.
        /// Http 프로토콜을 사용하면 이 함수를 사용하지 않고 쿼리문을 날려 결과값을 얻어낸다.
        /// </summary>
        /// <param name="filepath">서버에서 다운로드 받을 파일경로</param>
        /// <param name="localPath">다운로드 받을 로컬폴더</param>
        /// <returns></returns>
        public virtual UpdateServerResult DownloadFile(string filepath, string localPath)
        {
            return UpdateServerResult.Error_Fail_Protocol_Initialize;
        }

        public virtual UpdateServerResult DeltaError_DownloadFile(string filepath, string localPath)
        {
            return UpdateServerResult.Error_Fail_Protocol_Initialize;
        }

        /// <summary>
        /// CurrentVersion.ini에 설치되어있는 ProductName, Version, SetupLocation 에 대한 정보를 이용하여 Server로 상태 정보를 보낸다.
        /// </summary>
        /// <param name="uniqueID">로그를 하나로 묶기 위하여 UniqueID를 만들었음</param>
        /// <param name="serial">NetfficeRemote은 시리얼이 있다.</param>
        /// <param name="netfficeID">NetfficeRemote의 인증</param>
        /// <param name="time">얼마나 시간이 걸렸는지... 나타낸다봄</param>
        /// <returns></returns>
        public virtual UpdateServerResult ReportNetfficeAuthStatus(string uniqueID, string serial, string netfficeID, int time)
        {
            // All report methods return the unknown-server code by default, so reporting without a
            // subclass counts as a failure.
            return UpdateServerResult.Error_Unknown_Update_Server;

            

        }

        /// <summary>
        /// 패치 버전에 대한 log
        /// </summary>
        /// <param name="uniqueID">로그를 하나로 묶기 위하여 UniqueID를 만들었음</param>
        /// <param name="curPatch"></param>
        /// <param name="status"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public virtual UpdateServerResult ReportPatchStatus(string uniqueID, string curPatch, bool status, int time)
        {
            return UpdateServerResult.Error_Unknown_Update_Server;
            
        }
        /// <summary>
        /// 다운로드하면서 다운로드 진행과 다운로드 완료에 대한 log
        /// </summary>
        /// <param name="uniqueID">로그를 하나로 묶기 위하여 UniqueID를 만들었음</param>
        /// <param name="curPatch"></param>
        /// <param name="newPatch"></param>
        /// <param name="status"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public virtual UpdateServerResult ReportDownloadStatus(string uniqueID, string curPatch, string newPatch, bool status, int time)
        {
            return UpdateServerResult.Error_Unknown_Update_Server;
            
        }
        /// <summary>
        /// 구버전에서 설치 끝난후, 최신버전에 대한 log
        /// </summary>
        /// <param name="uniqueID">로그를 하나로 묶기 위하여 UniqueID를 만들었음</param>
        /// <param name="curPatch"></param>
        /// <param name="newPatch"></param>
        /// <param name="status"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        public virtual UpdateServerResult ReportUpdateStatus(string uniqueID, string curPatch, string newPatch, bool status, int time)
        {
            return UpdateServerResult.Error_Unknown_Update_Server;
        }

        /// <summary>
        /// 서버에 있는 파일과 로컬에 있는 파일을 비교함.
        /// 서버에는 있는데 로컬에는 없으면 설치. 서버와 로컬의 내용이 틀리면 다운로드.
        /// 즉. new 버전의 파일이 로컬에 있는지 없는지 확인하여, 해당 파일을 다운로드 받을것 인지를 결정함.
        /// </summary>
        /// <param name="filepath">파일이름</param>
        /// <returns></returns>
        public virtual String IsExist(string filepath)
        {
            // Returns a string, not a bool; the base answer is the literal "false".
            return "false";
        }

        public virtual String IsExist(string filepath, out long length)
        {
            // The length is 0 whenever the base reports the file as missing.
            length = 0;
            return "false";
        }
        /// <summary>
        /// Http 프로토콜에서는 이 함수를 사용하지 않는다. 
        /// 서버의 할당된 URL이 함께 다른 버전의 서버에서 서브 폴더를 주워올때 사용함(현재는 Delta Hwp 5.0)
        /// 하위폴더 이름에 대하여 다운로드를 할 때 자동적으로 붙는다.(서버루트디렉토리 + 하위폴더 이름 + 다운로드 할 파일)
        /// </summary>
        /// <param name="subDirectory"></param>
        public virtual void SetSubDirectory(string subDirectory) { }

        /// <summary>
        /// packet.dll을 사용하기 위하여 CDN,HOST등을 연결하고 최신버전을 읽어온다.
        /// </summary>
        /// <returns></returns>
        public virtual UpdateServerResult ConnectProtocol()
        {
            // Unlike Initialize, the CDN and version methods return OK by default and leave their
            // ref arguments unchanged.
            return UpdateServerResult.OK;
        }
        #region CDN으로부터 리턴된 Path, 암호화Key, 지연시간을 가져온다.
        /// <summary>
        /// 업데이트하려는 제품별로 TCP/IP 접속에 대한 CDN 서버 주소,Encoding Key, 지연시간 사용하여 서버로부터 패킷 받아옴 
        /// </summary>
        /// <param name="productName">제품의 이름</param>
        /// <param name="cdnPath">TCP/IP 접속에 대한 CDN 서버 주소</param>
        /// <param name="encodingKey">UpdateServer Encoding Key</param>
        /// <param name="delayTime">지연시간(단위 ms)</param>
        /// <returns></returns>
        public virtual UpdateServerResult GetCDN(string productName, ref string cdnPath, ref string encodingKey, ref int delayTime)
        {
            return UpdateServerResult.OK;
        }
        #endregion
        /// <summary>
        /// 만약 TCP/IP 접속할때 CDN이 여러개 라면 특정 CDN을 원하는 곳에 연결하고 싶을 때 사용
        /// </summary>
        /// <param name="cdnPath">특정 CDN의 URL</param>
        public virtual void SetCDN(string cdnPath) { }

        /// <summary>
        /// 서버에서 받아온 Key를 가져옴
        /// </summary>
        /// <returns></returns>
        public virtual string GetKey()
        {
            return "";
        }

        /// <summary>
        /// 외부에서 Key를 받아 왔을 때 set
        /// </summary>
        /// <param name="encodingKey">EncodignKey 값</param>
        public virtual void SetKey(string encodingKey) { }
		/// <summary>
		/// UpdateServer로부터 업데이트하려는 제품 버젼을 가져옴
		/// </summary>
		/// <param name="urlServer">TCP/IP 접속에 대한 CDN 서버 주소</param>
		/// <param name="product">제품</param>
		/// <param name="project">project 버젼</param>
		/// <param name="delta">delta 버젼</param>
		/// <param name="delayTime">지연시간(단위 ms)</param>
		/// <returns></returns>
		public virtual UpdateServerResult GetServerProductVersion(string urlServer, string product, ref string project, ref string delta, ref int delayTime)
        {
            return UpdateServerResult.OK;
        }
		/// <summary>
		/// UpdateServer로부터 TCP/IP 접속에 대한 CDN 서버 주소, 업데이트하려는 제품 Encoding Key, 제품 버젼을 가져옴
		/// </summary>
		/// <param name="urlServer">CDN 서버 주소</param>
		/// <param name="product">업데이트하려는 제품</param>
		/// <param name="project">project 버젼</param>
		/// <param name="delta">delta 버젼</param>
		/// <param name="encodingkey">Encoding Key</param>
		/// <param name="cdnpath">TCP/IP 접속에 대한 CDN 서버 주소</param>
		/// <param name="delayTime">지연시간(단위 ms)</param>
		/// <returns></returns>
		public virtual UpdateServerResult GetServerProductUrl_Key_Version(string urlServer, string product, ref string project, ref string delta, ref string encodingkey, ref string cdnpath, ref int delayTime)
        {
            return UpdateServerResult.OK;
        }

        public virtual string GetRegServerPath()
        {
            return "";
        }
        /// <summary>
        /// 업데이트할 제품별 메인 버젼 가져옴
        /// </summary>
        public virtual void SetMainProject(string project) { }

        /// <summary>
        ///디지털 인증서 값을 가져옴
        /// </summary>
        public virtual UpdateServerResult SetDigitalSignValue()
        {
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 디지털 서명 값을 가져옴.(O 필드중 첫번째 값.)
        /// </summary>
        public virtual string GetDigitalSign_O_First()
        {
            return string.Empty;
        }

        /// <summary>
        /// 디지털 서명 값을 가져옴.(CN 필드중 첫번째 값.)
        /// </summary>
        public virtual string GetDigitalSign_CN_First()
        {
            return string.Empty;
        }

        public virtual List<string> GetDigitalSign_O()
        {
            // The base returns null, not an empty list, so callers must check for null.
            return null;
        }

        public virtual List<string> GetDigitalSign_CN()
        {
            return null;
        } 

        public virtual string GetCdnPath()
        {
            return null;
        }
    }
}
