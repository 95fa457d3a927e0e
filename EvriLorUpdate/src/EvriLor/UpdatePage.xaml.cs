/*
 * Drives the updater's single page: it checks the update server, lets the user start, cancel or
 * roll back an update, and reflects each stage in the status text, the two progress bars and the
 * Update and Exit buttons. Page_Loaded publishes the progress controls to static fields, picks a
 * run type from the engine's saved state and queues protocol setup on the thread pool. Each later
 * stage runs as a pool worker chosen by SetPhase. The workers wait on the shared ManualResetEvent,
 * use the one static UpdateMain, and post every control change through the application Dispatcher.
 * The Update button's Tag holds the name of the next step, so one click handler advances the flow,
 * and several workers press the button themselves to chain stages.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using EvriLor.Update;
using EvriLor.Update.UpdateControl;
using EvriLor.Update.UpdateControl.Util;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Filter.Delta;

#pragma warning disable SA1300
namespace EvriLor
{
    public partial class UpdatePage : Page
    {
        /// <summary>
        /// When true, IsLate presses the Update button itself as soon as it finds an update and
        /// enough disk space. It then clears this flag and sets IsFirstExecute back to true, so the
        /// automatic start happens once.
        /// </summary>
        public static bool IsUpdateCalled = false;

        /// <summary>
        /// Chosen by RunTypeInit from the engine's saved state and read by Thread_UpdateInit to
        /// pick its branch. It is set to None once an update or rollback has finished, or when no
        /// update was found.
        /// </summary>
        public static UpdatePage.RunType m_runType = UpdatePage.RunType.Normal;

        /// <summary>
        /// The stage the page is in, written by the workers and the click handler. The abort click
        /// changes only this field, so at that point it can differ from UpdateStepSave; every other
        /// writer here sets both fields to the same value.
        /// </summary>
        public static UpdatePage.UpdateStepEnum CurrentUpdateStep = UpdatePage.UpdateStepEnum.None;

        /// <summary>
        /// Written together with CurrentUpdateStep at each stage change, so it still holds the
        /// stage that was reached after the abort click has moved CurrentUpdateStep to Abort.
        /// </summary>
        public static UpdatePage.UpdateStepEnum UpdateStepSave = UpdatePage.UpdateStepEnum.None;

        /// <summary>
        /// Starts unsignalled and gates every worker: each Thread_* method calls WaitOne first and
        /// Set on its way out. As a ManualResetEvent it stays signalled after Set until Reset is
        /// called. So the first wait lasts until Update_Init has finished protocol setup, and later
        /// waits pass at once unless the event has been reset.
        /// </summary>
        public static ManualResetEvent resetEvent = new ManualResetEvent(false);

        /// <summary>
        /// Cleared by RunTypeInit and again after a successful rollback.
        /// </summary>
        public static bool IsAlreadyAbortCheck = false;

        /// <summary>
        /// Starts true and is set to false after a completed update or rollback. While it is false,
        /// an UpdateCheck step queues Thread_UpdateInit, which re-runs RunTypeInit, instead of
        /// Thread_UpdateCheck. IsLate then presses the button itself and turns the flag back to
        /// true.
        /// </summary>
        public static bool IsFirstExecute = true;

        /// <summary>
        /// The one engine instance that all workers share. It is created in Init, so it is null
        /// before Page_Loaded. Clear is called on it when a run is cancelled, fails the
        /// self-update, finishes or is rolled back.
        /// </summary>
        public static EvriLor.Update.UpdateControl.UpdateMain m_updateServer;

        /// <summary>
        /// Built in code by the constructor, inserted at the front of their panels, and published
        /// to the static bar fields by ResourceInit.
        /// </summary>
        private ProgressBarWrapper Download_Progress;
        private ProgressBarWrapper Update_Progress;

        /// <summary>
        /// Static so that worker threads can reach these controls through the wrapper properties
        /// below. They stay null until ResourceInit runs, and any wrapper used before then fails
        /// inside its Dispatcher delegate.
        /// </summary>
        public static StackPanel DownloadProgressPanel;

        public static ProgressBar DownloadProgressBar;

        public static StackPanel ApplyProgressPanel;

        public static ProgressBar ApplyProgressBar;

        /// <summary>
        /// Write-only. Assigning a step hands it to SetPhase, which queues the matching worker; the
        /// value is not stored, and steps that SetPhase does not handle are ignored.
        /// </summary>
        public UpdatePage.UpdateStepEnum UpdateStep
        {
            set
            {
                UpdateStepEnum phase = value;
                this.SetPhase(phase);
            }
        }

        /// <summary>
        /// Reads and writes go through Dispatcher.Invoke, which is synchronous, so a worker thread
        /// blocks until the UI thread has fetched or applied the value. Called from the UI thread
        /// itself, the delegate runs inline. The -1.0 start value is always replaced before it is
        /// returned.
        /// </summary>
        public static double DownloadProgressValue
        {
            get
            {
                double tmp = -1.0;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    tmp = DownloadProgressBar.Value;
                });
                return tmp;
            }

            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    DownloadProgressBar.Value = value;
                });
            }
        }

        /// <summary>
        /// Same marshalling as DownloadProgressValue, applied to the apply bar.
        /// </summary>
        public static double ApplyProgressValue
        {
            get
            {
                double tmp = -1.0;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    tmp = ApplyProgressBar.Value;
                });
                return tmp;
            }

            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    ApplyProgressBar.Value = value;
                });
            }
        }

        /// <summary>
        /// Acts on the whole panel that holds the bar. UpdateList_State_Visible collapses both
        /// panels whenever a status message is shown.
        /// </summary>
        public static Visibility DownloadProgressVisible
        {
            get
            {
                Visibility tmp = Visibility.Hidden;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    tmp = DownloadProgressPanel.Visibility;
                });
                return tmp;
            }

            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    DownloadProgressPanel.Visibility = value;
                });
            }
        }

        public static Visibility ApplyProgressVisible
        {
            get
            {
                Visibility tmp = Visibility.Hidden;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    tmp = ApplyProgressPanel.Visibility;
                });
                return tmp;
            }

            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    ApplyProgressPanel.Visibility = value;
                });
            }
        }

        /// <summary>
        /// Write-only; switches the download bar between the indeterminate animation and showing
        /// its Value.
        /// </summary>
        public static bool DownloadProgressIndeterminate
        {
            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    DownloadProgressBar.IsIndeterminate = value;
                });
            }
        }

        public static bool ApplyProgressIndeterminate
        {
            set
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    ApplyProgressBar.IsIndeterminate = value;
                });
            }
        }

        public string UpdateServiceName = "TalretecUpdateService_2024_Viewer";

        public UpdatePage()
        {
            InitializeComponent();

            Download_Progress = new ProgressBarWrapper();
            Update_Progress = new ProgressBarWrapper();
            // The bars are created here rather than in XAML and take the Progress_Bar style.
            // FindResource throws when the key is missing, so the null and cast checks only matter
            // for a resource that is not a Style; in that case the bars keep the default look.
            var Update_Bar = this.FindResource("Progress_Bar");
            Style Custom_Style = null;
            if (Update_Bar != null)
            {
                Custom_Style = Update_Bar as Style;
            }
            if (Custom_Style != null)
            {
                Download_Progress.Style = Custom_Style;
                Update_Progress.Style = Custom_Style;
            }
            // Index 0 puts each bar ahead of whatever the panel already holds from the markup.
            Download_Progress_Panel.Children.Insert(0, Download_Progress);
            Update_Progress_Panel.Children.Insert(0, Update_Progress);

            // The culture is set in App's constructor. For the ar-SA tag the whole page is
            // mirrored right to left.
            if (EvriLor.Properties.Resources.Culture.IetfLanguageTag == "ar-SA")
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }

        }

        /// <summary>
        /// Order matters here: ResourceInit must publish the static progress controls before Init
        /// queues Update_Init, whose error path sets the panel visibility through them.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            this.ResourceInit();
            this.Init();
        }

        private void ResourceInit()
        {
            Download_Progress_Title.Text = EvriLor.Properties.Resources.UpdaePage_DownloadProgress_Title;
            Update_Progress_Title.Text = EvriLor.Properties.Resources.UpdaePage_UpdateProgress_Title;

            Update_Button_Content.Text = EvriLor.Properties.Resources.Update_Button;

            // Until these assignments, the static progress wrappers would dereference null.
            UpdatePage.DownloadProgressPanel = Download_Progress_Panel;
            UpdatePage.DownloadProgressBar = Download_Progress;

            UpdatePage.ApplyProgressPanel = Update_Progress_Panel;
            UpdatePage.ApplyProgressBar = Update_Progress;

            // Shows the checking message while the engine starts; the call also collapses both
            // progress panels.
            this.UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_Check);
            this.UpdateLayout();

            // For the my-MM tag the status text gets one and a half times its line height; for
            // example, a height of 20 becomes 30.
            if (EvriLor.Properties.Resources.Culture.IetfLanguageTag == "my-MM")
            {
                this.UpdateList_State.LineHeight = this.UpdateList_State.LineHeight * 1.5;
                this.UpdateLayout();
            }
            this.UpdateLayout();
            this.UpdateLayout();
        }

        /// <summary>
        /// Creates the engine and decides the run type on the UI thread. It then queues Update_Init
        /// so that protocol setup runs off the UI thread.
        /// </summary>
        private void Init()
        {
            m_updateServer = new EvriLor.Update.UpdateControl.UpdateMain();


            this.RunTypeInit();
            ThreadPool.QueueUserWorkItem(new WaitCallback(Update_Init));
        }

        /// <summary>
        /// Builds one header row, named after the update item, for each item that has products.
        /// Each header is followed by a row for every product that IsShowItem accepts, carrying its
        /// name, new version and update text. An item with an empty product list adds no header. At
        /// the end the status text is hidden on the UI thread.
        /// </summary>
        private void CreateUpdateList()
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.CreateUpdateList()", UpdateServerResult.OK);

            List<UpdateListItem> list = new List<UpdateListItem>();

            foreach (UpdateItem updateItem in m_updateServer.GetUpdateList())
            {
                ProductListBase productList = updateItem.GetFilter().GetProductList();

                if (productList.Count != 0)
                {
                    UpdateListItem updateListItem = new UpdateListItem();
                    updateListItem.Product = updateItem.GetName();
                    list.Add(updateListItem);
                }

                foreach (DeltaProductItem item in productList)
                {
                    if (!item.IsShowItem())
                    {
                    }
                    else
                    {
                        UpdateListItem myListItem = new UpdateListItem
                        {
                            Complete = 0.0,
                            Feature = item.GetName(),
                            Version = item.GetNewVersion(),
                            Descript = item.GetUpdateInfo()
                        };

                        myListItem.m_Name = item.GetProductName();

                        list.Add(myListItem);
                    }
                }
            }

            Application.Current.Dispatcher.Invoke(delegate
            {
                UpdateList_State_Hidden();
            });

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.CreateUpdateList()", UpdateServerResult.OK);
        }

        /// <summary>
        /// Runs on a pool thread. On success it sets the step to UpdateInit, which queues
        /// Thread_UpdateInit. That worker waits on resetEvent, and the Set at the end of this
        /// branch releases it only after the step fields and the close button are in place. On
        /// failure it shows the engine's message for the error code and still sets the event, but
        /// queues no worker, so the page stays on that message.
        /// </summary>
        private void Update_Init(object obj)
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.Update_Init()", UpdateServerResult.OK);

            UpdateServerResult protocolInitResult = m_updateServer.Protocol_Init();
            if (protocolInitResult == UpdateServerResult.OK)
            {
                UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateInit;
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateInit;
                this.UpdateStep = UpdateStepEnum.UpdateInit;

                Application.Current.Dispatcher.Invoke(delegate
                {
                    MainWindow.MainCloseButton.IsEnabled = true;
                });
                
                resetEvent.Set();
            }
            else
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.GetADUri() -> Protocol_Init() Failed", UpdateServerResult.OK);

                Application.Current.Dispatcher.Invoke(delegate
                {
                    UpdateList_State_Visible(PageUtil.ErrorCodeToMessage(protocolInitResult));
                });

                resetEvent.Set();
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.GetADUri()", UpdateServerResult.OK);
        }

        /// <summary>
        /// Checks the saved engine state in priority order: a rollback stop wins over an abnormal
        /// stop, which wins over an abort. Both rollback cases also switch the engine into
        /// always-rollback mode. A background download and the plain case both yield Normal and
        /// differ only in the log line. For example, abort true with the other flags false gives
        /// Abort, while abort and abnormalStop both true give Rollback_Check.
        /// </summary>
        private void RunTypeInit()
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.RunTypeInit()", UpdateServerResult.OK);

            UpdatePage.m_runType = UpdatePage.RunType.Normal;
            UpdatePage.IsAlreadyAbortCheck = false;
            bool abnormalStop = m_updateServer.IsAbnormalStopped();
            bool rollbackStop = m_updateServer.IsRollbackStatus();
            bool abort = m_updateServer.IsAbortUpdate();
            bool downloadBackground = m_updateServer.IsDownload_Background();
            UpdateLog.WriteLog(true, string.Format("Window_Loaded(): abort: {0} abnormalStop: {1}  rollbackstop : {2} download_background : {3} ", new object[] { abort.ToString(), abnormalStop.ToString(), rollbackStop.ToString(), downloadBackground.ToString() }), UpdateServerResult.OK);

            if (rollbackStop)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.RunTypeInit() rollbackStop = true", UpdateServerResult.OK);

                UpdatePage.m_runType = UpdatePage.RunType.Rollback_Stop;
                m_updateServer.SetAlwaysRollbackMode(true);
            }
            else if (abnormalStop)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.RunTypeInit() abnormalStop = true", UpdateServerResult.OK);

                UpdatePage.m_runType = UpdatePage.RunType.Rollback_Check;
                m_updateServer.SetAlwaysRollbackMode(true);
            }
            else if (abort)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.RunTypeInit() abort = true", UpdateServerResult.OK);
                
                UpdatePage.m_runType = UpdatePage.RunType.Abort;
            }
            else if (downloadBackground)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.RunTypeInit() download_background = true", UpdateServerResult.OK);

                UpdatePage.m_runType = UpdatePage.RunType.Normal;
            }
            else
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.RunTypeInit() normal", UpdateServerResult.OK);

                UpdatePage.m_runType = UpdatePage.RunType.Normal;
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.RunTypeInit()", UpdateServerResult.OK);
        }

        /// <summary>
        /// Asks the engine whether an update exists and sets the page for one of three outcomes: no
        /// update, a server or packet error, or an update found. Only in the last case, and only
        /// when the download temp folder has enough free space, does it move the step to
        /// UpdateCheckReady and possibly press the Update button itself. It runs on a worker, so
        /// every control change goes through the Dispatcher.
        /// </summary>
        private void IsLate()
        {
            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.IsLate()", UpdateServerResult.OK);

            UpdateServerResult result = m_updateServer.IsOccurUpdate();

            if (result == UpdateServerResult.Success_No_Update)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.IsLate()", UpdateServerResult.Success_No_Update);

                Application.Current.Dispatcher.Invoke(delegate
                {
                    UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_NoUpdate);

                    Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();
                    Update_Button.IsEnabled = false;
                    Update_Button.Visibility = Visibility.Hidden;
                    Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                    Exit_Button.Visibility = Visibility.Visible;
                });

                try
                {
                    // Writes 0 as a DWORD notify value under the update key. If the key cannot be
                    // opened nothing is written, and any exception from opening or writing is
                    // caught and ignored.
                    RegistryKey regValue = null;

                    regValue = GetTALRETECRegistryKey(@"");
                    if (regValue != null)
                    {
                        regValue.SetValue("Update2024NotifyS2T", 0, RegistryValueKind.DWord);
                        regValue.Close();
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }

                // Run type None matches none of Thread_UpdateInit's branches.
                UpdatePage.m_runType = UpdatePage.RunType.None;
            }
            else if (result == UpdateServerResult.Error_Process_Packet00 || result == UpdateServerResult.Error_Unknown_Update_Server || result == UpdateServerResult.Error_Recevie_Packet)
            {
                // Three server or packet errors share one message. The button goes back to Check
                // with the tag UpdateInit, so a click queues Thread_UpdateInit again.
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.IsLate()", UpdateServerResult.Error_Process_Packet00);

                Application.Current.Dispatcher.Invoke(delegate
                {
                    UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer);

                    Update_Button.Tag = UpdateStepEnum.UpdateInit.ToString();
                    Update_Button.IsEnabled = true;
                    Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                    Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                    Exit_Button.Visibility = Visibility.Visible;
                });
            }
            else
            {
                // Any IsOccurUpdate result other than the four handled above, not only OK, reaches
                // this branch. The default-size check on the download temp path then decides
                // between offering the update and showing the not-enough-space message.
                EvriLor.Update.UpdateControl.CheckDiskSpace cds = new EvriLor.Update.UpdateControl.CheckDiskSpace();
                if (cds.IsDefaultSizeSpaceExist(EvriLor.Update.UpdateControl.Util.Path.GetDownloadTempPath()))
                {
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.IsLate()", UpdateServerResult.OK);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_UpdateExist);

                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = true;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;
                    });

                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateCheckReady;
                    UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateCheckReady;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });

                    // Automatic start: after a finished run (IsFirstExecute false) or when
                    // IsUpdateCalled is set, the page presses its own button once, resetting both
                    // flags first so the next pass does not repeat it. Trace: after a rollback
                    // IsFirstExecute is false, so the Check click goes to Thread_UpdateInit. This
                    // line then presses the button, IsFirstExecute is true again, and the
                    // UpdateCheckReady tag now queues Thread_UpdateCheck.
                    if (UpdatePage.IsFirstExecute == false || UpdatePage.IsUpdateCalled == true)
                    {
                        UpdatePage.IsFirstExecute = true;
                        UpdatePage.IsUpdateCalled = false;

                        UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.IsLate() IsFirstExecute = false", UpdateServerResult.OK);

                        // The click runs on the UI thread and reads the UpdateCheckReady tag set
                        // just above.
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            Update_Button_Click(null, null);
                        });
                    }
                    else if (m_updateServer.GetProtocolType() == "FTP" || m_updateServer.GetProtocolType() == "S3")
                    {
                        // With the FTP or S3 protocol, the check also starts without a click, even
                        // on a first run.
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            Update_Button_Click(null, null);
                        });
                    }
                }
                else
                {
                    // Not enough space: the button goes back to Check with the tag UpdateInit, so
                    // a click repeats the run-type and update check.
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.IsLate()", UpdateServerResult.Error_Not_Enough_Diskspace);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_ResStr_Message_NotEnoughDiskspace);

                        Update_Button.Tag = UpdateStepEnum.UpdateInit.ToString();
                        Update_Button.IsEnabled = true;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;
                    });
                }
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.IsLate()", UpdateServerResult.OK);
        }

        /// <summary>
        /// Worker for the UpdateInit step. It waits for resetEvent, shows the checking message, and
        /// re-reads the run type after a finished run. Then it branches: Normal runs the update
        /// check through IsLate, the two rollback types queue Thread_Rollback through the Rollback
        /// step, and Abort and Download_Background ask the engine whether the interrupted update
        /// can resume. Each matched branch sets the event on exit; with run type None, no branch
        /// runs.
        /// </summary>
        private void Thread_UpdateInit(object obj)
        {
            resetEvent.WaitOne();

            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.Thread_UpdateInit()", UpdateServerResult.OK);

            Application.Current.Dispatcher.Invoke(delegate
            {
                UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_Check);
            });

            if (!UpdatePage.IsFirstExecute)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() IsFirstExecute = false", UpdateServerResult.OK);

                this.RunTypeInit();
            }

            if (UpdatePage.m_runType == UpdatePage.RunType.Normal)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() m_runType = normal", UpdateServerResult.OK);

                this.IsLate();
                resetEvent.Set();
            }
            else if (UpdatePage.m_runType == UpdatePage.RunType.Rollback_Check || UpdatePage.m_runType == UpdatePage.RunType.Rollback_Stop)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() m_runType = rollback_check or stop", UpdateServerResult.OK);

                // The rollback is forced. The button is dimmed, disabled and labelled Cancel, the
                // Exit button is hidden and the main close button is disabled, so the page offers
                // no way out until Thread_Rollback enables them again.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Update_State_Rollback);
                    Update_Button.Opacity = 0.3;
                    Update_Button.IsEnabled = false;
                    Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Cancel;
                    Update_Button.Tag = UpdateStepEnum.Rollback.ToString();
                    Exit_Button.Visibility = Visibility.Hidden;
                });

                UpdatePage.UpdateStepSave = UpdateStepEnum.Rollback;
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.Rollback;
                // Assigning the step queues Thread_Rollback, whose WaitOne passes at once if the
                // event is still signalled from Update_Init.
                this.UpdateStep = UpdateStepEnum.Rollback;

                Application.Current.Dispatcher.Invoke(delegate
                {
                    MainWindow.MainCloseButton.IsEnabled = false;
                });
                resetEvent.Set();
            }
            else if (UpdatePage.m_runType == UpdatePage.RunType.Abort || UpdatePage.m_runType == UpdatePage.RunType.Download_Background)
            {
                UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() m_runType = " + UpdatePage.m_runType.ToString(), UpdateServerResult.OK);

                if (m_runType == UpdatePage.RunType.Download_Background)
                {
                    UpdateLog._WriteLastUpdateLogToDownload();
                }

                UpdateServerResult l_result = m_updateServer.IsResumeDoUpdate();
                TraceUtil.OutLine("return ({0}) from m_updateServer.IsResumeDoUpdate()", new object[] { l_result });
                // Four resume errors show their dialog and then fall back to a normal update check
                // through IsLate. OK offers the button so the user can continue. Any other result
                // only sets the event.
                switch (l_result)
                {
                    case UpdateServerResult.Error_No_Exit_Update_Target:
                    case UpdateServerResult.Error_Excute_IExplore:
                    case UpdateServerResult.Error_Not_Enough_Diskspace:
                    case UpdateServerResult.Error_Cannot_Create_Update_Engnie:
                        UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() result = error", UpdateServerResult.OK);

                        MsgDialog(l_result);
                        this.IsLate();
                        break;
                }

                if (l_result == UpdateServerResult.OK)
                {
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateInit() result = ok", UpdateServerResult.OK);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        // A background download reports the update as ready, while an aborted run
                        // asks whether to continue.
                        if (m_runType == UpdatePage.RunType.Download_Background)
                        {
                            UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_ResStr_UpdateReady);
                        }
                        else
                        {
                            UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_Question_ContinueUpdate);
                        }
                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = true;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;
                    });

                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateCheckReady;
                    UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateCheckReady;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });
                }
                resetEvent.Set();
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.Thread_UpdateInit()", UpdateServerResult.OK);
        }
    
        /// <summary>
        /// Worker for the UpdateCheck step. It first turns the Update button into a Cancel button
        /// tagged AbortReady, so the user can abort while the engine's Research call lists the
        /// updates, and then sets the page for the result. On OK or OK_Delay it tags the button
        /// DoUpdateReady and, after setting the event, presses it on the UI thread, which queues
        /// Thread_DoUpdate. Every other result leaves the page waiting for the user.
        /// </summary>
        private void Thread_UpdateCheck(object obj)
        {
            resetEvent.WaitOne();

            UpdateLog.WriteLog(true, "DEBUG: Entering UpdatePage.Thread_UpdateCheck()", UpdateServerResult.OK);

            UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateCheck;
            UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateCheck;

            Application.Current.Dispatcher.Invoke(delegate
            {
                MainWindow.MainCloseButton.IsEnabled = true;
            });

            Application.Current.Dispatcher.Invoke(delegate
            {
                UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_Check);

                Update_Button.Opacity = 1.0;
                Update_Button.IsEnabled = true;
                Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Cancel;
                Update_Button.Tag = UpdateStepEnum.AbortReady.ToString();
                Exit_Button.Visibility = Visibility.Hidden;
            });

            // Research blocks this worker while the UI thread stays free, so the Cancel button set
            // just above remains clickable.
            UpdateServerResult result = m_updateServer.Research();

            switch (result)
            {
                case UpdateServerResult.OK:
                case UpdateServerResult.OK_Delay:
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = ok, ok_delay", UpdateServerResult.OK);
                    UpdateLog.WriteLog("Update check", result);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = true;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Start;
                        Update_Button.Tag = UpdateStepEnum.DoUpdateReady.ToString();
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;

                        UpdatePage.DownloadProgressValue = 0;
                        UpdatePage.ApplyProgressValue = 0;
                    });
                    break;
                case UpdateServerResult.Success_No_Update:
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = Success_no_update", UpdateServerResult.OK);
                    UpdateLog.WriteLog("Update check", result);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_NoUpdate);
                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = false;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();
                        Update_Button.Visibility = Visibility.Hidden;
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;

                        UpdatePage.UpdateStepSave = UpdateStepEnum.None;
                        UpdatePage.CurrentUpdateStep = UpdateStepEnum.None;
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });

                    try
                    {
                        RegistryKey regValue = null;

                        regValue = GetTALRETECRegistryKey(@"");
                        if (regValue != null)
                        {
                            regValue.SetValue("Update2024NotifyS2T", 0, RegistryValueKind.DWord);
                            regValue.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    break;
                // A self-update replaces the updater first. With FTP or S3 it starts without
                // asking; otherwise it starts only when the user chooses OK in the dialog. A
                // successful SelfUpdate ends this process with exit code 0. If the user declines,
                // SelfUpdateResult stays OK and bStart stays false, so the page returns to the
                // update-found state with no error box. If SelfUpdate fails, its error code is
                // shown first.
                case UpdateServerResult.OK_SelfUpdate:
                case UpdateServerResult.OK_OnlySelfUpdate:
                    // True only for OK_OnlySelfUpdate; it is passed on to SelfUpdate.
                    bool bIsOnlySelfUpdate = false;
                    bool bStart = false;
                    UpdateServerResult SelfUpdateResult = UpdateServerResult.OK;

                    if (result == UpdateServerResult.OK_SelfUpdate)
                    {
                        UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = selfupdate", UpdateServerResult.OK);
                        UpdateLog.WriteLog("SelfUpdate", result);
                    }
                    else
                    {
                        UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = onlyselfupdate", UpdateServerResult.OK);
                        UpdateLog.WriteLog("OnlySelfUpdate", result);
                        bIsOnlySelfUpdate = true;
                    }

                    if (m_updateServer.GetProtocolType() == "FTP" || m_updateServer.GetProtocolType() == "S3")
                    {
                        bStart = true;
                        SelfUpdateResult = m_updateServer.SelfUpdate(bIsOnlySelfUpdate);

                        if (SelfUpdateResult == UpdateServerResult.OK)
                        {
                            System.Environment.Exit(0);
                        }
                    }
                    else if (MsgDialog(UpdateServerResult.OK_SelfUpdate) == NoticeMsgBox.ButtonType.OK)
                    {
                        bStart = true;
                        SelfUpdateResult = m_updateServer.SelfUpdate(bIsOnlySelfUpdate);

                        if (SelfUpdateResult == UpdateServerResult.OK)
                        {
                            System.Environment.Exit(0);
                        }
                    }

                    if (!bStart || SelfUpdateResult != UpdateServerResult.OK)
                    {
                        NoticeMsgBox MessageDialog = null;
                        UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = userabort", UpdateServerResult.OK);
                        UpdateLog.WriteLog("User Abort", result);

                        m_updateServer.Clear();

                        // These setters marshal to the UI thread themselves, so they are called
                        // outside the delegate below.
                        UpdatePage.DownloadProgressVisible = Visibility.Collapsed;
                        UpdatePage.ApplyProgressVisible = Visibility.Collapsed;

                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            if (SelfUpdateResult != UpdateServerResult.OK)
                            {
                                MessageDialog = new NoticeMsgBox(SelfUpdateResult);
                                MessageDialog.ShowDialog();
                            }

                            UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_UpdateExist);

                            Update_Button.Opacity = 1.0;
                            Update_Button.IsEnabled = true;
                            Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                            Update_Button.Tag = UpdateStepEnum.UpdateCheckReady;
                            Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                            Exit_Button.Visibility = Visibility.Visible;

                            UpdatePage.UpdateStepSave = UpdateStepEnum.None;
                            UpdatePage.CurrentUpdateStep = UpdateStepEnum.None;
                            MainWindow.MainCloseButton.IsEnabled = true;
                        });
                    }
                    break;
                // A cancel during the check clears the engine, collapses both progress panels,
                // shows the cancel message and returns the button to Check.
                case UpdateServerResult.Error_UserAbort:
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = userabort", UpdateServerResult.OK);
                    UpdateLog.WriteLog("User Abort", result);

                    m_updateServer.Clear();

                    UpdatePage.DownloadProgressVisible = Visibility.Collapsed;
                    UpdatePage.ApplyProgressVisible = Visibility.Collapsed;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_UpdateCancel);

                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = true;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady;
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;

                        UpdatePage.UpdateStepSave = UpdateStepEnum.None;
                        UpdatePage.CurrentUpdateStep = UpdateStepEnum.None;
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });

                    break;
                // Any other result counts as an error. MsgDialog blocks this worker until the
                // dialog closes, and only then is the status text set to the engine's message for
                // that code.
                default:
                    UpdateLog.WriteLog(true, "DEBUG: Process UpdatePage.Thread_UpdateCheck() result = error", UpdateServerResult.OK);
                    UpdateLog.WriteLog("Update List error", result);

                    UpdatePage.DownloadProgressVisible = Visibility.Collapsed;
                    UpdatePage.ApplyProgressVisible = Visibility.Collapsed;

                    MsgDialog(result);

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(PageUtil.ErrorCodeToMessage(result));

                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = true;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady;
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;

                        UpdatePage.UpdateStepSave = UpdateStepEnum.None;
                        UpdatePage.CurrentUpdateStep = UpdateStepEnum.None;
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });

                    break;
            }

            UpdateLog.WriteLog(true, "DEBUG: Leaving UpdatePage.Thread_UpdateCheck()", UpdateServerResult.OK);
            // The event is set before the automatic click, so the worker that the click queues
            // finds it signalled.
            resetEvent.Set();

            Application.Current.Dispatcher.Invoke(delegate
            {
                // The delegate captures the local result. Only OK and OK_Delay, which tagged the
                // button DoUpdateReady above, chain on to the update.
                if (result == UpdateServerResult.OK || result == UpdateServerResult.OK_Delay)
                {
                    this.Update_Button_Click(null, null);
                }
            });
        }

        /// <summary>
        /// Worker for the DoUpdate step. It hides the status text, keeps the Cancel button active
        /// with the tag AbortReady, starts the helper process and runs the engine's update. OK
        /// finishes the run: the helper is stopped, the engine's ProcessStart is called, the
        /// success message shows, and the optional shutdown and the event-log entry follow. A user
        /// abort, an incomplete update and any unlisted error all move to the Rollback step, which
        /// queues Thread_Rollback; OK_Terminate and OK_Download leave the page as it is.
        /// </summary>
        private void Thread_DoUpdate(object obj)
        {
            resetEvent.WaitOne();
            TraceUtil.OutLine("Start Thread_DoUpdate()", new object[0]);

            Application.Current.Dispatcher.Invoke(delegate
            {
                UpdateList_State_Hidden();
                Update_Button.Opacity = 1.0;
                Update_Button.IsEnabled = true;
                Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Cancel;
                Update_Button.Tag = UpdateStepEnum.AbortReady.ToString();
                Exit_Button.Visibility = Visibility.Hidden;
            });
            // The helper process is started with the StartFromUpdate switch before RunUpdate. It
            // is stopped again only in the success branch here or after a rollback.
            TalretecUpdateProcess(true);
            // RunUpdate blocks this worker for the whole update, while the Cancel button on the UI
            // thread remains usable.
            UpdateServerResult result = m_updateServer.RunUpdate();
            switch (result)
            {
                case UpdateServerResult.OK:
                    UpdatePage.UpdateStepSave = UpdateStepEnum.Done;
                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.Done;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = true;
                    });
                    UpdatePage.m_runType = UpdatePage.RunType.None;
                    m_updateServer.Clear();
                    // Clearing IsFirstExecute makes the next check go through Thread_UpdateInit
                    // and RunTypeInit again.
                    UpdatePage.IsFirstExecute = false;
                    TalretecUpdateProcess(false);
                    m_updateServer.ProcessStart();

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_SuccessUpdate);
                        UpdatePage.DownloadProgressValue = 0;
                        UpdatePage.ApplyProgressValue = 0;

                        Update_Button.Opacity = 1.0;
                        Update_Button.IsEnabled = false;
                        Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                        Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();

                        Update_Button.Visibility = Visibility.Hidden;
                        Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                        Exit_Button.Visibility = Visibility.Visible;
                    });

                    try
                    {
                        RegistryKey regValue = null;

                        regValue = GetTALRETECRegistryKey(@"");
                        if (regValue != null)
                        {
                            regValue.SetValue("Update2024NotifyS2T", 0, RegistryValueKind.DWord);
                            regValue.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex.ToString();
                    }

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        // IsChecked is a nullable bool, so comparing it with true treats an
                        // indeterminate box as unchecked. shutdown.exe with -s asks Windows to
                        // shut down.
                        if (AutoPowerOff.IsChecked == true)
                        {
                            System.Diagnostics.Process.Start("shutdown.exe", "-s");
                        }
                    });

                    WriteEventLogEntry("LantaRex Update Success");

                    break;
                case UpdateServerResult.OK_Terminate:
                case UpdateServerResult.OK_Download:
                    break;
                // After a user abort, and also after NO_Complete, the progress panels collapse and
                // the close button is disabled. The tag becomes None, so a click matches nothing
                // until Thread_Rollback re-tags the button.
                case UpdateServerResult.Error_UserAbort:
                    UpdatePage.DownloadProgressVisible = System.Windows.Visibility.Collapsed;
                    UpdatePage.ApplyProgressVisible = System.Windows.Visibility.Collapsed;

                    UpdatePage.UpdateStepSave = UpdateStepEnum.Rollback;
                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.Rollback;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = false;
                    });

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        Update_Button.Tag = UpdateStepEnum.None.ToString();
                    });
                    this.UpdateStep = UpdateStepEnum.Rollback;
                    break;
                case UpdateServerResult.NO_Complete:
                    UpdatePage.DownloadProgressVisible = System.Windows.Visibility.Collapsed;
                    UpdatePage.ApplyProgressVisible = System.Windows.Visibility.Collapsed;

                    UpdatePage.UpdateStepSave = UpdateStepEnum.Rollback;
                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.Rollback;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = false;
                    });

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        Update_Button.Tag = UpdateStepEnum.None.ToString();
                    });
                    this.UpdateStep = UpdateStepEnum.Rollback;
                    break;
                default:
                    UpdatePage.UpdateStepSave = UpdateStepEnum.Rollback;
                    UpdatePage.CurrentUpdateStep = UpdateStepEnum.Rollback;

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        MainWindow.MainCloseButton.IsEnabled = false;
                    });

                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        // Unlisted errors show their dialog on the UI thread first; MsgDialog's
                        // own Invoke then runs inline. This worker waits until the dialog closes
                        // before the rollback is queued.
                        MsgDialog(result);
                    });
                    this.UpdateStep = UpdateStepEnum.Rollback;
                    break;
            }
            TraceUtil.OutLine("after m_updateServer.RunUpdate() in Start Thread_DoUpdate()", new object[0]);
            resetEvent.Set();
        }

        /// <summary>
        /// Worker for the Rollback step. It locks the page in a dimmed, disabled Cancel state with
        /// the apply bar disabled, then calls DoRollback until it returns something other than the
        /// two retryable errors. Trace: a first call returning Error_No_Exit_Update_Target shows
        /// the NoAbort form of that message and the loop calls DoRollback again; a second call
        /// returning OK runs the finishing branch. Any other result, errors included, ends the loop
        /// the same way.
        /// </summary>
        private void Thread_Rollback(object obj)
        {
            resetEvent.WaitOne();
            Application.Current.Dispatcher.Invoke(delegate
            {
                UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_UpdateCancel);
                Update_Button.Opacity = 0.3;
                Update_Button.IsEnabled = false;
                Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Cancel;
                Update_Button.Tag = UpdateStepEnum.Rollback.ToString();
                Exit_Button.Visibility = Visibility.Hidden;
                Update_Progress.IsEnabled = false;
            });
            bool success = false;
            while (!success)
            {
                UpdateServerResult result = m_updateServer.DoRollback();
                switch (result)
                {
                    case UpdateServerResult.Error_No_Exit_Update_Target:
                        // The dialog is shown with the NoAbort form of the code and blocks this
                        // worker until it is closed; then the loop retries.
                        MsgDialog(UpdateServerResult.Error_No_Exit_Update_Target_NoAbort);
                        break;
                    case UpdateServerResult.Error_Excute_IExplore:
                        MsgDialog(UpdateServerResult.Error_Excute_IExplore_NoAbort);
                        break;
                    default:
                        success = true;
                        // Finishing mirrors a successful update: flags reset, engine cleared, step
                        // Done, helper process stopped and ProcessStart called. The button is then
                        // offered again as Check with the tag UpdateCheckReady.
                        UpdatePage.IsFirstExecute = false;
                        UpdatePage.IsAlreadyAbortCheck = false;
                        m_updateServer.Clear();

                        UpdatePage.UpdateStepSave = UpdateStepEnum.Done;
                        UpdatePage.CurrentUpdateStep = UpdateStepEnum.Done;

                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            MainWindow.MainCloseButton.IsEnabled = true;
                        });
                        UpdatePage.m_runType = UpdatePage.RunType.None;
                        TalretecUpdateProcess(false);
                        m_updateServer.ProcessStart();

                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            UpdateList_State_Visible(EvriLor.Properties.Resources.UpdatePage_Str_PageMessage_UpdateExist);
                            UpdatePage.DownloadProgressValue = 0;
                            UpdatePage.ApplyProgressValue = 0;

                            Update_Button.Opacity = 1.0;
                            Update_Button.IsEnabled = true;
                            Update_Button_Content.Text = EvriLor.Properties.Resources.UpdatePage_UpdateButton_Check;
                            Update_Button.Tag = UpdateStepEnum.UpdateCheckReady.ToString();
                            Exit_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Close;
                            Exit_Button.Visibility = Visibility.Visible;
                        });
                        break;
                }
            }
            resetEvent.Set();
        }

        /// <summary>
        /// Maps a step to its pool worker; UpdateInit, UpdateCheck, DoUpdate and Rollback are the
        /// only steps that queue work. UpdateCheck goes to Thread_UpdateCheck only while
        /// IsFirstExecute is true. After a finished run it queues Thread_UpdateInit, so the run
        /// type and the update state are read again first.
        /// </summary>
        private void SetPhase(UpdatePage.UpdateStepEnum phase)
        {
            switch (phase)
            {
                case UpdateStepEnum.UpdateInit:
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Thread_UpdateInit));
                    break;
                case UpdateStepEnum.UpdateCheck:
                    if (UpdatePage.IsFirstExecute)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(Thread_UpdateCheck));
                    }
                    else
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(Thread_UpdateInit));
                    }
                    break;
                case UpdateStepEnum.DoUpdate:
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Thread_DoUpdate));
                    break;
                case UpdateStepEnum.Rollback:
                    ThreadPool.QueueUserWorkItem(new WaitCallback(Thread_Rollback));
                    break;
            }
        }

        /// <summary>
        /// With true, it starts the helper executable from the application base folder with the
        /// StartFromUpdate switch and ignores any start failure. With false, it takes one snapshot
        /// of running processes with that name and does nothing if there are none. Otherwise it
        /// calls Kill on each process in ten passes over the same snapshot; an exception ends a
        /// pass early, and the next pass tries again.
        /// </summary>
        private void TalretecUpdateProcess(bool type)
        {
            string str_dirPath;
            string TalretecUpdateProcessPath;

            str_dirPath = AppDomain.CurrentDomain.BaseDirectory;
            TalretecUpdateProcessPath = str_dirPath + @"TalretecUpdateProcess2024.exe";

            if (type)
            {
                Process p = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = TalretecUpdateProcessPath;
                info.Arguments = @"/StartFromUpdate";
                info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                info.UseShellExecute = true;
                p.StartInfo = info;

                try
                {
                    p.Start();
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
            }
            else
            {
                int _cnt = 0;
                Process[] processes = Process.GetProcessesByName("TalretecUpdateProcess2024");

                if (processes.Length < 1)
                {
                    return;
                }
                else
                {
                    for (_cnt = 0; _cnt < 10; ++_cnt)
                    {
                        try
                        {
                            foreach (Process p in processes)
                            {
                                p.Kill();
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The Tag holds a step name set by the workers. Comparing Tag.ToString() matches whether
        /// the Tag holds the enum value or its name, but the Tag must not be null. Each branch that
        /// queues work first sets the tag to None, so a second click before the worker re-tags the
        /// button matches no branch. Example: the tag DoUpdateReady sets both step fields to
        /// DoUpdate, which queues Thread_DoUpdate, and disables the main close button.
        /// </summary>
        private void Update_Button_Click(object sender, RoutedEventArgs e)
        {
            string buttonTag = Update_Button.Tag.ToString();

            if (buttonTag == UpdateStepEnum.UpdateCheckReady.ToString())
            {
                Update_Button.Tag = UpdateStepEnum.None.ToString();
                UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateCheck;
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateCheck;
                this.UpdateStep = UpdateStepEnum.UpdateCheck;

                Application.Current.Dispatcher.Invoke(delegate
                {
                    MainWindow.MainCloseButton.IsEnabled = true;
                });
            }
            else if (buttonTag == UpdateStepEnum.DoUpdateReady.ToString())
            {
                Update_Button.Tag = UpdateStepEnum.None.ToString();
                UpdatePage.UpdateStepSave = UpdateStepEnum.DoUpdate;
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.DoUpdate;
                this.UpdateStep = UpdateStepEnum.DoUpdate;

                Application.Current.Dispatcher.Invoke(delegate
                {
                    MainWindow.MainCloseButton.IsEnabled = false;
                });
            }
            else if (buttonTag == UpdateStepEnum.AbortReady.ToString())
            {
                // Abort only records Abort in CurrentUpdateStep and disables the close button. It
                // queues no worker and leaves the tag as AbortReady.
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.Abort;
                Application.Current.Dispatcher.Invoke(delegate
                {
                    MainWindow.MainCloseButton.IsEnabled = false;
                });
            }
            else if (buttonTag == UpdateStepEnum.UpdateInit.ToString())
            {
                Update_Button.Tag = UpdateStepEnum.None.ToString();
                UpdatePage.UpdateStepSave = UpdateStepEnum.UpdateInit;
                UpdatePage.CurrentUpdateStep = UpdateStepEnum.UpdateInit;
                this.UpdateStep = UpdateStepEnum.UpdateInit;
            }
        }

        /// <summary>
        /// Ends the process with exit code 0 right after the two MainWindow calls, so nothing after
        /// this handler runs.
        /// </summary>
        private void Exit_Button_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.UpdateProcessClose();
            MainWindow.UpdateServiceRun();
            Environment.Exit(0);
        }

        /// <summary>
        /// Static so that workers can call it. The dialog is created, shown modally and read on the
        /// UI thread, and the calling thread blocks until the dialog closes. The None default is
        /// replaced by the answer from GetUserSelected.
        /// </summary>
        public static NoticeMsgBox.ButtonType MsgDialog(UpdateServerResult result)
        {
            NoticeMsgBox MessageDialog = null;
            NoticeMsgBox.ButtonType selected = NoticeMsgBox.ButtonType.None;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                MessageDialog = new NoticeMsgBox(result);
                MessageDialog.ShowDialog();

                selected = MessageDialog.GetUserSelected();
            }));

            return selected;
        }

        /// <summary>
        /// Finds the first subkey of the update key whose name contains either of the two markers
        /// checked below, and reads its UpdateInfoUrl value. It then opens that address with the
        /// browser path from Constants. Nothing starts if the browser path is empty or null or no
        /// URL was found; the working directory is left null.
        /// </summary>
        private void MoreButton_Click(object sender, RoutedEventArgs e)
        {
            string p = null;
            string browserPath = null;
            string defaultURL = null;

            browserPath = Constants.GetBrowserPath();
            RegistryKey reg = null;
            reg = GetTALRETECRegistryKey(@"");
            if (reg != null)
            {
                foreach (string SubKey in reg.GetSubKeyNames())
                {
                    if (SubKey.Contains("HOffice_2024") || SubKey.Contains("TFOffice_2024"))
                    {
                        defaultURL = (string)reg.OpenSubKey(SubKey).GetValue("UpdateInfoUrl");
                        break;
                    }
                }
            }

            if (browserPath != "" && browserPath != null && defaultURL != null)
            {
                Process process = new Process();
                ProcessStartInfo info = new ProcessStartInfo();
                info.FileName = browserPath;
                info.Arguments = defaultURL;
                info.WorkingDirectory = p;
                info.UseShellExecute = true;
                process.StartInfo = info;
                process.Start();
            }
        }

        /// <summary>
        /// Shows a status message in place of the progress display. The text becomes visible, the
        /// More button moves to the top with a 56-unit top margin, and both progress panels
        /// collapse. It must run on the UI thread, where the progress setters it calls run inline.
        /// </summary>
        private void UpdateList_State_Visible(string State_Text)
        {
            UpdateList_State.Text = State_Text;
            UpdateList_State.Visibility = Visibility.Visible;
            MoreButton.VerticalAlignment = VerticalAlignment.Top;
            MoreButton.Margin = new Thickness(0, 56, 0, 0);
            UpdatePage.DownloadProgressVisible = Visibility.Collapsed;
            UpdatePage.ApplyProgressVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the text while keeping its space (Hidden, not Collapsed) and moves the More button
        /// to the bottom with a 44-unit bottom margin. The progress panels are left as they are.
        /// </summary>
        private void UpdateList_State_Hidden()
        {
            UpdateList_State.Visibility = Visibility.Hidden;
            MoreButton.VerticalAlignment = VerticalAlignment.Bottom;
            MoreButton.Margin = new Thickness(0, 0, 0, 44);
        }

        /// <summary>
        /// Opens a subkey of the update key under HKEY_LOCAL_MACHINE for reading and writing. It
        /// tries Constants.HKLM_UPDATE first and Constants.HKLM_UPDATE_6432NODE second, and returns
        /// null when neither opens. Callers pass an empty string to open the update key itself.
        /// </summary>
        public static RegistryKey GetTALRETECRegistryKey(string SubKey)
        {
            RegistryKey myKey = null;

            myKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE + "\\" + SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (myKey == null)
            {
                myKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE_6432NODE + "\\" + SubKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
            }

            return myKey;
        }

        private void TextBlock_Feature_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            TextBlock temp = sender as TextBlock;

            if (temp != null)
            {
                string str = temp.Text;
            }
        }

        /// <summary>
        /// Writes an information entry with event ID 22024 to the Application log. The source is
        /// registered under that log the first time it is missing.
        /// </summary>
        private static void WriteEventLogEntry(string Message)
        {
            EventLog eventLog = new EventLog();

            if (!EventLog.SourceExists("DramezaUpdater2024"))
            {
                EventLog.CreateEventSource("DramezaUpdater2024", "Application");
            }

            eventLog.Source = "DramezaUpdater2024";

            int updateEventID = 22024;
            eventLog.WriteEntry(Message, EventLogEntryType.Information, updateEventID);
            eventLog.Close();
        }

        /// <summary>
        /// Acts only when a matched product key has a product subkey whose name contains Hwp. It
        /// runs the format utility from the install path, hidden, with the query arguments, and
        /// waits for its exit code. If the code is 2, it asks the user through the notice dialog
        /// and, on Change, runs the utility again with the set arguments and waits. A missing
        /// utility or a failed start leaves the code at 0, so no prompt appears.
        /// </summary>
        private void Hwpx_Dialogue_Show()
        {
            RegistryKey reg = null;
            reg = GetTALRETECRegistryKey(@"");
            bool isFind = false;

            if (reg != null)
            {
                foreach (string SubKey in reg.GetSubKeyNames())
                {
                    if (SubKey.Contains("HOffice_2024") || SubKey.Contains("TFOffice_2024"))
                    {
                        RegistryKey subreg = null;
                        subreg = GetTALRETECRegistryKey(SubKey);

                        if (subreg != null)
                        {
                            foreach (string ProductKey in subreg.GetSubKeyNames())
                            {
                                if (ProductKey.Contains("Hwp"))
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (isFind)
            {
                //// process file path
                string filepath = String.Empty;
                string executepath = string.Empty;
                int result = 0;

                // The utility path is built by appending to the stored install path, so that path
                // must end with a separator.
                if (Constants.RegGetString(Registry.LocalMachine, Constants.regInstallPath_2024, "Path", ref filepath))
                {
                    executepath = filepath + @"TalretecUtils\HwpDefaultFormatRegister.exe";

                    if (File.Exists(executepath))
                    {
                        Process p = new Process();
                        ProcessStartInfo info = new ProcessStartInfo();
                        info.FileName = executepath;
                        info.Arguments = @"Get 130";
                        info.WorkingDirectory = filepath + @"TalretecUtils\";
                        info.UseShellExecute = true;
                        info.WindowStyle = ProcessWindowStyle.Hidden;
                        p.StartInfo = info;

                        try
                        {
                            p.Start();
                            p.WaitForExit();
                            result = p.ExitCode;
                        }
                        catch (Exception e)
                        {
                            e.ToString();
                        }
                    }

                    /// process result
                    if (result == 2)
                    {
                        if (UpdatePage.MsgDialog(UpdateServerResult.Notice_Hwpx_File_Format_Change) == NoticeMsgBox.ButtonType.Change && File.Exists(executepath))
                        {
                            Process p = new Process();
                            ProcessStartInfo info = new ProcessStartInfo();
                            info.FileName = executepath;
                            info.Arguments = @"Set 130 hwpx -RegEnv";
                            info.WorkingDirectory = filepath + @"TalretecUtils\";
                            info.UseShellExecute = true;
                            info.WindowStyle = ProcessWindowStyle.Hidden;
                            p.StartInfo = info;

                            try
                            {
                                p.Start();
                                p.WaitForExit();
                            }
                            catch (Exception e)
                            {
                                e.ToString();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read by Thread_UpdateInit: Normal checks for updates, the two rollback values force a
        /// rollback, Abort and Download_Background try to resume, and None matches no branch.
        /// </summary>
        public enum RunType
        {
            Normal = 0,
            Rollback_Stop = 1,
            Rollback_Check = 2,
            Abort = 3,
            Download_Background = 4,
            None = 5,
        }

        /// <summary>
        /// The steps written to CurrentUpdateStep and UpdateStepSave and, by name, to the Update
        /// button's Tag. Only UpdateInit, UpdateCheck, DoUpdate and Rollback queue work through
        /// SetPhase. UpdateCheckReady, DoUpdateReady and AbortReady act as tags that the click
        /// handler turns into steps.
        /// </summary>
        public enum UpdateStepEnum
        {
            None = 0,
            UpdateInit = 1,
            UpdateCheckReady = 2,
            UpdateCheck = 3,
            DoUpdateReady = 4,
            DoUpdate = 5,
            Finalize = 6,
            Rollback = 7,
            AbortReady = 8,
            Abort = 9,
            Done = 10,
            Error = 11,
        }
    }
}
#pragma warning restore SA1300
