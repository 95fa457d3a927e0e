/*
 * Enabled and visible state of the file-menu commands. HclFileUpdater disables a command when its
 * base check fails or when a framework exists and reports OLE server mode. Most classes here are
 * empty subclasses that inherit only that rule. Others build on HclTFOHideUpdater and add the same
 * OLE server test, or hide themselves through framework options such as "TFOffice",
 * "EnableBugBoard" and "DisableOnlineService". The recent-file cleanup command reads the engine's
 * recent-file list and is enabled only when the list holds an entry that is not temporary. The
 * print-area button defers to the current frame's action check.
 */
using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Panels;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

using Talretec.Foundation;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

using Hcl.Define;


namespace Hcl.Updater.File
{
    using View = Talretec.Controls.Views.View;
	// 파일메뉴.
	class HclFileUpdater : HclUpdater
	{
		/// <summary>
		/// The base check runs first, so any condition it enforces also applies here. With no
		/// framework, only the base result counts. Every empty subclass of this class gets exactly
		/// this rule.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled())
				return false;

			if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
				return false;
			else
				return true;
		}
	}

	//새 문서
	class NewUpdater : HclFileUpdater { }
	/// <summary>
	/// Adds nothing to HclFileUpdater, so its enabled state follows the base rule and the OLE
	/// server mode test. The other empty classes in this file behave the same way.
	/// </summary>
	class HWPTypeDocumentUpdater : HclFileUpdater { }
	class MelvaNorTypeDocumentUpdater : HclFileUpdater { }
	class HWordTypeDocumentUpdater : HclFileUpdater { }
	//저장
	class SaveUpdater : HclFileUpdater { }
	//다른 이름으로 저장
	class SaveAsDlgUpdater : HclFileUpdater { }
	//PDF로 저장
	class SaveAsPDFDlgUpdater : HclFileUpdater { }
	//템플릿 불러오기
	class TemplateDlgUpdater : HclFileUpdater { }
	//열기
	class OpenDlgUpdater : HclFileUpdater { }
	//PDF 문서를 별표 문서로 변환
	class ConvertPDFToOfficeDlgUpdater : HclFileUpdater { }

	//그림을 문서로 변환
	class ConvertPictureToOfficeDlgUpdater : HclUpdater, IOptionalVisibility
	{
		/// <summary>
		/// Returns false only when the framework option "TFOffice" is set. This class derives from
		/// HclUpdater, not HclFileUpdater, so the OLE server mode test is not applied here.
		/// </summary>
		public bool IsVisible(Widget widget)
		{
			if (true == widget.Engine.Framework.IsOption("TFOffice"))
				return false;
			return true;
		}

		/// <summary>
		/// Writes the state on both paths, Collapse when hidden and Show otherwise, so a widget
		/// collapsed on an earlier call is shown again once the option is cleared.
		/// </summary>
		protected override void OnVisible(Widget widget)
		{
			if (!IsVisible(widget))
			{
				widget.Visibility = AttrType.Visibility.Collapse;
				return;
			}
			widget.Visibility = AttrType.Visibility.Show;
		}
	}

	//문서정보
	class DocInfoDlgUpdater : HclFileUpdater { }
	class CloseDocumentUpdater : HclFileUpdater { }
	//문서 암호 설정
	class DocPasswordDlgUpdater : HclFileUpdater
	{
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled())
				return false;

			if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
				return false;
			else
				return true;
		}
	}
	//CCL정보 입력
	class InsertCCLDlgUpdater : HclTFOHideUpdater
	{
		/// <summary>
		/// The base here is HclTFOHideUpdater. The command is enabled only when that base allows it
		/// and the framework is absent or not in OLE server mode.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled())
				return false;

			if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
				return false;
			else
				return true;
		}
	}
	//KOGL 정보 입력
	class InsertKOGLDlgUpdater : HclTFOHideUpdater
	{
		/// <summary>
		/// Same rule as InsertCCLDlgUpdater: the HclTFOHideUpdater check first, then the OLE server
		/// mode test.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			if (!base.OnIsEnabled())
				return false;

			if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
				return false;
			else
				return true;
		}
	}
	//편집용지정보
	class PageSetupDlgUpdater : HclFileUpdater { }
	//e메일
	class SendMailFileDlgUpdater : HclFileUpdater { }
	//인터넷 보내기
	class SendBrowserDlgUpdater : HclFileUpdater { }
	//문서 보안
	class DocSecurityDlgUpdater : HclFileUpdater { }
	//사전등록정보
	class LanguageDlgUpdater : HclFileUpdater
	{
		/// <summary>
		/// The base visibility step runs first. The enabled state then comes only from
		/// CheckTFOHide(widget, false): true enables the widget, false disables it.
		/// </summary>
		protected override void OnVisible(Widget widget)
		{
			base.OnVisible(widget);

			if (HclUpdater.CheckTFOHide(widget, false) == true)
			{
				widget.IsEnabled = true;
			}
			else
			{
				widget.IsEnabled = false;
			}
		}
	}
	//나가기
	class ExitUpdater : HclUpdater { }
	//최근파일
	class RecentFileUpdater : HclFileUpdater { }
	//최근 파일 목록 정리
	class DeleteNonFileUpdater : HclFileUpdater
	{
		/// <summary>
		/// Enables the cleanup command only when the recent-file list has something worth removing.
		/// What counts depends on the FrameSite flags UseOtherAppRecentFileList and
		/// UseTempFileRecentFileList.
		/// </summary>
		protected override void OnUpdate(Widget widget, int flag)
		{
			if (null == widget)
			{
				return;
			}

			List<RecentFileData> recentFileList;

			// With UseOtherAppRecentFileList the app-name argument is null. Otherwise the list is
			// requested for PathManager.AppName.
			if (widget.Engine.FrameSite.UseOtherAppRecentFileList)
				recentFileList = widget.Engine.RecentManager.GetRecentFileListInfos(null, null);
			else
				recentFileList = widget.Engine.RecentManager.GetRecentFileListInfos(widget.Engine.PathManager.AppName, null);

			// tempFile means nothing usable was found. It starts true, so a null or empty list
			// leaves the widget disabled.
			bool tempFile = true;

			if (null != recentFileList && recentFileList.Count > 0)
			{
				if (widget.Engine.FrameSite.UseTempFileRecentFileList == false)
				{
					// 리스트의 항목중에서 Temp가 포함되지 않은 목록경로가 하나라도 있으면 Enable
					for (int i = 0; i < recentFileList.Count; ++i)
					{
						// Entries with an empty path are skipped. A path counts as temporary when
						// it contains the system temp folder path as a case-sensitive substring.
						// Example: if every entry lies under the temp folder, tempFile stays true
						// and the widget is disabled. One entry elsewhere sets it false and ends
						// the loop.
						if (false == string.IsNullOrEmpty(recentFileList[i].PathName) &&
							false == recentFileList[i].PathName.Contains(System.IO.Path.GetTempPath().ToString()))
						{
							tempFile = false;
							break;
						}
					}
				}
				else
				{
					// 임시파일 경로도 표시하기 때문에 리스트에 항목이 있으면 Enable
					tempFile = false;
				}

			}

			(widget as View).IsEnabled = !tempFile;
		}
	}
	//인쇄영역
	class PrintAreaButtonUpdater : HclUpdater
	{
		/// <summary>
		/// Needs a current frame, and it returns false in OLE server mode. Unlike HclFileUpdater,
		/// it does not call base.OnIsEnabled.
		/// </summary>
		protected override bool OnIsEnabled()
		{
			HclFrame Frame = HclApp.Instance.Current;
			if (null == Frame) return false;

            if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
                return false;

			// The final answer is the frame's IsEnabledAction for CMD_CAN_SET_PRINT_AREA, passed
			// as an int.
			return Frame.IsEnabledAction((int)GeneralCommandNS.eCOMMAND_UIHELPER.CMD_CAN_SET_PRINT_AREA);
		}
	}
	//인쇄영역 설정
	class SetPrintAreaUpdater : HclFileUpdater { }
	//인쇄영역 설정 지우기
	class ClearPrintAreaUpdater : HclFileUpdater { }
	//인쇄영역에 추가
	class AddPrintAreaUpdater : HclFileUpdater { }
	//미리보기
	class PreviewUpdater : HclFileUpdater { }
    //인쇄
    class PrintDlgUpdater : HclFileUpdater { }

    //점자문서로 변환
    class ConvertBrailleButtonUpdater : HclTFOHideUpdater
    {
        /// <summary>
        /// Enabled only when the HclTFOHideUpdater check passes and the framework is absent or not
        /// in OLE server mode.
        /// </summary>
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }

    }
    //점자문서로 변환-자동코드 변경
    class ConvertBrailleCodeUpdater : HclFileUpdater { }
    //점자문서로 변환-선택된 글상자만 변환
    class ConvertBrailleSelectedUpdater : HclFileUpdater { }
    //점자 문서 변환 설정
    class ConvertBrailleSettingDlgUpdater : HclFileUpdater { }
    //머리말/꼬리말
    class HeaderFooterDlgUpdater : HclFileUpdater { }
    //이 문서용 용지 설정
    class SetupPaperDlgUpdater : HclFileUpdater { }
    //다른 용지 크기
    class OtherPaperSizeDlgUpdater : HclFileUpdater { }

    //인쇄제목
    class PrintTitleDlgUpdater : HclFileUpdater { }
    //버그 게시판
    class BugBoardUpdater : HclFileUpdater
    {
        /// <summary>
        /// Only visibility is set here: Show when the "EnableBugBoard" option is set, Collapse
        /// otherwise. The widget's enabled state is left to other code.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (widget.Engine.Framework.IsOption("EnableBugBoard"))
            {
                widget.Visibility = AttrType.Visibility.Show;
            }
            else
            {
                widget.Visibility = AttrType.Visibility.Collapse;
            }
        }
    }

    // 질문하기(Q&A) Web 페이지
    class WebQnADlgUpdater : HclTFOHideUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }
        /// <summary>
        /// Visible only when the base allows it and the "DisableOnlineService" option is not set.
        /// OfficeHoneyPotUpdater and UserFeedbackDlgUpdater below use the same visibility and
        /// enable rules.
        /// </summary>
        public override bool IsVisible(Widget widget)
        {
            if (!base.IsVisible(widget))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }

    // 오피스허니팟
    class OfficeHoneyPotUpdater : HclTFOHideUpdater
    {
        public override bool IsVisible(Widget widget)
        {
            if (!base.IsVisible(widget))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }

        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }
    }

    // 피드백하기 Dlg
    class UserFeedbackDlgUpdater : HclTFOHideUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (!base.OnIsEnabled())
                return false;

            if (null != HclApp.Framework && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }

        public override bool IsVisible(Widget widget)
        {
            if (!base.IsVisible(widget))
                return false;

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
                return false;

            return true;
        }
    }
}
