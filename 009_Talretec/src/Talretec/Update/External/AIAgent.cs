/*
 * Reads the Windows uninstall registry to find out whether the two package components,
 * TalretecAgentHost and McpServers, are installed and which versions they have. The constructor
 * runs both checks at once. It counts the package as installed only when both components are
 * found, and only then derives a single package version from the two component versions.
 * Open_HKLM_Uninstall is the shared lookup: it tries the WOW6432Node uninstall path first and then
 * the native path. Check_Update_Target separately scans a fixed list of other uninstall GUIDs for
 * any entry that has a usable DisplayVersion.
 */
using System;
using System.Collections;
using Talretec.Update;
using Talretec.Update.Util;
using Microsoft.Win32;

namespace Talretec.Update.External
{
    #region AIAgent
    /// <summary>
    /// AIAgent 패키지에 대한 정보를 유지한다.
    /// </summary>
    internal class AIAgent
    {
        #region Public interface
        /// <summary>
        /// 생성자
        /// </summary>
        public AIAgent()
        {
            // The list holds the two component names with the host first. Get_Product_List returns
            // this same list object, so a caller that changes the list also changes it here.
            m_ProductList.Add(m_TalretecAgentHost_Name);
            m_ProductList.Add(m_McpServers_Name);

            // Each check sets only its own installed flag and version field, so both must run
            // before the combined decision below.
            Set_TalretecAgentHost_Installed();
            Set_McpServers_Installed();

            if(!m_TalretecAgentHost_Installed || !m_McpServers_Installed)
            {
                m_Package_Installed = false;
            }
            else
            {
                m_Package_Installed = true;
                // The package version is derived only when both components are present. Otherwise
                // m_Package_Version stays string.Empty.
                Set_AIAgent_Version();
            }
        }

        /// <summary>
        /// AIAgent 실 업데이트 대상이 존재하는 지 확인한다.
        /// </summary>
        /// <returns></returns>
        public bool Check_Update_Target()
        {
            bool result = false;

            // The loop stops at the first GUID whose uninstall key has a DisplayVersion that is
            // neither empty nor Resource.None. Read errors are swallowed and the loop moves on to
            // the next GUID. The result is false when no GUID qualifies.
            for (int i = 0; i < m_Assistant_GUID.Length; i++)
            {
                RegistryKey regKey = null;

                if (Open_HKLM_Uninstall(ref regKey, m_Assistant_GUID[i]) && regKey != null)
                {
                    try
                    {
                        // This reads "DisplayVersion", while the two component checks below read a
                        // value named "Version".
                        object DisplayVersion = regKey.GetValue("DisplayVersion");

                        if (DisplayVersion != null
                       && DisplayVersion.ToString() != string.Empty
                       && DisplayVersion.ToString() != Resource.None)
                        {
                            result = true;
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// AI Agent 패키지 리스트를 반환한다.
        /// </summary>
        /// <returns></returns>
        public ArrayList Get_Product_List()
        {
            return m_ProductList;
        }

        public string Get_Package_Name()
        {
            return m_Package_Name;
        }

        public string Get_TalretecAgentHost_Name()
        {
            return m_TalretecAgentHost_Name;
        }

        public string Get_McpServers_Name()
        {
            return m_McpServers_Name;
        }

        public bool Get_Package_Installed()
        {
            return m_Package_Installed;
        }

        public bool Get_TalretecAgentHost_Installed()
        {
            return m_TalretecAgentHost_Installed;
        }

        public bool Get_McpServers_Installed()
        {
            return m_McpServers_Installed;
        }

        public string Get_Package_Version()
        {
            return m_Package_Version;
        }

        public string Get_TalretecAgentHost_Version()
        {
            return m_TalretecAgentHost_Version;
        }

        public string Get_McpServers_Version()
        {
            return m_McpServers_Version;
        }
        #endregion
        #region Private interface
        #region Members
        private ArrayList m_ProductList = new ArrayList();
        private const string m_Package_Name = "AIAgent";
        private const string m_TalretecAgentHost_Name = "TalretecAgentHost";
        private const string m_McpServers_Name = "McpServers";
        private bool m_Package_Installed = false;
        private bool m_TalretecAgentHost_Installed = false;
        private bool m_McpServers_Installed = false;
        private string m_Package_Version = string.Empty;
        private string m_TalretecAgentHost_Version = string.Empty;
        private string m_McpServers_Version = string.Empty;
        /// <summary>
        /// Open_HKLM_Uninstall tries the WOW6432Node path (Uninstall_Reg_Path_64Bit) first and uses
        /// this native path only when that key is not found.
        /// </summary>
        private const string Uninstall_Reg_Path_32Bit = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
        private const string Uninstall_Reg_Path_64Bit = "SOFTWARE\\WOW6432Node\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\";
        private const string m_TalretecAgentHost_GUID = "{5BD044BE-9094-49E9-971F-F575D3FB2187}";
        private const string m_McpServers_GUID = "{44A2FB06-983B-4EE3-B5CD-DFFE602B91AF}";
        /// <summary>
        /// The GUIDs are checked in this order by Check_Update_Target.
        /// </summary>
        private readonly string[] m_Assistant_GUID = { "{96B60437-D670-4034-AAC4-05FCBA34ECB6}",
                                                       "{969635A0-BFE4-41AF-A316-4195A05E0C4C}",
                                                       "{94D687A4-5DEC-49D9-8A20-85725BB3C25E}",
                                                       "{955FBCA9-EFE9-4763-8CA4-8A3F6C71DBB6}",
                                                       "{990FB333-C236-421C-9A70-B1C017A0ECA8}"
                                                     };
        #endregion
        #region Method
        /// <summary>
        /// TALRETEC Agent Host 설치 여부를 확인한다.
        /// </summary>
        private void Set_TalretecAgentHost_Installed()
        {

            RegistryKey regKey = null;

            // The component counts as installed as soon as its key opens, even when there is no
            // "Version" value. In that case its version stays string.Empty.
            if (Open_HKLM_Uninstall(ref regKey, m_TalretecAgentHost_GUID) && regKey != null)
            {
                try
                {
                    object DisplayVersion = regKey.GetValue("Version");

                    if (DisplayVersion != null)
                        m_TalretecAgentHost_Version = DisplayVersion.ToString();

                    m_TalretecAgentHost_Installed = true;
                }
                catch
                {
                    m_TalretecAgentHost_Installed = false;
                }
            }
            else
            {
                m_TalretecAgentHost_Installed = false;
            }
        }

        /// <summary>
        /// McpServers 설치 여부를 확인한다.
        /// </summary>
        private void Set_McpServers_Installed()
        {
            RegistryKey regKey = null;

            if (Open_HKLM_Uninstall(ref regKey, m_McpServers_GUID) && regKey != null)
            {
                try
                {
                    object DisplayVersion = regKey.GetValue("Version");

                    if (DisplayVersion != null)
                        m_McpServers_Version = DisplayVersion.ToString();

                    m_McpServers_Installed = true;
                }
                catch
                {
                    m_McpServers_Installed = false;
                }
            }
            else
            {
                m_McpServers_Installed = false;
            }

        }
        #region Util methods
        /// <summary>
        /// On success the opened key is stored in RegKey and the method returns true. When a key is
        /// simply not found, the lookup falls through to the next path. When opening throws, the
        /// method returns false at once without trying the other path. On false, RegKey is left as
        /// the caller passed it.
        /// </summary>
        private bool Open_HKLM_Uninstall(ref RegistryKey RegKey, string SubKey)
        {
            try
            {
                RegistryKey lRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Uninstall_Reg_Path_64Bit + SubKey, RegistryKeyPermissionCheck.ReadSubTree);

                if (lRegKey != null)
                {
                    RegKey = lRegKey;
                    return true;
                }
            }
            catch
            {
                return false;
            }

            try
            {
                RegistryKey lRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Uninstall_Reg_Path_32Bit + SubKey, RegistryKeyPermissionCheck.ReadSubTree);

                if (lRegKey != null)
                {
                    RegKey = lRegKey;
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Agent 패키지 버전 정보 설정
        /// </summary>
        private void Set_AIAgent_Version()
        {
            // Equal strings are taken as they are. Otherwise both versions are split on '.' and
            // compared part by part as integers, and the first numeric difference picks the higher
            // version. For example, host "1.2.10" against McpServers "1.2.9" matches on "1" and
            // "2", then 10 > 9 selects "1.2.10".
            if (m_TalretecAgentHost_Version == m_McpServers_Version)
            {
                m_Package_Version = m_McpServers_Version;
            }
            else
            {
                string[] talretecAgentHost_Version = m_TalretecAgentHost_Version.Split('.');
                string[] mcpServers_Version = m_McpServers_Version.Split('.');

                // Different part counts, such as "1.2" against "1.2.0", end the method and leave
                // the package version as string.Empty.
                if (talretecAgentHost_Version.Length != mcpServers_Version.Length)
                    return;

                for (int i = 0; i < mcpServers_Version.Length; i++)
                {
                    if (talretecAgentHost_Version[i] != mcpServers_Version[i])
                    {
                        int hostBuild = 0;
                        int mcpBuild = 0;

                        // A differing part that is not numeric, or that parses to the same number
                        // (such as "01" and "1"), is skipped and comparison moves on. If no part
                        // decides the result, the package version stays string.Empty.
                        if (int.TryParse(talretecAgentHost_Version[i], out hostBuild) && int.TryParse(mcpServers_Version[i], out mcpBuild))
                        {
                            if (hostBuild != mcpBuild)
                            {
                                if (hostBuild > mcpBuild)
                                {
                                    m_Package_Version = m_TalretecAgentHost_Version;
                                    break;
                                }
                                else if (hostBuild < mcpBuild)
                                {
                                    m_Package_Version = m_McpServers_Version;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
        #endregion
        #endregion
    }
    #endregion
}
