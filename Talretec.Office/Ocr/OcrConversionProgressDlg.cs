/*
 * Runs one recognition job with a progress bar and a cancel button, then closes itself. After the
 * window loads, Start is queued once on the dispatcher. It checks the engine, pages, language,
 * output path and work directory on the UI thread, packs them into an OcrConversionJob and runs
 * OcrManager.Convert on a BackgroundWorker. The job calls back through ReportProgress to move the
 * bar and change the message, and it polls a volatile flag that Cancel and closing set. The
 * completed handler turns the int result into OK with OutputPath and RecognizedText, a warning, or
 * a silent close after cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using OcrEngine;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Runs a conversion of OcrManager's pages with progress: recognizes them (off the UI thread)
    /// and saves the document of the command's format ("ConvertToTXTDlg" ...) in the save folder;
    /// a command of no format only recognizes. Cancel stops it between pages. Closes by itself
    /// when done: OK when it succeeded.
    /// </summary>
    public sealed class OcrConversionProgressDlg : Dialog
    {
        private readonly bool isCalledFromOffice;
        private readonly double[] rotateAngles;
        private Label messageLabel;
        private Progress progress;
        private DialogButton cancelButton;
        private BackgroundWorker worker;
        private OcrConversionJob job;
        /// <summary>
        /// Set on the UI thread and read on the worker through the job's CancelRequested lambda.
        /// Nothing clears it, so once it is raised the run stops at its next check.
        /// </summary>
        private volatile bool cancelRequested;
        /// <summary>
        /// Keeps a second OnLoaded from queueing Start again.
        /// </summary>
        private bool isStarted;
        /// <summary>
        /// Start runs later from the dispatcher queue and checks this, so a dialog disposed in
        /// between does not begin work.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// isCalledFromOffice: an office app takes the result (OutputPath, RecognizedText), so no
        /// completion message is shown. rotateAngles: the view angle of each page (clockwise
        /// degrees), or null.
        /// </summary>
        public OcrConversionProgressDlg(Engine engine, string commandName, bool isCalledFromOffice, double[] rotateAngles)
            : base(engine, "ocr_conversion_progress_dlg.xml")
        {
            this.CommandName = commandName;
            this.isCalledFromOffice = isCalledFromOffice;
            this.rotateAngles = rotateAngles;
            this.Closing += new CancelEventHandler(Dialog_Closing);
        }

        public string CommandName { get; private set; }

        public bool IsRunning { get; private set; }

        public bool IsSucceeded { get; private set; }

        /// <summary>
        /// The document saved; null when none was (failure, or a command that only recognizes).
        /// </summary>
        public string OutputPath { get; private set; }

        /// <summary>
        /// The recognized text of all pages, one after the other.
        /// </summary>
        public string RecognizedText { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Raising the flag lets a running job stop at its next check, although its
                // completion is no longer handled once the events are unhooked below.
                this.cancelRequested = true;
                this.Closing -= new CancelEventHandler(Dialog_Closing);
                if (this.worker != null)
                {
                    this.worker.DoWork -= new DoWorkEventHandler(Worker_DoWork);
                    this.worker.ProgressChanged -= new ProgressChangedEventHandler(Worker_ProgressChanged);
                    this.worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
                    this.worker.Dispose();
                    this.worker = null;
                }
            }

            base.Dispose(disposing);
            this.disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            this.messageLabel = Find("IDC_ProgressMessage", true) as Label;
            this.progress = Find("IDC_ConversionProgress", true) as Progress;
            this.cancelButton = Find("IDC_Cancel", true) as DialogButton;

            if (this.progress != null)
            {
                this.progress.Min = 0;
                this.progress.Max = 100;
                this.progress.Cur = 0;
            }

            SetMessage(OcrString.Get(Engine, "IDS_OcrPreparingMsg", "Preparing the conversion..."));
        }

        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (this.isStarted)
            {
                return;
            }

            this.isStarted = true;
            // Started once the window is up, so an early failure can close it.
            GetNativeImpl().Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(Start));
        }

        protected override bool OnCheckValidateValue()
        {
            return MainPanel == null || base.OnCheckValidateValue();
        }

        /// <summary>
        /// While converting, Cancel asks the conversion to stop; the dialog closes when it has.
        /// </summary>
        protected override void OnCancel()
        {
            if (this.IsRunning)
            {
                RequestCancel();
                return;
            }

            base.OnCancel();
        }

        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            // Any close while running is refused and turned into a cancel request. The completed
            // handler clears IsRunning before it closes, so its own close gets through.
            if (this.IsRunning)
            {
                RequestCancel();
                e.Cancel = true;
            }
        }

        private void RequestCancel()
        {
            this.cancelRequested = true;
            if (this.cancelButton != null)
            {
                // Disabling the button makes further clicks do nothing, and the raised flag stops
                // progress updates from overwriting the canceling message.
                this.cancelButton.IsEnabled = false;
            }
            SetMessage(OcrString.Get(Engine, "IDS_OcrCancelingMsg", "Canceling..."));
        }

        /// <summary>
        /// Takes the job from OcrManager on the UI thread and starts it off it.
        /// </summary>
        private void Start()
        {
            if (this.disposed)
            {
                return;
            }

            OcrManager manager = OcrManager.Instance;

            if (!manager.CreateHocrEngine())
            {
                Fail(OcrString.Get(Engine, "IDS_OcrEngineLoadFailedMsg", "The OCR engine could not be loaded."));
                return;
            }

            // The list is copied so the worker holds its own array. A null list counts as no
            // pages, and any empty entry fails the whole run rather than skipping that page.
            string[] images = manager.imagePaths != null ? (string[])manager.imagePaths.Clone() : new string[0];
            if (images.Length == 0 || Array.Exists(images, string.IsNullOrEmpty))
            {
                Fail(OcrString.Get(Engine, "IDS_NotLoadPictureMsg", "The picture could not be loaded."));
                return;
            }

            // Pages beyond MaxImageCount are dropped with no message; the first ones are kept.
            if (images.Length > OcrManager.MaxImageCount)
            {
                Array.Resize(ref images, OcrManager.MaxImageCount);
            }

            string language = manager.CurrentLanguage;
            // The current language is kept only when it is one of the values of DetectedLanguages;
            // otherwise GetRecognitionLanguage chooses, and null from it means none can be used.
            if (string.IsNullOrEmpty(language) || !manager.DetectedLanguages.ContainsValue(language))
            {
                language = manager.GetRecognitionLanguage();
            }

            if (language == null)
            {
                Fail(OcrString.Get(Engine, "IDS_OcrNoLanguageMsg", "No recognition language is installed."));
                return;
            }

            // Written back to the manager so its current language and settings match what this run
            // uses.
            manager.CurrentLanguage = language;
            manager.ConvertSettings[OcrManager.LanguageKey] = language;

            int format = OcrManager.GetOutputFormat(this.CommandName);
            string outputPath = null;
            // A negative format means recognize only: no output path is made and no saving step is
            // counted below.
            if (format >= 0)
            {
                outputPath = manager.MakeOutputPath(format);
                if (outputPath == null)
                {
                    Fail(OcrString.Get(Engine, "IDS_INVALID_SAVE_PATH", "The save folder does not exist."));
                    return;
                }
            }

            if (manager.GetWorkDirectory(Engine) == null)
            {
                Fail(OcrString.Get(Engine, "IDS_OcrConversionFailedMsg", "The picture could not be recognized."));
                return;
            }

            OcrManager.ImageRotationType[] rotations = new OcrManager.ImageRotationType[images.Length];
            for (int i = 0; i < images.Length; i++)
            {
                // Pages past the end of rotateAngles, or all pages when it is null, get 0.0. With
                // three pages and angles {90}, page 0 uses 90 and pages 1 and 2 use 0.
                double angle = this.rotateAngles != null && i < this.rotateAngles.Length ? this.rotateAngles[i] : 0.0;
                rotations[i] = OcrManager.ToRotationType(angle);
            }

            this.job = new OcrConversionJob();
            this.job.ImagePaths = images;
            this.job.Rotations = rotations;
            this.job.Language = language;
            this.job.Format = format;
            this.job.OutputPath = outputPath;
            // The lambda reads the field on each call, so a later cancel reaches the running job.
            this.job.CancelRequested = () => this.cancelRequested;

            this.worker = new BackgroundWorker();
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new DoWorkEventHandler(Worker_DoWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(Worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);

            // A local copy of the worker, so the progress lambda does not depend on the field,
            // which Dispose sets to null.
            BackgroundWorker reporter = this.worker;
            // One step per page, plus one for saving when there is a format. Four pages with a
            // format give five steps: the pages report 0, 20, 40 and 60, and the save call (4, 4)
            // reports 80. The bar only reaches 100 in the completed handler on success.
            int steps = images.Length + (format >= 0 ? 1 : 0);
            // BackgroundWorker raises ProgressChanged on the thread that started it, here the UI
            // thread. The lambda runs on the worker, but the widget updates do not.
            this.job.PageStarted = (page, count) => reporter.ReportProgress(page * 100 / steps, new int[] { page, count });

            // Set before the worker starts, so Cancel and closing are routed to RequestCancel from
            // the first moment.
            this.IsRunning = true;
            this.worker.RunWorkerAsync(this.job);
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // An exception thrown by Convert does not escape here; BackgroundWorker hands it to
            // the completed handler as e.Error.
            e.Result = OcrManager.Instance.Convert((OcrConversionJob)e.Argument);
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (this.progress != null)
            {
                this.progress.Cur = e.ProgressPercentage;
            }

            int[] step = e.UserState as int[];
            // After a cancel the bar still moves, but the canceling message stays.
            if (step == null || this.cancelRequested)
            {
                return;
            }

            // Pages arrive 0-based and are shown 1-based: (0, 3) reads as picture 1 of 3, while
            // (3, 3) is the call made before saving.
            if (step[0] < step[1])
            {
                string format = OcrString.GetFormat(Engine, "IDS_OcrConvertingPageMsg", "Recognizing picture {0} of {1}...");
                SetMessage(string.Format(format, step[0] + 1, step[1]));
            }
            else
            {
                SetMessage(OcrString.Get(Engine, "IDS_OcrSavingMsg", "Saving the document..."));
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.IsRunning = false;

            // An exception, or a result that is not an int, is handled as HOCR_E_ARGUMENT and so
            // reported as a failure.
            int result = e.Error == null && e.Result is int ? (int)e.Result : HocrNative.HOCR_E_ARGUMENT;

            if (result == HocrNative.HOCR_OK)
            {
                this.IsSucceeded = true;
                this.OutputPath = this.job.OutputPath;
                this.RecognizedText = this.job.RecognizedText ?? string.Empty;

                if (this.progress != null)
                {
                    this.progress.Cur = 100;
                }

                // An office app takes the result itself, and a recognize-only run saves nothing,
                // so the saved message shows only for a standalone run that wrote a file. A
                // literal backslash-n in the localized text becomes a line break.
                if (!this.isCalledFromOffice && this.OutputPath != null)
                {
                    string format = OcrString.GetFormat(Engine, "IDS_OcrConversionCompleteMsg", "The document was saved:\n{0}");
                    Engine.Framework.InfoMessage(string.Format(format.Replace("\\n", Environment.NewLine), this.OutputPath), "", Framework.MB_OK);
                }

                // base.OnOK and base.OnCancel close the dialog directly, past this class's
                // OnCancel override.
                base.OnOK();
                return;
            }

            if (result != OcrConversionJob.Canceled)
            {
                Engine.Framework.WarningMessage(GetErrorMessage(result), "", Framework.MB_OK);
            }

            base.OnCancel();
        }

        /// <summary>
        /// Shows why the conversion cannot start and closes.
        /// </summary>
        private void Fail(string message)
        {
            Engine.Framework.WarningMessage(message, "", Framework.MB_OK);
            // IsRunning is still false here, so the close is not turned back.
            base.OnCancel();
        }

        private string GetErrorMessage(int result)
        {
            // Codes with no case of their own get the generic recognition message.
            switch (result)
            {
                case HocrNative.HOCR_E_IMAGE:
                    return OcrString.Get(Engine, "IDS_ERR_CANNOT_OPEN_FILE", "The picture could not be opened.");
                case HocrNative.HOCR_E_LANGUAGE:
                    return OcrString.Get(Engine, "IDS_OcrNoLanguageMsg", "No recognition language is installed.");
                case HocrNative.HOCR_E_FORMAT:
                    return OcrString.Get(Engine, "IDS_OcrUnsupportedFormatMsg", "The OCR engine cannot save this format.");
                case HocrNative.HOCR_E_WRITE:
                    return OcrString.Get(Engine, "IDS_OcrSaveFailedMsg", "The document could not be saved.");
                default:
                    return OcrString.Get(Engine, "IDS_OcrConversionFailedMsg", "The picture could not be recognized.");
            }
        }

        private void SetMessage(string message)
        {
            if (this.messageLabel != null)
            {
                this.messageLabel.Caption = message;
            }
        }
    }
}
