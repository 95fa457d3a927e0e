/*
 * Refreshes UI widgets such as the zoom combo and status bar panes from the active frame's
 * document, view and marker. HwordUpdater.Update is the entry point. It filters by update flag,
 * then decides the enabled state from whether a document exists, from the PreEnabled flag masks
 * and from the action manager. It then calls the virtual hooks OnVisible, OnUpdate and
 * ForcedUpdate, which subclasses override. The protected ActionID is set at the start of each
 * Update from the widget's command, and it is the state the hooks read when they query the action
 * manager. Subclasses either narrow enablement through OnIsEnabled or IsEnabled or fill widget
 * content in OnUpdate, while the Collapse classes override only IsVisible.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;
using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Controls.Views;
using Talretec.Office.Util;
using HwordAppModule;
using Visibility = Talretec.Foundation.Interface.AttrType.Visibility;

namespace Hword.Updater
{
    /// <summary>
    /// 확대/축소 배율 리스트 업데이터
    /// </summary>
    internal class ZoomListUpdater : HwordUpdater
    {
        /// <summary>
        /// Selects the combo entry that matches the active view's zoom: the three fit modes map to
        /// slots 0 to 2, six fixed factors map to slots 3 to 8, and any other factor is shown as
        /// typed text. These slot numbers must match the order of the combo's items.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Combo comboZoom = widget as Combo;
            if (comboZoom != null)
            {
                int zoomIndex = (int)HwordDefine.ZoomList.ZOOM_LIST_ZERO;
                float zoom = 0.0f;

                var vp = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy();

                // GetZoomState fills both refs: zoomIndex tells whether a fit mode is active, and
                // zoom holds the factor used when none is.
                vp.GetZoomState(ref zoomIndex, ref zoom);

                // Fit modes take precedence over the factor, so the method returns before zoom is
                // examined.
                if (zoomIndex == (int)HwordDefine.ZoomList.ZOOM_LIST_PAGEWIDTH)
                {
                    comboZoom.SelectedIndex = 1;
                    return;
                }
                else if (zoomIndex == (int)HwordDefine.ZoomList.ZOOM_LIST_FULL_PAGE)
                {
                    comboZoom.SelectedIndex = 2;
                    return;
                }
                else if (zoomIndex == (int)HwordDefine.ZoomList.ZOOM_LIST_TEXTWIDTH)
                {
                    comboZoom.SelectedIndex = 0;
                    return;
                }

                float zoomFloat = zoom;

                // Equals compares the float exactly, so a factor that is not exactly one of these
                // values falls through to the text branch.
                if (HwordDefine.ZoomValue.ZOOM_1X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 3;
                }
                else if (HwordDefine.ZoomValue.ZOOM_125X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 4;
                }
                else if (HwordDefine.ZoomValue.ZOOM_15X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 5;
                }
                else if (HwordDefine.ZoomValue.ZOOM_2X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 6;
                }
                else if (HwordDefine.ZoomValue.ZOOM_3X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 7;
                }
                else if (HwordDefine.ZoomValue.ZOOM_5X.Equals(zoomFloat))
                {
                    comboZoom.SelectedIndex = 8;
                }
                else
                {
                    // The text is the factor times 100, rounded to an integer: zoom 0.75 gives
                    // "75%" and 1.333 gives "133%".
                    comboZoom.Text = string.Format("{0}%", (int)System.Math.Round(zoom * 100));
                }
            }
        }
    }

    /// <summary>
    /// StatusBar 쪽에서 페이지 수를 보여주는 패널 업데이터
    /// </summary>
    internal class SBPanePageInfoUpdater : HwordUpdater
    {
        /// <summary>
        /// Shows "current/total" followed by the localized page word; one is added to
        /// GetCurrentPage's value, so a result of 0 is shown as page 1.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button buttonWordCount = widget as Button;

            int totalPage = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetTotalPage();
            int CurrentPage = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker.GetCurrentPage() + 1;
            string strPage = HwordApp.StringManager.GetString("IDS_Page");
            string cultureName = HwordApp.PathManager.CultureName;

            // For ar-SA the two numbers swap places, so page 3 of 10 renders as "10/3" plus the
            // word instead of "3/10".
            if (cultureName.Equals("ar-SA"))
            {
                buttonWordCount.Caption = string.Format("{1}/{0} {2}", CurrentPage, totalPage, strPage);
            }
            else
            {
                buttonWordCount.Caption = string.Format("{0}/{1} {2}", CurrentPage, totalPage, strPage);
            }
        }
    }

    /// <summary>
    /// StatusBar 쪽에서 글자 수를 보여주는 패널 업데이터
    /// </summary>
    internal class SBPaneWordCountUpdater : HwordUpdater
    {
        /// <summary>
        /// Both counts honour the frame's IsShowTotalDocStatistics setting. The caption shows
        /// "selected/total" when there is a selection and a non-zero total, the selected count
        /// alone when the total is 0, and the total alone when nothing is selected.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            Button buttonWordCount = widget as Button;

            int totalCount = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetWordCount(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.IsShowTotalDocStatistics);
            int selCount = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetSelectedWordCount(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy, HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.IsShowTotalDocStatistics);

            string strWordText = HwordApp.StringManager.GetString("IDS_INDICATOR_WORDTEXT");
            string cultureName = HwordApp.PathManager.CultureName;
            // The ar-SA captions match the others except that no space separates the number from
            // the word text, e.g. 5 of 120 gives "5/120" joined directly to the text.
            if (cultureName.Equals("ar-SA"))
            {
                if (selCount > 0)
                {
                    if (totalCount == 0)
                    {
                        buttonWordCount.Caption = string.Format("{0}{1}", selCount, strWordText);
                    }
                    else
                    {
                        buttonWordCount.Caption = string.Format("{0}/{1}{2}", selCount, totalCount, strWordText);
                    }
                }
                else
                {
                    buttonWordCount.Caption = string.Format("{0}{1}", totalCount, strWordText);
                }
            }
            else
            {
                if (selCount > 0)
                {
                    if (totalCount == 0)
                    {
                        buttonWordCount.Caption = string.Format("{0} {1}", selCount, strWordText);
                    }
                    else
                    {
                        buttonWordCount.Caption = string.Format("{0}/{1} {2}", selCount, totalCount, strWordText);
                    }
                }
                else
                {
                    buttonWordCount.Caption = string.Format("{0} {1}", totalCount, strWordText);
                }
            }
            
        }
    }

    /// <summary>
    /// 모두 삭제 비 활성화 업데이터
    /// </summary>
    internal class DeleteNonFileUpdater : HwordUpdater
    {
        /// <summary>
        /// Enables the widget only when the recent-file list holds something to delete. isEnable
        /// starts true and is cleared once a deletable entry is found, and the widget receives its
        /// negation, so a null or empty list leaves the widget disabled.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget != null)
            {
                bool bUseOtherAppRecentFileList = widget.Engine.FrameSite.UseOtherAppRecentFileList;
                // With UseOtherAppRecentFileList the full list is read; otherwise only the entries
                // recorded under this app's name are read.
                var listItems = bUseOtherAppRecentFileList ? widget.Engine.RecentManager.GetRecentFileListInfos() : widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName);
                bool isEnable = true;

                if (listItems != null && 0 < listItems.Count)
                {
                    bool bUseTempFileRecentFileList = widget.Engine.FrameSite.UseTempFileRecentFileList;
                    // With the temp-file option off, entries whose path is empty or lies under the
                    // system temp folder do not count, and one other entry is enough to enable the
                    // widget; with the option on, any entry enables it.
                    if (!bUseTempFileRecentFileList)
                    {
                        for (int i = 0; i < listItems.Count; ++i)
                        {
                            if (!string.IsNullOrEmpty(listItems[i].PathName) && !listItems[i].PathName.Contains(System.IO.Path.GetTempPath().ToString()))
                            {
                                isEnable = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isEnable = false;
                    }
                }

                widget.IsEnabled = !isEnable;
            }
        }
    }

    /// <summary>
    /// 문서 편집 비 활성화 업데이터
    /// </summary>
    internal class OpenToEditModeUpdater : HwordUpdater
    {
        /// <summary>
        /// Static, so the lookup result is shared by every instance and computed once per process;
        /// a false result is cached as well and never retried.
        /// </summary>
        static bool? isEnable = null;
        protected override bool OnIsEnabled()
        {
            if (isEnable == null)
            {
                isEnable = false;
                // Asks the shell for the executable registered to open ".hwdt" files; the widget
                // is enabled only when that path contains "hword.exe" in any letter case and the
                // file exists.
                var res = OfficeUtil.AssocQueryString(ASSOCF.INIT_NOREMAPCLSID, ASSOCSTR.EXECUTABLE, ".hwdt", "open");
                if (res.ToString().ToLower().IndexOf("hword.exe") != -1)
                {
                    if (System.IO.File.Exists(res.ToString()))
                    {
                        isEnable = true;
                    }
                }    
            }
            return isEnable == true;
        }
    }

    /// <summary>
    /// 업데이터의 가장 슈퍼 클래스.
    /// 내부 속성이나 Frame이 없거나 Write용 속성이 아닌경우는 Disable.
    /// </summary>
    internal class HwordUpdater : IUpdater
    {
        /// <summary>
        /// Set at the start of each Update from the widget's HwordCommand, or set to 0 when the
        /// widget has none. _OnUpdateButton, _OnUpdateCheck and OnIsChecked read it, so it is
        /// meaningful only during an Update call.
        /// </summary>
        protected int ActionID { get; set; }


        /// <summary>
        /// Widgets without an HwordCommand skip the flag filter and are refreshed for every flag.
        /// The no-document and not-enabled exits call OnVisible and ForcedUpdate, while the main
        /// path calls OnVisible and then OnUpdate instead.
        /// </summary>
        public void Update(Widget widget, int flag)
        {
            if (widget == null)
                return;

            HwordCommand command = null;

            if (widget.CommandRef is HwordCommand)
            {
                command = widget.CommandRef as HwordCommand;
                ActionID = command.ActionId;
                // PreUpdateUI fails when the update flag shares no bit with the command's
                // UpdateFlag; the widget is then left exactly as it was.
                if (!PreUpdateUI(widget, flag))
                {
                    return;
                }
            }
            else
            {
                ActionID = 0;
            }
             
            // Reset to enabled so that each later branch starts from a known state and only needs
            // to turn it off.
            widget.IsEnabled = true;

            HwordDocProxy doc = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document;
            if (doc == null)
            {
                //NoOpen
                if (command != null)
                {
                    // 0xDFFFFFFF clears 0x20000000 from the mask, so the test is effectively
                    // ActorFlagsEx & 0x40. With that bit set, the command stays usable without an
                    // open document.
                    if ((command.ActorFlagsEx & 0xDFFFFFFFu & 0x20000040u) != 0)
                        widget.IsEnabled = true;
                    else
                        widget.IsEnabled = false;
                }
                else
                {
                    widget.IsEnabled = false;
                }

                OnVisible(widget);
                ForcedUpdate(widget);

                return;
            }

            // Disabled widgets also lose their checked state or list selection, so they do not
            // keep showing a stale choice.
            if (!IsEnabled(command))
            {
                widget.IsEnabled = false;
                UnselectWidget(widget);

                OnVisible(widget);
                ForcedUpdate(widget);

                return;
            }

            // OnVisible runs before the Visibility test, so a subclass can hide the widget and
            // skip OnUpdate in the same pass.
            OnVisible(widget);
            // Content is refreshed only for a shown widget while the frame has an active view;
            // otherwise the widget is disabled and OnUpdate is not called.
            if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.IsActiveView() && widget.Visibility == Visibility.Show)
            {
                OnUpdate(widget, flag);
                
                // After OnUpdate, an enabled widget re-enables its parent and grandparent, so a
                // group disabled in an earlier pass does not keep blocking a usable child; only
                // these two levels are touched.
                if (widget.IsEnabled)
                {
                    if (widget.Parent != null)
                    {
                        if (!widget.Parent.IsEnabled)
                        {
                            widget.Parent.IsEnabled = true;
                        }
                        if (widget.Parent.Parent != null)
                        {
                            if (!widget.Parent.Parent.IsEnabled)
                            {
                                widget.Parent.Parent.IsEnabled = true;
                            }
                        }
                    }
                }
            }
            else
            {
                widget.IsEnabled = false;
            }
        }

        /// <summary>
        /// Command에 Flag에 따른 강제로 Updator를 실행함.
        /// * DocOpen, Short
        /// </summary>
        protected virtual void ForcedUpdate(Widget widget)
        {
        }

        /// <summary>
        /// Default refresh through the action manager for Button and Check widgets; widgets of
        /// other types keep whatever Update gave them.
        /// </summary>
        protected virtual void OnUpdate(Widget widget, int flag)
        {
            Button button = widget as Button;
            if (button != null)
            {
                _OnUpdateButton(button);
            }
            Check check = widget as Check;
            if (check != null)
            {
                _OnUpdateCheck(check);
            }
        }

        /// <summary>
        /// 의존성 체크를 제외하고 명령어가 항상 사용가능한지 체크
        /// </summary>
        /// <returns></returns>
        protected bool PreEnabled(HwordCommand command)
        {
            HwordMarkerProxy marker = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker;
            
            // With no command the checks are fixed: document protection, an expired license,
            // missing DRM edit authority or read-only mode each disable the widget. A null marker
            // or document simply skips the checks that need it.
            if (command == null)
            {
                if (marker != null && marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().IsDocumentProtectionState())
                {
                    return false;
                }

                if (HwordApp.Instance.EngineProxy.IsLicenseExpired())
                {
                    return false;
                }

                HwordDocProxy doc = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document;
                if (doc != null && !HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(doc.GetDRMAuthority()))
                {
                    return false;
                }

                if (doc != null && doc.GetReadOnlyMode())
                {
                    return false;
                }
                return true;
            }

            // For a command, each check is gated by a mask on ActorFlagsEx. Every mask includes
            // 0x20000000, so an equality test needs that bit as well as the low one. Document is
            // used here without a null test, relying on Update having returned already when no
            // document is open.
            if (marker.GetStatusManagerProxy().GetDocPropertiesSetHandlerProxy().IsDocumentProtectionState())
            {
                // Under document protection, only commands with all bits of 0x20000080 set stay
                // enabled, and no later check runs.
                if ((command.ActorFlagsEx & 0x20000080u) == 0x20000080u)
                    return true;

                return false;
            }

            // The expired-license check is skipped only when all bits of 0x20000020 are set.
            if ((command.ActorFlagsEx & 0x20000020u) != 0x20000020u)
            {
                if (HwordApp.Instance.EngineProxy.IsLicenseExpired())
                {
                    return false;
                }
            }

            // Commands with all bits of 0x20000008 set are disabled while the DisableOnlineService
            // option is on.
            if ((command.ActorFlagsEx & 0x20000008u) == 0x20000008u)
            {
                if (HwordApp.Framework.IsOption("DisableOnlineService"))
                {
                    return false;
                }
            }

            // Unless all bits of 0x20000004 are set, the command needs both DRM edit authority and
            // a document that is not read-only.
            if ((command.ActorFlagsEx & 0x20000004u) != 0x20000004u)
            {
                if (!HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetDRMAuthority()) ||
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetReadOnlyMode())
                {
                    return false;
                }
            }

            // The 0x20000100 and 0x20000200 masks each require edit authority but, unlike the
            // check above, ignore read-only mode.
            if ((command.ActorFlagsEx & 0x20000100u) == 0x20000100u)
            {
                if (!HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetDRMAuthority()))
                {
                    return false;
                }
            }
            
            if ((command.ActorFlagsEx & 0x20000200u) == 0x20000200u)
            {
                if (!HwordDefine.DRM.HWORDDOC_IS_EDIT_AUTHORITY(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document.GetDRMAuthority()))
                {
                    return false;
                }
            }

            // Commands with all bits of 0x20000400 set are disabled while the frame runs in OLE
            // server mode.
            if ((command.ActorFlagsEx & 0x20000400u) == 0x20000400u)
            {
                if (HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.IsOleServerMode())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first false: the engine's
        /// CheckActionEnable for positive action ids, then PreEnabled, then the OnIsEnabled hook,
        /// then the action manager. A command with no positive id, or with an id the action manager
        /// does not know, is enabled once the earlier checks pass.
        /// </summary>
        public virtual bool IsEnabled(HwordCommand command)
        {
            if (command != null && command.ActionId > 0)
            {
                if (HwordApp.Instance.EngineProxy.CheckActionEnable(command.ActionId) == false)
                {
                    return false;
                }
            }

            if (!PreEnabled(command))
                return false;

            if (!OnIsEnabled())
                return false;

            if (command != null)
            {
                int _actionID = command.ActionId;
                if (_actionID <= 0)
                    return true;

                if (HwordAppModule.HwordActionManager.GetInstance().IsExitsAction(_actionID) == false)
                    return true;
                
                return HwordAppModule.HwordActionManager.GetInstance().IsEnabledAction(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker, 
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                    HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document, _actionID);
            }

            return true;
        }

        /// <summary>
        /// Subclass hook consulted by IsEnabled and by the button and check fallback paths; the
        /// default allows everything.
        /// </summary>
        protected virtual bool OnIsEnabled()
        {
            return true;
        }

        /// <summary>
        /// Subclass hook that Update calls before it tests the widget's Visibility, on every path
        /// past the flag filter.
        /// </summary>
        protected virtual void OnVisible(Widget widget)
        {
        }

        /// <summary>
        /// When UpdateAction succeeds for a positive ActionID, its enabled and checked results are
        /// both applied. Otherwise only the enabled state is set, from OnIsEnabled, and the checked
        /// state is left unchanged.
        /// </summary>
        private void _OnUpdateButton(Button button)
        {
            bool isEnable = false;
            bool isCheck = false;
            if (ActionID > 0 && HwordAppModule.HwordActionManager.GetInstance().UpdateAction(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker,
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document, ActionID, out isEnable, out isCheck))
            {
                button.IsChecked = isCheck;
                button.IsEnabled = isEnable;
            }
            else
            {
                button.IsEnabled = OnIsEnabled();
            }
        }

        /// <summary>
        /// Same flow as _OnUpdateButton, applied to a Check widget.
        /// </summary>
        private void _OnUpdateCheck(Check checkButton)
        {
            bool isEnable = false;
            bool isCheck = checkButton.IsChecked.Value;
            if (ActionID > 0 && HwordAppModule.HwordActionManager.GetInstance().UpdateAction(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker,
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document, ActionID, out isEnable, out isCheck))
            {
                checkButton.IsChecked = isCheck;
                checkButton.IsEnabled = isEnable;
            }
            else
            {
                checkButton.IsEnabled = OnIsEnabled();
            }
        }

        /// <summary>
        /// A null widget or a command that is not an HwordCommand fails; passing sets the widget
        /// enabled before Update's own checks run.
        /// </summary>
        private bool PreUpdateUI(Widget widget, int flag)
        {
            if (widget == null)
                return false;

            HwordCommand command = widget.CommandRef as HwordCommand;
            if (command == null)
                return false;

            if (IsUpdaterRun(flag, command.UpdateFlag) == false)
                return false;

            bool IsEnable = true;
            widget.IsEnabled = IsEnable;

            return IsEnable;
        }

        /// <summary>
        /// Only a Button, whose check is cleared, and a List, whose SelectedIndex becomes -1, are
        /// reset; other widget types are left alone.
        /// </summary>
        private void UnselectWidget(Widget widget)
        {
            if (widget == null)
                return;

            Button button = widget as Button;
            if (button != null)
            {
                if (button.IsChecked == true)
                {
                    button.IsChecked = false;
                }
                return;
            }

            Talretec.Controls.Widgets.List list = widget as Talretec.Controls.Widgets.List;
            if (list != null)
            {
                list.SelectedIndex = -1;
                return;
            }

            return;
        }

        /// <summary>
        /// A flag of -1 runs every updater, including one whose checkFlag is 0. Otherwise any
        /// shared bit is enough: flag 0x3 runs checkFlag 0x2 but not 0x4.
        /// </summary>
        private bool IsUpdaterRun(int flag, int checkFlag)
        {
            if (flag == -1)
                return true;

            if ((flag & checkFlag) != 0)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Frame Updater
    /// 쓰기 기능이 제한된 상황에서 역활 수행을 해줌.
    /// </summary>
    internal class HwordFrameUpdater : HwordUpdater
    {
        /// <summary>
        /// Empty override: widgets using this updater get only their enabled state from Update,
        /// with no Button or Check refresh.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
        }

        /// <summary>
        /// Unlike the base version, a null command skips PreEnabled entirely, PreEnabled runs
        /// before the engine's CheckActionEnable, and the action manager's IsEnabledAction is never
        /// asked.
        /// </summary>
        public override bool IsEnabled(HwordCommand command)
        {
            if (command != null)
            {
                if (!PreEnabled(command))
                    return false;

                if (command.ActionId > 0)
                {
                    if (HwordApp.Instance.EngineProxy.CheckActionEnable(command.ActionId) == false)
                    {
                        return false;
                    }
                }
            }

            if (!OnIsEnabled())
                return false;

            return true;
        }
    }

    /// <summary>
    /// 체크상태를 가질 수 있는 위젯들에 대해서 체크상태를 변경해주는 업데이터
    /// </summary>
    internal class HwordCheckableUpdater : HwordUpdater
    {
        /// <summary>
        /// Only ITalretecCheckable widgets are touched: their checked state is replaced by
        /// OnIsChecked, and their enablement stays as Update set it.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            ITalretecCheckable checkableWidget = widget as ITalretecCheckable;
            if (checkableWidget == null)
                return;

            checkableWidget.IsChecked = OnIsChecked();
        }

        /// <summary>
        /// With no action id the widget reads as unchecked; otherwise the checked output of
        /// UpdateAction is returned without looking at that call's return value.
        /// </summary>
        protected virtual bool OnIsChecked()
        {
            if (ActionID == 0)
                return false;

            bool isEnable = false;
            bool isCheck = false;
            HwordAppModule.HwordActionManager.GetInstance().UpdateAction(HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Marker,
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ActiveView.GetViewProxy(),
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document, ActionID, out isEnable, out isCheck);

            return isCheck;
        }
    }

    /// <summary>
    /// 체크상태를 가질 수 있는 위젯들에 대해서 체크상태를 변경해주는 업데이터
    /// </summary>
    internal class HwordWorkspaceCheckedUpdater : HwordCheckableUpdater
    {
        /// <summary>
        /// Set by subclasses to name the workspace panel whose visibility drives the checked state.
        /// </summary>
        protected string WorkspaceId { get; set; }

        /// <summary>
        /// Checked only when the active frame window exists, a WorkspaceItem with WorkspaceId is
        /// found, and its VisibilityStatus is Show; ActionID plays no part here.
        /// </summary>
        protected override bool OnIsChecked()
        {
            FrameWindow frame = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameWindow;
            if(frame == null)
                return false;

            WorkspaceItem workspaceItem = frame.WorkspaceManager.Find(WorkspaceId, false) as WorkspaceItem;
            if (workspaceItem == null)
                return false;

            if (workspaceItem.VisibilityStatus != Visibility.Show)
                return false;

            return true;
        }
    }

    /// <summary>
    /// 온라인 서비스 비활성화 옵션에 따라 숨겨지는 UI
    /// </summary>
    internal class CollapseDisableOnlineServiceUpdater : HwordIsVisibleUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            // Hidden when the DisableOnlineService option's value equals the DISABLE mode.
            if (HwordApp.Framework.GetOption("DisableOnlineService") == (int)HwordDefine.OnlineServiceMode.DISABLE)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 폼에 따라 숨겨지는 UI
    /// </summary>
    internal class CollapseTFOfficeUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        /// <summary>
        /// Replaces the inherited test rather than adding to it, so only the TFOffice option
        /// decides visibility here.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (HwordApp.Framework.IsOption("TFOffice") == true)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 폼에 따라 숨겨지는 UI
    /// </summary>
    internal class CollapseDisableOnlineAndTFOfficeUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            // Hidden only when both TFOffice and DisableOnlineService are set, both read through
            // IsOption rather than the base class's GetOption comparison; either option alone
            // keeps the widget visible.
            if (HwordApp.Framework.IsOption("TFOffice") == true
                && HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 폼에 따라 숨겨지는 UI
    /// </summary>
    internal class CollapseDisableOnlineOrTFOfficeUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            // Hidden when either option is set.
            if (HwordApp.Framework.IsOption("TFOffice") == true
                || HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// 폼에 따라 숨겨지는 UI
    /// </summary>
    internal class CollapseDisableOnlineOrUsesPaidTransUpdater : CollapseDisableOnlineServiceUpdater, IOptionalVisibility
    {
        public override bool IsVisible(Widget widget)
        {
            // Hidden when either DisableUsesPaidTrans or DisableOnlineService is set; the TFOffice
            // option is not consulted.
            if (HwordApp.Framework.IsOption("DisableUsesPaidTrans") == true
                || HwordApp.Framework.IsOption("DisableOnlineService"))
            {
                return false;
            }
            return true;
        }
    }
}
