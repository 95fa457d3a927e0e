/*
 * Runs one update pass over two kinds of items, package items (UpdateItem) and external items, in
 * three steps: download, apply and finalize. RunUpdate first checks the update log to decide
 * whether to narrow the item lists to the targets recorded by an earlier run or to record new
 * targets. It then reports to the server and waits until no running process holds a target before
 * downloading. Each download creates DeltaPhase objects and queues them in m_processPhase or
 * m_external_processPhase; apply and finalize later pick these out again by package name. Only an
 * admin run goes past download, and its HKLM writes are registered with the shared Rollback before
 * each value is set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using Microsoft.Win32;
using System.Management;

using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Util;
using External = Talretec.Update.External;

namespace EvriLor.Update.UpdateControl.Core
{
    internal class CoreRunUpdate : CoreCommon
    {
        /// <summary>
        /// Static, so every instance shares this value. RunUpdate sets it to Download, Apply and
        /// Finalize as it enters each step, alongside the matching UpdateLog action.
        /// </summary>
        public static DoUpdateStep m_State;
        /// <summary>
        /// Assigned in RunUpdate, not in the constructor, so every other method here expects
        /// RunUpdate to have started. When a run resumes, RecoveryUpdateTarget removes entries from
        /// this same list object.
        /// </summary>
        ArrayList m_packageList;
        ArrayList m_externalList;
        /// <summary>
        /// Holds the DeltaPhase objects for package items, in download order: main phases first,
        /// then deltas by ascending index. Only phases whose download count is non-zero are added.
        /// GetMaxProgress, RunUpdateApply and RunUpdateFinalize read this list and match entries to
        /// items through GetPackage().
        /// </summary>
        ArrayList m_processPhase = new ArrayList();
        /// <summary>
        /// Holds the DeltaPhase objects for external items. Each one downloaded is added, whatever
        /// its download count. Apply and finalize match entries through Get_Package_Name().
        /// </summary>
        ArrayList m_external_processPhase = new ArrayList();
        /// <summary>
        /// A single protocol object shared by every download. Each _RunUpdateDownload overload sets
        /// the item's CDN and key on it just before downloading.
        /// </summary>
        ProtocolBase m_protocol;
        /// <summary>
        /// Receives each HKLM value just before it is overwritten, and is passed into
        /// DeltaPhase.Apply and the delta version write.
        /// </summary>
        Rollback m_rollback;

        public CoreRunUpdate(Rollback rollback)            
        {
            this.m_rollback = rollback; 
        }


        private bool IsContinueUpdate()
        {
            // Returns true, which means a resume, while a resume point from an earlier run is
            // pending or the log shows a run that stopped partway (IsAbort: Download, Apply or
            // Finalize). Only a finished run with no such log entry starts fresh.
            if (UpdateLog.IsProgressOK() && !UpdateLog.IsAbort())
                return false;
            else
                return true;
        }

        /// <summary>
        /// Returns the same answer as IsContinueUpdate, so a caller can learn before RunUpdate
        /// whether this run will resume from the log.
        /// </summary>
        public bool IsPreliminaryResearch()
        {
            return IsContinueUpdate();
        }

        /// <summary>
        /// Returns Error_UserAbort on cancel and the first failing result of any download or apply.
        /// A non-admin run stops with OK_Download after downloading. An apply returning
        /// OK_Terminate ends the run there and skips finalize. A full run returns OK.
        /// downloadSucess becomes true only once both download loops finish without returning
        /// early.
        /// </summary>
        public UpdateServerResult RunUpdate(ProtocolBase protocol, ArrayList packageList, ArrayList externalList, bool admin, out bool downloadSucess)
        {
            m_packageList = packageList;
            m_externalList = externalList;
            m_protocol = protocol;
            downloadSucess = false;

            
            // The unique ID and the IP are joined with the registry Project value into
            // "uid;ip;project". Every ReportPatchStatus and ReportDownloadStatus call below sends
            // this string.
            string uid = SystemInfo.GetUniqueID();
            string myIP = SystemInfo.GetIP();

            if (IsContinueUpdate()) // 로그 파일이 있어 이어받기 모드이면
                RecoveryUpdateTarget(); // 로그 파일에 저장된 릴리스 타겟에 대해 다운로드 받는다
            else
                WriteUpdateTarget(); // 새로운 릴리스 타겟을 로그 파일에 저장한다
            
            /* 2020.09.21 TalretecUpdate에서  서침하기전에 보고. 보고 이후 서치.*/

            // Send Report.
            RegistryKey oRK = Registry.LocalMachine.OpenSubKey(Constants.TalretecUtils_TalretecUpdate_RegPath);
            // Starts as an empty string, so ToString below yields "" and the identifier ends with
            // a bare ";" when the key or its Project value is missing.
            object oKeyValue = string.Empty;

            if (oRK != null && oRK.GetValue("Project") != null)
            {
                oKeyValue = oRK.GetValue("Project");
            }

            // Sends one start report (flag true, value 10) per package item, and in the next loop
            // per external item, each with the version currently installed. These reports go out
            // before any process check or download.
            foreach (UpdateItem srv_item in m_packageList)
            {
                TraceUtil.OutLine("UpdateItem : {0} {1} in CoreRunUpdate.RunUpdate()\n", srv_item.GetName(), srv_item.GetPath());

                protocol.ReportPatchStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), srv_item.GetInstallVersion(), true, 10); // 다운로드 시작
            }

            foreach (External.ExternalItem srv_item in m_externalList)
            {
                TraceUtil.OutLine("UpdateItem : {0} in CoreRunUpdate.RunUpdate()\n", srv_item.Get_Package_Name());
                protocol.ReportPatchStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), srv_item.Get_Package_Current_Version(), true, 10); // 다운로드 시작

            }

            // The log records Download before any file is fetched. If the run stops from here on,
            // IsAbort reports it and the next run resumes from the recorded targets.
            UpdateLog.SetAction(UpdateLog.LogAction.Download);
            m_State = DoUpdateStep.Download;

            UpdatePage.DownloadProgressVisible = System.Windows.Visibility.Visible;
            UpdatePage.ApplyProgressVisible    = System.Windows.Visibility.Collapsed;

            // IsAbortedRun is checked between steps and before each item, so a cancel takes effect
            // at the next item boundary and not in the middle of an item's download or apply.
            if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

            // 다운로드전 실행 중인지 확인 (recovery 상태 포함)
            bool check = false;

            // Repeats the running-process check until it passes. Each failure shows a dialog for
            // that result code. Choosing Cancel, or an abort already flagged on the page, ends the
            // run. Any other answer re-runs the check, so the user can close the blocking program
            // and retry.
            while (!check)
            {
                UpdateServerResult result = ProcessCatch();

                if (result == UpdateServerResult.OK)
                {
                    check = true;
                }
                else
                {
                    if (UpdatePage.MsgDialog(result) == NoticeMsgBox.ButtonType.Cancel || UpdatePage.IsAlreadyAbortCheck)
                        return UpdateServerResult.Error_UserAbort;
                }
            }

            // For the download step the count comes from the products' own download counts, so it
            // can be computed before any DeltaPhase exists. External items add nothing to it,
            // which is why their loop below runs with the progress bar set indeterminate.
            int max_progress = GetMaxProgress(DoUpdateStep.Download);
            EventManager.SetMaxProgress(max_progress);
            UpdateLog.WriteLog("Download file count", max_progress);
            UpdateServerResult ret;

            //Check package items download status.
            bool download_complete = true;

            //Check external items download status.
            bool Erp_item_download_complete = true;

            EventManager.SetProgressIndeterminate(true);           

            foreach (External.ExternalItem item in m_externalList)
            {
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

                ret = _RunUpdateDownload(item);

                if (ret == UpdateServerResult.OK)
                {
                    // InsertErrCode puts the result code into the target version string, so the
                    // server receives an OK_ or Error_ tagged version next to the installed one.
                    string packageVer = CommonMethods.InsertErrCode(ret, item.Get_Update_Version()); // 버전에 에러 코드(OK_) 추가
                    protocol.ReportDownloadStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), item.Get_Package_Current_Version(), packageVer, true, 10); // OK_ 다운로드 완료
                    Erp_item_download_complete = true;
                }
                else
                {
                    string packageVer = CommonMethods.InsertErrCode(ret, item.Get_Update_Version()); // 버전에 에러 코드(Error_) 추가
                    // The failure is reported before returning. Remaining external items and all
                    // package items are then left undownloaded, and downloadSucess stays false.
                    protocol.ReportDownloadStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), item.Get_Package_Current_Version(), packageVer, false, 10); // Error_ 다운로드 완료

                    Erp_item_download_complete = false;
                    downloadSucess = false;
                    return ret;
                }
            }

            // Package items download after all external items, with a determinate bar sized by
            // max_progress.
            EventManager.SetProgressIndeterminate(false);
            //RecnetAP 다운로드
            foreach (UpdateItem item in m_packageList)
            {
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

                ret = _RunUpdateDownload(item);

                if (ret == UpdateServerResult.OK)
                {
                    string packageVer = CommonMethods.InsertErrCode(ret, item.GetUpdateVersion()); // 버전에 에러 코드(OK_) 추가
                    protocol.ReportDownloadStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), item.GetInstallVersion(), packageVer, true, 10); // OK_ 다운로드 완료

                    download_complete = true;
                }
                else
                {
                    string packageVer = CommonMethods.InsertErrCode(ret, item.GetUpdateVersion()); // 버전에 에러 코드(Error_) 추가
                    protocol.ReportDownloadStatus(uid + ";" + myIP + ";" + oKeyValue.ToString(), item.GetInstallVersion(), packageVer, false, 10); // Error_ 다운로드 완료

                    download_complete = false;
                    downloadSucess = false;
                    return ret;
                }
            }

            //다운로드 결과 전달.
            if (download_complete)
            {
                if (Erp_item_download_complete)
                {
                    // Reaching this point means no download returned early, so both flags still
                    // hold true and the caller is told the download succeeded.
                    downloadSucess = true;
                }
            }

            // A non-admin run ends here after downloading. A later run records this result and
            // either continues or does the whole run again with admin rights.
            if (!admin) return UpdateServerResult.OK_Download;

            UpdateLog.SetAction(UpdateLog.LogAction.Apply);
            m_State = DoUpdateStep.Apply;

            UpdatePage.DownloadProgressVisible = System.Windows.Visibility.Collapsed;
            UpdatePage.ApplyProgressVisible = System.Windows.Visibility.Visible;

            // Apply and finalize counts are summed from the phases queued in m_processPhase during
            // download, so this call must come after the download loops.
            max_progress = GetMaxProgress(DoUpdateStep.Apply);
            EventManager.SetMaxProgress(max_progress);

            if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;
            EventManager.SetProgressIndeterminate(true);
            // External items are applied first, just as they were downloaded first. Each apply can
            // end the run on its own through OK_Terminate or an error.
            foreach (External.ExternalItem item in m_externalList)
            {
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;
                ret = RunUpdateApply(item);

                // OK_Terminate counts as a finished run: the Done step is raised and logged, and
                // finalize, the LastUpdate write and the remaining items are skipped.
                if (ret == UpdateServerResult.OK_Terminate)
                {
                    EventManager.RaiseNotifyNextStep(DoUpdateStep.Done);
                    UpdateLog.SetAction(UpdateLog.LogAction.Done);
                    return ret;
                }
                else if (ret != UpdateServerResult.OK)
                {
                    return ret;
                }

            }

            EventManager.SetProgressIndeterminate(false);
            foreach (UpdateItem item in m_packageList)
            {
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;
                ret = RunUpdateApply(item);

                if (ret == UpdateServerResult.OK_Terminate)
                {
                    EventManager.RaiseNotifyNextStep(DoUpdateStep.Done);
                    UpdateLog.SetAction(UpdateLog.LogAction.Done);
                    return ret;
                }
                else if (ret != UpdateServerResult.OK)
                {
                    return ret;
                }
            }

            // Finalize runs with both progress areas hidden and no user abort check between items.
            // After the check below, every item is finalized.
            UpdateLog.SetAction(UpdateLog.LogAction.Finalize);
            m_State = DoUpdateStep.Finalize;

            UpdatePage.DownloadProgressVisible = System.Windows.Visibility.Collapsed;
            UpdatePage.ApplyProgressVisible = System.Windows.Visibility.Collapsed;

            if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

            max_progress = GetMaxProgress(DoUpdateStep.Finalize);
            // The extra unit is for the LastUpdate registry write that follows the item loops.
            // RaiseNotifyProgress near the end advances the bar by that step.
            EventManager.SetMaxProgress(max_progress + 1); // registry 이중 보관 처리 추가

            foreach (External.ExternalItem item in m_externalList)
            {
                RunUpdateFinalize(item);
            }

            foreach (UpdateItem item in m_packageList)
            {
                RunUpdateFinalize(item);
            }

            LoadDllBase.PostMessage(LoadDllBase.HWND_BROADCAST, LoadDllBase.WM_FONTCHANGE, IntPtr.Zero, IntPtr.Zero); // 폰트 갱신 시스템 알림
            LoadDllBase.SHChangeNotify(0x08000000, 0x1000, IntPtr.Zero, IntPtr.Zero); // 파일 연결 시스템 알림

            // HKLM LastUpdate(마지막 업데이트 일자) 갱신
            RegistryKey regKey = null;

            // OpenWriteUpdateHKLM leaves regKey null when it cannot open the key. The LastUpdate
            // write is then skipped, and the run still ends as Done with OK.
            RegistryConfig.OpenWriteUpdateHKLM(ref regKey);
            if (regKey != null)
            {
                // Registering the value name before SetValue lets the rollback see LastUpdate as
                // it stood before this run overwrote it.
                m_rollback.AddRegistryValue(regKey, _RegistryUpdateMain.Key.LastUpdate.ToString());

                DateTime time = DateTime.Now;
                // Packs the local date into an eight-digit decimal YYYYMMDD: the year times 10000
                // plus the month times 100 plus the day. Month 3 and day 5 thus give the last four
                // digits 0305. The number stays well inside a DWord.
                int lastUpdateRelease = (time.Year * 10000) + (time.Month * 100) + time.Day;

                regKey.SetValue(_RegistryUpdateMain.Key.LastUpdate.ToString(), lastUpdateRelease, RegistryValueKind.DWord);

                regKey.Close();
            }


            EventManager.RaiseNotifyProgress(); // NOTE:: 진행바 관련 수정

            UpdateLog.SetAction(UpdateLog.LogAction.Done);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Records the targets of a fresh run in the update log: the product name and each product
        /// name under it. RecoveryUpdateTarget reads them back on a resumed run. Items with no
        /// filter are skipped. For package items, remove-marked products are left out. For external
        /// items, every entry of the package list is recorded.
        /// </summary>
        private void WriteUpdateTarget()
        {
            foreach(UpdateItem oItem in m_packageList)
            {
                FilterInterface oFI = oItem.GetFilter();
                if( oFI == null )
                    continue;

                ArrayList oList = oFI.GetProductList();
                foreach(object oObj in oList)
                {
                    IPrdocutItemBase oPIB = (IPrdocutItemBase)oObj;

                    if (oPIB.IsRemoveMark())
                        continue;

                    UpdateLog.SetUpateProductList(oItem.GetProduct(), oPIB.GetProductName());
                }
            }

            foreach(External.ExternalItem oItem in m_externalList)
            {
                FilterInterface oFI = oItem.Get_Filter();
                if (oFI == null)
                    continue;

                ExternalPackageListBase oList = oFI.GetPackageList();

                foreach (object oObj in oList)
                {
                    IExternalPackageItemBase oPIB = oObj as IExternalPackageItemBase;
                    UpdateLog.SetUpateProductList(oItem.Get_Package_Name(), oPIB.GetProductName());
                }
            }

            // Writes the collected product list out in one step, after both loops have called
            // SetUpateProductList for every entry.
            UpdateLog.WriteUpdateProductList();
        }

        /// <summary>
        /// On a resumed run, narrows the item lists to what the log recorded. It drops whole items
        /// the log does not name and, inside each kept item, drops products the log does not pair
        /// with that item. Items without a filter are kept untouched.
        /// </summary>
        private void RecoveryUpdateTarget()
        {
            bool bCheck = false;

            while(!bCheck)
            {
                // An ArrayList cannot be changed while a foreach walks it. After each Remove the
                // loop breaks and the while starts the walk over from the start. For example, with
                // packages A, B and C and a log naming only A and C: the first pass removes B and
                // breaks, and the second pass removes nothing, so the loop ends.
                bCheck = true;
                foreach(UpdateItem oItem in m_packageList)
                {
                    FilterInterface oFI = oItem.GetFilter();
                    if( oFI == null )
                        continue;

                    if( !UpdateLog.IsUpateProductList(oItem.GetProduct()))
                    {
                        m_packageList.Remove(oItem);
                        bCheck = false;
                        break;
                    }

                    // The same remove-and-restart pattern is applied to the item's product list.
                    // Because GetProductList is fetched again on each pass, removals stay only if
                    // it hands back the same list object each time.
                    bool bCheck1 = false;

                    while(!bCheck1)
                    {
                        bCheck1 = true;
                        ArrayList oList = oFI.GetProductList();
                        foreach(object oObj in oList)
                        {
                            IPrdocutItemBase oPIB = (IPrdocutItemBase)oObj;
                            if( !UpdateLog.IsUpateProductList(oItem.GetProduct(), oPIB.GetProductName()) )
                            {
                                oList.Remove(oObj);
                                bCheck1 = false;
                                break;
                            }
                        }
                    }
                }
            }

            // External items are narrowed the same way, against Get_Package_Name() and each
            // entry's product name, using the filter's GetProductList.
            bCheck = false;
            while (!bCheck)
            {
                bCheck = true;

                foreach (External.ExternalItem oItem in m_externalList)
                {
                    FilterInterface oFI = oItem.Get_Filter();

                    if (oFI == null)
                        continue;

                    if (!UpdateLog.IsUpateProductList(oItem.Get_Package_Name()))
                    {
                        m_externalList.Remove(oItem);
                        bCheck = false;
                        break;
                    }

                    bool bCheck1 = false;

                    while (!bCheck1)
                    {
                        bCheck1 = true;
                        ArrayList oList = oFI.GetProductList();

                        foreach (object oObj in oList)
                        {
                            IExternalPackageItemBase oPIB = oObj as IExternalPackageItemBase;
                            if (!UpdateLog.IsUpateProductList(oItem.Get_Package_Name(), oPIB.GetProductName()))
                            {
                                oList.Remove(oObj);
                                bCheck1 = false;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums a progress total over package items only. Download adds GetDownloadCount of each
        /// product not marked for removal. Apply and Finalize add GetApplyCount or GetFinalizeCount
        /// of each queued phase whose package equals the item's product. For example, two unmarked
        /// products with download counts 3 and 4 give 7. An empty m_processPhase gives 0 for Apply
        /// and Finalize.
        /// </summary>
        private int GetMaxProgress(DoUpdateStep step)
        {
            int iCount = 0;
            foreach(UpdateItem item in m_packageList)
            {
                switch(step)
                {
                    case DoUpdateStep.Download :
                        {
                            foreach(IPrdocutItemBase oPIB in item.GetFilter().GetProductList())
                            {
                                if( !oPIB.IsRemoveMark() )
                                    iCount += oPIB.GetDownloadCount();
                            }
                        }
                        break;

                    case DoUpdateStep.Apply :
                        {
                            // A phase is counted once for each item with the same product, so two
                            // items sharing a product would each count it.
                            foreach(DeltaPhase dp in m_processPhase)
                            {      
                                if( item.GetProduct() != dp.GetPackage())
                                    continue;
                                iCount += dp.GetApplyCount();
                            }
                        }
                        break;

                    case DoUpdateStep.Finalize :
                        {
                            foreach(DeltaPhase dp in m_processPhase)
                            {
                                if( item.GetProduct() != dp.GetPackage())
                                    continue;
                                iCount += dp.GetFinalizeCount();
                            }
                        }
                        break;
                }
            }

            return iCount;
        }

        /// <summary>
        /// Downloads one package item: main files first, then each delta, all through the shared
        /// protocol. Without a filter it returns Error_Cannot_Create_Update_Engnie before any
        /// download.
        /// </summary>
        private UpdateServerResult _RunUpdateDownload(UpdateItem item)
        {
            // CDN and key must be set before DownloadFile, because the shared protocol still holds
            // the values from the item downloaded before this one.
            m_protocol.SetCDN(item.GetCDN());
            m_protocol.SetKey(item.GetKey());

            UpdateServerResult ret;

            FilterInterface oFilter = item.GetFilter();
            if( oFilter == null )
                return UpdateServerResult.Error_Cannot_Create_Update_Engnie;
                        		
            ret = DownloadFile(m_protocol, oFilter.GetProductList());
            if( ret != UpdateServerResult.OK ) return ret;

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Same as the package overload, but takes the CDN path, encoding key and filter from the
        /// external item, and downloads only its package list, with no delta pass.
        /// </summary>
        private UpdateServerResult _RunUpdateDownload(Talretec.Update.External.ExternalItem item)
        {
            m_protocol.SetCDN(item.Get_CDN_Path());
            m_protocol.SetKey(item.Get_Encoding_Key());

            UpdateServerResult ret;

            Filter.FilterInterface oFilter = item.Get_Filter();
            if (oFilter == null)
                return UpdateServerResult.Error_Cannot_Create_Update_Engnie;

            ret = DownloadFile(m_protocol, oFilter.GetPackageList());
            if (ret != UpdateServerResult.OK) return ret;

            return UpdateServerResult.OK;
        }


        /// <summary>
        /// Logs begin and end around a download of the main files followed by the deltas. Deltas
        /// are fetched only when the main download returned OK. NO_Complete is logged as a partial
        /// download and any other failure as an error. Either way the code is passed back
        /// unchanged.
        /// </summary>
        private UpdateServerResult DownloadFile(ProtocolBase protocol, ProductListBase productList)
        {
            UpdateLog.WriteLog("(Begin) Download Solution", productList.PackageName);

            UpdateServerResult ret = DownloadMain(protocol, productList);
            if (ret == UpdateServerResult.OK)
                ret = DownloadDelta(protocol, productList);

            if (ret != UpdateServerResult.OK)
            {
                if (ret == UpdateServerResult.NO_Complete)
                {
                    UpdateLog.WriteLog(string.Format("(End) Download Solution. Partial Download ({0})", productList.PackageName), ret);
                }
                else
                {
                    UpdateLog.WriteLog(string.Format("(End) Download Solution. Error ({0})", productList.PackageName), ret);
                }
                return ret;
            }

            UpdateLog.WriteLog("(End) Download Solution", productList.PackageName);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// The external counterpart has only a main download. It logs and returns results the same
        /// way as the package overload.
        /// </summary>
        private UpdateServerResult DownloadFile(ProtocolBase protocol, ExternalPackageListBase packageList)
        {
            UpdateLog.WriteLog("(Begin) Download Solution", packageList.PackageName);

            UpdateServerResult ret = DownloadMain(protocol, packageList);

            if (ret != UpdateServerResult.OK)
            {
                if (ret == UpdateServerResult.NO_Complete)
                {
                    UpdateLog.WriteLog(string.Format("(End) Download Solution. Partial Download ({0})", packageList.PackageName), ret);
                }
                else
                {
                    UpdateLog.WriteLog(string.Format("(End) Download Solution. Error ({0})", packageList.PackageName), ret);
                }
                return ret;
            }

            UpdateLog.WriteLog("(End) Download Solution", packageList.PackageName);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Downloads the main files of each product through one DeltaPhase per product, using the
        /// Main section name as the remote key and delta index 0. The CDN path is DownloadRoot with
        /// a trailing backslash plus ReleaseProject. The first non-OK result stops the loop and is
        /// returned.
        /// </summary>
        private UpdateServerResult DownloadMain(ProtocolBase protocol, ProductListBase productList)
        {
            string remote = _IniPackage.Section.Main.ToString();
            string cdn    = Path.AddBackslash(productList.DownloadRoot) + productList.ReleaseProject;

            foreach (IPrdocutItemBase oPIB in productList)
            {
                Object.Equals("Product Item : {0} in CoreRunUpdate.DownloadMain()", oPIB.GetName());
            }

            foreach (IPrdocutItemBase oPIB in productList) // 제품별로 다운로드
            {
                // Products marked for removal, or for which IsPossibleMain is false, get no main
                // download. The delta pass still checks them on its own terms.
                if (oPIB.IsRemoveMark() || !oPIB.IsPossibleMain()) continue;
                DeltaPhase dp = new DeltaPhase();
                dp.SetDirectory(productList.PackageName, remote, productList.DownloadRoot, oPIB.GetInstalledPath());
                UpdateServerResult ret = dp.Download(protocol, remote, productList.ReleaseProject, 0, oPIB, cdn);

                if (ret != UpdateServerResult.OK) return ret;

                // Phases with nothing downloaded are not queued, so apply and finalize never visit
                // them.
                if (dp.GetDownloadCount() != 0)
                    m_processPhase.Add(dp);
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// For external packages, every package item gets a main phase. There is no removal or
        /// IsPossibleMain filter, and the phase is queued even when nothing was downloaded.
        /// </summary>
        private UpdateServerResult DownloadMain(ProtocolBase protocol, ExternalPackageListBase packageList)
        {
            string remote = _IniPackage.Section.Main.ToString();
            string cdn = Path.AddBackslash(packageList.DownloadRoot) + packageList.ReleaseProject;

            foreach (IExternalPackageItemBase oPIB in packageList)
            {
                Object.Equals("Product Item : {0} in CoreRunUpdate.DownloadMain()", oPIB.GetName());

                DeltaPhase dp = new DeltaPhase();
                dp.SetDirectory(packageList.PackageName, remote, packageList.DownloadRoot, oPIB.GetInstalledPath());
                UpdateServerResult ret = dp.Download(protocol, remote, packageList.ReleaseProject, 0, oPIB, cdn);

                if (ret != UpdateServerResult.OK) return ret;

                m_external_processPhase.Add(dp);
            }

            return UpdateServerResult.OK;
        }
        /// <summary>
        /// Downloads deltas 1 through the list's GetPossibleEndDelta. A product takes delta i only
        /// when BeginDeltaIndex &lt; i &lt;= EndDeltaIndex. For example, begin 2, end 4 and a
        /// maximum of 5 fetch deltas 3 and 4. With a maximum of 0 the loop never runs.
        /// </summary>
        private UpdateServerResult DownloadDelta(ProtocolBase protocol, ProductListBase productList)
        {
            string cdn = Path.AddBackslash(productList.DownloadRoot) + productList.ReleaseProject;
            int maxDelta = productList.GetPossibleEndDelta();

            // The outer loop runs over delta indexes, so every product's delta i is queued before
            // any delta i+1. RunUpdateApply walks m_processPhase in that order and applies the
            // deltas in ascending order.
            for (int i = 1; i <= maxDelta; i++)
            {
                foreach (IPrdocutItemBase oPIB in productList)
                {
                    string key = string.Empty;
                    if (oPIB.IsRemoveMark() ||
                         oPIB.GetBeginDeltaIndex() >= i ||
                         oPIB.GetEndDeltaIndex() < i)
                        continue;
                    
                    // The remote key is the Delta key name followed by the index, so index 3 gives
                    // that name with "3" appended. The key serves as both the section to download
                    // and the phase directory name.
                    key += string.Format("{0}{1}", _IniPackage.Key.Delta, i);

                    DeltaPhase dp = new DeltaPhase();
                    dp.SetDirectory(productList.PackageName, key, productList.DownloadRoot, oPIB.GetInstalledPath());
                    // The product's end delta index is passed to each delta phase, not the current
                    // index i.
                    UpdateServerResult ret = dp.Download(protocol, key, productList.ReleaseProject, oPIB.GetEndDeltaIndex(), oPIB, cdn);

                    if (ret != UpdateServerResult.OK) return ret;

                    if (dp.GetDownloadCount() != 0)
                        m_processPhase.Add(dp);
                }
            }

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Returns OK when no running program blocks the package items. Error_Excute_IExplore means
        /// a loaded module of an iexplore.exe process lies under an item path.
        /// Error_No_Exit_Update_Target means a running executable lies under an item path or an
        /// installed product path. With no package items it returns OK at once, even when external
        /// items exist.
        /// </summary>
        private UpdateServerResult ProcessCatch()
        {
            UpdateLog.WriteLog("ProcessCatch", "Begin");

            if (m_packageList.Count <= 0)
                return UpdateServerResult.OK;

            ArrayList oSrcList = new ArrayList();
            ArrayList oSrcModuleList = new ArrayList();

            // Every running process is queried through WMI one at a time, and the abort flag is
            // checked before each one, so a cancel takes effect even during a long scan.
            foreach (Process process in Process.GetProcesses())
            {
                // 사용자 취소
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

                string sFullPath = string.Empty, sExeName = string.Empty;

                try
                {
                    int nProcessId = process.Id;
                    sFullPath = GetMainModuleFilepath(nProcessId);
                    if (sFullPath == null)
                        continue;

                    // Keeps the text after the last backslash. A path with no backslash gives
                    // LastIndexOf -1, so the whole string is used as the name.
                    sExeName = sFullPath.Substring(sFullPath.LastIndexOf('\\') + 1);
                }
                catch
                {
                    continue;
                }

                // The names are compared in lower case, so the match ignores case. Processes
                // matched here are left out of the blocking list.
                if (sExeName.ToLower().CompareTo("hncupdate.exe") == 0 ||
                    sExeName.ToLower().CompareTo("hnccheck.exe") == 0 ||
                    sExeName.ToLower().CompareTo("lantarex.exe") == 0 ||
                    sExeName.ToLower().CompareTo("hncupdateprocess2024.exe") == 0)
                    continue;

                //다수의 업데이트 항목이 있을 때 TalretecUpdateService가 계속해서 열리는 문제가 발생.
                if(sExeName.ToLower().CompareTo("hncupdateservice.exe") == 0 ||
                   sExeName.ToLower().CompareTo("hncupdatetray.exe") == 0 ||
                   sExeName.ToLower().CompareTo("cefsharp.browsersubprocess.exe") == 0 ||
                   sExeName.ToLower().CompareTo("cloudclipboard.exe") == 0 ||
                   sExeName.ToLower().CompareTo("dratabex.agent.exe") == 0 ||
                   sExeName.ToLower().CompareTo("smartinput.exe") == 0
                   )
                {
                    // These helper processes are killed rather than waited on. Kill can throw, for
                    // example when access is denied or the process has already exited, and that
                    // exception is ignored here.
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {
                    }

                    continue;
                }


                // For this browser the full file name of each loaded module is collected. If the
                // module list cannot be read, the process is skipped entirely, and its executable
                // path is not added either.
                if (sExeName.ToLower().CompareTo("iexplore.exe") == 0)
                {
                    int moduleCount = 0;
                    try
                    {
                        moduleCount = process.Modules.Count;
                    }
                    catch
                    {
                        continue;
                    }
                    for(int i = 0; i < moduleCount ; i++)
                    {
                        oSrcModuleList.Add(process.Modules[i].FileName);
                    }
                }

                // IndexOf keeps oSrcList free of duplicate paths when several processes run the
                // same executable.
                if (oSrcList.IndexOf(sFullPath) < 0)
                    oSrcList.Add(sFullPath);
            }

            // Items flagged Except and items without a filter are not checked. A missing filter is
            // logged but does not block.
            foreach (UpdateItem oItem in m_packageList)
            {
                // 사용자 취소
                if (IsAbortedRun()) return UpdateServerResult.Error_UserAbort;

                if (oItem.Except)
                    continue;

                FilterInterface oFilter = oItem.GetFilter();
                if (oFilter == null)
                {
                    UpdateLog.WriteLog(false, string.Format("Engine null {0}", oItem.GetProduct()),
                        UpdateServerResult.Error_Cannot_Create_Update_Engnie);
                    continue;
                }

                string target;
                target = oItem.GetPath();

                // Browser modules are checked before executables, so a browser holding a DLL under
                // the item path produces the browser-specific error, not the general one.
                foreach (string src in oSrcModuleList)
                {
                    if (Path.IsIncludedPath(target, src))
                    {
                        UpdateLog.WriteLog(false, string.Format("No exit {0}, " + src, target),UpdateServerResult.Not_Set);
                        return UpdateServerResult.Error_Excute_IExplore;
                    }
                }

                foreach (string src in oSrcList)
                {
                    if (Path.IsIncludedPath(target, src))
                    {
                        UpdateLog.WriteLog(false, string.Format("No exit {0}, " + src, target),UpdateServerResult.Not_Set);
                        return UpdateServerResult.Error_No_Exit_Update_Target;
                    }
                }

                foreach (object oObj in oFilter.GetProductList())
                {
                    IPrdocutItemBase package = (IPrdocutItemBase)oObj;
                    // Only products already installed are checked against their installed path.
                    // Remove-marked products, products not installed and new releases are skipped,
                    // as is any null path.
                    if (package.IsRemoveMark() || !package.IsInstalled() || package.IsNewReleae())
                        continue;

                    target = package.GetInstalledPath();
                    if (target == null) continue;

                    foreach (string src in oSrcList)
                    {
                        if (Path.IsIncludedPath(target, src))
                        {
                            UpdateLog.WriteLog(false, string.Format("No exit {0}, " + src, target), UpdateServerResult.Not_Set);
                            return UpdateServerResult.Error_No_Exit_Update_Target;
                        }
                    }
                }
            }

            UpdateLog.WriteLog("Check solution", "Ok");
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Runs the same path checks as ProcessCatch as a yes-or-no answer. It skips only two
        /// updater executables, kills no process and does not check browser modules. It returns
        /// false at the first running executable found under an item or installed product path.
        /// </summary>
        bool CheckSolutionOff()
        {
            UpdateLog.WriteLog("Check solution", "Begin");

            // 실행 파일 Path 리스트 (자기 것은 제외)
            ArrayList oSrcList = new ArrayList();

            foreach (Process process in Process.GetProcesses())
            {
                string sFullPath = string.Empty, sExeName = string.Empty;

                try
                {
                    int nProcessId = process.Id;
                    sFullPath = GetMainModuleFilepath(nProcessId);
                    if (sFullPath == null)
                        continue;

                    sExeName = sFullPath.Substring(sFullPath.LastIndexOf('\\') + 1);
                }
                catch
                {
                    continue;
                }

                if (sExeName.ToLower().CompareTo("hncupdate.exe") == 0 ||
                    sExeName.ToLower().CompareTo("hnccheck.exe") == 0)
                    continue;

                if (oSrcList.IndexOf(sFullPath) < 0)
                    oSrcList.Add(sFullPath);
            }

            foreach (UpdateItem oItem in m_packageList)
            {
                if (oItem.Except)
                    continue;

                FilterInterface oFilter = oItem.GetFilter();
                if (oFilter == null)
                {
                    UpdateLog.WriteLog(false, string.Format("Engine null {0}", oItem.GetProduct()),
                        UpdateServerResult.Error_Cannot_Create_Update_Engnie);

                    continue;
                }

                string target;
                target = oItem.GetPath();

                foreach (string src in oSrcList)
                {
                    if (Path.IsIncludedPath(target, src))
                    {
                        UpdateLog.WriteLog(false, string.Format("No exit {0}, " + src, target),
                            UpdateServerResult.Not_Set);

                        return false;
                    }
                }

                foreach (object oObj in oFilter.GetProductList())
                {
                    IPrdocutItemBase package = (IPrdocutItemBase)oObj;
                    if (package.IsRemoveMark() || !package.IsInstalled()
                        || package.IsNewReleae())
                        continue;

                    target = package.GetInstalledPath();
                    if (target == null) continue;

                    foreach (string src in oSrcList)
                    {
                        if (Path.IsIncludedPath(target, src))
                        {
                            UpdateLog.WriteLog(false, string.Format("No exit {0}, " + src, target),
                                UpdateServerResult.Not_Set);

                            return false;
                        }
                    }
                }
            }

            UpdateLog.WriteLog("Check solution", "Ok");

            return true;
        }

        /// <summary>
        /// Looks up a process's executable path with a WMI query on its ID. The first row with a
        /// non-null ExecutablePath gives the answer. It returns null when no row matches, when the
        /// path is null or when the query throws. Callers skip the process on null.
        /// </summary>
        string GetMainModuleFilepath(int processId)
        {
            // WMI 에러 대비를 위한 try-catch.
            string wmiQueryString = "SELECT ProcessId, ExecutablePath FROM Win32_Process WHERE ProcessId = " + processId;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQueryString);

            try
            {
                foreach (ManagementObject result in searcher.Get())
                {
                    if (result["ExecutablePath"] != null)
                        return result["ExecutablePath"].ToString();
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Returns false when any module loaded into an iexplore.exe process lies under the path of
        /// a package item that is not Except and has a filter. Only item paths are checked, not
        /// installed product paths.
        /// </summary>
        bool IECheck()
        {
            List<string> oSrcList = new List<string>();

            foreach (Process process in Process.GetProcesses())
            {
                string sFullPath = string.Empty, sExeName = string.Empty;

                try
                {
                    int nProcessId = process.Id;
                    if (GetMainModuleFilepath(nProcessId) == null)
                        continue;

                    sFullPath = GetMainModuleFilepath(nProcessId);
                    sExeName = sFullPath.Substring(sFullPath.LastIndexOf('\\') + 1);
                }
                catch
                {
                    continue;
                }

                if (sExeName.ToLower().CompareTo("iexplore.exe") == 0)
                {
                    int moduleCount = 0;
                    try
                    {
                        moduleCount = process.Modules.Count;
                    }
                    catch
                    {
                        continue;
                    }
                    for (int i = 0; i < moduleCount; i++)
                    {
                        oSrcList.Add(process.Modules[i].FileName);
                    }

                }
            }

            foreach (UpdateItem oItem in m_packageList)
            {
                if (oItem.Except)
                    continue;

                if (oItem.GetFilter() == null)
                    continue;

                string target;
                target = oItem.GetPath();

                foreach (string src in oSrcList)
                {
                    if (Path.IsIncludedPath(target, src))
                    {
                        UpdateLog.WriteLog(false, string.Format("IE No exit {0}, " + src, target),
                            UpdateServerResult.Not_Set);

                        return false;
                    }
                }
            }

            UpdateLog.WriteLog("IE Check", "Ok");

            return true;
        }

        /// <summary>
        /// Applies, in queue order, each phase queued for this item's product. It stops at the
        /// first failure and returns that code. It dereferences the filter without a null check, so
        /// it relies on the download step having already returned early for items without a filter.
        /// </summary>
        private UpdateServerResult RunUpdateApply(UpdateItem item)
        {
            ProductListBase productList = item.GetFilter().GetProductList();

            UpdateLog.WriteLog("(Begin) Apply Solution", productList.PackageName);

            foreach (DeltaPhase dp in m_processPhase)
            {
                if( item.GetProduct() != dp.GetPackage())
                    continue;

                bool bCheck = false;
                 
                // The process check is repeated before every phase, because a program under the
                // target path may have started since the previous check. The dialog loop works as
                // the one in RunUpdate.
                while(!bCheck)
                {
                    UpdateServerResult ret = ProcessCatch();
                    if( ret == UpdateServerResult.OK )
                        bCheck = true;
                    else if( UpdatePage.MsgDialog(ret) == NoticeMsgBox.ButtonType.Cancel || UpdatePage.IsAlreadyAbortCheck)
                        return UpdateServerResult.Error_UserAbort;
                }

                UpdateServerResult ret1;

                // The apply receives the item's new-release flag and the shared rollback object.
                ret1 = dp.Apply(item.IsNewRelease(), m_rollback);
                if (ret1 != UpdateServerResult.OK)
                {
                    UpdateLog.WriteLog(string.Format("(Error) Apply Solution ({0})", productList.PackageName), ret1);
                    return ret1;
                }
            }

            UpdateLog.WriteLog("(End) Apply Solution", productList.PackageName);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Applies each queued external phase for this package. The product name for a phase is the
        /// first name from the package list that VerifyProductName accepts, and that product
        /// supplies the setup parameter. When no name is accepted, both values stay null and are
        /// passed to Apply as null.
        /// </summary>
        private UpdateServerResult RunUpdateApply(Talretec.Update.External.ExternalItem item)
        {
            ExternalPackageListBase productList = item.Get_Filter().GetPackageList();

            UpdateLog.WriteLog("(Begin) Apply Solution", productList.PackageName);

            UpdateServerResult ret;

            foreach (DeltaPhase oDp in m_external_processPhase)
            {
                if (item.Get_Package_Name() != oDp.GetPackage())
                    continue;

                string productName = null;
                string setupParam = null;

                foreach(Filter.External.ExternalProductItem oExProd in productList)
                {
                    productName = oDp.VerifyProductName(oExProd.GetProductName());
                    if (productName != null)
                    {
                        setupParam = oExProd.GetSetupParam();
                        break;
                    }
                }

                ret = oDp.Apply(productName, setupParam);
                if (ret != UpdateServerResult.OK)
                {
                    UpdateLog.WriteLog(string.Format("(Error) Apply Solution ({0})", productList.PackageName), ret);
                    return ret;
                }
            }

            UpdateLog.WriteLog("(End) Apply Solution", productList.PackageName);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Finalizes the item's queued phases, writes the update version, records the package's
        /// release project and delta in its HKLM key, and restores two execute-option values if
        /// they are missing. It returns nothing, so failures inside do not stop the finalize loop
        /// in RunUpdate.
        /// </summary>
        private void RunUpdateFinalize(UpdateItem item)
        {
            ProductListBase productList = item.GetFilter().GetProductList();

            UpdateLog.WriteLog("(Begin) Finialize Solution", productList.PackageName);

            // This finalizes only the queued phases that belong to this item's package.
            foreach (DeltaPhase dp in m_processPhase)
            {
                if( item.GetProduct() != dp.GetPackage())
                    continue;
                dp.Finalize();
            }

            // Variable type check.
            if (productList.GetType() == typeof(EvriLor.Update.UpdateControl.Filter.Delta.DeltaProductList))
            {
                ((EvriLor.Update.UpdateControl.Filter.Delta.DeltaProductList)productList).WriteUpdateVersion(m_rollback); // 업데이트 버전 쓰기
            }

            else
                productList.WriteUpdateVersion();


            // HKLM Package project, delta 갱신
            RegistryKey regKey = null;
            // Opens the package's own subkey by PackageName. When it cannot be opened, regKey
            // stays null and the Project and Delta values are not written.
            RegistryConfig.OpenWriteUpdateHKLM(ref regKey, productList.PackageName);
            if (regKey != null)
            {
                // Both value names go to the rollback before either is set, so the rollback can
                // see both values as they stood before the write.
                m_rollback.AddRegistryValue(regKey, _RegistryPackage.Key.Project.ToString());
                m_rollback.AddRegistryValue(regKey, _RegistryPackage.Key.Delta.ToString());

                regKey.SetValue(_RegistryPackage.Key.Project.ToString(), productList.ReleaseProject, RegistryValueKind.String);
                regKey.SetValue(_RegistryPackage.Key.Delta.ToString(), productList.ReleaseDelta, RegistryValueKind.DWord);
                regKey.Close();
            }

            /* 2009.03.25 감소된 ExecuteOption의 Registry Key를 Update시에 확인하여 복구함.*/
            RegistryKey oRk = Registry.LocalMachine.OpenSubKey("Software\\TALRETEC\\Shared\\ExecuteOption130");

            // OpenSubKey without the writable flag gives a read-only key. So missing values are
            // written through the static Registry.SetValue, using the key's full name from
            // ToString, with 1 as a DWord. Values that already exist are left unchanged.
            if (oRk != null)
            {
                object oAS = null;

                object oKeyValue = oRk.GetValue("RunBlackFort");
                oAS = oRk.GetValue("RunAppShield");
                if (oKeyValue == null)
                {
                    Microsoft.Win32.Registry.SetValue(oRk.ToString(), "RunBlackFort", 1, RegistryValueKind.DWord);
                }

                if (oAS == null)
                {
                    Microsoft.Win32.Registry.SetValue(oRk.ToString(), "RunAppShield", 1, RegistryValueKind.DWord);
                }
            }

            if (oRk != null)
            {
                oRk.Close();
            }

            UpdateLog.WriteLog("(End) Finialize Solution", productList.PackageName);
        }
                 
                 
        /// <summary>
        /// Finalizes each queued external phase for this package, passing the first product name
        /// VerifyProductName accepts, or null when it accepts none. No registry or version data is
        /// written for external items here.
        /// </summary>
        private void RunUpdateFinalize(Talretec.Update.External.ExternalItem item)
        {
            ExternalPackageListBase productList = item.Get_Filter().GetPackageList();

            UpdateLog.WriteLog("(Begin) Finialize Solution", productList.PackageName);

            // 패키지에 Installer가 적힌 product name가 있는 dp에 대해서만 Finalize. 
            foreach (DeltaPhase oDp in m_external_processPhase)
            {
                if (item.Get_Package_Name() != oDp.GetPackage())
                    continue;

                string productName = null;
                foreach (Filter.External.ExternalProductItem oExProd in productList)
                {
                    productName = oDp.VerifyProductName(oExProd.GetProductName());
                    if (productName != null)
                    {
                        break;
                    }
                }

                oDp.Finalize(productName);
            }

            UpdateLog.WriteLog("(End) Finialize Solution", productList.PackageName);
        }
    }
}
