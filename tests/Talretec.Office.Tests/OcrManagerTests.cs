using System;
using System.Linq;
using OcrEngine;
using Talretec.Office.Dlg;
using Xunit;

namespace Talretec.Office.Tests
{
    public class OcrManagerTests
    {
        /// <summary>
        /// The OCR engine is loaded once on the data folder next to the program and lists its
        /// languages in the order of the language combo; unloading releases it and forgets them,
        /// and the next use loads it again (HocrApp exit, then a later picture command).
        /// </summary>
        [Fact]
        public void EngineLoadsOnceWithTheInstalledLanguages()
        {
            OcrManager ocr = OcrManager.Instance;
            try
            {
                Assert.True(ocr.CreateHocrEngine());
                IntPtr engine = ocr.HocrEngine;
                Assert.NotEqual(IntPtr.Zero, engine);
                Assert.Equal(new[] { 0, 1 }, ocr.DetectedLanguages.Keys.OrderBy(k => k));
                Assert.Equal("eng", ocr.DetectedLanguages[0]);
                Assert.Equal("kor", ocr.DetectedLanguages[1]);

                Assert.True(ocr.CreateHocrEngine());
                Assert.Equal(engine, ocr.HocrEngine);

                ocr.DeleteHocrEngine();
                Assert.Equal(IntPtr.Zero, ocr.HocrEngine);
                Assert.Empty(ocr.DetectedLanguages);
                Assert.Equal(HocrNative.HOCR_E_HANDLE, HocrNative.HocrGetLanguageCount(engine));

                Assert.True(ocr.CreateHocrEngine());
                Assert.Equal(2, ocr.DetectedLanguages.Count);
            }
            finally
            {
                ocr.DeleteHocrEngine();
            }
        }
    }
}
