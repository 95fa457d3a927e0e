using System;
using System.Collections;
using BriraTor;

namespace HwpAppModule
{
    /// <summary>
    /// The engine's native utility functions the app calls: product and folder information,
    /// folders, installed companion programs and JSON conversion of parameter sets.
    /// </summary>
    public static class HwpNativeUtilFuncCaller
    {
        /// <summary>
        /// Product name, version, licence state and licensed user.
        /// </summary>
        public static ArrayList GetProductInfo()
        {
            return new ArrayList(HwpEngine.ProductInfo());
        }

        /// <summary>
        /// The program, engine, user data, template, clipart, temp and work folders.
        /// </summary>
        public static ArrayList GetProductFolderInfo()
        {
            return new ArrayList(HwpEngine.ProductFolders());
        }

        /// <summary>
        /// The work folder set for documents; false when it does not exist.
        /// </summary>
        public static bool GetHwpWorkFolder(ref string folder)
        {
            string work = HwpEngine.WorkFolder();
            if (string.IsNullOrEmpty(work) || !System.IO.Directory.Exists(work))
                return false;
            folder = work;
            return true;
        }

        public static string GetPersonalFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public static bool IsThisTempPath(string path)
        {
            return HwpEngine.IsTempPath(path);
        }

        public static bool IsInstalledHword()
        {
            return HwpEngine.IsInstalled("HwordViewer.exe");
        }

        public static bool IsInstalledODTEditor()
        {
            return HwpEngine.IsInstalled("OdtEditor.exe");
        }

        /// <summary>
        /// True when the suite runs with a customer's own Netffice server.
        /// </summary>
        public static bool IsCustomNetffice()
        {
            return HwpEngine.IsInstalled("CustomNetffice.ini");
        }

        /// <summary>
        /// True when the last character of text is a Hangul syllable with a final consonant, so a
        /// message picks the particle that follows one.
        /// </summary>
        public static bool LastCharIsJS(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;
            char c = text[text.Length - 1];
            return c >= '\uAC00' && c <= '\uD7A3' && (c - '\uAC00') % 28 != 0;
        }

        public static unsafe bool Json2HnnParameterSet(string json, TalretecParameterSet set)
        {
            return set != null && HwpEngine.JsonToParameterSet(json, set.GetNative());
        }

        public static unsafe void TalretecParameterSet2Json(TalretecParameterSet set, ref string json)
        {
            json = set == null ? string.Empty : HwpEngine.ParameterSetToJson(set.GetNative());
        }
    }
}
