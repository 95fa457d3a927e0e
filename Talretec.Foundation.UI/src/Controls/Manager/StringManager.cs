using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Returns the IDS_* strings of the app's string table for the current culture. The table is
    /// the XAML dictionaries of the app's string library ({AppName}.String.{culture}.dll):
    /// {AppName}_strings.xaml, plus {AppName}_strings_dlg.xaml for dialogs and
    /// {AppName}_strings_tooltip.xaml for help tooltips when the library has them.
    /// </summary>
    public sealed class StringManager
    {
        private static readonly Regex MnemonicSuffixRegex = new Regex(@"\s*\(&[^)]\)");
        private static readonly Regex MnemonicMarkRegex = new Regex(@"&(&)?");

        private ResourceDictionary strings;
        private ResourceDictionary dlgStrings;
        private ResourceDictionary toolTipStrings;
        private string initialCulture;

        public StringManager(Engine engine)
        {
            this.Engine = engine;
        }

        private Engine Engine { get; set; }

        /// <summary>
        /// True once the strings were reloaded for a culture other than the one the app started
        /// with; ChangedCulture is then that culture (FrameEngine stores it for the next start).
        /// </summary>
        public bool IsCultureChanged { get; private set; }

        public string ChangedCulture { get; private set; }

        public string AppName
        {
            get { return GetString("IDS_AppName", false); }
        }

        public string HelpText
        {
            get { return GetString("IDS_HelpText", ContainerType.HelpToolTip, false); }
        }

        /// <summary>
        /// (Re)loads the table for PathManager.CultureName.
        /// </summary>
        public void Init()
        {
            PathManager pathManager = this.Engine.PathManager;
            string culture = pathManager.CultureName;

            if (this.initialCulture == null)
            {
                this.initialCulture = culture;
            }
            else if (this.initialCulture != culture)
            {
                this.IsCultureChanged = true;
                this.ChangedCulture = culture;
            }

            this.strings = Load(pathManager.StringResourceUri);
            this.dlgStrings = LoadOptional(pathManager.DlgStringResourceUri);
            this.toolTipStrings = LoadOptional(pathManager.ToolTipStringResourceUri);
        }

        public string GetString(string id, bool isMnemonic)
        {
            return GetString(id, ContainerType.None, isMnemonic);
        }

        /// <summary>
        /// The string of the id, looked up first in the table of the container (dialog or
        /// tooltip strings), then in the main table; empty when no table has it. With isMnemonic
        /// false the access key marks ("(&amp;O)" or "&amp;") are taken out.
        /// </summary>
        public string GetString(string id, ContainerType containerType = ContainerType.None, bool isMnemonic = true)
        {
            if (string.IsNullOrEmpty(id))
                return string.Empty;

            string text = null;
            switch (containerType)
            {
                case ContainerType.Dialog:
                case ContainerType.DialogButton:
                case ContainerType.MessageBox:
                    text = Find(this.dlgStrings, id);
                    break;
                case ContainerType.HelpToolTip:
                    text = Find(this.toolTipStrings, id);
                    break;
            }

            if (text == null)
                text = Find(this.strings, id) ?? Find(this.dlgStrings, id) ?? Find(this.toolTipStrings, id);

            if (text == null)
                return string.Empty;

            return isMnemonic ? text : RemoveMnemonic(text);
        }

        /// <summary>
        /// "Open(&amp;O)" and "&amp;Open" give "Open"; "&amp;&amp;" stays one "&amp;". Addresses
        /// ("://") are returned as they are.
        /// </summary>
        private static string RemoveMnemonic(string text)
        {
            if (text.Contains("://"))
                return text;

            text = MnemonicSuffixRegex.Replace(text, string.Empty);
            return MnemonicMarkRegex.Replace(text, m => m.Groups[1].Success ? "&" : string.Empty);
        }

        /// <summary>
        /// A string meant for string.Format: the table writes line breaks as "\n".
        /// </summary>
        public string GetFormatString(string id, ContainerType containerType = ContainerType.None)
        {
            return GetString(id, containerType, false).Replace("\\n", Environment.NewLine);
        }

        private static string Find(ResourceDictionary dictionary, string id)
        {
            if (dictionary == null || !dictionary.Contains(id))
                return null;
            return dictionary[id] as string;
        }

        private static ResourceDictionary Load(string uri)
        {
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri("/" + uri, UriKind.Relative);
            return dictionary;
        }

        /// <summary>
        /// The dialog and tooltip tables are optional parts of a string library.
        /// </summary>
        private static ResourceDictionary LoadOptional(string uri)
        {
            try
            {
                return Load(uri);
            }
            catch (IOException)
            {
                return null;
            }
        }
    }
}
