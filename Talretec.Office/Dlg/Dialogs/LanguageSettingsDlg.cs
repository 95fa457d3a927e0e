/*
 * Lists the interface cultures whose string library file of the app lies in the executable's
 * folder, plus the current culture, and shows each one under its native name. OnInitDialog fills
 * the combo and the cultureNames list together, so a combo index picks a culture name. OnOK reads
 * that index back and stores SelectedCultureName. After the dialog has closed, it calls
 * ChangeCulture only when that culture differs from the current one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg.Other_Dlg
{
    /// <summary>
    /// Picks the language of the user interface among the installed string libraries
    /// (&lt;exe dir&gt;&lt;app&gt;.String.&lt;culture&gt;.dll). OK switches every frame to it.
    /// </summary>
    public class LanguageSettingsDlg : Dialog
    {
        /// <summary>
        /// Culture names in the same order as the combo items.
        /// </summary>
        private readonly List<string> cultureNames = new List<string>();

        public LanguageSettingsDlg(Engine engine)
            : base(engine, "common_language_settings_dlg.xml")
        {
        }

        /// <summary>
        /// The culture picked with OK, or null.
        /// </summary>
        public string SelectedCultureName { get; private set; }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            Combo combo = Find("IDC_LanguageCombo") as Combo;
            if (combo == null)
            {
                return;
            }

            // Both are cleared so that showing the dialog again does not add duplicates.
            combo.Clear();
            cultureNames.Clear();
            foreach (string cultureName in GetInstalledCultureNames(Engine.PathManager.AppName, Engine.PathManager.CultureName))
            {
                cultureNames.Add(cultureName);
                combo.Add(new Data(GetDisplayName(cultureName), null, cultureName));
            }
            // A non-empty current culture is always in the list, so it is selected. Otherwise
            // IndexOf gives -1 and nothing is selected.
            combo.SelectedIndex = cultureNames.IndexOf(Engine.PathManager.CultureName);
        }

        protected override void OnOK()
        {
            Combo combo = Find("IDC_LanguageCombo") as Combo;
            int index = combo != null ? combo.SelectedIndex : -1;
            // An index outside the list leaves SelectedCultureName with its previous value.
            if (index >= 0 && index < cultureNames.Count)
            {
                SelectedCultureName = cultureNames[index];
            }

            base.OnOK();

            // The frames are reloaded after the dialog has closed, so its own window is not
            // rebuilt with them.
            if (SelectedCultureName != null && SelectedCultureName != Engine.PathManager.CultureName)
            {
                Engine.FrameSite.ChangeCulture(SelectedCultureName);
            }
        }

        /// <summary>
        /// The cultures whose string library of the app is installed, sorted, with the current
        /// culture always among them.
        /// </summary>
        public static IList<string> GetInstalledCultureNames(string appName, string currentCultureName)
        {
            List<string> result = new List<string>();
            string prefix = appName + ".String.";
            if (Directory.Exists(PathManager.ExeDir))
            {
                foreach (string path in Directory.GetFiles(PathManager.ExeDir, prefix + "*.dll"))
                {
                    // For example, app "App" and file "App.String.de-DE.dll" give the name
                    // "de-DE".
                    string name = Path.GetFileNameWithoutExtension(path).Substring(prefix.Length);
                    // Files whose middle part is not a known culture are skipped, and Contains
                    // keeps each name once.
                    if (IsCultureName(name) && result.Contains(name) == false)
                    {
                        result.Add(name);
                    }
                }
            }

            // The current culture is added even without a library file, so the combo can always
            // show it.
            if (string.IsNullOrEmpty(currentCultureName) == false && result.Contains(currentCultureName) == false)
            {
                result.Add(currentCultureName);
            }
            // The sort is ordinal and ignores case, so "de-DE" comes before "en-US".
            result.Sort(StringComparer.OrdinalIgnoreCase);
            return result;
        }

        private static bool IsCultureName(string name)
        {
            try
            {
                // GetCultureInfo throws CultureNotFoundException for an unknown name, and that
                // counts as not a culture.
                return CultureInfo.GetCultureInfo(name) != null;
            }
            catch (CultureNotFoundException)
            {
                return false;
            }
        }

        private static string GetDisplayName(string cultureName)
        {
            try
            {
                // NativeName gives the language in its own words, so "de-DE" shows as "Deutsch
                // (Deutschland)". A name that cannot be resolved is shown as it is.
                return CultureInfo.GetCultureInfo(cultureName).NativeName;
            }
            catch (CultureNotFoundException)
            {
                return cultureName;
            }
        }
    }
}
