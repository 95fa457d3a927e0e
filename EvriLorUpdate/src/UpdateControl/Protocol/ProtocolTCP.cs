/*
 * Talks to an update server using the TCP variant of the update protocol. The server host comes
 * from the registry. Control requests (product version, download URL and key, status reports) go
 * through TCPService on a fixed port. File existence checks and downloads go over HTTP to a CDN
 * base path. A caller is expected to fetch values with GetCDN, store them with SetCDN and SetKey,
 * optionally call SetSubDirectory and SetDigitalSignValue, and only then call DownloadFile or
 * IsExist, because those read the stored fields. An "ErrCode" registry value links calls: failed
 * key requests write it, and later download-URL requests send it back to the server.
 */
using EvriLor.Update.UpdateControl.Protocol.Http;
using EvriLor.Update.UpdateControl.Protocol.TCP;
using EvriLor.Update.UpdateControl.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace EvriLor.Update.UpdateControl.Protocol
{
    internal class ProtocolTCP : ProtocolBase
    {
        //////////////////////////////////////////////프로토콜의 레지스트리 경로/////////////////////////////////////////////////
        readonly string REGISTRY_SUBKEY = @"_protocol\tcp";
        //////////////////////////////////////////////서버의 레지스트리 디폴트값/////////////////////////////////////////////////
        readonly string DEFAULT_SERVER_PARAM_PRODUCT = "Torrolix";
        /// <summary>
        /// Value names read by GetServerParameter: the first from the update root key, the other
        /// two from the product's own subkey.
        /// </summary>
        readonly string REG_KEY_LASTUPDATE = "LastUpdate";
        readonly string REG_KEY_PRODUCTVERSION = "ProductVersion";
        readonly string REG_KEY_PIDKEY = "Pidkey";
        //////////////////////////////////////////////TCP/////////////////////////////////////////////////////
        readonly int PORT = 49478;
        /////////////////////////////////////////////////////////////////////////////////////////////////////

        private string m_cdnPath = string.Empty;
        private string m_encodingKey = string.Empty;

        // Website 다운로드를 위한 디렉토리.
        private string m_subDirectory = string.Empty;

        /// <summary>
        /// Pid key cached across calls: GetServerParameter fills it only when the product equals
        /// Constants.TalretecUtils_RegName, and GetUrlDownload reuses it for the default product.
        /// It stays empty until such a call has run.
        /// </summary>
        private string DEFAULT_SERVER_PARAM_PIDKEY = string.Empty;

        /// <summary>
        /// Signer entries parsed by SetDigitalSignValue and handed to every HttpService.DownloadEx
        /// call; they are empty until that method runs.
        /// </summary>
        List<string> m_SIGNATURE_O = new List<string>();
        List<string> m_SIGNATURE_CN = new List<string>();

        private int m_delayTime = 0;

        /// <summary>
        /// Succeeds only if the OS reports a network and the registry server host resolves through
        /// DNS. A resolve failure of any kind maps to Error_Dissconnect_Network, the same result as
        /// having no network.
        /// </summary>
        public override UpdateServerResult Initialize( string productName )
        {
            // 네트워크 연결여부 확인
            if( NetworkInterface.GetIsNetworkAvailable() == false )
                return UpdateServerResult.Error_Dissconnect_Network;

            try
            {
                Dns.GetHostEntry( GetRegServerPath() );
            }
            catch
            {
                return UpdateServerResult.Error_Dissconnect_Network;
            }

            m_subDirectory = string.Empty;

            UpdateServerResult result = UpdateServerResult.OK;
            m_subDirectory = string.Empty;

            return result;
        }

        /// <summary>
        /// The HTTP URL is built by GetFileUrl from the CDN path, the subdirectory and the file
        /// name. The signer lists go with it so DownloadEx can check the downloaded file against
        /// them.
        /// </summary>
        public override UpdateServerResult DownloadFile( string filepath, string localPath )
        {
            if( m_cdnPath.Length == 0 )
            {
                UpdateLog.WriteLog( true, "DEBUG: in ProtocolTCP.DownloadFile(). m_cdnPath.Length == 0", UpdateServerResult.OK );
                return UpdateServerResult.Error_Invalid_Download_Path;
            }

            if( filepath.Length == 0 || localPath.Length == 0 )
            {
                UpdateLog.WriteLog( true, "DEBUG: in ProtocolTCP.DownloadFile(). filepath.Length == 0 || localPath.Length == 0", UpdateServerResult.OK );
                return UpdateServerResult.Error_Invalid_Local_Path;
            }

            return HttpService.DownloadEx( GetFileUrl( filepath ), localPath, m_SIGNATURE_O, m_SIGNATURE_CN);
        }

        /// <summary>
        /// Same checks as DownloadFile, but the URL passes through the "BuildFile" folder via
        /// DeltaError_GetFileUrl.
        /// </summary>
        public override UpdateServerResult DeltaError_DownloadFile( string filepath, string localPath )
        {
            if( m_cdnPath.Length == 0 )
            {
                UpdateLog.WriteLog( true, "DEBUG: in ProtocolTCP.DownloadFile(). m_cdnPath.Length == 0", UpdateServerResult.OK );
                return UpdateServerResult.Error_Invalid_Download_Path;
            }

            if( filepath.Length == 0 || localPath.Length == 0 )
            {
                UpdateLog.WriteLog( true, "DEBUG: in ProtocolTCP.DownloadFile(). filepath.Length == 0 || localPath.Length == 0", UpdateServerResult.OK );
                return UpdateServerResult.Error_Invalid_Local_Path;
            }

            return HttpService.DownloadEx( DeltaError_GetFileUrl( filepath ), localPath, m_SIGNATURE_O, m_SIGNATURE_CN );
        }

        /// <summary>
        /// Like the other report methods, it opens a fresh TCP connection, sends one request and
        /// closes on both the normal and the exception path. If OpenServer fails it returns
        /// Error_Unknown_Update_Server without calling Close.
        /// </summary>
        public override UpdateServerResult ReportNetfficeAuthStatus(string uniqueID, string serial, string netfficeID, int timeout)
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            if ( !TCPService.OpenServer( GetRegServerPath(), PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            try
            {
                result = TCPService.ReportNetfficeAuthStatus( uniqueID, serial, netfficeID, 10 );
            }
            catch
            {
                TCPService.Close();
                return result;
            }

            TCPService.Close();
            return result;
        }

        public override UpdateServerResult ReportPatchStatus(string uniqueID, string curPath, bool status, int time)
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            if ( !TCPService.OpenServer( GetRegServerPath(), PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            try
            {
                result = TCPService.ReportPatchStatus( uniqueID, curPath, status, 10 );
            }
            catch
            {
                TCPService.Close();
                return result;
            }

            TCPService.Close();
            return result;
        }

        public override UpdateServerResult ReportDownloadStatus( string uniqueID, string curPath, string newPath, bool status, int time )
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            if ( !TCPService.OpenServer( GetRegServerPath(), PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            try
            {
                result = TCPService.ReportDownloadStatus( uniqueID, curPath, newPath, status, 10 );
            }
            catch
            {
                TCPService.Close();
                return result;
            }

            TCPService.Close();
            return result;
        }

        /// <summary>
        /// Opens the connection only as a reachability test. Unlike the report methods it does not
        /// call TCPService.Close.
        /// </summary>
        public override UpdateServerResult ConnectProtocol()
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            if ( !TCPService.OpenServer( GetRegServerPath(), PORT ) )
                result = UpdateServerResult.Error_Unknown_Update_Server;
            else
                result = UpdateServerResult.OK;

            return result;
        }

		public override UpdateServerResult ReportUpdateStatus(string uniqueID, string curPath, string newPath, bool status, int time)
        {
			UpdateServerResult result = UpdateServerResult.Not_Set;
			if( !TCPService.OpenServer( GetRegServerPath(), PORT ) )
				return UpdateServerResult.Error_Unknown_Update_Server;

			try
			{
				result = TCPService.ReportUpdateStatus( uniqueID, curPath, newPath, status, 10 );
			}
			catch
			{
				TCPService.Close();
				return result;
			}

			TCPService.Close();
			return result;
		}

        /// <summary>
        /// Convenience overload that discards the length reported by the full overload.
        /// </summary>
        public override string IsExist(string filepath)
        {
            long length = 0;
            return IsExist( filepath, out length );
        }

        /// <summary>
        /// Returns the string "false" without contacting the server when no CDN path has been set
        /// or the file path is empty. Otherwise it returns whatever HttpService.IsExist yields for
        /// the file URL.
        /// </summary>
        public override string IsExist( string filepath, out long length )
        {
            length = 0;

            if( m_cdnPath.Length == 0 )
                return "false";

            if( filepath.Length == 0 )
                return "false";

            return HttpService.IsExist( GetFileUrl( filepath ), out length );
        }

        /// <summary>
        /// Joins segments in this order, with Path.AddSlash before each added segment: CDN path,
        /// subdirectory if set, file name. For example, subdirectory "web" and file "a.dll" give
        /// the segments cdnPath, "web", "a.dll".
        /// </summary>
        private string GetFileUrl( string filename )
        {
            if( filename.Length == 0 )
                return "";

            string url = m_cdnPath;
            if( m_subDirectory.Length != 0 )
            {
                Path.AddSlash( ref url );
                url += m_subDirectory;
            }
            Path.AddSlash( ref url );
            url += filename;

            return url;
        }

        /// <summary>
        /// Same join as GetFileUrl with a fixed "BuildFile" segment right after the CDN path. For
        /// "web" and "a.dll" the segments are cdnPath, "BuildFile", "web", "a.dll".
        /// </summary>
        private string DeltaError_GetFileUrl(string filename)
        {
            if (filename.Length == 0)
                return "";

            string url = m_cdnPath;
            Path.AddSlash(ref url);
            url += "BuildFile";

            if (m_subDirectory.Length != 0)
            {
                Path.AddSlash(ref url);
                url += m_subDirectory;
            }
            Path.AddSlash(ref url);
            url += filename;

            return url;
        }

        /// <summary>
        /// Fills only the caller's ref arguments. The stored m_cdnPath and m_encodingKey stay
        /// unchanged until SetCDN and SetKey are called.
        /// </summary>
        public override UpdateServerResult GetCDN( string productName, ref string cdnPath, ref string encodingKey, ref int delayTime)
        {
            return MakeCDNPath( ref cdnPath, ref encodingKey, productName, ref delayTime );
        }

        public override void SetCDN(string cdnPath)
        {
            m_cdnPath = cdnPath;
        }

        public override string GetKey()
        {
            return m_encodingKey;
        }

        public override void SetKey(string encodingKey)
        {
            m_encodingKey = encodingKey;
        }

        /// <summary>
        /// Narrows GetUrlDownload's result to three outcomes: OK_Delay and OK pass through, and
        /// anything else becomes Error_Unknown_Update_Server after being logged. A Not_Set from a
        /// thrown request also ends up as Error_Unknown_Update_Server.
        /// </summary>
        private UpdateServerResult MakeCDNPath(ref string cdnPath, ref string encodingKey, string productName, ref int delayTime)
        {
			// 패킹 형태의 경로를 만든다.
			UpdateLog.WriteLog( "DEBUG: in ProtocolTCP.MakeCDNPath(). Make tcp path", productName );

			string urlServer = string.Empty;
			urlServer = GetRegServerPath();

			UpdateServerResult result = GetUrlDownload( urlServer, productName, ref cdnPath, ref encodingKey, ref delayTime );
			if ( result == UpdateServerResult.OK_Delay )
				return UpdateServerResult.OK_Delay;

			if ( result != UpdateServerResult.OK )
			{
				UpdateLog.WriteLog( "DEBUG: in ProtocolTCP.MakeCDNPath(). Ret val of GetUrlDownload() ==", result );
				return UpdateServerResult.Error_Unknown_Update_Server;
			}
			return UpdateServerResult.OK;
        }

        /// <summary>
        /// Gathers the request fields before opening the connection: the ErrCode left in the shared
        /// registry key by an earlier failed key request, the pid key from the product's registry
        /// subkey, and an identifier made of the unique ID and IP joined by ";".
        /// </summary>
        private UpdateServerResult GetUrlDownload(string urlServer, string product, ref string cdnPath, ref string encodingKey, ref int delayTime)
        {
            if (urlServer.Length == 0)
                return UpdateServerResult.Error_Unknown_Update_Server;

            if (product.Length == 0)
                product = DEFAULT_SERVER_PARAM_PRODUCT;

            string lastUpdate = string.Empty;
            string productVersion = string.Empty;
            string pidKey = string.Empty;
            string errCode = string.Empty;

            bool isForceUpdate;

            RegistryKey key = Registry.LocalMachine.OpenSubKey( "Software\\Talretec\\Shared\\TalretecUpdate" );
            if( key != null )
            {
                if( key.GetValue( "ErrCode" ) != null )
                    errCode = key.GetValue( "ErrCode" ).ToString();
            }

            GetServerParameter(ref product, out lastUpdate, out productVersion, out pidKey);

            if ( !TCPService.OpenServer( urlServer, PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            string uniqueID = SystemInfo.GetUniqueID();
            string ip 		= SystemInfo.GetIP();

            // The default product has no pid key of its own here, so the key cached from an
            // earlier GetServerParameter call for Constants.TalretecUtils_RegName is sent instead.
            if( product == DEFAULT_SERVER_PARAM_PRODUCT )
                pidKey = DEFAULT_SERVER_PARAM_PIDKEY;

            UpdateServerResult handling = UpdateServerResult.Not_Set;
            try
            {
                handling = TCPService.GetDownloadKeyAndURL( uniqueID + ";" + ip, product, pidKey, errCode, false, out cdnPath, out encodingKey, out delayTime, 10, out isForceUpdate );
                // The force-update flag is published through a static field on UpdateMain so that
                // other parts of the updater see the server's decision.
                UpdateMain.m_IsForceUpdate = isForceUpdate;   
            }
            catch
            {
                TCPService.Close();
                return handling;
            }

            TCPService.Close();

            return handling;
        }

        /// <summary>
        /// OK and OK_Delay both come back as OK, so the caller tells a delay apart only through
        /// delayTime. Other server results are returned unchanged after closing, and an exception
        /// becomes Error_Unknown_Update_Server.
        /// </summary>
        public override UpdateServerResult GetServerProductVersion(string urlServer, string product, ref string project, ref string delta, ref int delayTime)
        {
			UpdateServerResult Result = UpdateServerResult.Not_Set;

			if ( urlServer.Length == 0 )
                return UpdateServerResult.Error_Unknown_Update_Server;

            if ( product.Length == 0 )
                product = DEFAULT_SERVER_PARAM_PRODUCT;

            string lastUpdate;
            string productVersion;
            string pidKey;

            GetServerParameter(ref product, out lastUpdate, out productVersion, out pidKey);

            if ( !TCPService.OpenServer( urlServer, PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            string uniqueID = SystemInfo.GetUniqueID();
            string ip = SystemInfo.GetIP();

            try
            {
				Result = TCPService.GetProductVersion( uniqueID + ";" + ip, product, pidKey, false, out project, out delta, out delayTime, 10 );
                switch ( Result )
				{
					case UpdateServerResult.OK:
					case UpdateServerResult.OK_Delay:
						{
							break;
						}
					default:
						{
							TCPService.Close();
                            return Result;
						}
				}
            }
            catch
            {
                TCPService.Close();
                return UpdateServerResult.Error_Unknown_Update_Server;
            }

            TCPService.Close();
            return UpdateServerResult.OK;
        }

		/// <summary>
		/// Follows the same result rules as GetServerProductVersion. In addition, four specific
		/// failures are recorded as a string in the shared registry value "ErrCode", which
		/// GetUrlDownload sends with its next request.
		/// </summary>
		public override UpdateServerResult GetServerProductUrl_Key_Version(string urlServer, string product, ref string project, ref string delta, ref string encodingKey, ref string cdnPath, ref int delayTime)
        {
			UpdateServerResult Handling = UpdateServerResult.Not_Set;
            if ( urlServer.Length == 0 )
                return UpdateServerResult.Error_Unknown_Update_Server;

            if ( product.Length == 0 )
                product = DEFAULT_SERVER_PARAM_PRODUCT;

            string lastUpdate;
            string productVersion;
            string pidKey;

            GetServerParameter(ref product, out lastUpdate, out productVersion, out pidKey);

            if ( !TCPService.OpenServer( urlServer, PORT ) )
                return UpdateServerResult.Error_Unknown_Update_Server;

            string uniqueID = SystemInfo.GetUniqueID();
            string ip = SystemInfo.GetIP();

            try
            {
				Handling = TCPService.GetProductUrl_Key_Version( uniqueID + ";" + ip, product, pidKey, false, out project, out delta, out encodingKey, out cdnPath, out delayTime, 10 );
				switch ( Handling )
				{
					case UpdateServerResult.OK:
					case UpdateServerResult.OK_Delay:
						{
							break;
						}
					default:
						{
							// RegistryKey.ToString yields the full key name including the
							// HKEY_LOCAL_MACHINE root. That is the form Registry.SetValue takes,
							// which is why the key's name, not the key object, is passed below. If
							// the key does not exist, no error code is recorded.
							RegistryKey key = Registry.LocalMachine.OpenSubKey( "Software\\Talretec\\Shared\\TalretecUpdate" );
							switch ( Handling )
							{
								case UpdateServerResult.Error_Send_Packet:
									{
										if( key != null )
										    Registry.SetValue( key.ToString(), "ErrCode", "Error_Send_Packet", RegistryValueKind.String );
										break;
									}
								case UpdateServerResult.Error_Bad_Serial:
									{
										if( key != null )
										    Registry.SetValue( key.ToString(), "ErrCode", "Error_Bad_Serial", RegistryValueKind.String );
										break;
									}
								case UpdateServerResult.Error_Bad_Serial_OR_Key:
									{
										if( key != null )
											Registry.SetValue( key.ToString(), "ErrCode", "Error_Bad_Serial_OR_Key", RegistryValueKind.String );
										break;
									}
								case UpdateServerResult.Error_User_Full:
									{
										if( key != null )
											Registry.SetValue( key.ToString(), "ErrCode", "Error_User_Full", RegistryValueKind.String );
										break;
									}
							}
							TCPService.Close();
							return Handling;
						}
				}
            }
            catch ( Exception ex )
            {
                ex.ToString();
                ex.StackTrace.ToString();
                TCPService.Close();
                return UpdateServerResult.Error_Unknown_Update_Server;
            }

            TCPService.Close();
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Reads two registry locations: the update root for LastUpdate, then the product subkey
        /// for ProductVersion and Pidkey. Each missing key or value leaves its output null.
        /// </summary>
        private void GetServerParameter( ref string product, out string lastUpdate, out string productVersion, out string pidKey )
        {
            RegistryKey hKeyUpdate = null;
            lastUpdate = null;
            productVersion = null;
            pidKey = null;

            RegistryConfig.OpenUpdateHKLM( ref hKeyUpdate );
            if ( hKeyUpdate != null )
            {
                object objKey = hKeyUpdate.GetValue( REG_KEY_LASTUPDATE );
                if ( objKey != null )
                    lastUpdate = objKey.ToString();

                hKeyUpdate.Close();
            }

            RegistryConfig.OpenUpdateHKLM( ref hKeyUpdate, product );
            if ( hKeyUpdate != null )
            {
                object objKey = hKeyUpdate.GetValue( REG_KEY_PRODUCTVERSION );
                if ( objKey != null )
                    productVersion = objKey.ToString();

                objKey = hKeyUpdate.GetValue( REG_KEY_PIDKEY );
                if ( objKey != null )
                    pidKey = objKey.ToString();

                hKeyUpdate.Close();
            }

            // The cache is overwritten on every call for this product, even with null when the
            // product has no Pidkey value.
            if( product == Constants.TalretecUtils_RegName )
                DEFAULT_SERVER_PARAM_PIDKEY = pidKey;
        }

        /// <summary>
        /// Returns an empty string when the subkey or value is missing; GetUrlDownload and the
        /// other request methods treat an empty server path as Error_Unknown_Update_Server.
        /// </summary>
        public override string GetRegServerPath()
        {
			string Result = "";
			RegistryKey	hKeyUpdate = null;
			RegistryConfig.OpenUpdateHKLM( ref hKeyUpdate, REGISTRY_SUBKEY );
			if ( hKeyUpdate != null )
			{
				object objKey = hKeyUpdate.GetValue( _RegistryProtocol.Key.Path.ToString() );
				if ( objKey != null )
					Result = objKey.ToString();

				hKeyUpdate.Close();
			}

			return Result;
        }

        public override void SetSubDirectory( string subDirectory )
        {
            m_subDirectory = subDirectory;
        }

        public override void SetMainProject( string project )
        {
           
        }

        /// <summary>
        /// Requests the CDN data for the product name "DigitalSignature" and reads the returned
        /// path as a list of ";"-separated signer fields. For example, "O=A;CN=B" adds "O=A" to the
        /// O list and "CN=B" to the CN list, and an entry containing both markers goes into both
        /// lists.
        /// </summary>
        public override UpdateServerResult SetDigitalSignValue()
        {
            string cdnPath = string.Empty;
            string encodingKey = string.Empty;
            int delayTime = 0;

            UpdateServerResult handling = GetCDN( "DigitalSignature", ref cdnPath ,ref encodingKey, ref delayTime );

            // The split is attempted whatever GetCDN returned. A path with no ";" turns even an OK
            // result into Error_Invalid_Digital_Signature.
            if ( cdnPath.Contains( ";" ) )
            {
                string[] splited = cdnPath.Split( ';' );

                if ( splited.Length == 0 )
                    return UpdateServerResult.Error_Invalid_Digital_Signature;

                // Entries are appended and the lists are never cleared in this class, so each
                // successful call adds to what earlier calls stored.
                foreach( var i in splited )
                {
                    if ( i.Contains( "O=" ) )
                        m_SIGNATURE_O.Add( i );

                    if ( i.Contains( "CN=" ) )
                        m_SIGNATURE_CN.Add( i );
                }
            }
            else
            {
                handling = UpdateServerResult.Error_Invalid_Digital_Signature;
            }

            return handling;
        }

        /// <summary>
        /// Returns an empty string when no O entry has been parsed, so callers need not check the
        /// list first.
        /// </summary>
        public override string GetDigitalSign_O_First()
        {
            if ( m_SIGNATURE_O == null )
                return string.Empty;
            if ( m_SIGNATURE_O.Count == 0 )
                return string.Empty;

            return m_SIGNATURE_O.First();
        }

        public override string GetDigitalSign_CN_First()
        {
            if ( m_SIGNATURE_CN == null )
                return string.Empty;
            if ( m_SIGNATURE_CN.Count == 0 )
                return string.Empty;

            return m_SIGNATURE_CN.First();
        }


        /// <summary>
        /// Returns the field's list object itself, so changes a caller makes affect the lists later
        /// passed to DownloadEx.
        /// </summary>
        public override List<string> GetDigitalSign_O()
        {
            return m_SIGNATURE_O;
        }

        public override List<string> GetDigitalSign_CN()
        {
            return m_SIGNATURE_CN;
        }

        public override string GetCdnPath()
        {
            return m_cdnPath;
        }
    }
}
