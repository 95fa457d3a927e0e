/*
 * Loads localized UI strings from a XAML resource dictionary picked by culture name and returns
 * them by id. InitCulture must run first; until then the dictionary is empty, so every lookup
 * gives an empty string.
 */
using System;
using System.Windows;

namespace Talretec.YandexDisk
{
    /// <summary>
    /// 문자열 관리 클래스
    /// </summary>
    internal sealed class StringManager
    {
        #region Member Variable
        private ResourceDictionary resourceDictionary;
        #endregion

        #region Property
        public string CultureName
        {
            get;
            private set;
        }
        #endregion

        #region Constructor
        public StringManager()
        {
            resourceDictionary = new ResourceDictionary();
        }
        #endregion

        #region Public
        public void InitCulture(string cultureName)
        {
            // The old entries are cleared before the new source is set, so a culture switch leaves
            // no strings from the previous file.
            resourceDictionary.Clear();
            CultureName = cultureName;
            // The culture name goes straight into the resource file name, so "en" selects
            // YandexDisk.Strings.en.xaml inside this assembly.
            resourceDictionary.Source = new Uri(string.Format("Talretec.YandexDisk;component/Resources/YandexDisk.Strings.{0}.xaml", CultureName), UriKind.Relative);
        }

        public string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            return Find(id);
        }
        #endregion

        #region Private
        private string Find(string id)
        {
            // An empty id, an empty dictionary or an unknown key all give an empty string rather
            // than null.
            if (string.IsNullOrEmpty(id) || resourceDictionary == null || resourceDictionary.Count == 0 || !resourceDictionary.Contains(id))
            {
                return string.Empty;
            }

            string txt = string.Empty; 
            try
            {
                // An entry that is not a string gives null here, not an empty string.
                txt = resourceDictionary[id] as string;
            }
            catch
            {
                return string.Empty;
            }

            return txt;
        }
        #endregion
    }
}
