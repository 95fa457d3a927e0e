/*
 * Exposes a COM object that signs the user into Dropbox, keeps the access token, and hands callers
 * a shared DropboxClient plus current-folder and file-transfer helpers. The token lives in two
 * places: a process settings value used as a cache, and a per-user registry key holding Stamp (a
 * file time), Token (the token encrypted with the Stamp text as password) and Hash (hex MD5 of the
 * Token bytes). Open takes the token from GetAccessToken, falls back to the interactive OAuth flow
 * in CreateAccessToken, builds the client and stores the token through SetAccessToken. IsOpen
 * polls the registry Stamp through UpdateAccessToken, at most every 5 seconds, so another process
 * writing or deleting the key makes this instance rebuild or drop its client.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using Dropbox.Api;
using Talretec.YandexDisk;

namespace Talretec.Vfs.DropboxWrap
{
	/// <summary>
	/// Registered for COM under this ProgId and GUID, with ITalretecDropboxMain as the event source
	/// interface.
	/// </summary>
	[ComVisible(true)]
	[ProgId("Talretec.Dropbox.Main")]
	[Guid("889F2F10-7F9A-41F1-8D1C-65FAD3F69C09")]
	[ComSourceInterfaces(typeof(ITalretecDropboxMain))]

	public class DropboxMain : ITalretecDropboxMain, ITalretecDropboxCertify, IDisposable
	{
		const string appKey =	"YOUR_APP_KEY";
		const string appSecret = "YOUR_APP_SECRET";
		/// <summary>
		/// Read only by getLow, which drops the first character and base64-decodes the rest.
		/// </summary>
		const string low = "YOUR_LOW_KEY";

		private Talretec.OAuth.ITalretecOAuth talretecOAuth = null;
		private Current current = new Current();
		private Token token;
		private FileTransfer fileTranfer = null;
		private string lastErrorMessage;
        /// <summary>
        /// Stamp of the registry entry this instance last loaded or wrote; 0 means it holds none.
        /// UpdateAccessToken compares it with the registry Stamp to notice writes from elsewhere.
        /// </summary>
        private long accessTokenStamp = 0;
        /// <summary>
        /// Time of the last registry check; it throttles UpdateAccessToken to one registry read per
        /// 5 seconds.
        /// </summary>
        private DateTime lastUpdateStamp;
		/// <summary>
		/// Static, so every instance in the process shares one client; Open, OpenUpdateState,
		/// UpdateAccessToken and Dispose on any instance replace or clear it for all of them.
		/// </summary>
		internal static DropboxClient dropboxClient;
        private bool disposed = false;
		/// <summary>
		/// Holds the string given to SetValidProduct until Approve stores it as the access token.
		/// </summary>
		private object validProductInfo;

		#region OAuthClient
		[ComVisible(false)]
		private class DropboxOAuthClient : Talretec.OAuth.ITalretecOAuthClient
		{
			private const string clientId = "YOUR_APP_KEY";
			private const string clientSecret = "YOUR_APP_SECRET";
			private const string low = "YOUR_LOW_KEY";

			#region ITalretecOAuthClient Members

			public string GetPrimary()
			{
				return clientId;
			}

			public string GetSecondary()
			{
				return clientSecret;
			}

			public string GetLow()
			{
				return low;
			}
			#endregion
		}
		#endregion

		public DropboxMain()
		{
            token = new Token("Dropbox");
			token.Init();
            fileTranfer = new FileTransfer(this);

			// Clears the cached token so the first GetAccessToken reads the registry rather than a
			// value left by an earlier instance in this process.
			Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken = null;

			AppDomain domain = AppDomain.CurrentDomain;
        }

		// Implement IDisposable
		public void Dispose() 
		{
			Dispose(true);
		}

		/// <summary>
		/// Runs once, guarded by disposed. It releases the file transfer, disposes the shared
		/// client and resets the parent window handle to 0, but leaves the registry alone, so the
		/// stored token survives unless Close removed it first.
		/// </summary>
		private void Dispose(bool disposing)  
		{ 
			if (disposed)
			{
				return;
			}
			
			if (disposing)
			{
				// クラスの内部で使用している IDisposable な参照を開放する
				talretecOAuth = null;

				this.current = null;
				this.token = null;
				if (this.fileTranfer != null)
				{
					this.fileTranfer.Dispose();
					this.fileTranfer = null;
				}
				if (DropboxMain.dropboxClient != null)
				{
                    DropboxMain.dropboxClient.Dispose();
					DropboxMain.dropboxClient = null;
				}
				Util.SetWin32Handle(0);
			}
			disposed = true;
		}

		private void UnregisterEvent() 
		{
		}

		#region ITalretecDropboxMain Members

		/// <summary>
		/// Returns true at once if a client exists. A failure to construct the client returns false
		/// with the message kept. A failed account call only records the message; the token is
		/// still stored and true returned.
		/// </summary>
		public bool Open()
		{
			lastErrorMessage = "";

			if (IsOpen())
			{
				return true;
			}

			string accessToken = GetAccessToken();
			if (string.IsNullOrEmpty(accessToken))
			{
				accessToken = CreateAccessToken();
			}

			// Cleared first so a failed construction leaves IsOpen reporting false.
			dropboxClient = null;
			if (!String.IsNullOrEmpty(accessToken))
			{
                try
                {
                    dropboxClient = new DropboxClient(accessToken);
                }
                catch (Exception e)
                {
                    lastErrorMessage = e.Message;
                    return false;
                }

                try
                {
                    // Wait wraps service errors in an AggregateException, so the inner exception's
                    // message is preferred when present.
                    dropboxClient.Users.GetCurrentAccountAsync().Wait();
                }
                catch (Exception e)
                {
                    if (e.InnerException != null)
                    {
                        lastErrorMessage = e.InnerException.Message;
                    }
                    if (string.IsNullOrEmpty(lastErrorMessage))
                    {
                        lastErrorMessage = e.Message;
                    }
                }
                // Writes a fresh Stamp even when the token came from the registry, so other
                // instances see a changed Stamp and rebuild their client on their next check.
                SetAccessToken(accessToken);
                return true;
            }
			return false;
		}

		/// <summary>
		/// Rebuilds the shared client from the current token with no network call;
		/// UpdateAccessToken calls it after another writer changed the Stamp, and GetAccessToken
		/// then reloads from the registry because the cache was cleared.
		/// </summary>
		private void OpenUpdateState()
		{
			dropboxClient = null;
			if (!string.IsNullOrEmpty(GetAccessToken()))
			{
                try
                {
                    dropboxClient = new DropboxClient(GetAccessToken());
                }
                catch (Exception)
                {
                }
            }
        }

		/// <summary>
		/// Deletes the registry key and the cache before disposing, so the sign-in is gone for
		/// every process that reads the key.
		/// </summary>
		public void Close()
		{
			RemoveAccessToken(true);
			Dispose();
		}

		/// <summary>
		/// talretecOAuth is non-null only while CreateAccessToken is authorizing, so this cancels
		/// that flow and does nothing otherwise.
		/// </summary>
		public void Abort()
		{
			if (talretecOAuth != null)
			{
                talretecOAuth.Abort();
			}
		}

		/// <summary>
		/// Syncs with the registry first, which may drop or rebuild the client, then reports
		/// whether a client exists.
		/// </summary>
		public bool IsOpen() 
		{
			UpdateAccessToken();
			if (dropboxClient == null)
			{
				return false;
			}
			return true;
		}

		public string GetRootURL() 
		{
			return Define.ROOT_URL;
		}
		/// <summary>
		/// Any failure of the account call deletes the stored registry token and cache, but leaves
		/// the client in place.
		/// </summary>
		public string GetAccountEMail() 
		{
			if (dropboxClient == null) {
				return "";
			}

            Dropbox.Api.Users.FullAccount account = null;
            try
            {
                var task = dropboxClient.Users.GetCurrentAccountAsync();

                task.Wait();
                account = task.Result;
            }
            catch (Exception)
            {
                RemoveAccessToken(true);
            }

            if (account != null) {
                return account.Email;
			}
			return "";
		}

		public string GetLastErrorMessage() 
		{
			return lastErrorMessage;
		}

		public void SeParentWin32Handle(long handle) 
		{
			Util.SetWin32Handle(handle);
		}

		/// <summary>
		/// The root "/" is reported present without a call; any other path counts as present only
		/// if its metadata request succeeds.
		/// </summary>
		public bool IsExist(string path) 
		{
			if (string.IsNullOrEmpty(path) || !IsOpen())
			{
				return false;
			}

			string checkPath = Util.ConvertDropboxPath(path);

			if (checkPath == "/")
			{
				return true;
			}

            try
            {
                var task = dropboxClient.Files.GetMetadataAsync(checkPath);

                task.Wait();
                if (task.Result != null)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
		}

		/// <summary>
		/// Accepts productInfo only while the registry lacks a complete Stamp/Token/Hash entry, and
		/// stores it as the access token without checking it against the service.
		/// </summary>
		public bool SetValidProduct(string productInfo)
		{
			lastErrorMessage = "";

			if (IsExistAccessToken()) {
				return false;
			}

			validProductInfo = productInfo;
			return Approve();
		}

		public void ClearValidProduct(string productInfo, string account)
		{
			if (string.IsNullOrEmpty(productInfo))
			{
				return;
			}

			string info = GetAccessToken();

			if (string.IsNullOrEmpty(info))
			{
				return;
			}

			// Closes only when the given string equals the current access token.
			if (info == productInfo)
			{
				Close();
			}
		}

		/// <summary>
		/// The pending value is consumed: it is cleared after storing, so a second call without
		/// SetValidProduct returns false.
		/// </summary>
		private bool Approve()
		{
			if (validProductInfo == null)
			{
				return false;
			}

			string info = validProductInfo as string;
			if (string.IsNullOrEmpty(info))
			{
				return false;
			}

			SetAccessToken(info);
			validProductInfo = null;
			return true;
		}
		#endregion

		/// <summary>
		/// Same checks as Open on a separate client, but any failure returns false and nothing is
		/// stored.
		/// </summary>
		private bool APIPreTest(string accessToken)
		{
            DropboxClient client = null;
            try
            {
                client = new DropboxClient(accessToken);
            }
            catch (Exception e)
            {
                lastErrorMessage = e.Message;
                return false;
            }

            try
            {
                client.Users.GetCurrentAccountAsync().Wait();
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {
                    lastErrorMessage = e.InnerException.Message;
                }
                if (string.IsNullOrEmpty(lastErrorMessage))
                {
                    lastErrorMessage = e.Message;
                }
                return false;
            }
			return true;
		}

		#region IDropboxContainer Members
		public ITalretecDropboxCurrent GetCurrent() 
		{
			return current;
		}

		public ITalretecDropboxFileTransfer GetFileTransfer() 
		{
			return fileTranfer;
		}
		#endregion

		/// <summary>
		/// Example: after a check at 10:00:00, calls before 10:00:05 return at once. A changed
		/// non-zero Stamp clears the cache and rebuilds the client from the registry; an equal
		/// Stamp only refreshes the check time. A missing key, missing Stamp or zero Stamp falls
		/// through to the final block without refreshing the time.
		/// </summary>
		private void UpdateAccessToken()
		{
			DateTime current = System.DateTime.Now;
			DateTime lastStamp = lastUpdateStamp.AddSeconds(5);
			if (current < lastStamp)
			{
				return;
			}

			string viewer = "SOFTWARE\\TALRETEC\\Shared\\Storage\\Dropbox";
			RegistryKey phytree = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(viewer, false);

			if (phytree != null)
			{
				long currentStamp = 0;
				string stamp = phytree.GetValue("Stamp", null) as string;
				if (!string.IsNullOrEmpty(stamp))
				{
					// long.Parse throws if the Stamp value is not a number.
					currentStamp = long.Parse(stamp);

					if (accessTokenStamp != currentStamp)
					{
						if (currentStamp != 0)
						{
							RemoveAccessToken(false);
							OpenUpdateState();
							lastUpdateStamp = System.DateTime.Now;
							return;
						}
					}
					else
					{
						lastUpdateStamp = System.DateTime.Now;
						return;
					}
				}
			}

			// The stored token is gone: drop only what this instance had opened, and keep the
			// instance usable, so a later Open can sign in again.
			if (accessTokenStamp != 0)
			{
				RemoveAccessToken(false);
				dropboxClient = null;
			}
		}

		[ComVisible(false)]
		private string CreateAccessToken()
		{
			if (talretecOAuth == null)
			{
				talretecOAuth = new Talretec.OAuth.OAuthMain();
			}

			talretecOAuth.SetService("Dropbox");
			// This local shadows the static dropboxClient field.
			DropboxOAuthClient dropboxClient = new DropboxOAuthClient();
			talretecOAuth.SetClient(dropboxClient);
			bool isSucceed = talretecOAuth.RunAuthorization();
			if (isSucceed)
			{
				Talretec.OAuth.ITokenInfo tokenInfo = talretecOAuth.GetToken();
				token.AccessToken = tokenInfo.AccessToken;
				token.RefreshToken = tokenInfo.RefreshToken;
				token.TokenType = tokenInfo.TokenType;
				token.ExpiresInSeconds = tokenInfo.ExpiresInSeconds;

				talretecOAuth = null;
				return token.AccessToken;
			}
			talretecOAuth = null;
			return null;
		}

		/// <summary>
		/// The Stamp is the current local time as a file time; its decimal text is also the
		/// encryption password, so Token can only be decrypted with its matching Stamp.
		/// </summary>
		private void SetAccessToken(string accessToken)
		{
			if (string.IsNullOrEmpty(accessToken))
			{
				return;
			}

            // Cleared first so that if the key cannot be opened or created, the instance holds no
            // token.
            accessTokenStamp = 0;
			Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken = null;

			string viewer = "SOFTWARE\\TALRETEC\\Shared\\Storage\\Dropbox";
			RegistryKey phytree = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(viewer, true);
			if (phytree == null)
			{
				phytree = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(viewer);
			}
			if (phytree == null)
			{
				return;
			}
            long stamp = System.DateTime.Now.ToFileTime();
            phytree.SetValue("Stamp", stamp.ToString(), RegistryValueKind.String);

            byte[] buffer;
            string tokens = Encrypt256(accessToken, stamp.ToString());
            buffer = System.Text.Encoding.UTF8.GetBytes(tokens);
            phytree.SetValue("Token", buffer, RegistryValueKind.Binary);

            // Hash is 32 uppercase hex characters over the stored UTF-8 bytes of the base64
            // ciphertext.
            string hash = GetMD5Hash(buffer);
            phytree.SetValue("Hash", hash, RegistryValueKind.String);
            phytree.Close();

            // Set only after all three values are written.
            accessTokenStamp = stamp; 
            Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken = accessToken;
		}

		/// <summary>
		/// Prefers the cached value. Otherwise decrypts Token with the Stamp text, a missing Stamp
		/// giving the password "0", and accepts the result only when Hash matches, ignoring case;
		/// on a mismatch the cache stays as it was.
		/// </summary>
		private string GetAccessToken()
		{
			if (!string.IsNullOrEmpty(Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken))
			{
				return Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken;
			}

			string viewer = "SOFTWARE\\TALRETEC\\Shared\\Storage\\Dropbox";
			RegistryKey phytree = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(viewer, false);
			if (phytree != null)
			{
				long currentStamp = 0;
				string stamp = phytree.GetValue("Stamp", null) as string;

				if (!String.IsNullOrEmpty(stamp))
				{
					currentStamp = long.Parse(stamp);
				}

				byte[] token;
				string accessToken = "";
				token = phytree.GetValue("Token", null) as byte[];
				if (token != null)
				{
					string tokens = System.Text.Encoding.UTF8.GetString(token);
					accessToken = Decrypt256(tokens, currentStamp.ToString());
				}

				stamp = phytree.GetValue("Hash", null) as string;

				if (!String.IsNullOrEmpty(stamp))
				{
                    string hash = GetMD5Hash(token);

                    if (stamp.Equals(hash, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        accessTokenStamp = currentStamp;
                        Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken = accessToken;
                    }
                }
				phytree.Close();
			}

			// Counts as a registry check, so UpdateAccessToken skips the registry for the next 5
			// seconds.
			lastUpdateStamp = System.DateTime.Now;
			return Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken;
		}

		/// <summary>
		/// Checks only that all three values are present; nothing is decrypted or hashed.
		/// </summary>
		private bool IsExistAccessToken()
		{
			bool isExist = false;

			string viewer = "SOFTWARE\\TALRETEC\\Shared\\Storage\\Dropbox";
			RegistryKey phytree = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(viewer, false);
			if (phytree != null)
			{
				isExist = true;
				if (phytree.GetValue("Stamp", null) == null)
				{
					isExist = false;
				}
				if (isExist && phytree.GetValue("Token", null) == null)
				{
					isExist = false;
				}
				if (isExist && phytree.GetValue("Hash", null) == null)
				{
					isExist = false;
				}
				phytree.Close();
			}
			return isExist;
		}

		/// <summary>
		/// Always clears the cache and stamp; with true it also deletes the whole Dropbox subkey,
		/// opening the parent for writing because a key cannot delete itself.
		/// </summary>
		private void RemoveAccessToken(bool removeRegistry)
		{
			accessTokenStamp = 0;
			Talretec.Vfs.DropboxWrap.Properties.Settings.Default.AccessToken = null;

			if (removeRegistry == true)
			{
				string viewer = "SOFTWARE\\TALRETEC\\Shared\\Storage";
				RegistryKey phytree = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(viewer, true);
				if (phytree != null)
				{
					// Opened first so the delete is attempted only when the subkey exists.
					RegistryKey subTree = phytree.OpenSubKey("Dropbox");
					if (subTree != null)
					{
						subTree.Close();
						phytree.DeleteSubKey("Dropbox");
                    }
					phytree.Close();
				}
			}
		}

        private string GetMD5Hash(byte[] buffer)
        {
            // MD5 value
            MD5 md5 = new MD5CryptoServiceProvider();

            byte[] result = md5.ComputeHash(buffer);

            // convert the chechsum to a string for display
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes two uppercase hex digits, e.g. 0x0A gives "0A".
                sb.Append(result[i].ToString("X2"));
            }
            return sb.ToString();
        }

		private string getLow()
		{
			if (String.IsNullOrEmpty(low))
			{
				return "";
			}

			// The first character is skipped before base64 decoding.
			byte[] data = System.Convert.FromBase64String(low.Substring(1));
			string decodedString = System.Text.Encoding.ASCII.GetString(data);
			int p = decodedString.IndexOf(".");
			// Returns the text after the first '.'; with no '.', IndexOf gives -1 and the whole
			// decoded string is returned.
			return decodedString.Substring(p+1);
		}
		[ComVisible(false)]
		private string Encrypt256(string InputText) 
		{
			return Encrypt256(InputText, getLow());
		}
		[ComVisible(false)]
		private string Encrypt256(string InputText, string key) 
		{
			// RijndaelManagedオブジェクトを作成
			RijndaelManaged RijndaelCipher = new RijndaelManaged();

			// パスワードから共有キーと初期化ベクタを作成
			byte[] PlainText = System.Text.Encoding.Unicode.GetBytes(InputText);
			// The salt is the ASCII digits of the key's length, e.g. an 18-character stamp gives
			// salt "18".
			byte[] Salt = System.Text.Encoding.ASCII.GetBytes(key.Length.ToString());
			PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);

			// 暗号化オブジェクトの作成
			ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));

            MemoryStream memoryStream = null;
            MemoryStream outputStream = null;

            String EncryptedData = String.Empty;
            try
            {
                //  メモリストリームの作成
                memoryStream = new MemoryStream();
                // outputStream keeps a reference for ToArray after memoryStream is nulled.
                outputStream = memoryStream;
                using (CryptoStream cryptoStream = new CryptoStream(
                                                            memoryStream,
                                                            Encryptor,
                                                            CryptoStreamMode.Write))
                {
                    // The CryptoStream now owns the stream and disposes it; the finally block only
                    // disposes it if the CryptoStream was never created.
                    memoryStream = null;

                    // 暗号化データの書き出しと終了
                    cryptoStream.Write(PlainText, 0, PlainText.Length);
                    // Writes the final padded block; without it the last block is missing from the
                    // output.
                    cryptoStream.FlushFinalBlock();

                    // 暗号化されたデータを Base64 形式の文字列に変換
                    EncryptedData = System.Convert.ToBase64String(outputStream.ToArray());
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }
			return EncryptedData;
		}

        [ComVisible(false)]
		private string Decrypt256(string InputText) 
		{
			return Decrypt256(InputText, getLow());
		}

		[ComVisible(false)]
		private string Decrypt256(string InputText, string key) 
		{
			// RijndaelManagedオブジェクトを作成
			RijndaelManaged RijndaelCipher = new RijndaelManaged();

			// パスワードから共有キーと初期化ベクタを作成
			byte[] EncryptedData = System.Convert.FromBase64String(InputText);
			// Must match Encrypt256's salt rule, or a different key and IV are derived.
			byte[] Salt = System.Text.Encoding.ASCII.GetBytes(key.Length.ToString());
			PasswordDeriveBytes SecretKey = new PasswordDeriveBytes(key, Salt);

			// 復号化オブジェクトの作成
			ICryptoTransform Decryptor = RijndaelCipher.CreateDecryptor(SecretKey.GetBytes(32), SecretKey.GetBytes(16));
			MemoryStream memoryStream = new MemoryStream(EncryptedData);

            String DecryptedData = String.Empty;
            try
            {
                memoryStream = new MemoryStream(EncryptedData);
                using (CryptoStream cryptoStream = new CryptoStream(
                                                            memoryStream,
                                                            Decryptor,
                                                            CryptoStreamMode.Read))
                {
                    memoryStream = null;

                    // Padding only adds bytes, so the ciphertext length is enough room for the
                    // plaintext.
                    byte[] PlainText = new byte[EncryptedData.Length];

                    int DecryptedCount = cryptoStream.Read(PlainText, 0, PlainText.Length);
                    // Decoded as UTF-16 to match the Unicode encoding used in Encrypt256.
                    DecryptedData = System.Text.Encoding.Unicode.GetString(PlainText, 0, DecryptedCount);
                }
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Dispose();
                    memoryStream = null;
                }
            }
            return DecryptedData;
		}
    }
}
