/*
 * Downloads each product's manifest cabinet and the files it lists, then applies them to the
 * installed directory by delta patching, moving, cabinet extraction or font registration,
 * recording applied files and registry edits with a Rollback object. Callers set the paths with
 * SetDirectory, call Download once per product to fill m_productInfo, and then call Apply;
 * Finalize afterwards deletes what each manifest's Delete section names. Apply runs a self-update
 * item first if there is one. Otherwise, for each product, it applies the items, checks them
 * against optional size-and-MD5 lists, writes registry values and runs the listed executables with
 * a thirty-minute limit. Missing delta results and missing executables are fetched again through
 * the protocol saved during Download, and paths built from manifest and cabinet entries are
 * checked with IsPathInside in the download, copy, extract and execute-repair steps.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;
using CabLib;
using Microsoft.Win32;
using EvriLor.Update.UpdateControl.Filter;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;
using System.Text;
using System.Security.Cryptography;
using Path = EvriLor.Update.UpdateControl.Util.Path;
using EvriLor.Update.UpdateControl.Patch;

namespace EvriLor.Update.UpdateControl.Core
{
    /// <summary>
    /// Delta 패치파일로 업데이트 하는 아이템모드
    /// </summary>
    internal class DeltaPhase
    {
        //델타파일을 풀기위한 폴더명 string
        static readonly string DELTA_FolderName = "Delta";
        //델타파일 리스트 파일명 string
        static readonly string DELTA_ListFileName = "Delta.lst";
        /// <summary>
        /// Public static state shared by every DeltaPhase instance. ApplyDelta clears
        /// m_DeltaErrorList before each patch run and, when m_isDeltaError is true, downloads each
        /// listed entry again. This class never assigns m_isDeltaError or adds entries; it only
        /// reads both and clears the list.
        /// </summary>
        public static bool m_isDeltaError = false;
        public static ArrayList m_DeltaErrorList = new ArrayList();

        // 부분 다운로드에서, 리네임(1), 신규(0) 에러한것 예외처리
        public static bool m_ReadByteException = false;

        /// <summary>
        /// Field separator in each line of a Verify list, which IsVerifyApplyedOK reads as
        /// "relative path::size::hash".
        /// </summary>
        private static readonly string SEPARATEMARK = "::";
        /// <summary>
        /// SetDirectory derives this and m_rollbackFile from the download path by adding suffixes.
        /// The delta, copy and cabinet steps mirror each installed file's relative path under this
        /// folder.
        /// </summary>
        private string m_rollbackDirectory;		// 로백디렉토리
        /// <summary>
        /// Root into which ApplySpecialSelfUpdate extracts the self-update cabinet; Apply also uses
        /// it as the install target for a new package that has no installed path.
        /// </summary>
        private string m_installTempDirectory;	// 설치원본(업데이트이전파일) 주소
        /// <summary>
        /// Target of every apply step and base for Verify list paths and XmlPathToLocalPath;
        /// ApplySpecialSelfUpdate strips its trailing backslash in place.
        /// </summary>
        private string m_installedDirectory;		// 설치원본(업데이트이전파일) 주소
        private string m_rollbackFile;			// 롤백 파일
        private string m_package;				// 한글 패키지 상품명
        /// <summary>
        /// Parent of the package download folder, computed in SetDirectory; ApplyDelta and
        /// ExecuteFile place files they download again under its package\BuildFile subfolder.
        /// </summary>
        private string m_TempDirecotry;         // 임시파일을 저장할 디렉토리

        /// <summary>
        /// Set at each Apply call and used by every apply step to record the original files and
        /// registry state before changing them. ApplyCopy, ApplyFont, ApplyCabinet and the registry
        /// steps call ClearTmpRec on it directly, so Apply must be given a non-null Rollback.
        /// </summary>
        private Rollback m_rollback;			// 로백파일 제어
        /// <summary>
        /// Holds one ProductInfoItem for each Download call that found its manifest and finished.
        /// The counts, Apply, Finalize and VerifyProductName all walk this list in insertion order.
        /// </summary>
        private ArrayList m_productInfo = new ArrayList();			//module 별 할당된 파일 리스트 (10.1.0.4612 에서 변경)
        /// <summary>
        /// Assigned only inside Download's item loop, so only after a manifest with at least one
        /// DownLoad entry; the repair downloads in ApplyDelta and ExecuteFile go through it.
        /// </summary>
        private ProtocolBase m_Protocol;        // 에러델타파일 다운받기위한 프로토콜
        /// <summary>
        /// Full cabinet path of the entry last passed to extract_evBeforeCopyFile, written into the
        /// error log when a cabinet or font extraction throws.
        /// </summary>
        private string m_extractCabinetFileInfo = string.Empty;

        /// <summary>
        /// 생성자
        /// </summary>
        public DeltaPhase()
        {
        }

        /// <summary>
        /// 업데이트 파일 제어 경로 설정
        /// </summary>
        /// <param name="package">한글 패키지이름</param>
        /// <param name="phase">만들어질 디렉토리</param>
        /// <param name="downloadPath">다운로드한 경로</param>
        /// <param name="installedPath">파일이 설치된 경로</param>
        public void SetDirectory(string package, string phase, string downloadPath, string installedPath)
        {
            m_package = package;
            m_installedDirectory = installedPath;
            // With downloadPath "C:\D\Pkg" and phase "09000", this gives "C:\D\Pkg_Rollback", the
            // next line gives "C:\D\Pkg_Rollback.rec", and the install temp becomes
            // "C:\D\Pkg_InstallTemp\09000".
            m_rollbackDirectory = downloadPath + "_Rollback";
            m_rollbackFile = m_rollbackDirectory + ".rec";
            m_installTempDirectory = downloadPath + "_InstallTemp\\" + phase;
            // Cuts the package name off the end of downloadPath, so "C:\D\Pkg" with package "Pkg"
            // yields "C:\D\". The result is only right when downloadPath ends with the package
            // name, and a downloadPath shorter than the package name makes Substring throw.
            m_TempDirecotry = downloadPath.Substring(0, downloadPath.Length - package.Length);
        }

        /// <summary>
        /// 다운로드
        /// </summary>
        /// <param name="protocol">서버접속 방법</param>
        /// <param name="phase">다운받을 디렉토리</param>
        /// <param name="releaseProject">다운로드 폴더안에 있는 xml파일의 ReleaseProject 값 가져오기.</param>
        /// <param name="releaseDelta">다운로드 폴더안에 있는 xml파일의 ReleaseDelta 값 가져오기.</param>
        /// <param name="product">파일</param>
        /// <param name="downloadPath">저장될 로컬주소</param>
        /// <returns>성공했음을 결과로 알려줌</returns>
        public UpdateServerResult Download(ProtocolBase protocol, string phase, string releaseProject, int releaseDelta, IPrdocutItemBase product, string downloadPath)
        {
            // Abort is checked before any server call, so a cancelled run returns Error_UserAbort
            // without changing the protocol's subdirectory.
            if (Interrupter.IsAbortedRun_WithEvent())
            {
                return UpdateServerResult.Error_UserAbort;
            }

            // Every request below goes to the phase subdirectory on the server; the successful
            // return at the end sets it back to empty.
            protocol.SetSubDirectory(phase);
            UpdateLog.WriteLogResumePoint(true, string.Format("Download directory {0}", phase), UpdateServerResult.OK);
            Path.AddBackslash(ref downloadPath);
            // From here downloadPath names the phase folder, so "C:\D\Pkg" plus "09000" becomes
            // "C:\D\Pkg\09000"; every item path below is built from it and checked against it.
            downloadPath += phase;

            // A product marked for removal is logged and reported as OK without downloading
            // anything. No ProductInfoItem is added, so the later phases ignore it.
            if (product.IsRemoveMark())
            {
                UpdateLog.WriteLog(true, string.Format("Remove mark {0}", product.GetProductName()), UpdateServerResult.OK);
                return UpdateServerResult.OK;
            }


            // 모듈 폴더(ex. TalretecWord, TalretecExcel, TalretecWorkEditor 등)에 있는 xml 파일을 다운
            // 서버 규격 명 : Hwp(2007).xml
            string pfilename = product.GetProductName() + ".cab";
            string plocalpath = downloadPath;
            plocalpath = plocalpath + "\\" + product.GetProductName() + ".cab";
            UpdateServerResult result = UpdateServerResult.OK;
            ProductInfoItem productInfo = new ProductInfoItem();
            // IsExist answers with a string. "true" downloads and parses the manifest, and "error"
            // means the server could not be reached. Anything else is treated as a product without
            // a manifest and returns OK with nothing recorded.
            if (protocol.IsExist(pfilename) == "true")//xml파일(제품의 xml)
            {
                // The manifest is fetched again when UpdateLog.IsProgressOK() is true or no local
                // copy exists; otherwise a copy left from an earlier run is reused.
                if (UpdateLog.IsProgressOK() || (File.Exists(plocalpath) == false))
                {
                    result = protocol.DownloadFile(pfilename, plocalpath);
                    if (result != UpdateServerResult.OK)
                    {
                        if (result == UpdateServerResult.NO_Complete)
                            UpdateLog.WriteLog(false, string.Format("Partial Download update file {0}", pfilename), result);
                        else
                            UpdateLog.WriteLog(false, string.Format("Fail Download update file {0}", pfilename), result);
                        return result;
                    }
                }
                // The protocol's key is handed to XmlManager with the local manifest path before
                // getNodes reads that same path below.
                string key = protocol.GetKey();
                XmlManager.addXml(plocalpath, key);
                UpdateLog.WriteLogResumePoint(true, string.Format("Update config file {0}", pfilename), UpdateServerResult.OK);
                // The release values are kept on the item because ExecuteFile builds repair paths
                // from RleaseDelta and ApplySpecialSelfUpdate passes both values to the
                // self-update executable.
                productInfo.Path = plocalpath;
                productInfo.ProductName = product.GetProductName();
                productInfo.ReleaseProejct = releaseProject;
                productInfo.RleaseDelta = releaseDelta;
            }
            else if (protocol.IsExist(pfilename) == "error")
            {
                // Httpserver에서 10060 Error 체크(인터넷 연결) - 2011.03
                UpdateLog.WriteLog(false, string.Format("Update config file error {0} : UpdateServerResult.Error_Cannot_Connect_Network", pfilename), result);
                return UpdateServerResult.Error_Cannot_Connect_Network;
            }
            else// xml파일이 없다면 return (poper part 제품의 경우)
            {
                UpdateLog.WriteLog(false, string.Format("Update config file {0}", pfilename), result);
                return UpdateServerResult.OK;
            }

            // Each Main/DownLoad node becomes one DownloadItem. The loop returns at the first
            // failure, so a product is added to m_productInfo only after all its files and Verify
            // lists have downloaded.
            XmlNodeList nodeList = XmlManager.getNodes("Main/DownLoad", plocalpath);

            foreach (System.Xml.XmlNode node in nodeList)
            {
                if (Interrupter.IsAbortedRun_WithEvent())
                {
                    return UpdateServerResult.Error_UserAbort;
                }

                DownloadItem item = new DownloadItem(product.GetProductName(), node, downloadPath, plocalpath);

                // Rejects a node whose Name or Verify attribute resolves outside the phase folder,
                // such as "..\..\x.dll". It returns Not_Set before any file for that node is
                // fetched.
                if (!IsPathInside(downloadPath, item.DownloadPath) ||
                    (item.VerifyDownloadPath != string.Empty && !IsPathInside(downloadPath, item.VerifyDownloadPath)))
                {
                    UpdateLog.WriteLog(false, string.Format("Fail Download update file {0}", item.Filename), UpdateServerResult.Not_Set);
                    return UpdateServerResult.Not_Set;
                }

                item.IsProgress = true;
                m_Protocol = protocol;
                // IsDownloadOK and IsProgress are set around the transfer; any result other than
                // OK ends the whole Download call.
                result = protocol.DownloadFile(item.Filename, item.DownloadPath);
                item.IsDownloadOK = (result == UpdateServerResult.OK) ? true : false;
                item.IsProgress = false;

                if (result != UpdateServerResult.OK)
                {
                    if (result == UpdateServerResult.NO_Complete)
                    {
                        UpdateLog.WriteLog(false, string.Format("Partial Download update file {0}", item.Filename), result);

                        // The key is opened only to learn whether it exists. The ErrCode value is
                        // written through Registry.SetValue using the key's full name, and
                        // m_ReadByteException picks which of the two codes is stored.
                        RegistryKey reg = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\TalretecUpdate");

                        if (reg != null)
                        {
                            if (m_ReadByteException == false)
                            {
                                Registry.SetValue(reg.ToString(), "ErrCode", "Error_Partial_Download_No_Complete", RegistryValueKind.String);
                            }
                            else
                            {
                                Registry.SetValue(reg.ToString(), "ErrCode", "Error_ReadByteException", RegistryValueKind.String);
                            }

                        }
                    }
                    else
                    {
                        UpdateLog.WriteLog(false, string.Format("Fail Download update file {0}", item.Filename), result);
                    }
                    return result;
                }

                // A Verify list is fetched only when the node names one; IsVerifyApplyedFile
                // checks its lines after the item is applied.
                if (item.VerifyFilename != string.Empty && item.VerifyDownloadPath != string.Empty)
                {
                    result = protocol.DownloadFile(item.VerifyFilename, item.VerifyDownloadPath);
                    if (result != UpdateServerResult.OK)
                    {
                        if (result == UpdateServerResult.NO_Complete)
                            UpdateLog.WriteLog(false, string.Format("Partial Download update file {0}", item.VerifyFilename), result);
                        else
                            UpdateLog.WriteLog(false, string.Format("Fail Download update file {0}", item.VerifyFilename), result);
                        return result;
                    }
                }

                UpdateLog.WriteLogResumePoint(item.IsDownloadOK, string.Format("Download update file {0}", item.Filename), result);
                EventManager.RaiseNotifyProgress();

                // For Copy items, Filename is reset to the bare Name attribute without the product
                // prefix, so ApplyCopy installs the file relative to the install root.
                // DownloadPath still points into the product subfolder.
                if (item.Mode == Mode.Copy)
                {
                    item.Filename = XmlManager.getAttribute(node, "Name");
                }

                productInfo.DownloadItemList.Add(item);

            }
            // Reached only when every node succeeded. A product whose manifest has no DownLoad
            // nodes is still added, with an empty item list.
            m_productInfo.Add(productInfo);
            protocol.SetSubDirectory("");
            return UpdateServerResult.OK;
        }

        // 2010.11.15
        // PoP 파일 다운로드 추가
        public UpdateServerResult Download(ProtocolBase protocol, string phase, string releaseProject, int releaseDelta, IExternalPackageItemBase package, string downloadPath)
        {
            // Follows the same flow as the product overload, but for a package identified by its
            // setup path. The file named by GetSetupPath is fetched into the phase folder and
            // recorded with only Path and ProductName set. There is no manifest parsing and no
            // download item, so it adds nothing to GetDownloadCount and only the fixed 2 to
            // GetApplyCount.
            if (Interrupter.IsAbortedRun_WithEvent())
            {
                return UpdateServerResult.Error_UserAbort;
            }

            protocol.SetSubDirectory(phase);
            UpdateLog.WriteLogResumePoint(true, string.Format("Download directory {0}", phase), UpdateServerResult.OK);
            Path.AddBackslash(ref downloadPath);
            downloadPath += phase;


            // 모듈 폴더(ex. TalretecWord, TalretecExcel, TalretecWorkEditor 등)에 있는 xml 파일을 다운
            // 서버 규격 명 : Hwp(2007).xml
            string pfilename = package.GetSetupPath();
            string plocalpath = downloadPath;
            plocalpath = plocalpath + "\\" + pfilename;
            UpdateServerResult result = UpdateServerResult.OK;
            ProductInfoItem productInfo = new ProductInfoItem();
            // IsExist gives the same three-way answer as in the product overload; unlike there,
            // the setup file is not passed to XmlManager.addXml.
            if (protocol.IsExist(pfilename) == "true")//xml파일(제품의 xml)
            {
                if (UpdateLog.IsProgressOK() || (File.Exists(plocalpath) == false))
                {
                    result = protocol.DownloadFile(pfilename, plocalpath);
                    if (result != UpdateServerResult.OK)
                    {
                        if (result == UpdateServerResult.NO_Complete)
                            UpdateLog.WriteLog(false, string.Format("Partial Download update file {0}", pfilename), result);
                        else
                            UpdateLog.WriteLog(false, string.Format("Fail Download update file {0}", pfilename), result);
                        return result;
                    }
                }
                UpdateLog.WriteLogResumePoint(true, string.Format("Update config file {0}", pfilename), UpdateServerResult.OK);
                productInfo.Path = plocalpath;
                productInfo.ProductName = package.GetProductName();
            }
            else if (protocol.IsExist(pfilename) == "error")
            {
                // Httpserver에서 10060 Error 체크(인터넷 연결) - 2011.03
                UpdateLog.WriteLog(false, string.Format("Update config file error {0} : UpdateServerResult.Error_Cannot_Connect_Network", pfilename), result);
                return UpdateServerResult.Error_Cannot_Connect_Network;
            }
            else// xml파일이 없다면 return (poper part 제품의 경우)
            {
                UpdateLog.WriteLog(false, string.Format("Update config file {0}", pfilename), result);
                return UpdateServerResult.OK;
            }

            m_productInfo.Add(productInfo);
            protocol.SetSubDirectory("");
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 다운로드 할 수
        /// </summary>
        /// <returns>다운로드 할 수 반환</returns>
        public int GetDownloadCount()
        {
            // Sums the item counts of all recorded products; external packages add zero because
            // their lists stay empty.
            int count = 0;
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                count += productInfo.DownloadItemList.Count;
            }

            return count;
        }

        /// <summary>
        /// 업데이트를 시작할 수
        /// </summary>
        /// <returns>업데이트 시작할 수를 리턴</returns>
        public int GetApplyCount()
        {
            // Opens every downloaded cabinet to read its file count and subtracts one for the
            // excluded info file. It then adds 2 per product for the registry and execute steps,
            // for which Apply raises RaiseNotifyProgress. For example, one product with cabinets
            // of 5 and 3 files gives 4 + 2 + 2 = 8.
            int count = 0;
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                foreach (DownloadItem item in productInfo.DownloadItemList)
                {
                    Extract.kHeaderInfo info;
                    Extract extract = new Extract();
                    extract.IsFileCabinet(item.DownloadPath, out info);
                    int fileCount = info.u16_Files - 1; // 커스네제한파일 ExeTermInfo.fil 을 뺀다.
                    count += fileCount;
                }

                // 등록정보 2,  실행 리스트 prodject.xml
                count += 2;

            }

            return count;
        }

        // 2010.11.15
        // PoP 파일 업데이트 추가
        public int GetApplyCount_External()
        {
            //Setup.exe 가 단일 파일이므로, copy 등 remov같은 것은 고려하지 않아도 됨, 카운트 통용됨.
            return 1;
        }

        /// <summary>
        /// 업데이트 이후 하는 작업 수
        /// </summary>
        /// <returns></returns>
        public int GetFinalizeCount()
        {
            // Matches the single RaiseNotifyProgress raised at the end of Finalize().
            return 1;
        }

        /// <summary>
        /// 한글 패키지명 리턴
        /// </summary>
        /// <returns></returns>
        public string GetPackage()
        {
            return m_package;
        }

        /// <summary>
        /// 파일이 있는지 체크
        /// </summary>
        /// <param name="name">파일이름</param>
        /// <returns>있으면 파일경로 없으면 null 반환</returns>
        public string VerifyProductName(string name)
        {
            // Returns the manifest path of the first product with exactly this name, compared
            // case-sensitively, or null when no such product was recorded.
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                if (productInfo.ProductName == name)
                {
                    return productInfo.Path;
                }
            }

            return null;
        }

        /// <summary>
        /// 제품에 xml파일 정보를 Array형식으로 리턴해줌
        /// </summary>
        /// <returns>xml형식으로 리턴</returns>
        public ArrayList GetProductInfo()
        {
            // Returns the list itself, so a caller that changes it changes what Apply and Finalize
            // walk.
            return m_productInfo;
        }

        /// <summary>
        /// 업데이트를 진행 시킨다
        /// </summary>
        /// <param name="newPackage">새로운 패키지</param>
        /// <param name="rollback">로백 파일 제어</param>
        /// <returns>성공을 알림을 리턴</returns>
        public UpdateServerResult Apply(bool newPackage, Rollback rollback)
        {
            // A self-update item runs before anything else. SpecialApply returns OK_Terminate when
            // one was applied, and that ends Apply so the launched self-updater can take over.
            // Not_Set, its result when no self-update item ran, falls to default, and the ordinary
            // apply continues with result reset to OK.
            UpdateServerResult result = UpdateServerResult.OK;
            result = SpecialApply();

            switch (result)
            {
                case UpdateServerResult.OK:
                    return result;
                case UpdateServerResult.OK_Terminate:
                    return result;
                default:
                    result = UpdateServerResult.OK;
                    break;
            }

            // Stored before any step runs, because ApplyDelta, ApplyCopy, the extract callbacks
            // and the registry steps all record into it.
            m_rollback = rollback;

            // For a new package with no install path yet, files go into the install temp folder
            // instead.
            if ((newPackage == true) && (m_installedDirectory == null))
            {
                m_installedDirectory = m_installTempDirectory;
            }

            UpdateLog.WriteLog(m_package, "Begin apply file");
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                foreach (DownloadItem item in productInfo.DownloadItemList)
                {
                    if (Interrupter.IsAbortedRun_WithEvent())
                    {
                        return UpdateServerResult.Error_UserAbort;
                    }

                    result = UpdateServerResult.OK;
                    // When UpdateLog.IsProgressOK() is false, the item is not applied and result
                    // stays OK, so it is only logged as a resume point.
                    if (UpdateLog.IsProgressOK())
                    {
                        // Delta, Cabinet and font items are skipped entirely, without a resume
                        // log, unless their Extract attribute was "True". Copy ignores Extract. A
                        // Special_SelfUpdate item has no case here, so it reaches verification
                        // with result OK.
                        switch (item.Mode)
                        {
                            case Mode.Delta:
                                if (item.Extract == false)
                                {
                                    continue;
                                }
                                result = ApplyDelta(item);
                                break;
                            case Mode.Copy:
                                result = ApplyCopy(item);
                                break;
                            case Mode.Cabinet:
                                if (item.Extract == false)
                                {
                                    continue;
                                }
                                result = ApplyCabinet(item);
                                break;
                            case Mode.Special_FontInstall:
                                if (item.Extract == false)
                                {
                                    continue;
                                }
                                result = ApplyFont(item);
                                break;
                        }
                        if (result == UpdateServerResult.OK)
                        {
                            // Verification runs only after a successful apply step; a failing
                            // Verify list turns the item's result into Not_Set and stops Apply.
                            result = IsVerifyApplyedFile(item);
                        }
                    }

                    if (result != UpdateServerResult.OK)
                    {
                        UpdateLog.WriteLog(false, string.Format("{0}_Path:{1}", item.Mode, item.Filename), result);
                        return result;
                    }
                    UpdateLog.WriteLogResumePoint(true, string.Format("{0}_Path:{1}", item.Mode, item.Filename), result);
                }
                // These begin/end markers and the registry and execute steps run once per product,
                // after all of that product's items. A later product's files are therefore applied
                // only after the earlier product's executables have finished.
                UpdateLog.WriteLog(m_package, "End apply file");


                UpdateLog.WriteLog(m_package, "Begin apply registry");
                ApplyRegistry(productInfo);
                UpdateLog.WriteLog(m_package, "End apply registry");
                EventManager.RaiseNotifyProgress();

                UpdateLog.WriteLog(m_package, "Begin execute file");
                // An execute failure stops the remaining products; the registry step returns no
                // result and cannot stop the loop.
                result = ExecuteFile(productInfo);
                UpdateLog.WriteLog(m_package, "End execute file");
                EventManager.RaiseNotifyProgress();
                if (result != UpdateServerResult.OK)
                {
                    return result;
                }
            }
            return result;
        }

        // 2010.09.18
        // poplib 지원. performsetup.exe 실행위한 메소드
        /// <summary>
        /// 업데이트를 진행 시킨다
        /// </summary>
        /// <param name="path">실행 파일 경로</param>
        /// <param name="param">실행 인자</param>
        /// <returns>성공을 알림을 리턴</returns>
        public UpdateServerResult Apply(string path, string param)
        {
            // Runs one given executable without touching m_productInfo or the registry.
            UpdateLog.WriteLog(m_package, "Begin execute file");
            UpdateServerResult result = ExecuteFile(path, param);
            UpdateLog.WriteLog(m_package, "End execute file");
            return result;
        }

        /// <summary>
        /// 업체이후 관련된 파일 정리
        /// </summary>
        public void Finalize()
        {
            // Walks each product's Main/Delete nodes and removes the named file, or whole
            // directory tree, after clearing read-only flags. XmlPathToLocalPath maps a path
            // outside its base to "", which is neither a file nor a directory, so nothing is
            // deleted for it. These deletions are not recorded for rollback.
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                XmlNodeList nodeList = XmlManager.getNodes("Main/Delete", productInfo.Path);
                foreach (XmlNode node in nodeList)
                {
                    string path = XmlManager.getAttribute(node, "Path");
                    path = XmlPathToLocalPath(path);

                    if (File.Exists(path) == true)
                    {
                        Path.UncheckReadonly(path);
                        File.Delete(path);
                    }
                    else if (Directory.Exists(path) == true)
                    {
                        Path.UncheckReadonly(path, true);
                        Directory.Delete(path, true);
                    }
                }
                UpdateLog.WriteLog(m_package, productInfo.Path);
            }
            EventManager.RaiseNotifyProgress();
        }

        /// <summary>
        /// Deletes one file after clearing its read-only flag; a missing path is ignored.
        /// </summary>
        public void Finalize(string path)
        {
            if (File.Exists(path) == true)
            {
                Path.UncheckReadonly(path);
                File.Delete(path);
            }
        }

        /// <summary>
        /// Returns OK when the item has no Verify list. It returns Not_Set when the list file is
        /// missing or any line fails IsVerifyApplyedOK, and OK when every line passes, which
        /// includes an empty list.
        /// </summary>
        private UpdateServerResult IsVerifyApplyedFile(DownloadItem item)
        {
            if (item == null)
            {
                return UpdateServerResult.Not_Set;
            }

            // 값 없으면 OK;
            if (item.VerifyDownloadPath == string.Empty)
            {
                return UpdateServerResult.OK;
            }

            if (File.Exists(item.VerifyDownloadPath) == false)
            {
                return UpdateServerResult.Not_Set;
            }

            // The list is read with the system's default ANSI code page, so non-ASCII relative
            // paths must be stored in that encoding.
            StreamReader sr = new StreamReader(item.VerifyDownloadPath, Encoding.Default);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);

            string line;
            while (sr.Peek() > -1)
            {
                line = sr.ReadLine();
                if (!IsVerifyApplyedOK(line))
                {
                    return UpdateServerResult.Not_Set;
                }
            }

            sr.Close();
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Parses one line of the form "relative path::size::hash", for example "bin\a.dll::1024::"
        /// followed by 32 hex digits. The line passes only if the file under m_installedDirectory
        /// exists, has exactly that byte size, and has an MD5 that matches case-insensitively.
        /// </summary>
        private bool IsVerifyApplyedOK(string readLine)
        {
            int start = 0;
            // A line with no separator, or with one at index 0 (an empty path), fails. Because
            // start is 0, Substring(start, last) takes exactly the text before the first "::".
            int last = readLine.IndexOf(SEPARATEMARK);

            string path = string.Empty;
            if (start < last)
            {
                path = Path.AddBackslash(m_installedDirectory) + readLine.Substring(start, last);
            }
            else
            {
                return false;
            }

            long fileSize = 0;
            start = last + SEPARATEMARK.Length;
            last = readLine.IndexOf(SEPARATEMARK, start);

            // The size field must be non-empty and followed by a second separator; int.Parse
            // throws on non-numeric text, and nothing here catches it.
            if (start < last)
            {
                fileSize = int.Parse(readLine.Substring(start, last - start));
            }
            else
            {
                return false;
            }

            FileInfo fi = new FileInfo(path);
            if (fi.Exists == false || fi.Length != fileSize)
            {
                return false;
            }

            // The hash is computed only when text follows the second separator; if the hash field
            // is empty, both strings stay empty and the final check fails on its non-empty
            // condition.
            string lst_filePath = string.Empty;
            string hashKeyValue = string.Empty;
            start = last + SEPARATEMARK.Length;
            if (start < readLine.Length)
            {
                lst_filePath = readLine.Substring(start);
                hashKeyValue = FileMD5Hash(path);
            }

            if (lst_filePath.ToUpper() == hashKeyValue.ToUpper() && lst_filePath != string.Empty)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hashes the whole file with MD5 and formats each byte as two lowercase hex digits, then
        /// upper-cases the result, giving 32 uppercase characters. The file is opened with
        /// FileMode.Open, so a missing file throws.
        /// </summary>
        public string FileMD5Hash(string filepath)
        {
            FileStream file = new FileStream(filepath, System.IO.FileMode.Open);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }

            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Delta 파일 업데이트 하기
        /// </summary>
        /// <param name="item">다운로드된 아이템</param>
        /// <returns>성공을 알림을 리턴</returns>
        private UpdateServerResult ApplyDelta(DownloadItem item)
        {
            // Expands a delta cabinet next to itself and patches m_installedDirectory from its
            // Delta folder and list file, recording each patched file for rollback through
            // delta_BeginPatchFile. A download that is not a cabinet is applied as a plain copy
            // instead.
            UpdateLog.WriteLog(m_package, "Apply delta : " + item.DownloadPath);
            FileInfo fi = new FileInfo(item.DownloadPath);

            // 압축을 풀 임시디렉토리를 만든다.
            string tempPath;
            // The extraction folder is the cabinet path without its extension, so
            // "...\09000\Word\patch.cab" extracts into "...\09000\Word\patch".
            string newFoldername = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
            tempPath = fi.Directory.FullName;
            Path.AddBackslash(ref tempPath);
            tempPath += newFoldername;
            Directory.CreateDirectory(tempPath);

            // 압축을 푼다.
            Extract extract = new Extract();
            Extract.kHeaderInfo info;
            if (extract.IsFileCabinet(item.DownloadPath, out info))
            {
                try
                {
                    // Two passes are needed. The first extracts only the list file; then CleanUp
                    // and the DELTA\ filter make the second pass write only the patch entries into
                    // the same folder.
                    extract.SetSingleFile(DELTA_ListFileName);
                    extract.ExtractFile(item.DownloadPath, tempPath);

                    extract.CleanUp();
                    extract.evBeforeCopyFile += new Extract.delBeforeCopyFile(delta_extract_evBeforeCopyFile);
                    extract.ExtractFile(item.DownloadPath, tempPath);
                }
                catch (Exception e)
                {
                    UpdateLog.WriteLog(m_package, "Error. Cannot extract cabinet file. (" + e.Message + ")");
                    return UpdateServerResult.Error_Cannot_Extract_Cabinet;
                }
            }
            else
            {
                // In this fallback, item.Filename still carries the product prefix, so ApplyCopy
                // installs into a product subfolder of the install root.
                return ApplyCopy(item);
            }

            // Delta 패치폴더를 계산하여 델타업데이트를 한다.
            string deltaPath = Path.AddBackslash(tempPath) + DELTA_FolderName;
            string deltaListFilename = Path.AddBackslash(tempPath) + DELTA_ListFileName;
            Delta delta = new Delta();
            UpdateServerResult result = UpdateServerResult.FALSE;
            string strHexaFolderName = string.Empty;

            // Recovers the phase folder name for the repair paths below. Filename "Word\patch.cab"
            // gives "Word\patch" (10 characters), so indexOfFront is 17. tempPath
            // "...\09000\Word\patch" ends with the 17 characters "\09000\Word\patch", and the 6
            // characters starting there are "\09000". This holds only for a five-character phase
            // name.
            string BeginningPlainString = item.Filename.Substring(0, item.Filename.Length - fi.Extension.Length);
            int indexOfFront = BeginningPlainString.Length + 7;// "\\" + ex)\09000\ and "\" + ex)\09000\Extra\ 

            strHexaFolderName = tempPath.Substring((tempPath.Length - indexOfFront), 6);


            //델타파일 업데이트 에러 파일 리스트 초기화
            if (m_DeltaErrorList != null)
            {
                m_DeltaErrorList.Clear();
            }

            delta.BeginPatchFile += new Delta.Event_BeginPatchFile(delta_BeginPatchFile);
            delta.AfterPatchFile += new Delta.Event_AfterPatchFile(delta_AfterPatchFile);
            // Delta.Patch reports success as UpdateServerResult.TRUE rather than OK; the check
            // after the repair loop maps only TRUE to OK and passes any other value back to Apply.
            result = delta.Patch(m_installedDirectory, deltaPath, deltaListFilename);

            //에러 델타 파일 업데이트 2011.03.24
            if (m_isDeltaError)
            {
                // Each entry in m_DeltaErrorList is fetched from the server under the phase folder
                // into package\BuildFile plus the phase, then swapped over the installed file with
                // File.Replace. The installed path drops the last character of
                // m_installedDirectory, so entries are expected to begin with a backslash and the
                // directory to end with one. A single successful replacement sets result to TRUE.
                foreach (string errDeltaFile in m_DeltaErrorList)
                {
                    string localPath = m_TempDirecotry + m_package + @"\BuildFile\" + strHexaFolderName + errDeltaFile;
                    string deltaErrPath = @"\" + strHexaFolderName + errDeltaFile;
                    string replaceFile = m_installedDirectory.Substring(0, m_installedDirectory.Length - 1) + errDeltaFile;

                    if (m_Protocol.DeltaError_DownloadFile(deltaErrPath, localPath) == UpdateServerResult.OK)
                    {
                        File.Replace(localPath, replaceFile, null);
                        UpdateLog.WriteLog(m_package, "DeltaErrorFile Replace Success : " + replaceFile);
                        result = UpdateServerResult.TRUE;
                    }
                }
            }

            // Called once all patch entries are done, after the per-file Add calls from
            // delta_BeginPatchFile, as every apply step here calls ClearTmpRec after its changes.
            m_rollback.ClearTmpRec();

            if (result != UpdateServerResult.TRUE)
            {
                return result;
            }
            else
            {
                UpdateLog.WriteLog(m_package, "Apply delta End OK");
                return UpdateServerResult.OK;
            }
        }

        /// <summary>
        /// Extraction filter for the second pass: keeps only entries whose cabinet subfolder starts
        /// with "DELTA\", in any letter case.
        /// </summary>
        bool delta_extract_evBeforeCopyFile(Extract.kCabinetFileInfo k_Info)
        {
            return k_Info.s_SubFolder.ToUpper().StartsWith(@"DELTA\");
        }
        /// <summary>
        /// Called by Delta before each file is patched; on cancel it sets abort and returns false.
        /// Otherwise the installed path is mirrored under the rollback folder. With installed
        /// "C:\App", folder "C:\App\bin" and file "a.dll", the remainder "\bin\a.dll" becomes
        /// "C:\D\Pkg_Rollback\bin\a.dll". With installed "C:\App\", the remainder "bin\a.dll" takes
        /// the AddBackslash branch to the same result.
        /// </summary>
        private bool delta_BeginPatchFile(object sender, string file, string filePath, ref bool abort)
        {
            if (Interrupter.IsAbortedRun_WithEvent())
            {
                abort = true;
                return false;
            }

            string path = Path.AddBackslash(filePath) + file;
            string rollbackPath;
            // filePath must lie under m_installedDirectory, because the prefix is removed by its
            // length without comparing the text.
            string installPath = path.Remove(0, m_installedDirectory.Length);
            if (installPath[0] == '\\')
            {
                rollbackPath = Path.RemoveBackslash(m_rollbackDirectory);
                rollbackPath += installPath;
            }
            else
            {
                rollbackPath = Path.AddBackslash(m_rollbackDirectory) + installPath;
            }

            if (m_rollback != null)
            {
                m_rollback.Add(path, rollbackPath, true);
            }

            return true;
        }

        private void delta_AfterPatchFile(object sender, string file, string fullpath)
        {
            delta_WriteResumePoint(Path.AddBackslash(fullpath) + file);
        }

        private void delta_WriteResumePoint(string filepath)
        {
        }

        /// <summary>
        /// 파일을 카피 하기
        /// </summary>
        /// <param name="item">다운로드된 아템</param>
        /// <returns>성공을 알림을 리턴</returns>
        private UpdateServerResult ApplyCopy(DownloadItem item)
        {
            // Moves, rather than copies, the downloaded file to the install root plus
            // item.Filename, after recording the original under the same relative path in the
            // rollback folder.
            UpdateLog.WriteLog(m_package, "Apply copy : " + item.DownloadPath);

            // 카피할 파일의 설치 경로를 조립한다.
            string installPath = m_installedDirectory;
            installPath = Path.AddBackslash(m_installedDirectory) + item.Filename;

            string rollbackPath = Path.AddBackslash(m_rollbackDirectory) + item.Filename;

            // Both paths must resolve inside their roots; a Name such as "..\x.dll" is refused
            // with Error_Cannot_Apply_Copy before anything is recorded or moved.
            if (!IsPathInside(m_installedDirectory, installPath) || !IsPathInside(m_rollbackDirectory, rollbackPath))
            {
                UpdateLog.WriteLog(m_package, string.Format("File copy Error. {0} / {1}", item.DownloadPath, installPath));
                return UpdateServerResult.Error_Cannot_Apply_Copy;
            }

            if (m_rollback != null)
            {
                m_rollback.Add(installPath, rollbackPath, false);
            }

            // 디렉토리를 만들고 파일을 옮긴다.
            Path.UncheckReadonly(installPath);
            // The target's folder is created if missing. File.Move throws if installPath still
            // exists at this point, and the catch turns any exception into Error_Cannot_Apply_Copy
            // after calling ClearTmpRec.
            FileInfo fi = new FileInfo(installPath);
            fi.Directory.Create();

            try
            {
                File.Move(item.DownloadPath, installPath);
            }
            catch (Exception e)
            {
                m_rollback.ClearTmpRec();
                UpdateLog.WriteLog(m_package, string.Format("File copy Error. {0} / {1}", item.DownloadPath, e.Message));
                return UpdateServerResult.Error_Cannot_Apply_Copy;
            }
            m_rollback.ClearTmpRec();
            UpdateLog.WriteLog(m_package, "Apply copy End OK");
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 폰트 캐쉬 사용하기 
        /// </summary>
        /// <param name="item">다운로드된 아템</param>
        /// <returns>성공을 알림을 리턴</returns>
        private UpdateServerResult ApplyFont(DownloadItem item)
        {
            // Extracts a font cabinet straight into m_installedDirectory. It uses the same
            // before-copy checks as ApplyCabinet, plus an after-copy hook that registers each
            // extracted file as a font resource.
            UpdateLog.WriteLog(m_package, "Extract Font Cabinet : " + item.DownloadPath);

            // Cabinet을 푼다.
            Extract extract = new Extract();
            Extract.kHeaderInfo info;
            if (extract.IsFileCabinet(item.DownloadPath, out info) == false)
            {
                UpdateLog.WriteLog(string.Format("Error. Apply Font Cabinet Fail ({0})", item.DownloadPath), UpdateServerResult.Error_No_Cabinet_File);
                return UpdateServerResult.Error_No_Cabinet_File;
            }

            try
            {
                extract.CleanUp();

                extract.evBeforeCopyFile += new Extract.delBeforeCopyFile(extract_evBeforeCopyFile);
                extract.evAfterCopyFile += new Extract.delAfterCopyFile(extract_evAfterCopyFile);

                extract.ExtractFile(item.DownloadPath, m_installedDirectory);
            }
            catch (Exception exception)
            {
                m_rollback.ClearTmpRec();
                UpdateLog.WriteLog(string.Format("Error Message 1. Cannot Apply Font Cabinet File : {0}", m_extractCabinetFileInfo), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                UpdateLog.WriteLog(string.Format("Error Message 2. Exeception : {0}", exception.Message), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                return UpdateServerResult.Error_Cannot_Apply_Cabinet;
            }

            m_rollback.ClearTmpRec();
            UpdateLog.WriteLog(m_package, "(End) Apply Font Cabinet : " + item.DownloadPath);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 캐비넷 풀기
        /// </summary>
        /// <param name="item">다운로드된 아템</param>
        /// <returns>성공을 알림을 리턴</returns>
        private UpdateServerResult ApplyCabinet(DownloadItem item)
        {
            // Extracts every cabinet entry into m_installedDirectory. extract_evBeforeCopyFile
            // records each target for rollback and can refuse entries. Any exception logs the last
            // entry seen and returns Error_Cannot_Apply_Cabinet.
            UpdateLog.WriteLog(m_package, "Extract Cabinet : " + item.DownloadPath);

            // Cabinet을 푼다.
            Extract extract = new Extract();
            Extract.kHeaderInfo info;
            if (extract.IsFileCabinet(item.DownloadPath, out info) == false)
            {
                UpdateLog.WriteLog(string.Format("Error. Apply cabinet fail ({0})", item.DownloadPath), UpdateServerResult.Error_No_Cabinet_File);
                return UpdateServerResult.Error_No_Cabinet_File;
            }

            try
            {
                extract.CleanUp();

                extract.evBeforeCopyFile += new Extract.delBeforeCopyFile(extract_evBeforeCopyFile);

                extract.ExtractFile(item.DownloadPath, m_installedDirectory);
            }
            catch (Exception exception)
            {
                m_rollback.ClearTmpRec();
                UpdateLog.WriteLog(string.Format("Error Message 1. Cannot apply cabinet file : {0}", m_extractCabinetFileInfo), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                UpdateLog.WriteLog(string.Format("Error Message 2. Exeception : {0}", exception.Message), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                return UpdateServerResult.Error_Cannot_Apply_Cabinet;
            }

            m_rollback.ClearTmpRec();
            UpdateLog.WriteLog(m_package, "(End) Apply cabinet : " + item.DownloadPath);
            return UpdateServerResult.OK;
        }

        /// <summary>
        /// Per-entry hook for ApplyCabinet and ApplyFont. Returning false leaves the entry
        /// unextracted, the same contract the DELTA\ filter relies on, so a cancel, or a relative
        /// path escaping the install or rollback root, skips entries rather than failing the
        /// extraction. Each kept entry is recorded for rollback and raises one progress
        /// notification, which is why GetApplyCount counts cabinet files.
        /// </summary>
        private bool extract_evBeforeCopyFile(Extract.kCabinetFileInfo k_Info)
        {
            m_extractCabinetFileInfo = k_Info.s_FullPath;
            if (Interrupter.IsAbortedRun_WithEvent())
            {
                return false;
            }

            string installPath = Path.AddBackslash(m_installedDirectory) + k_Info.s_RelPath;
            string rollbackPath = Path.AddBackslash(m_rollbackDirectory) + k_Info.s_RelPath;

            if (!IsPathInside(m_installedDirectory, installPath) || !IsPathInside(m_rollbackDirectory, rollbackPath))
            {
                return false;
            }

            if (m_rollback != null)
            {
                m_rollback.Add(installPath, rollbackPath, false);
            }

            EventManager.RaiseNotifyProgress();
            return true;
        }

        /// <summary>
        /// Removes and then adds the font resource for the extracted file, so a font already
        /// registered from that path is registered again.
        /// </summary>
        private void extract_evAfterCopyFile(string s_File, byte[] u8_ExtractMem)
        {
            LoadDllBase.RemoveFontResource(s_File);
            LoadDllBase.AddFontResource(s_File);

            if (System.Runtime.InteropServices.Marshal.GetLastWin32Error() == 0)
            {
                string s_temp = s_File.Substring(s_File.LastIndexOf("\\") + 1);
            }
        }

        private void extract_cabinetWriteResumePoint(string filepath)
        {
        }

        /// <summary>
        /// 레지스트리 업데이트
        /// </summary>
        /// <param name="productInfo">업데이트 할 레지스트리 파일</param>
        private void ApplyRegistry(ProductInfoItem productInfo)
        {
            // 레지스트리정보 여러개 읽기
            XmlNodeList nodeList = XmlManager.getNodes("Main/Registry", productInfo.Path);
            // Each Main/Registry node is handled on its own: ApplyRegistryHead picks or creates
            // the key and ApplyRegistryBody writes its values. On cancel this method returns
            // quietly, and Apply goes on to ExecuteFile, which checks for the abort itself.
            foreach (XmlNode node in nodeList)
            {
                if (Interrupter.IsAbortedRun_WithEvent())
                {
                    return;
                }

                RegistryKey subKeyRegistry = ApplyRegistryHead(node, productInfo.Path);
                ApplyRegistryBody(subKeyRegistry, node, productInfo.Path);
                // The key returned by ApplyRegistryHead stays open through the body and is closed
                // here.
                if (subKeyRegistry != null)
                {
                    subKeyRegistry.Close();
                    subKeyRegistry = null;
                }
            }
        }

        /// <summary>
        /// Reads the node's Root as an integer; a negative value yields null so the node is
        /// skipped, and non-numeric text throws from int.Parse. A non-empty RemoveKey deletes that
        /// subtree under the opened root, ignores an ArgumentException for a missing key, and
        /// returns null, so SetKey on the same node is not processed. Otherwise a non-empty SetKey
        /// is opened or created and returned open. Each change is recorded with AddRegistrySubKey
        /// before it is made.
        /// </summary>
        private RegistryKey ApplyRegistryHead(XmlNode node, string path)
        {
            RegistryKey subKeyRegistry = null;
            string keyPath;
            RegistryConfig.RootType rootType = RegistryConfig.RootType.LocalMachine;
            int rootTypeData = int.Parse(XmlManager.getAttribute(node, "Root"));
            if (rootTypeData < 0)
            {
                return subKeyRegistry;
            }
            rootType = (RegistryConfig.RootType)rootTypeData;

            keyPath = XmlManager.getAttribute(node, "RemoveKey");
            if (keyPath.Length != 0)
            {
                RegistryKey oRegistry = null;
                // If the root key cannot be opened, the RemoveKey is not applied and the node
                // falls through to SetKey.
                RegistryConfig.OpenTalretec(ref oRegistry, rootType);
                if (oRegistry != null)
                {
                    m_rollback.AddRegistrySubKey(oRegistry, keyPath);
                    try
                    {
                        oRegistry.DeleteSubKeyTree(keyPath);
                    }
                    catch (ArgumentException)
                    {
                    }
                    oRegistry.Close();
                    m_rollback.ClearTmpRec();
                    return subKeyRegistry;
                }
            }

            keyPath = XmlManager.getAttribute(node, "SetKey");
            if (keyPath.Length != 0)
            {
                RegistryKey oRegistry = null;
                RegistryConfig.OpenTalretec(ref oRegistry, rootType);
                if (oRegistry != null)
                {
                    m_rollback.AddRegistrySubKey(oRegistry, keyPath);
                    subKeyRegistry = oRegistry.CreateSubKey(keyPath);
                    oRegistry.Close();
                }
            }
            m_rollback.ClearTmpRec();
            return subKeyRegistry;
        }

        /// <summary>
        /// For each child with a Name, Remove "True" deletes that value and ignores every error.
        /// Otherwise Kind selects String, DWord or QWord, anything else is written as a string, and
        /// Value is parsed to match. For example, Kind "DWord" with Value "1" stores the int 1 as
        /// REG_DWORD; a non-numeric DWord or QWord value throws from Parse. Children without a Name
        /// are skipped, and each write is preceded by AddRegistryValue.
        /// </summary>
        private void ApplyRegistryBody(RegistryKey registry, XmlNode node, string path)
        {
            if (registry == null)
            {
                return;
            }

            foreach (XmlNode childNode in node.ChildNodes)
            {
                string valueName;
                string valueInfo;
                valueName = XmlManager.getAttribute(childNode, "Name");
                if (valueName.Length != 0)
                {
                    valueInfo = XmlManager.getAttribute(childNode, "Remove");
                    if (valueInfo == _IniProduct.Value.True.ToString())
                    {
                        try
                        {
                            registry.DeleteValue(valueName);
                        }
                        catch
                        {
                        }
                        continue;
                    }

                    RegistryValueKind valueKind = RegistryValueKind.String;
                    valueInfo = XmlManager.getAttribute(childNode, "Kind");
                    if (valueInfo == _IniProduct.Value.String.ToString())
                    {
                        valueKind = RegistryValueKind.String;
                    }
                    else if (valueInfo == _IniProduct.Value.DWord.ToString())
                    {
                        valueKind = RegistryValueKind.DWord;
                    }
                    else if (valueInfo == _IniProduct.Value.QWord.ToString())
                    {
                        valueKind = RegistryValueKind.QWord;
                    }

                    object data = null;
                    valueInfo = XmlManager.getAttribute(childNode, "Value");
                    switch (valueKind)
                    {
                        case RegistryValueKind.String:
                            data = valueInfo;
                            break;
                        case RegistryValueKind.DWord:
                            data = int.Parse(valueInfo);
                            break;
                        case RegistryValueKind.QWord:
                            data = long.Parse(valueInfo);
                            break;
                        default:
                            data = valueInfo;
                            break;

                    }
                    m_rollback.AddRegistryValue(registry, valueName);
                    registry.SetValue(valueName, data, valueKind);
                    m_rollback.ClearTmpRec();
                }
            }

        }


        /// <summary>
        /// 업데이트 후 파일을 실행
        /// </summary>
        /// <param name="productInfo">실행 파일명</param>
        /// <returns>실행이 되었는지 유무를 리턴</returns>
        private UpdateServerResult ExecuteFile(ProductInfoItem productInfo)
        {
            // Runs each Main/Execute entry in order and waits for it to finish. A missing
            // executable is downloaded once from the delta repair area and then run. Any failure
            // stops the loop and returns the error.
            UpdateServerResult result = UpdateServerResult.OK;

            // 2011.04.05 push fix
            XmlNodeList nodeList = XmlManager.getNodes("Main/Execute", productInfo.Path);
            // Execute_Lock is raised once before the first entry and again after the last; an
            // early return skips the second notification.
            if (nodeList.Count > 0)
            {
                EventManager.RaiseNotifyNextStep(DoUpdateStep.Execute_Lock);
            }

            foreach (XmlNode node in nodeList)
            {
                if (Interrupter.IsAbortedRun_WithEvent())
                {
                    return UpdateServerResult.Error_UserAbort;
                }

                string sParam = XmlManager.getAttribute(node, "Para");
                string sTemp = XmlManager.getAttribute(node, "Path");
                string path = string.Empty;

                // "msiexec" and "cmd", in any letter case, run from the 32-bit system folder. When
                // Para contains "{MsiPath", XmlPathToLocalPath("msiexec") gives the install root
                // plus "msiexec", and removing "\msiexec" leaves the bare root. The placeholder
                // and ".msi" then get surrounding quotes. With root "C:\App\", Para "/i
                // {MsiPath}\setup.msi /qn" becomes "/i \"C:\App\setup.msi\" /qn".
                if (string.Compare(sTemp, "msiexec", true) == 0)
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\msiexec.exe";
                    if (sParam.Contains("{MsiPath"))
                    {
                        string msiPath = XmlPathToLocalPath(sTemp);
                        msiPath = msiPath.Replace("\\" + sTemp, "");
                        sParam = sParam.Replace("{MsiPath}", "\"" + msiPath);
                        sParam = sParam.Replace(".msi", ".msi\"");
                    }
                }
                else if (string.Compare(sTemp, "cmd", true) == 0)
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + "\\cmd.exe";
                    if (sParam.Contains("{MsiPath"))
                    {
                        string msiPath = XmlPathToLocalPath(sTemp);
                        msiPath = msiPath.Replace("\\" + sTemp, "");
                        sParam = sParam.Replace("{MsiPath}", "\"" + msiPath);
                        sParam = sParam.Replace(".msi", ".msi\"");
                    }
                }
                else
                {
                    // Other paths go through XmlPathToLocalPath, which returns "" for a path
                    // outside its base, and "" fails File.Exists below.
                    path = XmlPathToLocalPath(sTemp);
                }

                // One specific updater executable, listed by its relative path, is skipped when
                // the update key's UpdateRenewal value reads exactly "False".
                RegistryKey regKey = Registry.LocalMachine.OpenSubKey("Software\\Talretec\\Shared\\TalretecUpdate");
                if (regKey != null)
                {
                    if (sTemp == "TalretecUtils\\UpdateAction_Update.exe" && Convert.ToString(regKey.GetValue("UpdateRenewal")) == "False")
                        continue;
                }

                result = UpdateServerResult.OK;
                // With IsProgressOK() false, nothing is started, but the entry is still logged as
                // a resume point.
                if (UpdateLog.IsProgressOK())
                {
                    if (File.Exists(path) == true)
                    {
                        // The process id is reported to listeners before the wait below.
                        Process pro = Process.Start(new ProcessStartInfo { FileName = path, Arguments = sParam });
                        EventManager.RaiseNotifyExecuteProcessId(pro.Id);

                        // 업데이트에 있는 프로세스끼리 충돌이 일어날 수 있기때문에 
                        // Wait 30분동안 종료 할 때까지 기다리고 30분이 넘으면 강제 종료(계속 exit가 되지 않을경우 실행중인 process 종료하기위해)
                        if (pro.WaitForExit(1800000) == false)
                        {
                            pro.Kill();
                            result = UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File;
                        }

                        pro.Close();
                    }
                    else
                    {
                        result = UpdateServerResult.Error_No_Exist_Extern_Execute_File;

                        // Repair source and target for a missing executable. With RleaseDelta 3
                        // and Path "bin\tool.exe", it fetches "\Delta3\bin\tool.exe" into
                        // package\BuildFile\Delta3\bin\tool.exe and copies it, overwriting, to
                        // m_installedDirectory + "bin\tool.exe". That target is only right when
                        // the directory ends with a backslash. The retried process runs from path
                        // as computed above.
                        string localPath = m_TempDirecotry + m_package + @"\BuildFile\Delta" + productInfo.RleaseDelta.ToString() + @"\" + sTemp;
                        string deltaErrPath = @"\Delta" + productInfo.RleaseDelta.ToString() + @"\" + sTemp;
                        string replaceFile = m_installedDirectory + sTemp;

                        // Both paths are checked to stay under their roots before anything is
                        // downloaded; if a check or the download fails, result stays
                        // Error_No_Exist_Extern_Execute_File.
                        if (IsPathInside(m_installedDirectory, replaceFile) &&
                            IsPathInside(m_TempDirecotry + m_package + @"\BuildFile", localPath) &&
                            m_Protocol.DeltaError_DownloadFile(deltaErrPath, localPath) == UpdateServerResult.OK)
                        {
                            result = UpdateServerResult.OK;

                            File.Copy(localPath, replaceFile, true);

                            UpdateLog.WriteLog(m_package, "ExecuteErrorFile Replace Success : " + replaceFile);

                            Process pro2 = Process.Start(new ProcessStartInfo { FileName = path, Arguments = sParam });
                            EventManager.RaiseNotifyExecuteProcessId(pro2.Id);

                            // 업데이트에 있는 프로세스끼리 충돌이 일어날 수 있기때문에 
                            // Wait 30분동안 종료 할 때까지 기다리고 30분이 넘으면 강제 종료(계속 exit가 되지 않을경우 실행중인 process 종료하기위해)
                            if (pro2.WaitForExit(1800000) == false)
                            {
                                pro2.Kill();
                                result = UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File;
                            }

                            pro2.Close();
                        }

                    }

                    if (result != UpdateServerResult.OK)
                    {
                        UpdateLog.WriteLog(false, string.Format("Error Execute file {0}", path), result);
                        return result;
                    }
                }

                UpdateLog.WriteLogResumePoint(true, string.Format("Execute file {0}", path), result);
            }

            EventManager.RaiseNotifyNextStep(DoUpdateStep.Execute_Lock);

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 업데이트 후 파일을 실행
        /// </summary>
        /// <param name="path">실행 파일 경로</param>
        /// <param name="param">실행 인자</param>
        /// <returns>실행이 되었는지 유무를 리턴</returns>
        private UpdateServerResult ExecuteFile(string path, string param)
        {
            // Runs one executable supplied by the caller, with the same 30-minute wait and kill as
            // ExecuteFile(ProductInfoItem) but without a repair download. Execute_Lock is raised
            // first when path or param is non-null. It is raised again at the end only on success
            // or when IsProgressOK() is false.
            UpdateServerResult result = UpdateServerResult.OK;
            if (path != null || param != null)
            {
                EventManager.RaiseNotifyNextStep(DoUpdateStep.Execute_Lock);
            }

            if (Interrupter.IsAbortedRun_WithEvent())
            {
                return UpdateServerResult.Error_UserAbort;
            }

            result = UpdateServerResult.OK;
            if (UpdateLog.IsProgressOK())
            {
                if (File.Exists(path) == true)
                {
                    Process pro = Process.Start(new ProcessStartInfo { FileName = path, Arguments = param });
                    EventManager.RaiseNotifyExecuteProcessId(pro.Id);
                    if (pro.WaitForExit(1800000) == false)
                    {
                        pro.Kill();
                        result = UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File;
                    }
                    pro.Close();
                }
                else
                {
                    result = UpdateServerResult.Error_No_Exist_Extern_Execute_File;
                }

                if (result != UpdateServerResult.OK)
                {
                    UpdateLog.WriteLog(false, string.Format("Error Execute file {0}", path), result);
                    return result;
                }
            }

            UpdateLog.WriteLogResumePoint(true, string.Format("Execute file {0}", path), result);

            EventManager.RaiseNotifyNextStep(DoUpdateStep.Execute_Lock);

            return UpdateServerResult.OK;
        }

        /// <summary>
        /// 스페셜 업대이트
        /// </summary>
        /// <returns>업대이트 중 설치도준 next버튼을 push할때 이후 프로세스(설치완료페이지). OK_Terminate : 현재 슬레시(SetupSelfUpdate)를 종료하고 퍼포머슬래쉬 준비</returns>
        private UpdateServerResult SpecialApply()
        {
            // Scans all items of all products for Special_SelfUpdate mode and stops at the first
            // one whose apply returns OK_Terminate. Other modes are ignored here, and a
            // self-update item whose cabinet is missing or fails to extract is passed over.
            // Returns Not_Set when nothing terminated.
            foreach (ProductInfoItem productInfo in m_productInfo)
            {
                foreach (DownloadItem item in productInfo.DownloadItemList)
                {
                    if (Interrupter.IsAbortedRun_WithEvent())
                    {
                        return UpdateServerResult.Error_UserAbort;
                    }

                    // 적용
                    switch(item.Mode)
                    {
                        case Mode.Special_SelfUpdate:
                            if (ApplySpecialSelfUpdate(productInfo, item) == UpdateServerResult.OK_Terminate)
                            {
                                return UpdateServerResult.OK_Terminate;
                            }
                            break;
                    }
                }
            }

            return UpdateServerResult.Not_Set;
        }

        /// <summary>
        /// 스페셜 업대이트
        /// </summary>
        /// <returns>업대이트 중 설치도준 next버튼을 push할때 이후 프로세스(설치완료페이지). OK_Terminate : 현재 슬레시(SetupSelfUpdate)를 종료하고 퍼포머슬래쉬 준비</returns>
        private UpdateServerResult ApplySpecialSelfUpdate(ProductInfoItem productInfo, DownloadItem item)
        {
            // Extracts the self-update cabinet into m_installTempDirectory without rollback
            // records, then launches the Main/Execute entries of the product manifest without
            // waiting for them. Returns OK_Terminate after any successful extraction, whether or
            // not an entry was started.
            UpdateLog.WriteLog(m_package, "Extract SelfUpdate : " + item.DownloadPath);

            // Cabinet을 푼다.
            Extract extract = new Extract();
            Extract.kHeaderInfo info;
            if (extract.IsFileCabinet(item.DownloadPath, out info) == false)
            {
                UpdateLog.WriteLog(string.Format("Error. Apply SelfUpdate cabinet fail ({0})", item.DownloadPath), UpdateServerResult.Error_No_Cabinet_File);
                return UpdateServerResult.Error_No_Cabinet_File;
            }

            try
            {
                extract.CleanUp();
                extract.ExtractFile(item.DownloadPath, m_installTempDirectory);
            }
            catch (Exception exception)
            {
                UpdateLog.WriteLog(string.Format("Error Message 1. Cannot apply SelfUpdate cabinet file : {0}", m_extractCabinetFileInfo), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                UpdateLog.WriteLog(string.Format("Error Message 2. Exeception : {0}", exception.Message), UpdateServerResult.Error_Cannot_Apply_Cabinet);
                return UpdateServerResult.Error_Cannot_Apply_Cabinet;
            }


            // 업대이트 원본 폴더에 있는 prodject.xml 해석
            XmlNodeList nodeList = XmlManager.getNodes("Main/Execute", productInfo.Path);
            {
                foreach (XmlNode node in nodeList)
                {
                    // Paths for SelfUpdate entries are taken relative to installTemp\ProductName;
                    // other entries are rebuilt relative to installTemp itself and run only if the
                    // file exists.
                    string execute = XmlManager.getAttribute(node, "Path");
                    string path = Path.AddBackslash(m_installTempDirectory) + productInfo.ProductName + "\\" + execute;
                    string parameter = XmlManager.getAttribute(node, "Para");

                    // 태그 SelfUpdate 가 존재하는가?
                    if (XmlManager.getAttribute(node, "SelfUpdate") == "True")
                    {
                        if (!IsPathInside(m_installTempDirectory, path))
                        {
                            continue;
                        }
                        // The trailing backslash is removed from the field itself, because a
                        // backslash right before the closing quote would escape that quote under
                        // the usual Windows argument parsing. The change persists for later uses
                        // of m_installedDirectory.
                        int length = m_installedDirectory.Length;
                        if (m_installedDirectory[length - 1] == '\\')
                        {
                            m_installedDirectory = m_installedDirectory.Substring(0, length - 1);
                        }
                        string param = string.Format(
                            " \"{0}\" \"{1}\" \"{2}\" \"{3}\" ",
                            Path.AddBackslash(m_installTempDirectory) + productInfo.ProductName + "\\update",
                            m_installedDirectory,
                            productInfo.ReleaseProejct,
                            productInfo.RleaseDelta);

                        Process.Start(path, param);
                    }
                    else
                    {
                        path = Path.AddBackslash(m_installTempDirectory) + execute;
                        if (IsPathInside(m_installTempDirectory, path) && File.Exists(path) == true)
                        {
                            Process.Start(path);
                        }
                    }
                }
            }

            return UpdateServerResult.OK_Terminate;
        }

        /// <summary>
        /// /패스형식
        /// </summary>
        /// <param name="path">패스명</param>
        private string XmlPathToLocalPath(string path)
        {
            // Maps a manifest path to a local path. Non-empty text before the first colon names a
            // registered product, and its Path value, read through RegistryConfig.OpenUpdateHKLM
            // under package\prefix, replaces the install root when present. The head and colon are
            // then stripped, even when the colon comes first. "bin\a.dll" becomes
            // m_installedDirectory + "bin\a.dll", and "Viewer:bin\v.exe" with a registered
            // "D:\Viewer" becomes "D:\Viewer\bin\v.exe". Empty input, or a result outside its
            // base, returns "".
            if (path.Length == 0)
            {
                return "";
            }

            // 1. 기본패스 얻기
            string head;
            string installed = m_installedDirectory;
            int indexOf = path.IndexOf(":");
            if (1 <= indexOf)
            {
                // OOO:에는 붙이는 상품들에 대한 레지스트리가 연결된다.
                RegistryKey subKeyRegistry = null;
                head = m_package + "\\" + path.Substring(0, indexOf);
                RegistryConfig.OpenUpdateHKLM(ref subKeyRegistry, head);
                if (subKeyRegistry != null)
                {
                    object regObject;
                    regObject = subKeyRegistry.GetValue(_RegistryProduct.Key.Path.ToString());
                    if (regObject != null)
                    {
                        installed = regObject.ToString();
                    }
                    subKeyRegistry.Close();
                }
            }

            // 2. 헤드 제거
            if (0 <= indexOf)
            {
                path = path.Remove(0, indexOf + ":".Length);
            }

            // 3. 패스 생성
            Path.AddBackslash(ref installed);
            path = installed + path;

            if (!IsPathInside(installed, path))
            {
                return "";
            }

            return path;
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, which collapses "." and ".." segments, and adds
        /// one trailing backslash to each, so "C:\App2\x" does not count as inside "C:\App". A path
        /// equal to the base counts as inside. An empty or null base means the current directory,
        /// and any exception, such as a null path or invalid characters, returns false. For
        /// example, "C:\App\..\Win\x.dll" resolves to "C:\Win\x.dll\", which does not start with
        /// "C:\App\", so the result is false.
        /// </summary>
        private static bool IsPathInside(string baseDirectory, string path)
        {
            try
            {
                string fullBase = System.IO.Path.GetFullPath(string.IsNullOrEmpty(baseDirectory) ? "." : baseDirectory).TrimEnd('\\') + "\\";
                string fullPath = System.IO.Path.GetFullPath(path).TrimEnd('\\') + "\\";
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 파일 종류
        /// </summary>
        private enum Mode
        {
            /// <summary>
            /// Member names double as the text of a manifest's Mode attribute, which GetMode
            /// matches exactly.
            /// </summary>
            Delta,					// delta
            Copy,					// 카피
            Cabinet,				// 캐비넷
            Special_SelfUpdate,		// 스페셜 셀프업데이트
            Special_FontInstall,	// 스페셜 폰트 업데이트
        }

        /// <summary>
        /// 파일 체크
        /// </summary>
        // 2010.11.15
        private class DownloadItem
        {
            /// <summary>
            /// Download overwrites this with the bare Name for Copy items; otherwise it is
            /// productName\Name, which is also the file name requested from the server.
            /// </summary>
            public string Filename
            {
                get;
                set;
            }

            public string DownloadPath
            {
                get;
                protected set;
            }

            public bool IsDownloadOK
            {
                get;
                set;
            }

            public bool IsProgress
            {
                get;
                set;
            }

            public bool Extract
            {
                get;
                set;
            }

            public Mode Mode
            {
                get;
                protected set;
            }

            public string VerifyFilename
            {
                get;
                protected set;
            }

            public string VerifyDownloadPath
            {
                get;
                protected set;
            }

            /// <summary>
            /// Product "Word", Name "core.cab" and downloadPath "C:\D\Pkg\09000" give Filename
            /// "Word\core.cab" and DownloadPath "C:\D\Pkg\09000\Word\core.cab". Verify paths are
            /// built the same way, or set to empty when the node has no Verify attribute; Download
            /// and IsVerifyApplyedFile treat empty as no list.
            /// </summary>
            public DownloadItem(string productName, XmlNode node, string downloadPath, string path)
            {
                IsDownloadOK = false;
                IsProgress = false;

                Filename = productName + "\\";
                Filename += XmlManager.getAttribute(node, "Name");
                DownloadPath = Path.AddBackslash(downloadPath) + Filename;

                string isVerify = XmlManager.getAttribute(node, "Verify");
                if (isVerify != string.Empty)
                {
                    VerifyFilename = productName + "\\" + isVerify;
                    VerifyDownloadPath = Path.AddBackslash(downloadPath) + VerifyFilename;
                }
                else
                {
                    VerifyFilename = string.Empty;
                    VerifyDownloadPath = string.Empty;
                }

                string attribute = XmlManager.getAttribute(node, "Mode");
                Mode = GetMode(attribute);
                attribute = XmlManager.getAttribute(node, "Extract");
                Extract = IsExtract(attribute);

            }

            /// <summary>
            /// Compares case-sensitively against the enum names; an unknown or empty Mode falls
            /// back to Cabinet.
            /// </summary>
            private Mode GetMode(string mode)
            {
                if (mode == Mode.Delta.ToString())
                {
                    return Mode.Delta;
                }
                else if (mode == Mode.Copy.ToString())
                {
                    return Mode.Copy;
                }
                else if (mode == Mode.Cabinet.ToString())
                {
                    return Mode.Cabinet;
                }
                else if (mode == Mode.Special_SelfUpdate.ToString())
                {
                    return Mode.Special_SelfUpdate;// -> push close, SSU(SelfUpdate) 에러. 2010.12.09
                }
                else if (mode == Mode.Special_FontInstall.ToString())
                {
                    return Mode.Special_FontInstall;
                }

                // 디폴트로 Cabinet 속성이 잡힙니다.
                return Mode.Cabinet;
            }

            /// <summary>
            /// Only the exact text "True" enables extraction; "true" or an empty attribute gives
            /// false.
            /// </summary>
            private bool IsExtract(string mode)
            {
                if (mode != "True")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        // 2010.09.20
        private class ProductInfoItem
        {
            /// <summary>
            /// RleaseDelta and ReleaseProejct are filled only by the product Download overload; the
            /// external overload leaves them at 0 and empty. Path is the local manifest or setup
            /// file that XmlManager reads in Apply, Finalize and ExecuteFile, and DownloadItemList
            /// holds DownloadItem objects.
            /// </summary>
            public int RleaseDelta;
            public ArrayList DownloadItemList = new ArrayList();
            public string Path = string.Empty;
            public string ReleaseProejct = string.Empty;
            public string ProductName = string.Empty;
        }
    }
}
