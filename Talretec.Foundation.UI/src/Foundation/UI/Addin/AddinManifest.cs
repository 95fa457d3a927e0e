namespace Talretec.Foundation.UI.Addin
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Talretec.Controls;
    using Talretec.Frame;
    using UxXml = Talretec.Frame.UxXml;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 지원 호스트
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Host 생성자
        /// </summary>
        /// <param name="name">Host 이름</param>
        /// <param name="version">Host 버전</param>
        public Host(string name, string version)
        {
            // Name and Version can only be set here, so a Host does not change after construction.
            this.Name = name;
            this.Version = version;
        }
        #region Properties.................................................................

        /// <summary>
        /// Host 이름
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Host 버전
        /// </summary>
        public string Version { get; private set; }

        #endregion
    }

    /// <summary>
    /// 프레임엔진에 사용되는 매니페스트
    /// </summary>
    public class AddinManifest : IDisposable
    {
        #region Constructors...............................................................
        /// <summary>
        /// AddinManifest 생성자
        /// </summary>
        /// <param name="frameEngine">프레임엔진 포인터</param>
        public AddinManifest(FrameEngine frameEngine)
        {
            // GetAddinRootDir and GetEntryAssemblyPath use this engine later and dereference it
            // without a null check.
            this.FrameEngine = frameEngine;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 현재 인스턴스가 사용 중인 모든 리소스를 소멸시키고 관리되지 않는 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion

        #region Properties.................................................................

        /// <summary>
        /// Addin 루트 디렉토리 이름(전체 경로는 AddinRootDir + \\ + DirName)
        /// </summary>
        public string DirName { get; set; }

        /// <summary>
        /// Addin 아이디
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Addin 버전
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 지원 호스트
        /// </summary>
        private List<Host> hosts;

        /// <summary>
        /// 지원 호스트
        /// </summary>
        public List<Host> Hosts
        {
            get
            {
                // Never returns null: an empty list is created on first access, also after
                // Dispose. References and Icons behave the same way.
                this.hosts = this.hosts ?? new List<Host>();
                return this.hosts;
            }
        }

        /// <summary>
        /// Addin 개발자
        /// </summary>
        public AddinAuthor Author { get; set; }

        /// <summary>
        /// 기본 로캘
        /// </summary>
        public string DefaultLocale { get; set; }

        /// <summary>
        /// 진입 어셈블리
        /// </summary>
        public string EntryAssembly { get; set; }

        /// <summary>
        /// 어셈블리 참조 목록
        /// </summary>
        private List<string> references;

        /// <summary>
        /// 어셈블리 참조 목록
        /// </summary>
        public List<string> References
        {
            get
            {
                this.references = this.references ?? new List<string>();
                return this.references;
            }
        }

        /// <summary>
        /// 표시 이름
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 서술
        /// </summary>
        public string Desc { get; set; }

        /// <summary>
        /// 아이콘 목록
        /// </summary>
        private Dictionary<string, Talretec.Controls.Image> icons;

        /// <summary>
        /// 아이콘 목록
        /// </summary>
        public Dictionary<string, Talretec.Controls.Image> Icons
        {
            get
            {
                // Keys are size names, and "all" is the fallback key read by GetIcon.
                this.icons = this.icons ?? new Dictionary<string, Talretec.Controls.Image>();
                return this.icons;
            }
        }

        /// <summary>
        /// 접근 허가 정보
        /// </summary>
        public PermissionType Permissions { get; set; }

        /// <summary>
        /// 재시작 여부
        /// </summary>
        public bool Restart { get; set; }

        /// <summary>
        /// 부차적인 Frame XML
        /// </summary>
        /// <value>The frame overrides.</value>
        public System.Xml.XmlNode FrameOverrides { get; set; }

        /// <summary>
        /// 리소스
        /// </summary>
        private System.Xml.XmlNode resourcesXML;

        /// <summary>
        /// 리소스
        /// </summary>
        public System.Xml.XmlNode Resources
        {
            get
            {
                // The node is found once and then kept, even if FrameOverrides is replaced later.
                // While FrameOverrides is null or has no Resources child, the lookup runs again on
                // each access.
                this.resourcesXML = this.resourcesXML ?? this.FrameOverrides?.SelectSingleNode(UxXml.ElementName.Resources);

                return this.resourcesXML;
            }
        }

        /// <summary>
        /// Addin 타입
        /// </summary>
        public AddinType Type { get; set; } = AddinType.Web;

        #endregion

        #region Field......................................................................
        /// <summary>
        /// 프레임엔진 포인터
        /// </summary>
        private FrameEngine FrameEngine { get; set; }

        /// <summary>
        /// 리소스 딕셔너리
        /// </summary>
        private System.Windows.ResourceDictionary resources;

        /// <summary>
        /// 언어
        /// </summary>
        private string resourceCulture = string.Empty;

        /// <summary>
        /// 소멸 여부
        /// </summary>
        private bool disposed;
        #endregion

        #region Privates...................................................................
        /// <summary>
        /// Dispose 공통 함수
        /// </summary>
        /// <param name="disposing">managed resource 해제를 위한 파라미터</param>
        private void Dispose(bool disposing)
        {
            // Makes Dispose idempotent, so a second call returns at once.
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // free managed code
                this.Version = null;
                this.Author = null;
                this.FrameOverrides = null;
                if (this.hosts != null)
                {
                    this.hosts.Clear();
                    this.hosts = null;
                }

                // The dictionary cached by GetResource is emptied, so a caller still holding it
                // sees no strings.
                if (this.resources != null)
                {
                    this.resources.Clear();
                    this.resources = null;
                }

                this.resourcesXML = null;
                this.references = null;
                this.icons = null;
            }

            this.disposed = true;
        }
        #endregion

        #region Method.....................................................................

        /// <summary>
        /// 아이콘 리턴
        /// </summary>
        /// <param name="size">아이템의 크기(없으면 all)</param>
        public Talretec.Controls.Image GetIcon(string size)
        {
            Talretec.Controls.Image icon = null;
            // size must not be null, since Dictionary throws on a null key. An unknown size, such
            // as "64" with only "16" and "all" present, falls back to the "all" icon. With neither
            // present, the result is null.
            if (this.Icons.TryGetValue(size, out icon))
            {
                return icon;
            }

            this.Icons.TryGetValue("all", out icon);
            return icon;
        }

        /// <summary>
        /// Addin 메뉴 노드 리턴(Deprecated : 호환성을 위해 Addon을 사용한 엘러먼트 체크)
        /// </summary>
        /// <returns>Addin 메뉴 노드</returns>
        public System.Xml.XmlNode GetAddinMenus()
        {
            if (this.FrameOverrides == null)
            {
                return null;
            }

            // The AddinMenus element wins, and AddonMenus is read only when AddinMenus is absent.
            return this.FrameOverrides.SelectSingleNode(UxXml.ElementName.AddinMenus) ?? this.FrameOverrides.SelectSingleNode(UxXml.ElementName.AddonMenus);
        }

        /// <summary>
        /// 특정 컨택스트 메뉴의 노드를 리턴합니다.
        /// </summary>
        /// <param name="id">컨택스트 메뉴 ID</param>
        /// <returns>컨택스트 메뉴 노드</returns>
        public System.Xml.XmlNode GetContextMenuNode(string id)
        {
            if (this.FrameOverrides == null)
            {
                return null;
            }

            // A leading // makes XPath search the whole owning document, not only below
            // FrameOverrides. The first match in document order is returned.
            string xpath = $"//{UxXml.ElementName.ContextMenu}[@{UxXml.AttributeName.Id}='{id}']";
            return this.FrameOverrides.SelectSingleNode(xpath);
        }

        /// <summary>
        /// 특정 FrameOverides 하위 엘러먼트의 속성 값중 Source attribute를 참조해서 string을 리턴합니다.
        /// </summary>
        /// <param name="nodeName">FrameOverrides 하위 참조 엘러먼트</param>
        /// <param name="id">노드 아이디</param>
        public string GetSourceAttrValue(string nodeName, string id)
        {
            // An empty FrameOverrides returns null without running the query.
            if (this.FrameOverrides == null || this.FrameOverrides.ChildNodes.Count == 0)
            {
                return null;
            }

            // As in GetContextMenuNode, // searches the whole owning document. A matching node
            // without a Source attribute gives null, the same as no match.
            string xpath = $"//{nodeName}[@{UxXml.AttributeName.Id}='{id}']";
            System.Xml.XmlNode node = this.FrameOverrides.SelectSingleNode(xpath);
            if (node != null && node.Attributes[UxXml.AttributeName.Source] != null)
            {
                return node.Attributes[UxXml.AttributeName.Source].Value;
            }

            return null;
        }

        /// <summary>
        /// 리소스를 리턴합니다.
        /// </summary>
        /// <param name="culture">언어</param>
        /// <returns>리소스 딕셔너리</returns>
        public System.Windows.ResourceDictionary GetResource(string culture)
        {
            // Only one culture is cached. Asking for another rebuilds the dictionary and drops the
            // previous one, so alternating between cultures rebuilds on every call.
            if (this.resourceCulture == culture)
            {
                return this.resources;
            }

            this.resourceCulture = culture;
            this.resources = new System.Windows.ResourceDictionary();

            if (this.Resources != null)
            {
                foreach (System.Xml.XmlNode n in this.Resources)
                {
                    // Only direct children of Resources whose element name equals the culture are
                    // read, for example a child named ko-KR for culture "ko-KR". This method has
                    // no fallback to DefaultLocale.
                    if (n.Name == culture)
                    {
                        foreach (System.Xml.XmlNode i in n)
                        {
                            if (i.Name == UxXml.ElementName.String)
                            {
                                try
                                {
                                    // A duplicate Id makes Add throw, so the first entry wins. A
                                    // String element missing Id or Value throws on the null
                                    // attribute and is skipped.
                                    this.resources.Add(i.Attributes[UxXml.AttributeName.Id].Value, i.Attributes[UxXml.AttributeName.Value].Value);
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            return this.resources;
        }

        /// <summary>
        /// Addin의 루트 디렉토리를 리턴합니다.
        /// AddinRootDir 값 + "\\" + DirName값을 조합하여 완전한 경로가 리턴됩니다.
        /// </summary>
        /// <returns>Addin의 루트 디렉토리</returns>
        public string GetAddinRootDir()
        {
            // For example, AddinRootDir C:\Addins and DirName Sample give C:\Addins\Sample. The
            // separator is always a backslash.
            return string.Format("{0}\\{1}", this.FrameEngine.ControlEngine.PathManager.AddinRootDir, this.DirName);
        }

        /// <summary>
        /// Entry Assembly 경로를 리턴합니다.
        /// 이것은 Dll타입에서만 유효합니다.
        /// </summary>
        /// <returns>Entry Assembly 경로</returns>
        public string GetEntryAssemblyPath()
        {
            // Web add-ins, the default Type, get null here.
            if (this.Type == AddinType.Dll)
            {
                return string.Format("{0}\\{1}", this.GetAddinRootDir(), this.EntryAssembly);
            }

            return null;
        }

        /// <summary>
        /// Addin Manifest JSON 오브젝트 리턴
        /// </summary>
        /// <returns>Addin Manifest JSON 오브젝트</returns>
        public JObject ToJson()
        {
            var json = new JObject();
            json.Add(new JProperty(UxXml.ElementName.Id, this.Id));
            json.Add(new JProperty(UxXml.ElementName.Version, this.Version));
            // The interface version is fixed and is not read from the manifest.
            json.Add(new JProperty(UxXml.ElementName.InterfaceVersion, "1.0.0.0"));

            // Hosts never returns null, so this block always runs and the Hosts key is always
            // written, as an empty array when there are no hosts.
            if (this.Hosts != null)
            {
                var hosts = new JArray();
                foreach (Host host in this.Hosts)
                {
                    var hostJson = new JObject();
                    hostJson.Add(new JProperty(UxXml.ElementName.Name, host.Name));
                    hostJson.Add(new JProperty(UxXml.ElementName.Version, host.Version));

                    hosts.Add(hostJson);
                }

                json.Add(UxXml.ElementName.Hosts, hosts);
            }

            return json;
        }
        #endregion
    }
}
