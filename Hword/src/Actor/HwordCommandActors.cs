/*
 * Actors for opening and closing documents in the active viewer frame. OpenDlgActor shows the
 * file-open dialog. It starts in the folder of the active document when that file still exists on
 * disk. It opens each chosen file in the active frame using the engine's current open type, and
 * adds read-only when the dialog's read-only option was checked. OpenButtonActor inherits that
 * behaviour unchanged. CloseDocumentActor queues the close on the WPF dispatcher and reports
 * success at once.
 */
using Talretec.Controls;
using BrineVo;
using Hword.Dlg;
using System;
using System.Windows;
using HwordAppModule;
using HwordDefine;

namespace Hword.Actor
{
	#region Actor

	class OpenDlgActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			HwordDocProxy activeDoc = HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.Document;

			string initialPath = string.Empty;
			// An unsaved document or a path that no longer exists leaves initialPath empty, so the
			// dialog chooses its own starting folder.
			if (activeDoc != null && activeDoc.GetFilePath().Length > 0)
			{
				if (System.IO.File.Exists(activeDoc.GetFilePath()))
					initialPath = System.IO.Path.GetDirectoryName(activeDoc.GetFilePath());
			}
			HwordFileDialogManager.HwordFileDialogInfo result = null;
			bool bResult = false;

			if (HwordFileDialogManager.Instance.OnPopupDialog(HwordFileDialogManager.Type.FileOpen, initialPath, "", out result, HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.GetWindowHandle()))
			{
				if (result != null)
				{
					foreach (string filepath in result.FileNames)
					{
						// 기본 옵션 : 문서 열기
						int openType = (int)OpenType.DOCUMENT;

						// 문서 열기 타입 가져오기 (문서/도움말/서식파일)
						HwordApp.Instance.EngineSiteProxy.GetProperty((int)(EngineProxyDefine.Property.OpenType), ref openType);

						// 문서 열기 모드 (문서열기/읽기전용열기/사본열기)
						OpenAttr openAttr = OpenAttr.DOCUMENT_OPEN;
						if (result.ReadOnlyChecked)
							openAttr |= OpenAttr.READ_ONLY;

						HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.OpenDocument(filepath, (OpenType)openType, openAttr, false);
					}
				}

				// A confirmed dialog counts as success even when result is null; only a cancelled
				// dialog refreshes the status string.
				bResult = true;

			}
			if (!bResult)
				HwordApp.Framework.Update((int)HwordAppModule.UpdateType.UpdateStatusString);

			return bResult;
		}
	}

	class OpenButtonActor : OpenDlgActor
	{

	}	
	class CloseDocumentActor : HwordFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			// BeginInvoke defers the close until after OnRun has returned, so the actor returns
			// true before the document is actually closed.
			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{
				HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.CloseDocument();
			}));


			return true;
		}
	}

	#endregion
}
