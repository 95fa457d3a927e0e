using System;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What one conversion works on, taken on the UI thread before it runs off it: the pages, how
    /// each is turned, the language, the output, and the hooks for cancel and progress.
    /// </summary>
    internal sealed class OcrConversionJob
    {
        /// <summary>
        /// The result of a conversion the user canceled (engine results are 0 or small negatives).
        /// </summary>
        internal const int Canceled = -1000;

        internal string[] ImagePaths { get; set; }

        internal OcrManager.ImageRotationType[] Rotations { get; set; }

        internal string Language { get; set; }

        /// <summary>
        /// The engine's output format; -1 to recognize only.
        /// </summary>
        internal int Format { get; set; }

        internal string OutputPath { get; set; }

        /// <summary>
        /// The pages' text, one page after the other; set once they are recognized.
        /// </summary>
        internal string RecognizedText { get; set; }

        internal Func<bool> CancelRequested { get; set; }

        /// <summary>
        /// Called with (page, page count) before each page and with (count, count) before saving.
        /// </summary>
        internal Action<int, int> PageStarted { get; set; }

        internal bool IsCanceled()
        {
            return this.CancelRequested != null && this.CancelRequested();
        }

        internal void ReportPage(int page, int count)
        {
            if (this.PageStarted != null)
            {
                this.PageStarted(page, count);
            }
        }
    }
}
