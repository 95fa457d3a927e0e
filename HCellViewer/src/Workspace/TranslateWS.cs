/*
 * Drives a translation workspace panel. It fills source and target language combos from the
 * current frame's TranslateManager, remembers the chosen languages, shows translation progress,
 * and reports the manager's last error. Init must run after construction to hook Initialized and
 * VisibilityChanged. OnInitialized then fetches the manager and child controls by resource ID, and
 * showing the panel rechecks the web, the session and the combos. isInitialize gates
 * InitializeCombo so that the combos are rebuilt only after it has been reset. Update either
 * schedules a progress refresh on the dispatcher or reports a pending error before deferring to
 * the base class.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Hcl.Actor.Tool;
using HclAppModule;
using HclEngineWrapper;
using Talretec.Foundation.Interface;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Label = Talretec.Controls.Widgets.Label;

namespace Hcl.Workspace
{
    public class TranslateWS : WorkspaceItem
    {
        /// <summary>
        /// Error codes compared with GetLastErrorCode in TranslateLastError to choose how the
        /// message is handled.
        /// </summary>
        private const int TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT = 211;
        private const int TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT = 212;
        private const int TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN = 213;

        /// <summary>
        /// Bit flags. Of these three, only the payment flag is passed to GetIsPaymentFlag in this
        /// class.
        /// </summary>
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_FREE = 0x0001;
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT = 0x0002;
        private const int TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_EXPERT = 0x0004;

        private HclAppModule.TranslateManager translateManager;

        /// <summary>
        /// Becomes true only at the end of a complete InitializeCombo run. OnVisibilityChanged and
        /// RefreshControls reset it to force a rebuild. While it is false,
        /// documentLangCombo_BindCommanding ignores commanding from the source combo.
        /// </summary>
        private bool isInitialize;

        private Combo documentLangCombo;
        private Combo translateLangCombo;
        private Button translateButton;
        private Button resetButton;
        private Button paymentButton;
        private Label chargedAmountLabel;
        private Talretec.Controls.Widgets.Progress translateProgress;
        private Label progressLabel;
        Button OverwriteAllButton;
        Button InsertAllButton;

        private bool disposed;

        /// <summary>
        /// Lists emptied and collapsed together by RemoveAllTranslateItem.
        /// </summary>
        List<List> translateLists = new List<List>();

        public TranslateWS() : base(HclDlgApp.ControlEngine)
        {
        }

        /// <summary>
        /// 构造后初始化任务,绑定监听等
        /// </summary>
        public void Init()
        {
            // Either option disables the whole panel, but the handlers below are still attached.
            if (HclApp.Framework.IsOption("DisableOnlineService") || HclApp.Framework.IsOption("DisableUsesPaidTrans"))
            {
                IsEnabled = false;
            }

            Initialized += OnInitialized;
            VisibilityChanged += OnVisibilityChanged;
        }

        /// <summary>
        /// Guarded so it runs once. Handlers are detached before the references are dropped, and
        /// the base class is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Initialized -= OnInitialized;
                VisibilityChanged -= OnVisibilityChanged;

                translateManager = null;

                documentLangCombo = null;
                translateLangCombo = null;
                translateButton = null;
                resetButton = null;

                paymentButton = null;
                chargedAmountLabel = null;
                translateProgress = null;
                progressLabel = null;

                OverwriteAllButton = null;
                InsertAllButton = null;

                if (translateLists != null)
                {
                    translateLists.Clear();
                    translateLists = null;
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Leaves without doing anything when there is no manager, the panel is hidden, or there is
        /// no current frame or frame window. It also leaves while the frame window is
        /// update-locked.
        /// </summary>
        public override void Update(int flag)
        {
            if (translateManager == null)
                return;

            if (Visibility != AttrType.Visibility.Show)
                return;

            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return;

            if (current.FrameWindow == null)
                return;

            if (current.FrameWindow.IsUpdateLock)
                return;

            // The session check is queued at Background priority, so it runs after this call
            // returns and after more urgent dispatcher work.
            Impl.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (current != null)
                    current.CheckTranslatorValidSession();
            }), DispatcherPriority.Background);

            bool isProgressFlag = (flag & (int)UpdateFlag.TranslateProgress) != 0;
            bool isTranslateClearFlag = (flag & (int)UpdateFlag.TranslateClear) != 0;
            bool isRefreshFlag = (flag & (int)UpdateFlag.Refresh) != 0;
            bool isTranslateAbortFlag = (flag & (int)UpdateFlag.TranslateAbort) != 0;
            bool isTranslateStopFlag = (flag & (int)UpdateFlag.TranslateStop) != 0;

            // A flag of -1 has every bit set, yet it is sent to the error path instead. For
            // example, Update(-1) reaches base.Update(-1) and never touches the progress bar.
            if ((flag != -1) && 
                (isTranslateAbortFlag || isTranslateClearFlag || isProgressFlag || isRefreshFlag || isTranslateStopFlag))
            {
                if (isTranslateStopFlag)
                    translateManager.OnTranslateAbort();

                // Send priority runs this ahead of other queued dispatcher work. The base refresh
                // happens inside the callback, after the controls are set.
                Impl.Dispatcher.BeginInvoke(new Action(() =>
                {
                    double value = translateManager.GetProgressValue();
                    // A negative value hides both progress controls. Otherwise the label shows the
                    // double's text, so for example 42.5 becomes "42.5%".
                    if (value >= 0.0)
                    {
                        if (translateProgress != null &&
                            progressLabel != null &&
                            translateProgress != null)
                        {
                            translateProgress.Visibility = AttrType.Visibility.Show;
                            progressLabel.Visibility = AttrType.Visibility.Show;

                            translateProgress.Cur = value;

                            progressLabel.Caption = string.Format("{0}%", value.ToString());
                        }
                    }
                    else
                    {
                        if (translateProgress != null &&
                            progressLabel != null)
                        {
                            translateProgress.Visibility = AttrType.Visibility.Hide;
                            progressLabel.Visibility = AttrType.Visibility.Hide;
                        }
                    }

                    base.Update((int)UpdateFlag.Refresh);
                }), DispatcherPriority.Send);
            }
            else
            {
                // Errors are reported only while the state is at least TR_STATE_CREATE and not
                // cancelling. The flag is cleared first so that the same error is shown once.
                if (translateManager.IsErrorState() && translateManager.GetTranslateState() >= (int)TRANSLATE_STATE.TR_STATE_CREATE &&
                    translateManager.GetTranslateState() != (int)TRANSLATE_STATE.TR_STATE_CANCELING)
                {
                    translateManager.SetErrorState(false);

                    TranslateLastError();
                }

                base.Update(flag);
            }
        }

        /// <summary>
        /// Each lookup returns at the first missing control. The later fields then stay null and
        /// the combos are not filled, while the handlers already added stay attached.
        /// </summary>
        private void OnInitialized(object sender, EventArgs e)
        {
            HclFrame current = HclApp.Instance.Current;
            if (current == null)
                return;

            translateManager = current.FrameProxy.GetTranslateManager();

            documentLangCombo = Find("IDC_COMBO_SRCLANG", true) as Combo;
            if (documentLangCombo == null)
                return;

            documentLangCombo.BindCommanding += documentLangCombo_BindCommanding;

            translateLangCombo = Find("IDC_COMBO_TGTLANG", true) as Combo;
            if (translateLangCombo == null)
                return;

            translateLangCombo.BindCommanding += translateLangCombo_BindCommanding;

            translateButton = Find("IDC_BUTTON_TRANSLATE", true) as Button;
            if (translateButton == null)
                return;

            translateButton.BindCommanding += translateButton_BindCommanding;

            resetButton = Find("IDC_BUTTON_RESET_TRANSLATE", true) as Button;
            if (resetButton == null)
                return;

            resetButton.BindCommanding += resetButton_BindCommanding;

            paymentButton = Find("IDC_TranslateAdditionalPayment", true) as Button;
            if (paymentButton == null)
                return;

            chargedAmountLabel = Find("IDC_TranslatePaidCapacity", true) as Label;
            if (chargedAmountLabel == null)
                return;

            translateProgress = Find("IDC_TRANSLATE_PROGRESSBAR", true) as Talretec.Controls.Widgets.Progress;
            if (translateProgress == null)
                return;

            progressLabel = Find("IDC_TRANSLATE_PROGRESSLABEL", true) as Label;
            if (progressLabel == null)
                return;

            OverwriteAllButton = Find("IDC_BUTTON_WS_OVERWRITE_ALL", true) as Button;
            if (OverwriteAllButton == null)
                return;

            InsertAllButton = Find("IDC_BUTTON_WS_INSERT_ALL", true) as Button;
            if (InsertAllButton == null)
                return;

            InitializeCombo(documentLangCombo, translateLangCombo);
        }

        /// <summary>
        /// Returns true only when the web check reports neither Fail nor OfflineMode; only Fail shows a
        /// network warning here.
        /// </summary>
        private bool CheckEnableWeb()
        {
            if (translateManager == null)
                return false;

            EnableWebState web = HelpUtil.CheckEnableWeb(HclApp.ControlEngine, Engine.PathManager.NetfficeServerUrl, "IDS_InternetCheck", "IDS_AppName", true);
            if (web == EnableWebState.Fail)
            {
                string caption = HclApp.ControlEngine.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false);
                HclApp.ControlEngine.Framework.WarningMessage(caption, HclApp.ControlEngine.StringManager.AppName);
                return false;
            }

            if (web == EnableWebState.OfflineMode)
                return false;

            return true;
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // Runs only when the panel becomes visible. A failed web check skips the session check
            // and the combo rebuild.
            if (VisibilityStatus == AttrType.Visibility.Show)
            {
                if (!CheckEnableWeb())
                    return;

                HclFrame current = HclApp.Instance.Current;
                if (current != null)
                    current.CheckTranslatorValidSession();

                if (translateManager == null)
                    return;

                // The combos are rebuilt only when no translation has started (NONE or ADDED), so
                // reopening the panel during a translation keeps the current selection.
                if (translateManager.GetTranslateState() == (int)TRANSLATE_STATE.TR_STATE_NONE || translateManager.GetTranslateState() == (int)TRANSLATE_STATE.TR_STATE_ADDED)
                    isInitialize = false;

                InitializeCombo(documentLangCombo, translateLangCombo);

                if (!translateManager.CheckTranslateNetworkState())
                {
                    HclApp.Framework.WarningMessage(HclApp.StringManager.GetString("IDS_TRANS_STATUS_NETWORK_CONNECTION_FAILED", false));
                    return;
                }

                // Payment flag 0 is asked directly here, unlike the named flag constants.
                if (translateManager.GetIsPaymentFlag(0))
                    HclApp.Framework.WarningMessage(HclApp.StringManager.GetString("IDS_TRANS_STATUS_SERVICE_ISNT_AVAILABLE", false));
            }
        }

        /// <summary>
        /// Refills the target combo for the newly chosen source language, then stores both
        /// languages as recent choices.
        /// </summary>
        private void documentLangCombo_BindCommanding(object sender, EventArgs e)
        {
            if (translateManager == null)
                return;

            if (HclApp.Instance.Current == null)
                return;

            if (!isInitialize)
                return;

            // The selected index is used as the language code, so the combo order must match
            // GetDocumentLanguage's list.
            int documentLanguageCode = documentLangCombo.SelectedIndex;

            // 文档语言框中所选项语言包含的翻译目标语言
            List<string> list = translateManager.GetTranslateLanguage(documentLanguageCode);
            if (list == null)
            {
                translateLangCombo.IsEnabled = false;
                return;
            }

            translateLangCombo.Clear();

            // Combo添加项目，然后显示
            foreach (string item in list)
                translateLangCombo.Add(new Data(item));

            // The first target is selected, replacing any earlier target choice.
            translateLangCombo.SelectedIndex = 0;

            HclApp.RecentManager.SetTranslateLanguage("HCell", "SourceLanguage", documentLangCombo.Text);
            HclApp.RecentManager.SetTranslateLanguage("HCell", "TargetLanguage", translateLangCombo.Text);

            EnableControls(true);
        }

        private void translateLangCombo_BindCommanding(object sender, EventArgs e)
        {
            HclApp.RecentManager.SetTranslateLanguage("HCell", "TargetLanguage", translateLangCombo.Text);
        }

        /// <summary>
        /// Translation itself is not started here. After the web check it clears the result lists
        /// and forces a full refresh of the combos and the paid amount.
        /// </summary>
        private void translateButton_BindCommanding(object sender, EventArgs e)
        {
            if (!CheckEnableWeb())
                return;

            RemoveAllTranslateItem();

            RefreshControls();
        }

        private void resetButton_BindCommanding(object sender, EventArgs e)
        {
            RemoveAllTranslateItem();
        }

        /// <summary>
        /// Fills both combos once per reset. The recent source and target languages are restored by
        /// text match, and each index is handed to the manager before being selected. A null list
        /// disables the combos and returns with isInitialize still false, so the next call tries
        /// again.
        /// </summary>
        private void InitializeCombo(Combo srcLangCombo, Combo tgtLangCombo)
        {
            if (translateManager == null)
                return;

            if (HclApp.Instance.Current == null)
                return;

            if (isInitialize)
                return;

            // 翻译语言初始化
            translateManager.OnTranslateLanguageStart();

            // 资源语言数据
            List<string> list = translateManager.GetDocumentLanguage();
            if (list == null)
            {
                srcLangCombo.IsEnabled = false;
                if (tgtLangCombo != null)
                    tgtLangCombo.IsEnabled = false;
                return;
            }

            // 清空文档语言Combo
            srcLangCombo.Clear();

            // 文档语言Combo添加项目
            foreach (string item in list)
                srcLangCombo.Add(new Data(item));

            // 初始下标
            int documentLanguageCode = 0;
            // 获取最近翻译的文档语言进行锁定
            string curSrcLanguageData = HclApp.RecentManager.GetTranslateLanguage("HCell", "SourceLanguage");
            if (!string.IsNullOrEmpty(curSrcLanguageData))
            {
                documentLanguageCode = srcLangCombo.FindString(curSrcLanguageData);
                // A stored language that is no longer offered falls back to the first entry. For
                // example, FindString returns -1, giving index 0.
                if (documentLanguageCode == -1)
                    documentLanguageCode = 0;
            }

            translateManager.SetDocumentLanguageCode(documentLanguageCode);
            srcLangCombo.SelectedIndex = documentLanguageCode;

            // 文档语言框中所选项语言包含的翻译目标语言
            list = translateManager.GetTranslateLanguage(documentLanguageCode);
            if (list == null)
            {
                tgtLangCombo.IsEnabled = false;
                return;
            }

            // 清空目标语言Combo
            tgtLangCombo.Clear();

            // 目标语言Combo添加项目
            foreach (string item in list)
                tgtLangCombo.Add(new Data(item));

            // 初始下标
            int translateLanguageCode = 0;
            // 获取最近翻译的目标语言进行锁定
            string tgtLanguageData = HclApp.RecentManager.GetTranslateLanguage("HCell", "TargetLanguage");
            if (!string.IsNullOrEmpty(tgtLanguageData))
            {
                translateLanguageCode = tgtLangCombo.FindString(tgtLanguageData);
                if (translateLanguageCode == -1)
                    translateLanguageCode = 0;
            }

            translateManager.SetTranslateLanguageCode(translateLanguageCode);
            tgtLangCombo.SelectedIndex = translateLanguageCode;

            isInitialize = true;
        }

        /// <summary>
        /// Only the language combos and the two action buttons are affected. The payment and
        /// progress controls stay as they are.
        /// </summary>
        private void EnableControls(bool enable)
        {
            documentLangCombo.IsEnabled = enable;
            translateLangCombo.IsEnabled = enable;
            translateButton.IsEnabled = enable;
            resetButton.IsEnabled = enable;
        }

        private void RemoveAllTranslateItem()
        {
            foreach (List list in translateLists)
            {
                list.Clear();
                // Each list's parent is collapsed, not just emptied, so the empty containers take
                // no layout space.
                list.Parent.Visibility = AttrType.Visibility.Collapse;
            }
        }

        private void TranslateLastError()
        {
            if (translateManager == null)
                return;

            TalretecTranslatorSessionUIProxy talretecSession = new TalretecTranslatorSessionUIProxy();
            if (talretecSession == null)
                return;

            int errorCode = translateManager.GetLastErrorCode();
            // An error code of -1, or an empty message, shows nothing.
            if (errorCode == -1)
                return;

            string errorMsg = translateManager.GetLastErrorMessage();
            if (string.IsNullOrEmpty(errorMsg))
                return;

            switch (errorCode)
            {
                case TALRETEC_TRANSLATOR_TRANS_EXCEED_DAILY_LIMIT_AMOUNT: // 一日限额超出
                    {
                        // The remaining amount is refreshed before the payment flag is read.
                        translateManager.RefreshPaidRemainAmount();

                        if (translateManager.GetIsPaymentFlag(TALRETEC_TRANSLATOR_SERVICE_INFO_FLAG_PAYMENT))
                        {
                            // Only OK runs the TranslateLogIn command and then refreshes the
                            // payment button and the amount label.
                            if (HclApp.Framework.WarningMessage(errorMsg, "", (int)System.Windows.MessageBoxButton.OKCancel) == (int)System.Windows.MessageBoxResult.OK)
                            {
                                Command cmd = HclApp.CommandManager.GetCommand("TranslateLogIn");
                                HclApp.ActorManager.Run(cmd);

                                if (paymentButton != null && chargedAmountLabel != null)
                                {
                                    paymentButton.Update();
                                    chargedAmountLabel.Update();
                                }
                            }
                        }
                        else
                        {
                            HclApp.Framework.WarningMessage(errorMsg);
                        }
                    }
                    break;
                case TALRETEC_TRANSLATOR_TRANS_EXCEED_CHARGED_AMOUNT: // 从一定次数来看，超出使用金额
                    {
                        if (HclApp.Framework.WarningMessage(errorMsg, "", (int)System.Windows.MessageBoxButton.OKCancel) == (int)System.Windows.MessageBoxResult.OK)
                        {
                            // Any failure to get or open the payment URL is swallowed, so the
                            // error path does not throw.
                            try
                            {
                                string paymentUrl = talretecSession.GetUserPaymentUrl();

                                System.Diagnostics.Process.Start(paymentUrl);
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    break;
                case TALRETEC_TRANSLATOR_TRANS_INVALID_USER_TOKEN: // 无效的身份验证信息
                    {
                        // A token error is shown only if the session check also fails. The user is
                        // then logged out and the remaining amount refreshed, and a valid session
                        // shows nothing.
                        bool isValid = talretecSession.CheckValidSession();
                        if (!isValid)
                        {
                            HclApp.Framework.WarningMessage(errorMsg);

                            // 退出Netffice登录
                            NetfficeUtil.LogoutNetffice();

                            translateManager.RefreshPaidRemainAmount();
                        }
                    }
                    break;
                default:
                    {
                        HclApp.Framework.WarningMessage(errorMsg);
                    }
                    break;
            }
        }

        /// <summary>
        /// Forces the combos to be rebuilt from stored choices, refreshes the paid amount, then
        /// redraws through Update with the Refresh flag.
        /// </summary>
        private void RefreshControls()
        {
            if (documentLangCombo != null || translateLangCombo != null)
            {
                isInitialize = false;
                InitializeCombo(documentLangCombo, translateLangCombo);
            }

            if (translateManager != null)
            {
                translateManager.RefreshPaidRemainAmount();
            }

            Update((int)UpdateFlag.Refresh);
        }
    }
}
