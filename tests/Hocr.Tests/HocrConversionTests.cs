using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using OcrEngine;
using Talretec.Office.Dlg;
using Xunit;

namespace Hocr.Tests
{
    public class HocrConversionTests
    {
        /// <summary>
        /// Three pictures with printed text are converted to TXT, one of them photographed
        /// sideways and turned a quarter clockwise in the view; then the first is deleted and the
        /// other two swapped (pages, working copies and view angles as the thumbnail strip and the
        /// order dialog leave them) and converted again, as ConvertToTXTDlg runs: the TXT holds
        /// the recognized words of the pages left, in the new order, the turned page read upright.
        /// </summary>
        [Fact]
        public void TxtHoldsTheRecognizedPagesInTheChosenOrder()
        {
            OcrManager ocr = OcrManager.Instance;
            using (HocrRun run = new HocrRun())
            {
                try
                {
                    run.Start();
                    string moon = Picture(run.Root, "moon.jpg", "PAPER MOON", RotateFlipType.RotateNoneFlipNone);
                    string garden = Picture(run.Root, "garden.jpg", "GREEN GARDEN", RotateFlipType.Rotate270FlipNone);
                    string river = Picture(run.Root, "river.jpg", "SILVER RIVER", RotateFlipType.RotateNoneFlipNone);
                    HocrManager.Instance.UpdateSavePathList(run.Root);
                    ocr.ImageFileName = "pages";
                    Assert.True(ocr.CreateHocrEngine());

                    string[] first = Convert(run, new[] { moon, garden, river }, new double[] { 0, 90, 0, 0, 0 });
                    Assert.Equal(3, first.Length);
                    Assert.Contains("PAPER MOON", first[0]);
                    Assert.Contains("GREEN GARDEN", first[1]);

                    string[] pages = Convert(run, new[] { river, garden }, new double[] { 0, 90, 0, 0, 0 });
                    Assert.Equal(2, pages.Length);
                    Assert.Contains("SILVER RIVER", pages[0]);
                    Assert.Contains("GREEN GARDEN", pages[1]);
                }
                finally
                {
                    ocr.Dispose();
                    ocr.DeleteHocrEngine();
                    ocr.ConvertSettings.Clear();
                    ocr.SavePath = null;
                }
            }
        }

        /// <summary>
        /// The conversion OcrConversionProgressDlg starts for ConvertToTXTDlg on the pages and the
        /// view's angles; the TXT's pages.
        /// </summary>
        static string[] Convert(HocrRun run, string[] imagePaths, double[] rotateAngles)
        {
            OcrManager ocr = OcrManager.Instance;
            ocr.imagePaths = imagePaths;
            ocr.imagePathsForTitle = imagePaths;
            Assert.NotNull(ocr.GetWorkDirectory(HocrApp.ControlEngine));

            OcrConversionJob job = new OcrConversionJob();
            job.ImagePaths = imagePaths;
            job.Rotations = new OcrManager.ImageRotationType[imagePaths.Length];
            for (int i = 0; i < imagePaths.Length; i++)
            {
                job.Rotations[i] = OcrManager.ToRotationType(rotateAngles[i]);
            }
            job.Language = "eng";
            job.Format = OcrManager.GetOutputFormat("ConvertToTXTDlg");
            job.OutputPath = ocr.MakeOutputPath(job.Format);

            Assert.Equal(HocrNative.HOCR_OK, ocr.Convert(job));
            return File.ReadAllText(job.OutputPath).Split('\f');
        }

        /// <summary>
        /// A photo of a printed line (large, plain type), turned as given.
        /// </summary>
        static string Picture(string folder, string name, string text, RotateFlipType turn)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(900, 160))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Font font = new Font(FontFamily.GenericSansSerif, 56, FontStyle.Bold, GraphicsUnit.Pixel))
                {
                    graphics.Clear(Color.White);
                    graphics.DrawString(text, font, Brushes.Black, 30, 40);
                }
                bitmap.RotateFlip(turn);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }
    }
}
