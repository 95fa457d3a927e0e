using System.Collections.Generic;
using System.IO;
using Talretec.Office.Dlg;
using Xunit;

namespace Hocr.Tests
{
    public class HocrManagerTests
    {
        /// <summary>
        /// The output folder chosen in one run (SelectPath: UpdateSavePathList) is what the next
        /// run's HocrManager.Init gives the converter, with the recognition language beside it;
        /// the frame's close saves the settings through Hocr's recent manager.
        /// </summary>
        [Fact]
        public void OutputFolderAndLanguageComeBackInTheNextRun()
        {
            Dictionary<string, string> settings = OcrManager.Instance.ConvertSettings;
            using (HocrRun run = new HocrRun())
            {
                try
                {
                    string folder = Path.Combine(run.Root, "converted");
                    run.Start();
                    Assert.True(HocrManager.Instance.Init());
                    Assert.False(settings.ContainsKey(OcrManager.SavePathKey));

                    HocrManager.Instance.UpdateSavePathList(folder);
                    settings[OcrManager.LanguageKey] = "eng";
                    HocrApp.RecentManager.SaveConvertSettings(settings);
                    HocrApp.RecentManager.Save();

                    settings.Clear();
                    OcrManager.Instance.SavePath = null;
                    run.Start();
                    Assert.True(HocrManager.Instance.Init());
                    Assert.Equal(folder, settings[OcrManager.SavePathKey]);
                    Assert.Equal("eng", settings[OcrManager.LanguageKey]);
                }
                finally
                {
                    settings.Clear();
                    OcrManager.Instance.SavePath = null;
                }
            }
        }
    }
}
