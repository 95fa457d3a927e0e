using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;
using OcrEngine;

[assembly: InternalsVisibleTo("Hocr.Tests")]

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The OCR of the process: the recognition engine, the pictures to recognize (working copies
    /// and the user's files), the save folder, languages and conversion settings, and the
    /// conversion that turns the pictures into a document.
    /// </summary>
    public sealed class OcrManager : IDisposable
    {
        /// <summary>
        /// How a picture is turned before it is recognized (clockwise).
        /// </summary>
        public enum ImageRotationType
        {
            OriginalType = 0,
            Rotate90Type = 1,
            Rotate180Type = 2,
            Rotate270Type = 3
        }

        /// <summary>
        /// Most pictures one conversion takes.
        /// </summary>
        public const int MaxImageCount = 5;

        /// <summary>
        /// The engine's data folder (its languages), next to the program.
        /// </summary>
        public const string EngineDataFolderName = "OcrData";

        public const string SavePathKey = "SavePath";
        public const string LanguageKey = "Language";
        public const string DefaultLanguage = "kor";

        private const string WorkFolderName = "OcrImage";

        private static OcrManager s_Instance;

        private string savePath;
        private string workDirectory;
        private bool isOfficeSettingsLoaded;
        private readonly List<string> workFiles = new List<string>();
        private readonly DateTime[] recentConvertWriteTimes = new DateTime[MaxImageCount];

        /// <summary>
        /// The working copies the engine recognizes, in page order.
        /// </summary>
        public string[] imagePaths = new string[0];

        /// <summary>
        /// The user's files of the pages, in the order of imagePaths.
        /// </summary>
        public string[] imagePathsForTitle = new string[0];

        /// <summary>
        /// The page shown.
        /// </summary>
        public int currentImageIndex;

        private OcrManager()
        {
            this.ConvertSettings = new Dictionary<string, string>();
            this.DetectedLanguages = new Dictionary<int, string>();
            this.RecentConvertImagePaths = new string[MaxImageCount];
            this.RecentConvertRotationTypes = new ImageRotationType[MaxImageCount];
            this.savePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            ClearRecentConvert();
        }

        public static OcrManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new OcrManager();
                }

                return s_Instance;
            }
        }

        /// <summary>
        /// The engine handle; zero while no engine is loaded.
        /// </summary>
        public IntPtr HocrEngine { get; private set; }

        /// <summary>
        /// Settings kept between runs by the app's recent manager ("SavePath", "Language").
        /// </summary>
        public Dictionary<string, string> ConvertSettings { get; private set; }

        /// <summary>
        /// The engine's installed languages ("kor", "eng"...) by their index in the language combo.
        /// </summary>
        public Dictionary<int, string> DetectedLanguages { get; private set; }

        /// <summary>
        /// The folder documents are saved to; a new non-empty value is also kept in
        /// ConvertSettings.
        /// </summary>
        public string SavePath
        {
            get
            {
                return this.savePath;
            }
            set
            {
                this.savePath = value;
                if (!string.IsNullOrEmpty(value))
                {
                    this.ConvertSettings[SavePathKey] = value;
                }
            }
        }

        /// <summary>
        /// A resampled copy shown in place of a very large picture, or null.
        /// </summary>
        public string TempImagePath { get; set; }

        /// <summary>
        /// The name (without extension) the document is saved under.
        /// </summary>
        public string ImageFileName { get; set; }

        /// <summary>
        /// The language the next conversion recognizes.
        /// </summary>
        public string CurrentLanguage { get; set; }

        /// <summary>
        /// The language of the pages the engine holds from the last conversion; null when none.
        /// </summary>
        public string RecentConvertLanguage { get; set; }

        /// <summary>
        /// Per page, the picture the engine holds a recognized page of (empty: none).
        /// </summary>
        public string[] RecentConvertImagePaths { get; private set; }

        /// <summary>
        /// Per page, how that picture was turned when it was recognized.
        /// </summary>
        public ImageRotationType[] RecentConvertRotationTypes { get; private set; }

        /// <summary>
        /// The engine's data folder next to the program.
        /// </summary>
        public static string EngineDataDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EngineDataFolderName); }
        }

        #region Engine

        /// <summary>
        /// Loads the engine once and reads its languages; false when it cannot be loaded.
        /// </summary>
        public bool CreateHocrEngine()
        {
            if (this.HocrEngine != IntPtr.Zero)
            {
                return true;
            }

            IntPtr engine;
            try
            {
                engine = NativeCreateEngine(EngineDataDirectory);
            }
            catch (Exception)
            {
                // The engine library is missing or cannot be loaded.
                return false;
            }

            if (engine == IntPtr.Zero)
            {
                return false;
            }

            this.HocrEngine = engine;
            LoadDetectedLanguages();
            ClearRecentConvert();
            return true;
        }

        /// <summary>
        /// Unloads the engine; the pages it held are gone.
        /// </summary>
        public void DeleteHocrEngine()
        {
            if (this.HocrEngine != IntPtr.Zero)
            {
                try
                {
                    HocrNative.HocrDeleteEngine(this.HocrEngine);
                }
                catch (Exception)
                {
                }
                this.HocrEngine = IntPtr.Zero;
            }

            this.DetectedLanguages.Clear();
            ClearRecentConvert();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IntPtr NativeCreateEngine(string dataDirectory)
        {
            return HocrNative.HocrCreateEngine(dataDirectory);
        }

        private void LoadDetectedLanguages()
        {
            this.DetectedLanguages.Clear();

            int count = HocrNative.HocrGetLanguageCount(this.HocrEngine);
            for (int i = 0; i < count; i++)
            {
                string code = HocrNative.HocrGetLanguageCode(this.HocrEngine, i);
                if (!string.IsNullOrEmpty(code))
                {
                    this.DetectedLanguages.Add(this.DetectedLanguages.Count, code);
                }
            }
        }

        #endregion

        #region Languages

        /// <summary>
        /// Fills the combo with the engine's languages (loading the engine if needed) and selects
        /// the current, saved or default one. A combo that already lists them keeps its selection.
        /// False without a combo or without languages.
        /// </summary>
        public bool InitLanguageCombo(Engine engine, Combo combo)
        {
            if (combo == null)
            {
                return false;
            }

            if (!CreateHocrEngine() || this.DetectedLanguages.Count == 0)
            {
                combo.Clear();
                combo.IsEnabled = false;
                return false;
            }

            combo.IsEnabled = true;

            if (IsLanguageComboFilled(combo))
            {
                if (combo.SelectedIndex < 0)
                {
                    combo.SelectedIndex = GetPreferredLanguageIndex();
                }
                return true;
            }

            combo.Clear();
            foreach (KeyValuePair<int, string> language in this.DetectedLanguages.OrderBy(pair => pair.Key))
            {
                combo.Add(new Data(GetLanguageCaption(engine, language.Value), null, language.Value));
            }

            combo.SelectedIndex = GetPreferredLanguageIndex();
            return true;
        }

        private bool IsLanguageComboFilled(Combo combo)
        {
            if (combo.Count != this.DetectedLanguages.Count)
            {
                return false;
            }

            for (int i = 0; i < combo.Count; i++)
            {
                Data data = combo.GetItemAt(i);
                string code;
                if (data == null || !this.DetectedLanguages.TryGetValue(i, out code) || (data.Tag as string) != code)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The combo index of the current language, else the saved one, else the default, else 0.
        /// </summary>
        private int GetPreferredLanguageIndex()
        {
            string saved;
            this.ConvertSettings.TryGetValue(LanguageKey, out saved);

            foreach (string language in new[] { this.CurrentLanguage, saved, DefaultLanguage })
            {
                int index = FindLanguageIndex(language);
                if (index >= 0)
                {
                    return index;
                }
            }

            return 0;
        }

        private int FindLanguageIndex(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                return -1;
            }

            foreach (KeyValuePair<int, string> pair in this.DetectedLanguages)
            {
                if (string.Equals(pair.Value, language, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Key;
                }
            }

            return -1;
        }

        /// <summary>
        /// The language a recognition without a combo uses: the current, saved or default one if
        /// installed, else the first installed; null when none is.
        /// </summary>
        internal string GetRecognitionLanguage()
        {
            if (this.DetectedLanguages.Count == 0)
            {
                return null;
            }

            string language;
            this.DetectedLanguages.TryGetValue(GetPreferredLanguageIndex(), out language);
            return language;
        }

        /// <summary>
        /// "IDS_OcrLanguage_kor" from the app's strings, else the language's own name, else the
        /// code.
        /// </summary>
        internal static string GetLanguageCaption(Engine engine, string code)
        {
            string caption = engine != null ? engine.StringManager.GetString("IDS_OcrLanguage_" + code, false) : null;
            if (!string.IsNullOrEmpty(caption))
            {
                return caption;
            }

            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                if (string.Equals(culture.ThreeLetterISOLanguageName, code, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(culture.ThreeLetterWindowsLanguageName, code, StringComparison.OrdinalIgnoreCase))
                {
                    return culture.NativeName;
                }
            }

            return code;
        }

        #endregion

        #region Pictures

        /// <summary>
        /// Makes the pages from the user's files (at most MaxImageCount): working copies, the first
        /// page shown, the document named after it, recent pages forgotten. False when none of the
        /// files could be read; the pages are then unchanged.
        /// </summary>
        internal bool LoadImages(Engine engine, IList<string> filePaths)
        {
            List<string> paths = new List<string>();
            List<string> titles = new List<string>();

            foreach (string filePath in filePaths)
            {
                if (paths.Count == MaxImageCount)
                {
                    break;
                }

                string workPath = OcrUtil.CreateResizedJpegImageFile(engine, filePath);
                if (!string.IsNullOrEmpty(workPath))
                {
                    paths.Add(workPath);
                    titles.Add(filePath);
                }
            }

            if (paths.Count == 0)
            {
                return false;
            }

            this.imagePaths = paths.ToArray();
            this.imagePathsForTitle = titles.ToArray();
            this.currentImageIndex = 0;
            this.ImageFileName = Path.GetFileNameWithoutExtension(titles[0]);
            ClearRecentConvert();
            return true;
        }

        /// <summary>
        /// The OCR work folder under the user's app data (created when missing); null when it
        /// cannot be made.
        /// </summary>
        internal string GetWorkDirectory(Engine engine)
        {
            if (this.workDirectory != null && Directory.Exists(this.workDirectory))
            {
                return this.workDirectory;
            }

            string baseDirectory = engine != null && engine.PathManager != null ? engine.PathManager.AppDataUserAppDir : null;
            if (string.IsNullOrEmpty(baseDirectory))
            {
                baseDirectory = Path.GetTempPath();
            }

            try
            {
                string directory = Path.Combine(baseDirectory, WorkFolderName);
                Directory.CreateDirectory(directory);
                this.workDirectory = directory;
            }
            catch (Exception)
            {
                return null;
            }

            return this.workDirectory;
        }

        /// <summary>
        /// A file of the work folder, deleted when the manager is disposed.
        /// </summary>
        internal void AddWorkFile(string path)
        {
            lock (this.workFiles)
            {
                this.workFiles.Add(path);
            }
        }

        private void DeleteWorkFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
                // Still open somewhere; Dispose tries it again.
                return;
            }

            lock (this.workFiles)
            {
                this.workFiles.Remove(path);
            }
        }

        #endregion

        #region Conversion

        /// <summary>
        /// The engine's output format of a conversion command ("ConvertToTXTDlg" ...); -1 for a
        /// command that only recognizes text.
        /// </summary>
        internal static int GetOutputFormat(string commandName)
        {
            switch (commandName)
            {
                case "ConvertToTXTDlg":
                    return HocrNative.HOCR_FORMAT_TXT;
                case "ConvertToHTMLDlg":
                    return HocrNative.HOCR_FORMAT_HTML;
                case "ConvertToPDFDlg":
                    return HocrNative.HOCR_FORMAT_PDF;
                case "ConvertToDOCXDlg":
                    return HocrNative.HOCR_FORMAT_DOCX;
                case "ConvertToPPTXDlg":
                    return HocrNative.HOCR_FORMAT_PPTX;
                case "ConvertToXLSXDlg":
                    return HocrNative.HOCR_FORMAT_XLSX;
                case "ConvertToHWPDlg":
                    return HocrNative.HOCR_FORMAT_HWP;
                default:
                    return -1;
            }
        }

        internal static string GetOutputExtension(int format)
        {
            switch (format)
            {
                case HocrNative.HOCR_FORMAT_TXT:
                    return "txt";
                case HocrNative.HOCR_FORMAT_HTML:
                    return "html";
                case HocrNative.HOCR_FORMAT_PDF:
                    return "pdf";
                case HocrNative.HOCR_FORMAT_DOCX:
                    return "docx";
                case HocrNative.HOCR_FORMAT_PPTX:
                    return "pptx";
                case HocrNative.HOCR_FORMAT_XLSX:
                    return "xlsx";
                case HocrNative.HOCR_FORMAT_HWP:
                    return "hwp";
                default:
                    return null;
            }
        }

        /// <summary>
        /// The turn of a view angle in degrees (clockwise, any multiple of 90).
        /// </summary>
        internal static ImageRotationType ToRotationType(double rotateAngle)
        {
            int quarter = (int)Math.Round(rotateAngle / 90.0) % 4;
            if (quarter < 0)
            {
                quarter += 4;
            }

            return (ImageRotationType)quarter;
        }

        /// <summary>
        /// A free path in the save folder for the document, named after ImageFileName (or the first
        /// page's file); null when the folder does not exist or no name is free.
        /// </summary>
        internal string MakeOutputPath(int format)
        {
            string extension = GetOutputExtension(format);
            if (extension == null || string.IsNullOrEmpty(this.SavePath) || !Directory.Exists(this.SavePath))
            {
                return null;
            }

            string name = this.ImageFileName;
            if (string.IsNullOrEmpty(name) && this.imagePathsForTitle != null && this.imagePathsForTitle.Length > 0)
            {
                name = Path.GetFileNameWithoutExtension(this.imagePathsForTitle[0]);
            }

            if (string.IsNullOrEmpty(name))
            {
                name = "ocr";
            }

            return OcrUtil.MakeUniquePath(this.SavePath, name, extension, OcrUtil.MaxUniqueNameCount);
        }

        /// <summary>
        /// Recognizes the pages and, for a format of 0 or more, saves the document. Runs off the UI
        /// thread; the job holds what it needs. Pages the engine still holds for the same picture,
        /// turn and language are not recognized again. Gives an engine result (HOCR_OK or an
        /// error), or OcrConversionJob.Canceled.
        /// </summary>
        internal int Convert(OcrConversionJob job)
        {
            if (this.HocrEngine == IntPtr.Zero)
            {
                return HocrNative.HOCR_E_HANDLE;
            }

            int count = job.ImagePaths.Length;
            if (count == 0 || string.IsNullOrEmpty(job.Language))
            {
                return HocrNative.HOCR_E_ARGUMENT;
            }

            // Pages past the engine's old count are new and hold nothing yet.
            int oldCount = Math.Max(0, HocrNative.HocrGetPageCount(this.HocrEngine));
            int result = HocrNative.HocrSetPageCount(this.HocrEngine, count);
            if (result != HocrNative.HOCR_OK)
            {
                return result;
            }

            for (int i = oldCount; i < this.RecentConvertImagePaths.Length; i++)
            {
                this.RecentConvertImagePaths[i] = string.Empty;
            }

            if (!string.Equals(this.RecentConvertLanguage, job.Language, StringComparison.Ordinal))
            {
                ClearRecentConvert();
            }

            for (int i = 0; i < count; i++)
            {
                if (job.IsCanceled())
                {
                    return OcrConversionJob.Canceled;
                }

                job.ReportPage(i, count);

                string imagePath = job.ImagePaths[i];
                ImageRotationType rotation = job.Rotations[i];
                bool hasRecent = i < this.RecentConvertImagePaths.Length;

                // A picture rewritten since (a shared resampled copy) counts as another picture.
                DateTime writeTime = GetWriteTime(imagePath);
                if (hasRecent && !string.IsNullOrEmpty(imagePath) &&
                    string.Equals(this.RecentConvertImagePaths[i], imagePath, StringComparison.OrdinalIgnoreCase) &&
                    this.RecentConvertRotationTypes[i] == rotation &&
                    this.recentConvertWriteTimes[i] == writeTime &&
                    HocrNative.HocrGetPageText(this.HocrEngine, i) != null)
                {
                    continue;
                }

                if (hasRecent)
                {
                    this.RecentConvertImagePaths[i] = string.Empty;
                }

                string source = rotation == ImageRotationType.OriginalType ? imagePath : CreateRotatedImageFile(imagePath, rotation);
                if (source == null)
                {
                    return HocrNative.HOCR_E_IMAGE;
                }

                result = HocrNative.HocrRecognizePage(this.HocrEngine, i, source, job.Language);

                if (source != imagePath)
                {
                    DeleteWorkFile(source);
                }

                if (result != HocrNative.HOCR_OK)
                {
                    return result;
                }

                if (hasRecent)
                {
                    this.RecentConvertImagePaths[i] = imagePath;
                    this.RecentConvertRotationTypes[i] = rotation;
                    this.recentConvertWriteTimes[i] = writeTime;
                }
            }

            this.RecentConvertLanguage = job.Language;

            List<string> texts = new List<string>();
            for (int i = 0; i < count; i++)
            {
                texts.Add(HocrNative.HocrGetPageText(this.HocrEngine, i) ?? string.Empty);
            }
            job.RecognizedText = string.Join(Environment.NewLine, texts);

            if (job.Format < 0)
            {
                return HocrNative.HOCR_OK;
            }

            if (job.IsCanceled())
            {
                return OcrConversionJob.Canceled;
            }

            job.ReportPage(count, count);
            return HocrNative.HocrSaveDocument(this.HocrEngine, job.OutputPath, job.Format);
        }

        /// <summary>
        /// A turned copy of a picture in the work folder (System.Drawing, so it can run off the UI
        /// thread); null when the picture cannot be read or written.
        /// </summary>
        private string CreateRotatedImageFile(string imagePath, ImageRotationType rotation)
        {
            if (this.workDirectory == null || string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
            {
                return null;
            }

            System.Drawing.RotateFlipType flip;
            switch (rotation)
            {
                case ImageRotationType.Rotate90Type:
                    flip = System.Drawing.RotateFlipType.Rotate90FlipNone;
                    break;
                case ImageRotationType.Rotate180Type:
                    flip = System.Drawing.RotateFlipType.Rotate180FlipNone;
                    break;
                default:
                    flip = System.Drawing.RotateFlipType.Rotate270FlipNone;
                    break;
            }

            string name = Path.GetFileNameWithoutExtension(imagePath) + "_" + ((int)rotation * 90).ToString(CultureInfo.InvariantCulture);
            string path = OcrUtil.MakeUniquePath(this.workDirectory, name, "jpg", OcrUtil.MaxUniqueNameCount);
            if (path == null)
            {
                return null;
            }

            try
            {
                using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(imagePath))
                {
                    bitmap.RotateFlip(flip);
                    bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
            catch (Exception)
            {
                DeleteWorkFile(path);
                return null;
            }

            AddWorkFile(path);
            return path;
        }

        private static DateTime GetWriteTime(string path)
        {
            try
            {
                return string.IsNullOrEmpty(path) ? DateTime.MinValue : File.GetLastWriteTimeUtc(path);
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Forgets which pictures the engine's pages hold, so the next conversion recognizes all.
        /// </summary>
        private void ClearRecentConvert()
        {
            this.RecentConvertLanguage = null;
            for (int i = 0; i < this.RecentConvertImagePaths.Length; i++)
            {
                this.RecentConvertImagePaths[i] = string.Empty;
                this.RecentConvertRotationTypes[i] = ImageRotationType.OriginalType;
                this.recentConvertWriteTimes[i] = DateTime.MinValue;
            }
        }

        #endregion

        #region Office apps

        /// <summary>
        /// The picture commands of the office apps: asks for pictures and settings, recognizes
        /// them with progress, then opens the document made (conversion types) or pastes the text
        /// into the document (Picture). False when canceled or failed.
        /// </summary>
        public bool ExcuteHocr(Engine engine, OcrConversionSettingsDlg.Type type, string commandName)
        {
            if (engine == null)
            {
                return false;
            }

            if (!CreateHocrEngine())
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_OcrEngineLoadFailedMsg", "The OCR engine could not be loaded."), "", Framework.MB_OK);
                return false;
            }

            if (this.DetectedLanguages.Count == 0)
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_OcrNoLanguageMsg", "No recognition language is installed."), "", Framework.MB_OK);
                return false;
            }

            LoadOfficeSettings(engine);

            using (OcrConversionSettingsDlg settingsDlg = new OcrConversionSettingsDlg(engine, type, commandName))
            {
                if (settingsDlg.ShowDialog() != true)
                {
                    return false;
                }
            }

            bool succeeded;
            string outputPath;
            string text;
            using (OcrConversionProgressDlg progressDlg = new OcrConversionProgressDlg(engine, commandName, true, new double[MaxImageCount]))
            {
                progressDlg.ShowDialog();
                succeeded = progressDlg.IsSucceeded;
                outputPath = progressDlg.OutputPath;
                text = progressDlg.RecognizedText;
            }

            OfficeRecentManager recentManager = engine.RecentManager as OfficeRecentManager;
            if (recentManager != null)
            {
                recentManager.SaveConvertSettings(this.ConvertSettings);
            }

            if (!succeeded)
            {
                return false;
            }

            if (type == OcrConversionSettingsDlg.Type.Picture || outputPath == null)
            {
                return PasteText(engine, text);
            }

            return OpenDocument(engine, outputPath);
        }

        /// <summary>
        /// Once per process, the settings the app's recent manager kept (save folder, language).
        /// </summary>
        private void LoadOfficeSettings(Engine engine)
        {
            if (this.isOfficeSettingsLoaded)
            {
                return;
            }

            OfficeRecentManager recentManager = engine.RecentManager as OfficeRecentManager;
            if (recentManager == null)
            {
                return;
            }

            this.isOfficeSettingsLoaded = true;
            recentManager.LoadConvertSettings(this.ConvertSettings, false);

            string saved;
            if (this.ConvertSettings.TryGetValue(SavePathKey, out saved) && !string.IsNullOrEmpty(saved) && Directory.Exists(saved))
            {
                this.savePath = saved;
            }
        }

        /// <summary>
        /// Recognizes a picture given as a GDI bitmap (the caller keeps and frees it) and puts its
        /// text on the clipboard. False when nothing was recognized.
        /// </summary>
        public bool ImportTextFromBitmap(Engine engine, IntPtr hBitmap)
        {
            if (engine == null || hBitmap == IntPtr.Zero)
            {
                return false;
            }

            if (!CreateHocrEngine())
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_OcrEngineLoadFailedMsg", "The OCR engine could not be loaded."), "", Framework.MB_OK);
                return false;
            }

            string language = GetRecognitionLanguage();
            if (language == null)
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_OcrNoLanguageMsg", "No recognition language is installed."), "", Framework.MB_OK);
                return false;
            }

            string workDirectory = GetWorkDirectory(engine);
            string imagePath = workDirectory != null ? OcrUtil.MakeUniquePath(workDirectory, "bitmap", "png", OcrUtil.MaxUniqueNameCount) : null;
            if (imagePath == null)
            {
                return false;
            }

            string text = null;
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                BitmapSource bitmap = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                if (OcrUtil.CreateImageFileFromBitmapImage(bitmap, imagePath))
                {
                    text = HocrNative.HocrRecognizeImage(this.HocrEngine, imagePath, language);
                }
            }
            catch (Exception)
            {
                text = null;
            }
            finally
            {
                DeleteWorkFile(imagePath);
                Mouse.OverrideCursor = null;
            }

            if (text == null)
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_OcrConversionFailedMsg", "The picture could not be recognized."), "", Framework.MB_OK);
                return false;
            }

            if (text.Trim().Length == 0)
            {
                engine.Framework.Toast(OcrString.Get(engine, "IDS_OcrNoTextMsg", "No text was found in the picture."));
                return false;
            }

            if (!SetClipboardText(text))
            {
                return false;
            }

            engine.Framework.Toast(OcrString.Get(engine, "IDS_OcrTextCopiedMsg", "The text of the picture was copied to the clipboard."));
            return true;
        }

        /// <summary>
        /// Puts the text on the clipboard and runs the app's Paste command.
        /// </summary>
        private bool PasteText(Engine engine, string text)
        {
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                engine.Framework.Toast(OcrString.Get(engine, "IDS_OcrNoTextMsg", "No text was found in the picture."));
                return false;
            }

            if (!SetClipboardText(text))
            {
                return false;
            }

            return engine.ActorManager.Run("Paste");
        }

        private static bool SetClipboardText(string text)
        {
            try
            {
                System.Windows.Clipboard.SetText(text);
            }
            catch (Exception)
            {
                // The clipboard is held by another program.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the document in the program the shell gives its type.
        /// </summary>
        private static bool OpenDocument(Engine engine, string path)
        {
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(path);
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
            catch (Exception)
            {
                engine.Framework.WarningMessage(OcrString.Get(engine, "IDS_ERR_CANNOT_OPEN_FILE", "The file could not be opened.") + Environment.NewLine + path, "", Framework.MB_OK);
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Deletes the working copies and forgets the pages; the engine stays loaded
        /// (DeleteHocrEngine unloads it).
        /// </summary>
        public void Dispose()
        {
            List<string> files;
            lock (this.workFiles)
            {
                files = new List<string>(this.workFiles);
                this.workFiles.Clear();
            }

            foreach (string file in files)
            {
                DeleteWorkFile(file);
            }

            if (!string.IsNullOrEmpty(this.TempImagePath))
            {
                DeleteWorkFile(this.TempImagePath);
                this.TempImagePath = null;
            }

            this.imagePaths = new string[0];
            this.imagePathsForTitle = new string[0];
            this.currentImageIndex = 0;
            this.ImageFileName = null;
            ClearRecentConvert();
        }
    }
}
