/*
 * Exposes a COM-visible Yandex.Disk entry point that signs in through the OAuth helper and shares
 * one Token with the current-folder and file-transfer objects. Open returns at once when already
 * open; otherwise it runs authorization, copies the returned token fields into Token, saves them
 * and refreshes the current folder. Close deletes the token and refreshes the same folder. The
 * transfer object is built on first request and reused.
 */
using System;
using System.Runtime.InteropServices;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// Yandex.Disk 연결: holds the token, strings, current folder and file transfer, and signs in
    /// through Talretec.OAuth; the token is kept in the registry (Token).
    /// </summary>
    [ComVisible(true)]
    [ProgId("Talretec.YandexDisk.Main")]
    [ComSourceInterfaces(typeof(ITalretecYandexDiskMain))]
    public class YandexDiskMain : ITalretecYandexDiskMain
    {
        #region OAuthClient
        /// <summary>
        /// Handed to the OAuth helper in Open, which reads its three keys through GetPrimary,
        /// GetSecondary and GetLow.
        /// </summary>
        [ComVisible(false)]
        private class YandexOAuthClient : Talretec.OAuth.ITalretecOAuthClient
        {
            private const string clientId = "YOUR_APP_KEY";
            private const string clientSecret = "YOUR_APP_SECRET";
            private const string low = "YOUR_LOW_KEY";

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
        }
        #endregion

        #region Member Variable
        private Token token;
        private YandexDiskCurrent current;
        private FileTransfer fileTransfer;
        #endregion

        #region Constructor
        /// <summary>
        /// Init runs before YandexDiskCurrent is built, so the folder object starts with an
        /// initialised token.
        /// </summary>
        public YandexDiskMain()
        {
            token = new Token();
            token.Init();
            current = new YandexDiskCurrent(token);
        }
        #endregion

        #region ITalretecYandexDiskMain Members
        public bool Open()
        {
            if (IsOpen())
            {
                return true;
            }

            using (Talretec.OAuth.OAuthMain oauth = new Talretec.OAuth.OAuthMain())
            {
                oauth.SetService("Yandex");
                oauth.SetClient(new YandexOAuthClient());
                // When authorization fails, false is returned and the token is left untouched.
                if (oauth.RunAuthorization() == false)
                {
                    return false;
                }

                Talretec.OAuth.ITokenInfo tokenInfo = oauth.GetToken();
                token.AccessToken = tokenInfo.AccessToken;
                token.RefreshToken = tokenInfo.RefreshToken;
                token.TokenType = tokenInfo.TokenType;
                token.ExpiresInSeconds = tokenInfo.ExpiresInSeconds;
                // Saved only after all four fields are assigned, so the stored token is never
                // partly updated.
                token.SetToken();
            }
            current.Refresh();
            return true;
        }

        public void Close()
        {
            token.DeleteToken();
            current.Refresh();
        }

        public bool IsOpen()
        {
            // UpdateToken runs before the check; any non-empty access token counts as open, with
            // no expiry test here.
            token.UpdateToken();
            return !string.IsNullOrEmpty(token.AccessToken);
        }

        public ITalretecYandexDiskCurrent GetCurrent()
        {
            return current;
        }

        /// <summary>
        /// The strings (WPF resources) serve only the transfer dialog, so they are loaded with it.
        /// </summary>
        public ITalretecYandexDiskFileTransfer GetFileTransfer()
        {
            // Built once and cached, so later calls return the same transfer object.
            if (fileTransfer == null)
            {
                StringManager stringManager = new StringManager();
                // the strings this assembly ships (Resources/YandexDisk.Strings.en-US.xaml)
                stringManager.InitCulture("en-US");
                fileTransfer = new FileTransfer(token, stringManager);
            }
            return fileTransfer;
        }
        #endregion
    }
}
