/*
 * Loads a per-culture XAML string table into a WPF ResourceDictionary and looks strings up by key.
 * InitCulture must run before GetString can return any text.
 */
using System;
using System.Windows;

namespace Talretec.YandexDisk
{
    internal sealed class StringManager
    {
        public string CultureName { get; private set; }

        private ResourceDictionary resourceDictionary;

        public StringManager()
        {
            this.resourceDictionary = new ResourceDictionary();
        }

        public void InitCulture(string cultureName)
        {
            this.resourceDictionary.Clear();
            this.CultureName = cultureName;
            // The culture name fills the resource path, so "en-US" loads
            // YandexDisk.Strings.en-US.xaml from this assembly.
            this.resourceDictionary.Source = new Uri(string.Format("Talretec.YandexDisk;component/Resources/YandexDisk.Strings.{0}.xaml", this.CultureName), UriKind.Relative);
        }

        public string GetString(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            return this.Find(id);
        }

        private string Find(string id)
        {
            // An empty or unloaded dictionary, or an absent key, yields an empty string rather
            // than an exception.
            if (string.IsNullOrEmpty(id) || this.resourceDictionary == null || this.resourceDictionary.Count == 0 || resourceDictionary.Contains(id) == false)
            {
                return string.Empty;
            }

            string text = string.Empty;
            try
            {
                // A value that is not a string becomes null here, not empty.
                text = this.resourceDictionary[id] as string;
            }
            catch
            {
                return string.Empty;
            }
            return text;
        }
    }
}
