using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BrineVo;
using Microsoft.Win32;
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using Image = Talretec.Controls.Image;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Sign-in to the office cloud drive ("space"). The session itself is kept by the native
    /// drive utility (NetfficeUtilProxy); this class checks the network, asks the utility to
    /// create or end the session and shows the account in the UI.
    /// </summary>
    public static class NetfficeUtil
    {
        /// <summary>
        /// Per-user account store of the signed-in drive account (values OTT and Sid).
        /// </summary>
        public const string AccountsRegistryPath = @"SOFTWARE\TALRETEC\Shared\DramezaDocs\Accounts";

        /// <summary>
        /// Signs in to the drive unless a session exists. The internet is checked first (with a
        /// progress dialog and a warning when showMessage); in offline mode nothing is tried.
        /// </summary>
        public static bool Login(Engine engine, bool showMessage)
        {
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (!util.InitProtocolModule())
                {
                    return false;
                }

                if (util.FindSessionByNetfficeDriveUrl())
                {
                    return true;
                }

                EnableWebState state = HelpUtil.CheckEnableWeb(engine, engine.PathManager.NetfficeServerUrl, "IDS_InternetCheck", "IDS_AppName", showMessage);
                if (state != EnableWebState.Success)
                {
                    if (state == EnableWebState.Fail && showMessage)
                    {
                        engine.Framework.WarningMessageUsingKey("IDS_InternetCheckFail", "IDS_AppName");
                    }

                    return false;
                }

                util.InitNetfficeSession(true);
                bool signedIn = util.CreateSession() && util.FindSessionByNetfficeDriveUrl();
                if (!signedIn)
                {
                    util.AbortCreateSession();
                    if (showMessage)
                    {
                        engine.Framework.WarningMessageUsingKey("IDS_NetfficeLoginFail", "IDS_AppName");
                    }

                    return false;
                }

                engine.Framework.Update();
                return true;
            }
        }

        /// <summary>
        /// Ends the drive session and refreshes the UI.
        /// </summary>
        public static void Logout(Engine engine)
        {
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (util.InitProtocolModule())
                {
                    util.NetfficeLogout();
                }
            }

            FrameWindow frame = engine.FrameSite != null ? engine.FrameSite.CurrentFrame : null;
            if (frame != null)
            {
                frame.CloseNotification();
            }

            engine.Framework.Update();
        }

        /// <summary>
        /// Whether the drive's entries are shown: not when online services are turned off.
        /// </summary>
        public static bool IsVisibleDramezaSpace(Framework framework)
        {
            return framework != null && !framework.IsOption("DisableOnlineService");
        }

        /// <summary>
        /// Releases the lock the drive holds on a document opened from it.
        /// </summary>
        public static void FileUnlock(Engine engine, string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            engine.VfsManager.UnLockFile(filePath);
        }

        /// <summary>
        /// True while the drive session is valid.
        /// </summary>
        public static bool IsSessionValid()
        {
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                return util.InitProtocolModule() && util.IsSessionValid() != 0;
            }
        }

        /// <summary>
        /// The one-time token of the signed-in account; empty without a session.
        /// </summary>
        public static string GetOTT()
        {
            return IsSessionValid() ? ReadAccountValue("OTT") : string.Empty;
        }

        /// <summary>
        /// The account id (Sid) of the signed-in account; empty without a session.
        /// </summary>
        public static string GetAccountSid()
        {
            return IsSessionValid() ? ReadAccountValue("Sid") : string.Empty;
        }

        /// <summary>
        /// The account kind shown after the account name: IDS_NetfficeAccountPremium for an
        /// account the product certification confirms, else IDS_NetfficeAccountFree.
        /// </summary>
        public static string GetAccountTypeString(Engine engine)
        {
            using (TalretecCertificationProxy certification = new TalretecCertificationProxy())
            {
                bool premium = certification.CheckProductID() == TalretecCertificationProxy.CertifyProductType.CERTIFI_PRODUCT_NETFFICE_VALID;
                return engine.StringManager.GetString(premium ? "IDS_NetfficeAccountPremium" : "IDS_NetfficeAccountFree", false);
            }
        }

        /// <summary>
        /// A round avatar of avatarSize with the initial of the signed-in account's name; null
        /// without a session or name.
        /// </summary>
        public static Image GetAvatarImage(Engine engine, Size avatarSize)
        {
            string name;
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (!util.InitProtocolModule() || !util.FindSessionByNetfficeDriveUrl())
                {
                    return null;
                }

                name = util.GetAccountName();
            }

            if (string.IsNullOrWhiteSpace(name) || avatarSize.Width < 1 || avatarSize.Height < 1)
            {
                return null;
            }

            string initial = StringInfo.GetNextTextElement(name.Trim(), 0).ToUpper(CultureInfo.CurrentCulture);
            double diameter = Math.Min(avatarSize.Width, avatarSize.Height);
            Point center = new Point(avatarSize.Width / 2, avatarSize.Height / 2);

            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawEllipse(SystemColors.HighlightBrush, null, center, diameter / 2, diameter / 2);
                FormattedText text = new FormattedText(initial, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface(SystemFonts.MessageFontFamily, FontStyles.Normal, FontWeights.SemiBold, FontStretches.Normal),
                    diameter / 2, SystemColors.HighlightTextBrush, 1.0);
                context.DrawText(text, new Point(center.X - text.Width / 2, center.Y - text.Height / 2));
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(avatarSize.Width), (int)Math.Ceiling(avatarSize.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            bitmap.Freeze();
            return new Image(engine, bitmap);
        }

        /// <summary>
        /// Shows on the current frame's notice bar which drive account documents go to
        /// (IDS_NetfficeSignedInNotice, {0} = account name); without a session the notice goes.
        /// </summary>
        public static void SetNotification(Engine engine)
        {
            FrameWindow frame = engine.FrameSite != null ? engine.FrameSite.CurrentFrame : null;
            if (frame == null)
            {
                return;
            }

            string accountName = null;
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (util.InitProtocolModule() && util.FindSessionByNetfficeDriveUrl())
                {
                    accountName = util.GetAccountName();
                }
            }

            string format = engine.StringManager.GetFormatString("IDS_NetfficeSignedInNotice");
            if (string.IsNullOrEmpty(accountName) || string.IsNullOrEmpty(format))
            {
                frame.CloseNotification();
                return;
            }

            frame.ShowNotification(string.Format(format, accountName), NotificationPanel.NotificationType.Default);
        }

        /// <summary>
        /// A value of the account store as text; a binary value as hexadecimal.
        /// </summary>
        private static string ReadAccountValue(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(AccountsRegistryPath, false))
            {
                object value = key == null ? null : key.GetValue(name, null);
                byte[] bytes = value as byte[];
                if (bytes != null)
                {
                    return BitConverter.ToString(bytes).Replace("-", string.Empty);
                }

                return value != null ? value.ToString() : string.Empty;
            }
        }
    }
}
