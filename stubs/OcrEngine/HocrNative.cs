// Stand-in for the native OCR engine (the recognition engine behind Talretec.Office's OcrManager,
// used by Hocr and by the picture-to-office commands of the office apps). It keeps plain state per
// engine handle: the data folder it was created on, the recognition languages installed there (one
// "<code>.ocrlang" file per language, for example "kor.ocrlang"), and the recognized pages of the
// current document. It hands each picture's recognition to the tesseract program (Debian's
// tesseract-ocr, with the language data of the installed languages: an OcrData code such as "kor"
// or "eng" is tesseract's name for that language). It writes the text formats (TXT, HTML); PDF and
// the office formats need the real engine and its converters and are refused with HOCR_E_FORMAT.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace OcrEngine
{
    public static class HocrNative
    {
        public const int HOCR_OK = 0;
        public const int HOCR_E_HANDLE = -1;
        public const int HOCR_E_ARGUMENT = -2;
        public const int HOCR_E_IMAGE = -3;
        public const int HOCR_E_LANGUAGE = -4;
        public const int HOCR_E_FORMAT = -5;
        public const int HOCR_E_WRITE = -6;
        /// <summary>
        /// The recognition program is missing or failed on the picture.
        /// </summary>
        public const int HOCR_E_ENGINE = -7;

        public const int HOCR_FORMAT_TXT = 0;
        public const int HOCR_FORMAT_HTML = 1;
        public const int HOCR_FORMAT_PDF = 2;
        public const int HOCR_FORMAT_DOCX = 3;
        public const int HOCR_FORMAT_PPTX = 4;
        public const int HOCR_FORMAT_XLSX = 5;
        public const int HOCR_FORMAT_HWP = 6;

        /// <summary>
        /// The extension of the files that mark an installed language in the data folder.
        /// </summary>
        public const string LanguageFileExtension = ".ocrlang";

        /// <summary>
        /// The recognition program, found on the PATH.
        /// </summary>
        public const string TesseractProgram = "tesseract";

        private sealed class Page
        {
            public string ImagePath;
            public string Language;
            public string Text;
        }

        private sealed class EngineState
        {
            public string DataDirectory;
            public List<string> Languages = new List<string>();
            public List<Page> Pages = new List<Page>();
        }

        private static readonly object s_Lock = new object();
        private static readonly Dictionary<long, EngineState> s_Engines = new Dictionary<long, EngineState>();
        private static long s_NextHandle = 1;

        /// <summary>
        /// Loads an engine on a data folder; zero when the folder does not exist.
        /// </summary>
        public static IntPtr HocrCreateEngine(string dataDirectory)
        {
            if (string.IsNullOrEmpty(dataDirectory) || !Directory.Exists(dataDirectory))
            {
                return IntPtr.Zero;
            }

            EngineState state = new EngineState();
            state.DataDirectory = dataDirectory;
            foreach (string file in Directory.GetFiles(dataDirectory, "*" + LanguageFileExtension).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                state.Languages.Add(Path.GetFileNameWithoutExtension(file));
            }

            lock (s_Lock)
            {
                long handle = s_NextHandle++;
                s_Engines.Add(handle, state);
                return new IntPtr(handle);
            }
        }

        public static void HocrDeleteEngine(IntPtr engine)
        {
            lock (s_Lock)
            {
                s_Engines.Remove(engine.ToInt64());
            }
        }

        public static int HocrGetLanguageCount(IntPtr engine)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                return state == null ? HOCR_E_HANDLE : state.Languages.Count;
            }
        }

        /// <summary>
        /// The code of an installed language ("kor", "eng"...); null for a bad handle or index.
        /// </summary>
        public static string HocrGetLanguageCode(IntPtr engine, int index)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null || index < 0 || index >= state.Languages.Count)
                {
                    return null;
                }

                return state.Languages[index];
            }
        }

        /// <summary>
        /// Sizes the document: pages past the count are dropped, new pages start unrecognized.
        /// </summary>
        public static int HocrSetPageCount(IntPtr engine, int count)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null)
                {
                    return HOCR_E_HANDLE;
                }

                if (count < 0)
                {
                    return HOCR_E_ARGUMENT;
                }

                if (state.Pages.Count > count)
                {
                    state.Pages.RemoveRange(count, state.Pages.Count - count);
                }

                while (state.Pages.Count < count)
                {
                    state.Pages.Add(new Page());
                }

                return HOCR_OK;
            }
        }

        public static int HocrGetPageCount(IntPtr engine)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                return state == null ? HOCR_E_HANDLE : state.Pages.Count;
            }
        }

        /// <summary>
        /// Recognizes an image into a page of the document.
        /// </summary>
        public static int HocrRecognizePage(IntPtr engine, int pageIndex, string imagePath, string language)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null)
                {
                    return HOCR_E_HANDLE;
                }

                if (pageIndex < 0 || pageIndex >= state.Pages.Count)
                {
                    return HOCR_E_ARGUMENT;
                }

                string text;
                int result = Recognize(state, imagePath, language, out text);
                if (result != HOCR_OK)
                {
                    return result;
                }

                Page page = state.Pages[pageIndex];
                page.ImagePath = imagePath;
                page.Language = language;
                page.Text = text;
                return HOCR_OK;
            }
        }

        /// <summary>
        /// The text of a recognized page; null for a bad handle or index or a page not recognized.
        /// </summary>
        public static string HocrGetPageText(IntPtr engine, int pageIndex)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null || pageIndex < 0 || pageIndex >= state.Pages.Count)
                {
                    return null;
                }

                return state.Pages[pageIndex].Text;
            }
        }

        /// <summary>
        /// Recognizes one image outside the document and gives its text; null on failure.
        /// </summary>
        public static string HocrRecognizeImage(IntPtr engine, string imagePath, string language)
        {
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null)
                {
                    return null;
                }

                string text;
                return Recognize(state, imagePath, language, out text) == HOCR_OK ? text : null;
            }
        }

        /// <summary>
        /// Writes the recognized pages to a file of the given format.
        /// </summary>
        public static int HocrSaveDocument(IntPtr engine, string outputPath, int format)
        {
            List<string> texts;
            lock (s_Lock)
            {
                EngineState state = Find(engine);
                if (state == null)
                {
                    return HOCR_E_HANDLE;
                }

                if (string.IsNullOrEmpty(outputPath) || state.Pages.Count == 0 || state.Pages.Any(p => p.Text == null))
                {
                    return HOCR_E_ARGUMENT;
                }

                texts = state.Pages.Select(p => p.Text).ToList();
            }

            string content;
            switch (format)
            {
                case HOCR_FORMAT_TXT:
                    content = string.Join("\r\n\f", texts.Select(t => t.Replace("\n", "\r\n").Replace("\r\r\n", "\r\n")));
                    break;
                case HOCR_FORMAT_HTML:
                    content = ToHtml(texts, Path.GetFileNameWithoutExtension(outputPath));
                    break;
                default:
                    return HOCR_E_FORMAT;
            }

            try
            {
                File.WriteAllText(outputPath, content, new UTF8Encoding(true));
            }
            catch (Exception)
            {
                return HOCR_E_WRITE;
            }

            return HOCR_OK;
        }

        private static EngineState Find(IntPtr engine)
        {
            EngineState state;
            return s_Engines.TryGetValue(engine.ToInt64(), out state) ? state : null;
        }

        private static int Recognize(EngineState state, string imagePath, string language, out string text)
        {
            text = null;
            if (string.IsNullOrEmpty(language) || !state.Languages.Contains(language))
            {
                return HOCR_E_LANGUAGE;
            }

            if (!IsImageFile(imagePath))
            {
                return HOCR_E_IMAGE;
            }

            return RunTesseract(imagePath, language, out text);
        }

        /// <summary>
        /// Hands the picture to the tesseract program in the language and takes the text it
        /// prints (lines as it reads them, without the page's closing form feed).
        /// </summary>
        private static int RunTesseract(string imagePath, string language, out string text)
        {
            text = null;
            ProcessStartInfo startInfo = new ProcessStartInfo(TesseractProgram, "\"" + imagePath + "\" stdout -l " + language);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.StandardOutputEncoding = Encoding.UTF8;
            try
            {
                using (Process process = Process.Start(startInfo))
                {
                    Task<string> error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        // Its data of the language is not installed, or it cannot read the picture.
                        return error.Result.Contains("Failed loading language") ? HOCR_E_LANGUAGE : HOCR_E_ENGINE;
                    }

                    text = output.TrimEnd('\f', '\r', '\n', ' ');
                }
            }
            catch (Exception)
            {
                // The program is not installed.
                return HOCR_E_ENGINE;
            }

            return HOCR_OK;
        }

        /// <summary>
        /// A readable file that starts like a JPEG, PNG, BMP, GIF or TIFF image.
        /// </summary>
        private static bool IsImageFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }

            byte[] head = new byte[4];
            int read;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    read = stream.Read(head, 0, head.Length);
                }
            }
            catch (Exception)
            {
                return false;
            }

            if (read < 2)
            {
                return false;
            }

            if (head[0] == 0xFF && head[1] == 0xD8) return true;
            if (head[0] == (byte)'B' && head[1] == (byte)'M') return true;
            if (read < 4) return false;
            if (head[0] == 0x89 && head[1] == (byte)'P' && head[2] == (byte)'N' && head[3] == (byte)'G') return true;
            if (head[0] == (byte)'G' && head[1] == (byte)'I' && head[2] == (byte)'F' && head[3] == (byte)'8') return true;
            if (head[0] == (byte)'I' && head[1] == (byte)'I' && head[2] == 42 && head[3] == 0) return true;
            if (head[0] == (byte)'M' && head[1] == (byte)'M' && head[2] == 0 && head[3] == 42) return true;
            return false;
        }

        private static string ToHtml(List<string> texts, string title)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta charset=\"utf-8\">\r\n<title>");
            html.Append(WebUtility.HtmlEncode(title ?? string.Empty));
            html.Append("</title>\r\n</head>\r\n<body>\r\n");
            foreach (string text in texts)
            {
                html.Append("<div class=\"page\">\r\n");
                foreach (string line in text.Replace("\r\n", "\n").Split('\n'))
                {
                    html.Append("<p>").Append(WebUtility.HtmlEncode(line)).Append("</p>\r\n");
                }
                html.Append("</div>\r\n");
            }
            html.Append("</body>\r\n</html>\r\n");
            return html.ToString();
        }
    }
}
