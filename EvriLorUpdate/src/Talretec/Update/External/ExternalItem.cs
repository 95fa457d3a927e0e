using EvriLor.Update.UpdateControl;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Util;

namespace Talretec.Update.External
{
    #region ExternalItem

    /// <summary>
    /// AIAgent에 들어갈 권장 프로듀트 정보
    /// </summary>
    public class ExternalItem
    {
        #region Methods
        public ExternalItem(string name, bool installed, string version)
        {
            m_Name = name;
            m_IsInstalled = installed;
            m_Current_Version = version;
        }

        /// <summary>
        /// 설치되어있는 지 확인한다.
        /// </summary>
        /// <returns></returns>
        public bool Get_Package_Installed()
        {
            return m_IsInstalled;
        }

        /// <summary>
        /// 패키지명 반환.
        /// </summary>
        /// <returns></returns>
        public string Get_Package_Name()
        {
            return m_Name;
        }

        /// <summary>
        /// 현재 설치되어있는 버전을 반환한다.
        /// </summary>
        /// <returns></returns>
        public string Get_Package_Current_Version()
        {
            return m_Current_Version;
        }

        /// <summary>
        /// 최신 버전을 반환한다.
        /// </summary>
        /// <returns></returns>
        public string Get_Package_Latest_Version()
        {
            return m_Latest_Version;
        }

        /// <summary>
        /// 최신 버전을 저장한다.
        /// </summary>
        /// <param name="latestVersion"></param>
        public void Set_Package_Latest_Version(string latestVersion)
        {
            m_Latest_Version = latestVersion;
        }

        /// <summary>
        /// CDN 경로를 반환한다.
        /// </summary>
        /// <returns></returns>
        public string Get_CDN_Path()
        {
            return m_CdnPath;
        }

        /// <summary>
        /// CDN 경로를 저장한다.
        /// </summary>
        public void Set_CDN_Path(string cdnPath)
        {
            m_CdnPath = cdnPath;
        }

        /// <summary>
        /// CDN EncodingKey을 반환한다.
        /// </summary>
        /// <returns></returns>
        public string Get_Encoding_Key()
        {
            return m_EncodingKey;
        }

        /// <summary>
        /// CDN EncodingKey을 저장한다.
        /// </summary>
        public void Set_Encoding_Key(string encodingKey)
        {
            m_EncodingKey = encodingKey;
        }

        /// <summary>
        /// 현재 버전이 최신버전인지 확인한다.
        /// </summary>
        /// <returns></returns>
        public bool Get_Latest()
        {
            return m_IsLatest;
        }

        /// <summary>
        /// 현재 버전이 최신버전인지 설정한다.
        /// </summary>
        public void Set_Latest(bool isLatest)
        {
            m_IsLatest = isLatest;
        }

        /// <summary>
        /// 업데이트 버전만을 출력한다.
        /// </summary>
        /// <returns></returns>
        public string Get_Update_Version()
        {
            return m_UpdateVersion;
        }

        #endregion
        #region Members
        private bool m_IsInstalled = false;
        private bool m_IsLatest = false;
        private string m_Name = string.Empty;
        private string m_Current_Version = string.Empty;
        private string m_Latest_Version = string.Empty;
        private string m_CdnPath = string.Empty;
        private string m_EncodingKey = string.Empty;
        private string m_UpdateVersion = string.Empty;
        private FilterInterface m_Filter = null;
        #endregion
        #region Methods
        internal void Set_Filter(FilterInterface filter)
        {
            m_Filter = filter;
        }

        internal FilterInterface Get_Filter()
        {
            return m_Filter;
        }

        /// <summary>
        /// Null or empty paths leave m_UpdateVersion unchanged; otherwise it becomes
        /// "Package;Project".
        /// </summary>
        internal void Set_Info_From_Xml(string path)
        {
            if (path == null)
                return;

            if (path == string.Empty)
                return;

            string projectName = XmlManager.getAttribute("Main/VersionInfo", "Project", path);
            string packageName = XmlManager.getAttribute("Main/VersionInfo", "Package", path);

            m_UpdateVersion = packageName + ";" + projectName;
        }
        #endregion
    }
    #endregion
}
