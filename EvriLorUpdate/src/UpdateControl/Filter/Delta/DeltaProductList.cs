/*
 * Builds the list of delta-package products to update from a release XML descriptor and the update
 * registry keys, and writes the applied versions back to the registry. The constructor first works
 * out the applicable delta range by comparing the descriptor's project with the installed one. It
 * then creates a DeltaProductItem per product node, verifies each through the protocol, and keeps
 * the selected items that have deltas to apply. When a self-update item is present, the list is
 * reduced to that item and its project and delta are published to UpdateMain statics. The range
 * getters undo the +1 offset stored in the fields, and the WriteUpdateVersion overloads persist
 * each kept item's project and end delta.
 */
using System;
using System.Windows;

using Microsoft.Win32;
using System.Xml;
using System.Windows.Interop;


using EvriLor.Update.UpdateControl.Core;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;

namespace EvriLor.Update.UpdateControl.Filter.Delta
{
	// 델타 패키지용 상품 리스트
    internal class DeltaProductList : ProductListBase
	{
        /// <summary>
        /// True when the descriptor's project differs from the installed one; it is set and read
        /// only in SetApplyPossible.
        /// </summary>
        bool m_applyPossibleMain = false;

        /// <summary>
        /// First delta to apply: the installed delta plus one when the projects match, otherwise
        /// zero.
        /// </summary>
        int m_applyPossibleBeginDelta = 0;
		/// <summary>
		/// The descriptor's delta plus one, used as an exclusive upper bound; GetPossibleEndDelta
		/// subtracts the one again.
		/// </summary>
		int m_applyPossibleEndDelta = 0;

        bool m_OnlySelfUpdate = false;
        /// <summary>
        /// Set when an item's download fails during construction; the constructor then returns
        /// early, leaving the list partly built and ReleaseProject and ReleaseDelta unset.
        /// </summary>
        bool m_DownloadError = false;

        /// <summary>
        /// 델타 패키지용 상품 리스트 생성자.
        /// </summary>
        /// <param name="protocol">프로토콜 인터페이스</param>
        /// <param name="packageName">패키지 이름</param>
        /// <param name="addAll">전체 업데이트 항목 추가 여부.</param>
        public DeltaProductList(ProtocolBase protocol, string packageName, bool addAll, string path, string downloadRoot)
		{
            UpdateLog.WriteLog(true, "DEBUG: Entering DeltaProductList()", UpdateServerResult.OK);
   
            m_DownloadError = false;

            PackageName = packageName;
            DownloadRoot = downloadRoot;

            // Must run before the loop, because the begin delta handed to each item comes from the
            // range it computes.
            SetApplyPossible(path);
            int begin = m_applyPossibleBeginDelta;
            int end = m_applyPossibleEndDelta;
            
            string ProjectInfo = XmlManager.getAttribute("Main/VersionInfo", "Project", path);

            // 현재 델타 버전 체크.
            RegistryKey rk = null;
            // Opened with the constructor's packageName, while SetApplyPossible opens the key
            // named by the descriptor's Package attribute. If this key exists but its Project
            // differs from the descriptor, every item starts at delta 0; with no key, begin keeps
            // the computed value.
            RegistryConfig.OpenUpdateHKLM(ref rk, packageName);
			if(rk != null)
			{
				begin = 0;
				
				object objValue = rk.GetValue(_RegistryPackage.Key.Project.ToString());
				if(  objValue != null && objValue.ToString() == ProjectInfo)
				{
					begin = m_applyPossibleBeginDelta;
				}
			}

            XmlNodeList nodes = XmlManager.getNode("Main/Product", path).ChildNodes;

            bool bIsSelfUpdateExist = false;
            DeltaProductItem selfUpdateItem = null;

            protocol.SetMainProject(ProjectInfo);	// FTP

			foreach (object node in nodes)
            {
                // Each child element's name is the product name, and all items share the same
                // begin delta.
                DeltaProductItem item = new DeltaProductItem(((XmlNode)node).Name, begin, path);
				
				if( addAll == true ||
                    item.IsAlwaysUpdate() == true ||        // 항상 업데이트
                    item.IsInstalled() == true ||           // 설치되어 있음
                    item.IsNewReleae() == true ||            // 새 출시
                    item.IsAddition() == true               // 추가 항목
                  )
                {
                    // A failed check skips the item, except for a download failure, which aborts
                    // the whole build; a network failure only sets the inherited m_network_fail
                    // flag and moves on.
                    if (item.VerifyConfig(protocol) == false)
                    {
                        if (item.m_network_fail == true)
                        {
                            UpdateLog.WriteLog(true, string.Format("DEBUG: in DeltaProductList.DeltaProductList(). item.m_network_fail == true. item: {0}", item.ToString()), UpdateServerResult.OK);
                            m_network_fail = true;
                        }
                        if (item.m_download_fail == true)
                        {
                            UpdateLog.WriteLog(true, string.Format("DEBUG: in DeltaProductList.DeltaProductList(). item.m_download_fail == true. item: {0}", item.ToString()), UpdateServerResult.OK);
                            m_DownloadError = true;
                            return;
                        }
                        continue;
                    }

                    // If several items report self-update, the last one wins, and it is recorded
                    // even when the range check below leaves it out of the list.
                    if (item.GetSelfUpdate() == true)
                    {
                        bIsSelfUpdateExist = true;
                        selfUpdateItem = item;
                    }

                    // Without addAll, an item is kept only when its end delta index exceeds its
                    // begin; for example, begin 5 and end 5 leave nothing to apply, so the item is
                    // skipped.
                    if (addAll == true || item.GetEndDeltaOrgIndex() > item.GetBeginDeltaOrgIndex())
                    {
                        this.Add(item);
                    }
                }
            }

			ReleaseProject = XmlManager.getAttribute("Main/VersionInfo", "Project", path);

			string strReleaseDelta = XmlManager.getAttribute("Main/VersionInfo", "Delta", path);
			// int.Parse throws if the Delta attribute is missing or not numeric.
			ReleaseDelta = int.Parse(strReleaseDelta);

            if (bIsSelfUpdateExist == true)
            {
                string strSelfUpdateProject = XmlManager.getAttribute("Main/Product/TalretecUpdate", "Project", path);
                // The self-update delta published to UpdateMain is always "0".
                string strSelfUpdateDelta = "0";
				
				// A count of exactly one sets m_OnlySelfUpdate without checking that the kept item
				// is the self-update one. Any other count, including zero, replaces the list with
				// the self-update item alone, so the other products are dropped.
				if(this.Count == 1)
				{
					m_OnlySelfUpdate = true;
				}
				else
				{
					this.Clear();
					this.Add(selfUpdateItem);
				}


                // These are static fields, so they hold the values from the most recently built
                // list that had a self-update item.
                UpdateMain.m_SelfUpdateProject = strSelfUpdateProject;
                UpdateMain.m_SelfUpdateDelta = strSelfUpdateDelta;

				UpdateMain.m_UtilsProject = ReleaseProject;
				UpdateMain.m_UtilsDelta = strReleaseDelta;
            }
        }

        public override int GetPossibleBeginDelta()
        {
            // Converts the stored begin back to the last applied delta, clamped at 0: an installed
            // delta of 5 gives begin 6 and returns 5, while begin 0 returns 0 rather than -1.
            int nReturn = m_applyPossibleBeginDelta - 1;
            if(nReturn < 0)
            {
                nReturn = 0;
            }

            return nReturn;
        }

        public override bool GetOnlySelfUpdate()
        {
            return m_OnlySelfUpdate;
        }
        
        public override int GetPossibleEndDelta()
        {
            // Returns the descriptor's Delta, with no clamp: a Delta of 8 is stored as 9 and
            // returned as 8.
            return m_applyPossibleEndDelta - 1;
        }

        public override bool GetDownloadError()
        {
            return m_DownloadError;
        }

        /// <summary>
        /// 버전 정보를 레지스트리에 기록한다.
        /// </summary>
        /// <param name="rollback"></param>
        public void WriteUpdateVersion(Rollback rollback)
        {
            RegistryKey hKey = null;
            // If the writable key cannot be opened, nothing is written and nothing is registered
            // with the rollback.
            RegistryConfig.OpenWriteUpdateHKLM(ref hKey, PackageName);
            if (hKey == null)
            {
                return;
            }

            foreach (DeltaProductItem item in this)
            {
                // Items marked for removal keep their registry values untouched.
                if (item.IsRemoveMark() == false)
                {
                    RegistryKey rk = null;
                    rk = hKey.OpenSubKey(item.GetProductName(), RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (rk == null)
                    {
                        rk = hKey.CreateSubKey(item.GetProductName(), RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }

                    // Records the current Project and Delta values before they are overwritten, so
                    // the rollback can restore them.
                    rollback.AddRegistryValue(rk, _RegistryProduct.Key.Project.ToString());
                    rollback.AddRegistryValue(rk, _RegistryProduct.Key.Delta.ToString());

                    if (rk != null)
                    {
                        rk.SetValue(_RegistryProduct.Key.Project.ToString(), item.GetProject(), RegistryValueKind.String);
                        rk.SetValue(_RegistryProduct.Key.Delta.ToString(), item.GetEndDeltaIndex(), RegistryValueKind.DWord);
                        rk.Close();
                    }
                }
            }

            hKey.Close();
        }

        /// <summary>
        /// Makes the same writes as the Rollback overload but records no prior values, so the
        /// writes cannot be undone through a Rollback.
        /// </summary>
        public override void WriteUpdateVersion()
        {
            RegistryKey hKey = null;
            RegistryConfig.OpenWriteUpdateHKLM(ref hKey, PackageName);
            if (hKey == null)
            {
                return;
            }

            foreach (DeltaProductItem item in this)
            {
                if (item.IsRemoveMark() == false)
                {
                    RegistryKey rk = null;
                    rk = hKey.OpenSubKey(item.GetProductName(), RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (rk == null)
                    {
                        rk = hKey.CreateSubKey(item.GetProductName(), RegistryKeyPermissionCheck.ReadWriteSubTree);
                    }

                    if (rk != null)
                    {
                        rk.SetValue(_RegistryProduct.Key.Project.ToString(), item.GetProject(), RegistryValueKind.String);
                        rk.SetValue(_RegistryProduct.Key.Delta.ToString(), item.GetEndDeltaIndex(), RegistryValueKind.DWord);
                        rk.Close();
                    }
                }
            }

            hKey.Close();
        }
        
        /////////////////////////////////////////////////
        // Private Function..
        private void SetApplyPossible(string path)
        {
            // The registry key is located by the descriptor's Package attribute, not by the
            // constructor's packageName.
            string packageName = XmlManager.getAttribute("Main/VersionInfo","Package",path);

            string ReleaseProject = XmlManager.getAttribute("Main/VersionInfo", "Project", path);
            string InstalledProject = "";

            // Project가 일치하지 않으면...
            // applyPossible은 true 되어야 하고.. applyPossibleBeginDelta = 0; applyPossibleEndDelta는 Main 델타로 보내주어야 한다.
            // 델타는 무시되어야 한다.
	                
	        RegistryKey rk=null;
	        RegistryConfig.OpenUpdateHKLM(ref rk,packageName);
	        if(rk!=null)
	        {
		        object objValue=null;

		        objValue=rk.GetValue(_RegistryPackage.Key.Project.ToString());
		        if(objValue != null)
		        {
			        InstalledProject = objValue.ToString();
		        }
		        rk.Close();
		        rk = null;
	        }

            // A missing key or Project value leaves InstalledProject empty for this comparison.
            m_applyPossibleMain = (ReleaseProject != InstalledProject);

            string strReleaseDelta = XmlManager.getAttribute("Main/VersionInfo", "Delta", path);
            // For example, a Delta of 7 is stored as 8.
            m_applyPossibleEndDelta = int.Parse(strReleaseDelta) + 1;

            m_applyPossibleBeginDelta = 0;

            // The installed Delta moves the begin only when the projects match: an installed Delta
            // of 4 gives begin 5, so with a descriptor Delta of 7 the range runs from 5 up to 8
            // exclusive. A mismatched project keeps begin at 0, which is the full range.
            if (m_applyPossibleMain == false)
            {
                RegistryKey hKey = null;
                RegistryConfig.OpenUpdateHKLM(ref hKey, packageName);
                if (hKey != null)
                {
                    object objValue = hKey.GetValue(_RegistryPackage.Key.Delta.ToString());
                    if (objValue != null)
                    {
                        // int.Parse throws if the stored value is not numeric; a DWORD value's
                        // ToString gives its decimal form.
                        m_applyPossibleBeginDelta = int.Parse(objValue.ToString()) + 1;
                    }

                    hKey.Close();
                }
            }
        }
	}
}
