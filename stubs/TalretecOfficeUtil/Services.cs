// Stand-in for the native service objects of the office utility engine (TalretecOfficeUtil) that
// the BrineVo proxies call member functions on: thesaurus, font list, foreign words, locale,
// value parsing, and the certification, licence, cloud-drive and translator sign-in services.
// Certification and licence checks always refuse; the translator has no server here; cloud-drive
// sessions go to the storage service's plug-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using N = TalretecOfficeUtil.Natives;

namespace TalretecOfficeUtil
{
    public unsafe struct DicHanThesaurus
    {
        int dicOpen, speller, showMode, showRegTitle, showEqualWord, showConferWord, showLSWord, showEtcWord, showNotEqualWord;

        public static DicHanThesaurus* Create() => N.Alloc<DicHanThesaurus>();
        public static void Delete(DicHanThesaurus* p) => N.delete(p, (uint)sizeof(DicHanThesaurus));
        public int IsDicOpen() => dicOpen;
        public int IsLoadTalretecSpeller() => speller;
        public void DicClose() { dicOpen = 0; }
        public void ReleaseSpeller() { speller = 0; }
        public int GetBShowMode() => showMode;
        public void SetBShowMode(int value) { showMode = value; }
        public int GetBShowRegTitle() => showRegTitle;
        public void SetBShowRegTitle(int value) { showRegTitle = value; }
        public int GetBShowEqualWord() => showEqualWord;
        public void SetBShowEqualWord(int value) { showEqualWord = value; }
        public int GetBShowConferWord() => showConferWord;
        public void SetBShowConferWord(int value) { showConferWord = value; }
        public int GetBShowLSWord() => showLSWord;
        public void SetBShowLSWord(int value) { showLSWord = value; }
        public int GetBShowEtcWord() => showEtcWord;
        public void SetBShowEtcWord(int value) { showEtcWord = value; }
        public int GetBShowNotEqualWord() => showNotEqualWord;
        public void SetBShowNotEqualWord(int value) { showNotEqualWord = value; }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public unsafe struct tagHNCFONTFACE
    {
        public fixed ushort faceName[32];
        public byte lang;
        public byte forceLoad;
    }

    /// <summary>One category: the fonts installed on this machine, read on Init.</summary>
    public unsafe struct TalretecFontManager
    {
        static TalretecFontManager* s_Instance;
        static List<string> s_Fonts = new List<string>();
        /// <summary>The language slots a font face serves; installed fonts are listed as Latin (1).</summary>
        static readonly string[] s_Languages = { "Hangul", "Latin", "Hanja", "Japanese", "Other", "Symbol", "User" };
        int defaultCategoryType, selectedCategoryInvalid;
        ITalretecFontListInfo* listInfo;
        tagHNCFONTFACE current;

        public static TalretecFontManager* GetInstance() => s_Instance != null ? s_Instance : (s_Instance = N.Alloc<TalretecFontManager>());
        public bool Init()
        {
            try
            {
                var fonts = new List<string>();
                foreach (var family in new System.Drawing.Text.InstalledFontCollection().Families) fonts.Add(family.Name);
                s_Fonts = fonts;
                return true;
            }
            catch (Exception) { return false; }
        }
        public void SetFontListInfo(ITalretecFontListInfo* info) { listInfo = info; }
        public int GetCategoryCount() => s_Fonts.Count > 0 ? 1 : 0;
        public int GetFontFacelistItemCount(int category) => category == 0 ? s_Fonts.Count : 0;
        public tagHNCFONTFACE* GetFontFacelistItem(int category, int index)
        {
            if (category != 0 || index < 0 || index >= s_Fonts.Count) return null;
            fixed (tagHNCFONTFACE* face = &current)
            {
                string name = s_Fonts[index];
                int n = Math.Min(name.Length, 31);
                for (int i = 0; i < n; i++) face->faceName[i] = name[i];
                face->faceName[n] = 0;
                face->lang = 1;
                return face;
            }
        }
        public void ResetList() { s_Fonts = new List<string>(); }
        public ushort* GetLanguageTypeToString(byte type) => type < s_Languages.Length ? N.Str(s_Languages[type]) : null;
        public int GetDefaultCategoryType() => defaultCategoryType;
        public void SetDefaultCategoryType(int type) { defaultCategoryType = type; }
        public void SetSelectedCategoryTypeInvalid(bool invalid) { selectedCategoryInvalid = invalid ? 1 : 0; }
        public bool IsSelectedCategoryTypeInvalid() => selectedCategoryInvalid != 0;
        public bool IsShowSafeFont() => false;
    }

    [StructLayout(LayoutKind.Explicit, Size = 0x888)]
    public struct TalretecLocale
    {
        [FieldOffset(0)] int localeId;
        [FieldOffset(0x884)] int negCurMode;
        static IntPtr s_Locale;

        /// <summary>The locale block of the current culture; its negative-currency mode sits at +0x884.</summary>
        public static unsafe TalretecLocale* GetLocale()
        {
            if (s_Locale == IntPtr.Zero) s_Locale = (IntPtr)N.Alloc<TalretecLocale>();
            var locale = (TalretecLocale*)s_Locale;
            locale->localeId = CultureInfo.CurrentCulture.LCID;
            locale->negCurMode = CultureInfo.CurrentCulture.NumberFormat.CurrencyNegativePattern;
            return locale;
        }
        public static uint GetLocaleID() => (uint)CultureInfo.CurrentCulture.LCID;
    }

    public unsafe struct CValFormatBase
    {
        public double value;

        public ushort* Unparse(EParseType type) => N.Str(value.ToString("R", type == EParseType.PT_USA ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
    }

    /// <summary>Product certification: always refuses.</summary>
    public unsafe struct TalretecCertification
    {
        const int CERTIFI_PRODUCT_FAIL = 2;
        int checkedCount;

        public static TalretecCertification* CreateInstance() => N.Alloc<TalretecCertification>();
        public static void Delete(TalretecCertification* p) => N.delete(p, (uint)sizeof(TalretecCertification));
        public int CheckProductID(int skipCert) { checkedCount++; return CERTIFI_PRODUCT_FAIL; }
        public int ValidateProductID() => 0;
        public bool InvalidateProductID() => false;
        public int IsTrialProduct() => 1;
        public int IsNetfficeFreemiumUser() => 0;
        public int IsNetfficeProduct() => 0;
        public int GetTransactionType() => 0;
    }

    /// <summary>Licence check with the vendor: always refuses, and no network is reached.</summary>
    public unsafe struct TalretecCertificationVendorUtil
    {
        int aborted, responseCode;

        public static TalretecCertificationVendorUtil* GetCertificationVendorUtil() => N.Alloc<TalretecCertificationVendorUtil>();
        public static void Delete(TalretecCertificationVendorUtil* p) => N.delete(p, (uint)sizeof(TalretecCertificationVendorUtil));
        public void Abort() { aborted = 1; }
        public uint CheckNetworkState() => 0;
        public uint CheckLicense() => 0;
        public int GetResponseCode() => responseCode;
    }

    /// <summary>
    /// Cloud storage sessions, kept by the service's plug-in (Talretec.Dropbox, Talretec.YandexDisk),
    /// which is loaded from the program folder and made once per service: creating a session signs in
    /// through it (Open), finding one asks it (IsOpen), log-out drops its token (Close). Google Drive
    /// has no plug-in here, so no session comes up for it.
    /// </summary>
    public unsafe struct TalretecCloudServiceUtil
    {
        /// <summary>The plug-in's assembly and main class of each service, by CloudServiceType; null: none.</summary>
        static readonly string[][] s_PlugInTypes = { new[] { "Talretec.Dropbox", "Talretec.Vfs.DropboxWrap.DropboxMain" }, null, new[] { "Talretec.YandexDisk", "Talretec.YandexDisk.YandexDiskMain" } };
        static readonly Dictionary<CloudServiceType, object> s_PlugIns = new Dictionary<CloudServiceType, object>();
        CloudServiceType service;

        public static TalretecCloudServiceUtil* CreateInstance(CloudServiceType type)
        {
            var p = N.Alloc<TalretecCloudServiceUtil>();
            p->service = type;
            return p;
        }
        public static void Delete(TalretecCloudServiceUtil* p) => N.delete(p, (uint)sizeof(TalretecCloudServiceUtil));
        public bool IsSessionValid() => FindSession();
        /// <summary>Stops a sign-in the plug-in runs, where it can (Dropbox's Abort).</summary>
        public void AbortCreateSession()
        {
            object plugIn = PlugIn();
            plugIn?.GetType().GetMethod("Abort")?.Invoke(plugIn, null);
        }
        /// <summary>The plug-ins browse by address, so no shell items are made for the drive.</summary>
        public ITalretecVfsShellPidl* GetDriveRootItem() => null;
        public void Logout()
        {
            Call(PlugIn(), "Close");
            lock (s_PlugIns) s_PlugIns.Remove(service);
        }
        /// <summary>No shell items are handed out (GetDriveRootItem), so none is deleted.</summary>
        public bool DeleteItem(ITalretecVfsShellPidl* item) => false;
        public bool FindSession() => Call(PlugIn(), "IsOpen") is true;
        public bool CreateSession() => Call(PlugIn(), "Open") is true;
        public bool InitProtocolModule() => true;
        /// <summary>The account's e-mail, where the plug-in tells it (Dropbox).</summary>
        public ushort* GetAccountId()
        {
            object plugIn = PlugIn();
            return plugIn?.GetType().GetMethod("GetAccountEMail") == null ? null : N.Str((string)Call(plugIn, "GetAccountEMail"));
        }
        /// <summary>
        /// Whether the item at the address is on the drive: Dropbox asks IsExist; Yandex Disk's plug-in
        /// has none, so its current folder moves to the item's folder and looks the item up there.
        /// </summary>
        public bool IsExistItem(ushort* path)
        {
            string url = N.Text(path);
            object plugIn = PlugIn();
            if (url == null || !FindSession()) return false;
            if (plugIn.GetType().GetMethod("IsExist") != null) return Call(plugIn, "IsExist", url) is true;
            object current = Call(plugIn, "GetCurrent");
            Call(current, "SetCurrentPath", url.Substring(0, url.TrimEnd('/').LastIndexOf('/') + 1));
            return Call(current, "GetItemFromPath", url) != null;
        }

        /// <summary>The service's plug-in, made on first use from its assembly in the program folder; null without one.</summary>
        object PlugIn()
        {
            lock (s_PlugIns)
            {
                string[] type = s_PlugInTypes[(int)service];
                if (!s_PlugIns.TryGetValue(service, out object plugIn) && type != null)
                {
                    string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, type[0] + ".dll");
                    if (File.Exists(file)) s_PlugIns[service] = plugIn = Activator.CreateInstance(Assembly.LoadFrom(file).GetType(type[1], true));
                }
                return plugIn;
            }
        }

        static object Call(object target, string method, params object[] args) => target?.GetType().GetMethod(method).Invoke(target, args);
    }

    /// <summary>Translator sign-in: no service is reachable, so login fails.</summary>
    public unsafe struct TalretecTranslatorSessionUI
    {
        int logined;

        public static TalretecTranslatorSessionUI* Create() => N.Alloc<TalretecTranslatorSessionUI>();
        public static void Delete(TalretecTranslatorSessionUI* p) => N.delete(p, (uint)sizeof(TalretecTranslatorSessionUI));
        public int Login() => logined;
        public void Logout() { logined = 0; }
        public int IsLogined() => logined;
        public int CheckValidSession() => logined;
        public int UpdateSession() => logined;
        /// <summary>The service pages and the user id come with a signed-in session.</summary>
        public ushort* GetLoginUserId() => null;
        public ushort* GetUserPaymentUrl() => null;
        public ushort* GetUserInfoUrl() => null;
        public ushort* GetExpertTranslationUrl() => null;
    }

    namespace Orthography
    {
        /// <summary>Foreign-word (loanword) list; its data file is not installed here.</summary>
        public unsafe struct ForeignWordManager
        {
            int loaded;
            uint maxCount, fieldSize;

            public static ForeignWordManager* GetInstance() => N.Alloc<ForeignWordManager>();
            public static void Delete(ForeignWordManager* p) => N.delete(p, (uint)sizeof(ForeignWordManager));
            public bool Load(int option) => loaded != 0;
            public void Unload() { loaded = 0; }
            public bool IsLoaded() => loaded != 0;
            public uint GetMaxCount() => maxCount;
            public uint GetFieldSize() => fieldSize;
            public void ResetDelimiter() { fieldSize = 0; }
            /// <summary>Fills the result with the fields of each match; nothing matches without the list.</summary>
            public bool Search(ushort* keyword, int option, std.StringVector* result) => loaded != 0 && keyword != null;
        }
    }
}
