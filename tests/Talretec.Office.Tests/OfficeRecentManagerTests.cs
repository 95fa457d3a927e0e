using System.Collections.Generic;
using System.IO;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using Shared.Tests;
using Xunit;

namespace Talretec.Office.Tests
{
    /// <summary>
    /// What the office apps keep in recentInfo.xml between runs on top of the framework's.
    /// </summary>
    public class OfficeRecentManagerTests : IClassFixture<UserFolders>
    {
        readonly UserFolders folders;

        public OfficeRecentManagerTests(UserFolders folders)
        {
            this.folders = folders;
        }

        /// <summary>
        /// The find dialog's drop-downs (FindDlg_Hword): a text searched again moves to the top,
        /// the list keeps the ten newest, replacements are a list of their own, and the next start
        /// shows them.
        /// </summary>
        [Fact]
        public void FindHistoryKeepsTheTenNewestAcrossRuns()
        {
            OfficeRecentManager run = this.folders.StartRecentManager<OfficeRecentManager>("Hword", "971");
            for (int i = 1; i <= 11; i++)
                run.AddFindString("Hword", "text" + i);
            run.AddFindString("Hword", "text5");
            run.AddReplaceString("Hword", "new text");
            run.Save();

            OfficeRecentManager next = this.folders.StartRecentManager<OfficeRecentManager>("Hword", "971");
            Assert.Equal(new[] { "text5", "text11", "text10", "text9", "text8", "text7", "text6", "text4", "text3", "text2" },
                next.GetFindStringList("Hword"));
            Assert.Equal(new[] { "new text" }, next.GetReplaceStringList("Hword"));
        }

        /// <summary>
        /// Hocr's save folder and language: the folder chosen goes into the OCR's convert
        /// settings, which the app saves on exit (HocrApp) and loads over its defaults at the next
        /// start (HocrManager.Init); a setting no longer held is not brought back.
        /// </summary>
        [Fact]
        public void OcrConvertSettingsAreKeptBetweenRuns()
        {
            string saveFolder = Path.Combine(this.folders.Root, "ocr out");
            Dictionary<string, string> settings = OcrManager.Instance.ConvertSettings;
            try
            {
                OcrManager.Instance.SavePath = saveFolder;
                settings[OcrManager.LanguageKey] = "eng";
                settings["Stale"] = "old";
                OfficeRecentManager run = this.folders.StartRecentManager<OfficeRecentManager>("Hocr", "972");
                run.SaveConvertSettings(settings);
                settings.Remove("Stale");
                run.SaveConvertSettings(settings);
                run.Save();

                OfficeRecentManager next = this.folders.StartRecentManager<OfficeRecentManager>("Hocr", "972");
                Dictionary<string, string> loaded = new Dictionary<string, string>
                {
                    { OcrManager.LanguageKey, OcrManager.DefaultLanguage },
                    { "Kept", "default" },
                };
                next.LoadConvertSettings(loaded, false);
                Assert.Equal(saveFolder, loaded[OcrManager.SavePathKey]);
                Assert.Equal("eng", loaded[OcrManager.LanguageKey]);
                Assert.Equal("default", loaded["Kept"]);
                Assert.False(loaded.ContainsKey("Stale"));
            }
            finally
            {
                settings.Clear();
            }
        }
    }
}
