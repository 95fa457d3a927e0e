using System;
using Talretec.Controls;
using Talretec.Util;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Addresses of the contents store's pages, and the web browser check the store needs.
    /// </summary>
    public static class DramezaAssetWrapper
    {
        /// <summary>
        /// True when the web browser the store page needs can be created.
        /// </summary>
        public static bool IsInstalledWebBrowser(string featureName)
        {
            return TalretecWebBrowserUtil.IsUsable(featureName);
        }

        /// <summary>
        /// The store page listing only the given comma-separated categories.
        /// </summary>
        public static string GetCategoryUrl(Engine engine, string categories)
        {
            string url = engine.PathManager.DramezaAssetServerUrl;
            if (string.IsNullOrEmpty(categories))
                return url;
            return url + (url.IndexOf('?') < 0 ? "?" : "&") + "category=" + Uri.EscapeDataString(categories);
        }

        /// <summary>
        /// The store page the launcher shows (the store's start page).
        /// </summary>
        public static string GetPublicFontUrl(Engine engine)
        {
            return engine.PathManager.DramezaAssetServerUrl;
        }
    }
}
