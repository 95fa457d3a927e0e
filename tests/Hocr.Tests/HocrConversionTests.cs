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
        /// Three pictures with printed text, one of them photographed sideways and turned a
        /// quarter clockwise in the view, are converted to TXT as ConvertToTXTDlg runs, in the
        /// page order and with the angles the thumbnail strip keeps (its delete and the order
        /// dialog are WPF code, followed through the code): the TXT holds the recognized words
        /// page by page in that order, the turned page read upright.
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

                    string[] pages = Convert(run, new[] { river, garden, moon }, new double[] { 0, 90, 0, 0, 0 });
                    Assert.Equal(3, pages.Length);
                    Assert.Contains("SILVER RIVER", pages[0]);
                    Assert.Contains("GREEN GARDEN", pages[1]);
                    Assert.Contains("PAPER MOON", pages[2]);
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
