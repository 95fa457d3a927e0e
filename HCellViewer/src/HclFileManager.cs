/*
 * Routes document-open requests from the open dialog, shell arguments, templates, drag and drop
 * and print commands into one core OpenDocument overload. That overload picks or creates a frame,
 * rejects or refocuses duplicates, ends cell editing and hands the path to the frame's proxy.
 * Opens requested while a preview frame runs a script, or before the target frame's layout has
 * loaded, go into two lists instead, and DelayOpenDocument replays them later. A single lazily
 * created instance owns those lists. The same class also builds window captions and derives copy
 * file names for read-only documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using HclAppModule;
using Hcl.Define;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Office.UI.Manager;
using Talretec.Office.Util;


namespace Hcl
{
	internal class HclFileManager
	{
		/// <summary>
		/// Created on the first read of Instance and reused afterwards, so both delay queues live
		/// as long as the process.
		/// </summary>
		private static HclFileManager s_Instance;
		/// <summary>
		/// Passed as the arg of OpenDocument by OpenDocumentByDrop; OpenDocumentFromEngineAsync
		/// pumps the dispatcher when it sees this value.
		/// </summary>
		private const string FILEARG_KEY_DROPFILE = "dropFile";
		/// <summary>
		/// Passed as arg for shell opens; with it an already-open path returns true without a
		/// warning, and a reused visible frame shows its status progress bar.
		/// </summary>
		private const string FILEARG_KEY_SHELLOPEN = "shellopen";

		/// <summary>
		/// Opens requested while a preview frame runs a script; entries are stored with opentype 2,
		/// so the replay opens each one in a new frame.
		/// </summary>
		List<DelayOpenFiles> listDelayOpenFiles = new List<DelayOpenFiles>();
		/// <summary>
		/// Opens requested before the frame's normal layout is loaded; the first entry gets
		/// opentype 0 and later ones 2, so only the first reuses the current frame.
		/// </summary>
		List<DelayOpenFiles> listFrameLoadFiles = new List<DelayOpenFiles>();

		struct DelayOpenFiles
		{
			public string path;
			public uint opentype;
			public uint openattr;
		}

		public static HclFileManager Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new HclFileManager();
				}
				return s_Instance;
			}
		}

		private HclFileManager()
		{ }
		/// <summary>
		/// Only NEW always creates a frame, and NEW_BY_NO_ACTIVE creates one only when the current
		/// document is not empty; other modes reuse the current frame. The result is false only
		/// when no frame is available; if frame.NewDocument returns nonzero, the frame is closed
		/// but true is still returned.
		/// </summary>
		public bool NewDocument(HclDef.FrameMode mode, bool IsOpenFromOtherInstance = false)
		{
			HclFrame next = HclApp.Instance.Current;
			if (mode == HclDef.FrameMode.NEW)
			{
				next = HclApp.Instance.CreateFrame();
			}
			if (mode == HclDef.FrameMode.NEW_BY_NO_ACTIVE && next != null && next.DocProxy != null
				&& !next.DocProxy.CheckDocumentEmpty())
			{
				next = HclApp.Instance.CreateFrame();
			}
			if (next == null)
				return false;

			int nResultNewDoc = next.NewDocument(IsOpenFromOtherInstance);
			if (nResultNewDoc == 0)
			{
				// The update lock covers the launcher display and the caption update and is
				// released before the frame is shown.
				next.FrameWindow.IsUpdateLock = true;
				bool wasShowingLauncher = false;
				if (!HclApp.Instance.IsViewer())
				{
					// The launcher appears only outside viewer mode, for NEW_BY_LAUNCHER, and only
					// while the user has not chosen not to show it again.
					if (mode == HclDef.FrameMode.NEW_BY_LAUNCHER && HclApp.RecentManager.GetLauncherDontShowAgain(HclApp.PathManager.AppName) == false)
					{
						wasShowingLauncher = true;

						HclAppMain.UpdateSplashProgress(100);        // 75 + 25

						next.FrameWindow.Launcher.Show(null, true);
					}
				}

				next.UpdateCaption();

				next.FrameWindow.IsUpdateLock = false;

				if (mode != HclDef.FrameMode.NEW_BY_NO_SHOW)
				{
					next.ShowFrame(true);
				}
				else
				{
					next.ShowFrame(false);
				}
				// The launcher is refreshed only after ShowFrame, and only if it was opened above
				// and the frame still has a window.
				if (wasShowingLauncher && next.FrameWindow != null)
				{
					next.FrameWindow.Launcher.Update();
				}
			}
			else {
				next.CloseFrame();
			}

			if (next.FrameWindow != null)
				HclApp.Framework.Update();

			return true;
		}
		/// <summary>
		/// 딜레이 해야 하는 파일 오픈을 실행한다. </summary>
		/// <returns>정상적으로 호출 되었는지</returns>
		public bool DelayOpenDocument()
		{
			bool bRet = true;
			// The script-delay queue is drained before the frame-load queue. Each entry is removed
			// before it is opened, so a failed open is not retried. Every entry is still
			// attempted, and the result turns false if any one of them fails.
			while (this.listDelayOpenFiles.Count > 0)
			{
				DelayOpenFiles files = this.listDelayOpenFiles[0];
				this.listDelayOpenFiles.RemoveAt(0);
				if (OpenDocument(HclApp.Instance.Current, files.path, files.opentype, files.openattr)
						== false)
				{
					bRet = false;
				}
			}
			this.listDelayOpenFiles.Clear();

			// Frame Load 완료후 처리 해야 하는 Open 처리를 한다.
			while (this.listFrameLoadFiles.Count > 0)
			{
				DelayOpenFiles files = this.listFrameLoadFiles[0];
				this.listFrameLoadFiles.RemoveAt(0);
				if (OpenDocument(HclApp.Instance.Current, files.path, files.opentype, files.openattr)
						== false)
				{
					bRet = false;
				}
			}
			this.listFrameLoadFiles.Clear();

			return bRet;
		}

		/// <summary>
		/// 파일열기 대화상자를 보여주고 파일을 연다.</summary>
		/// <param name="frame">HclFrame</param>
		/// <param name="openattr">OPENFILE_ATTR</param>
		/// <param name="isRecentFile">최근파일 리스트를 통해 온것인지</param>
		/// <returns>성공여부</returns>
		public bool OpenDocument(HclFrame frame = null, uint openattr = 0, bool isRecentFile = false) // 열기
		{
			if (frame == null)
				frame = HclApp.Instance.Current;

			HclMarker marker = frame.FrameProxy.GetMarker();
			IntPtr parent = frame.FrameWindow.GetWindowHandle(true);

			HclFileDialogManager.HclFileDialogInfo fileDlgInfo = null;
			HclFileDialogManager.Type type = HclFileDialogManager.Type.OPEN;
			if (isRecentFile)
				type = HclFileDialogManager.Type.OPEN_RECENT;
			// A false return means the dialog was dismissed; a confirmed dialog with null info is
			// also treated as failure.
			if (HclFileDialogManager.Instance.OnPopupDialog(ref fileDlgInfo, marker, parent, type))
			{
				if (fileDlgInfo == null)
				{
					return false;
				}

				// 0x40 is the same bit the readOnly overload sets, and the copy-open option adds
				// 0x400; bits already in openattr are kept.
				if (fileDlgInfo.ReadOnlyChecked)
					openattr |= 0x40u;
				if (fileDlgInfo.CopyOpenChecked)
					openattr |= 0x400u;

				uint opentype = 1u;

				bool success = false;
				// Each selected file is opened on its own with opentype 1, so one file failing
				// does not stop the rest.
				foreach (string path in fileDlgInfo.FileNames)
				{
					if (this.OpenDocument(frame, path, opentype, openattr))
						success = true;
				}

				// In viewer mode the result is true only if at least one file opened; otherwise a
				// confirmed dialog returns true even if every open failed.
				if (HclApp.Instance.IsViewer())
				{
					if (success == false)
						return false;
					else
						return true;
				}
				else
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// 읽기 전용으로 문서를 연다.</summary>
		/// <param name="frame">HclFrame</param>
		/// <param name="path">파일이 포함된 경로</param>
		/// <returns>성공여부</returns>
		public bool OpenDocument(HclFrame frame, string path, bool readOnly)
		{
			// Uses the same opentype 1 as the dialog path, so only the read-only bit differs.
			uint opentype = 1u;
			uint openattr = readOnly ? 0x40u : 0u;
			return this.OpenDocument(frame, path, opentype, openattr);
		}
		/// <summary>
		/// 파일을 오픈한다.
		/// 뷰어는 조작이 별도로 사용되기 때문에 Openargs가 $shellopen일 경우 예외처리</summary>
		/// <param name="frame">HclFrame</param>
		/// <param name="path">파일이 포함된 경로</param>
		/// <param name="opentype">열기 방식</param>
		/// <param name="openattr">OPENFILE_ATTR</param>
		/// <param name="arg">console argument parameters</param>
		/// <returns>성공여부</returns>
		public bool OpenDocument(HclFrame frame, string path, uint opentype, uint openattr, string arg = null)
		{
			// OfficeUtil.OpenOfficeFile gets the first chance at the path; if it handles the file,
			// no frame is touched.
			if (OfficeUtil.OpenOfficeFile(HclApp.ControlEngine, path, 2, true, false, "") == true)
			{
				return true;
			}

			if (frame == null)
			{
				if (HclApp.Instance.Current != null)
					frame = HclApp.Instance.Current;
				else
					frame = HclApp.Instance.CreateFrame();
			}

			// While a preview frame runs a script, the open is deferred instead of run. A path
			// already queued is not added twice, and the caller sees true.
			if (frame != null && frame.IsPreview() && frame.DocProxy != null && frame.DocProxy.IsScriptRunning())
			{
				if (this.listDelayOpenFiles.Any(x => x.path == path) == false)
				{
					DelayOpenFiles files = new DelayOpenFiles();
					files.path = path;
					files.opentype = 2u;
					files.openattr = openattr;
					this.listDelayOpenFiles.Add(files);
				}
				return true;
			}

			// If the frame is in cell edit mode and editing cannot be ended, the open is refused
			// with a warning and focus goes back to the editing view.
			if (frame != null && frame.DocProxy != null && frame.DocProxy.IsEditingMode()
				&& frame.DocProxy.EndEditMode(true, false, false) == false)
			{
				string strMessage = HclDlgApp.ControlEngine.StringManager.GetFormatString("SSERROR_FILE_OPEN_DENIED_WHILE_EDITING", Talretec.Controls.ContainerType.MessageBox);
				HclDlgApp.ControlEngine.Framework.WarningMessage(strMessage);
				frame.FrameWindow.FocusEditingView();
				return false;
			}

			// Only the current frame is checked for the path. With bit 0x800 or the shellopen arg,
			// a duplicate counts as success without a message; otherwise a warning is shown and
			// false returned.
			if (CheckDocIsOpenedOrActive(path))
			{
				if (((openattr & 0x800u) != 0x800u)
						&& arg != HclFileManager.FILEARG_KEY_SHELLOPEN)
				{
					Talretec.Controls.MessageBox.Show(HclApp.ControlEngine,
						HclApp.StringManager.GetString("IDS_ALREADY_OPEN_FILENAME", true),
						HclApp.ControlEngine.StringManager.AppName,
						Talretec.Controls.MessageBox.ButtonStyle.Ok,
						Talretec.Controls.MessageBox.IconStyle.Warning);

					if (frame.LayoutManager.GetActiveLayoutType() == HclDef.FrameLayout.NORMAL)
					{
						frame.LayoutManager.HclNormalLayout.SheetTabView.FocusOnLoaded = false;
					}
					return false;
				}
				return true;
			}
			// Held unset until the target layout reports Loaded, or set at once where there is
			// nothing to wait for; each branch below sets it before it calls WaitOne.
			ManualResetEvent openDocAvailableEvent = new ManualResetEvent(false);
			//-- 현재 주력되는 Frame 또는 별도의 신규 Frame을 사용한다. ---------------------------------
			if (frame != null)
			{
				if (frame.FrameWindow.Launcher != null)
				{
					frame.FrameWindow.Launcher.Close();
				}

				// Opentype 2 always forces a new frame. Otherwise, a frame that already holds a
				// document is reused only if that document is empty or the path is a supported
				// image type, and a frame with no document first gets a blank one. Example:
				// opentype 1, a non-empty sheet, a non-image path gives bUseCurFrame false and a
				// new frame.
				bool bUseCurFrame = true;
				if (opentype == 2u)
					bUseCurFrame = false;
				else
				{
					if (frame.IsAttachDocument() == true)
						bUseCurFrame = frame.DocProxy.CheckDocumentEmpty() || frame.DocProxy.IsSupportImageType(path);
					else
						frame.NewDocument(false);
				}

				// ---------------------------------------------------------------
				// open 할 Frame이 빈 문서인 경우 ( "새 표" 또는 "최근 항목"을 통해서 파일 open)
				if (bUseCurFrame == true)
				{
					HclAppModule.HclEngineProxy proxy = HclAppModule.HclEngineProxy.GetInstance();
					// A visible app shows the frame and restores it from minimized; a hidden app
					// shows it inactive and releases the event, because no Loaded wait follows.
					if (proxy.IsAppVisible() == true)
					{
						frame.ShowFrame(true);   // WPF ShowAt이 지원안됨요

						if (arg != null && arg.CompareTo(HclFileManager.FILEARG_KEY_SHELLOPEN) == 0)
							frame.EnableStatusProgressBar(true);
						if (frame.FrameWindow.WindowState == System.Windows.WindowState.Minimized)
							frame.FrameWindow.WindowState = System.Windows.WindowState.Normal;

					}
					else
					{
						frame.ShowFrame(false);
						openDocAvailableEvent.Set();
					}

					// If the layout is not loaded yet, the path is queued once and true is
					// returned. Example: three shell paths arriving before load are queued with
					// opentypes 0, 2 and 2, so on replay the first fills the current frame and the
					// other two each get a new frame.
					if (frame.LayoutManager.HclNormalLayout != null && frame.LayoutManager.HclNormalLayout.IsLoaded == false)
					{
						// Frame Load 완료후 호출
						if (listFrameLoadFiles.Any(x => x.path == path) == false)
						{
							DelayOpenFiles files = new DelayOpenFiles();
							files.path = path;
							files.opentype = (uint)(listFrameLoadFiles.Count == 0 ? 0 : 2);
							files.openattr = openattr;
							this.listFrameLoadFiles.Add(files);
						}
						return true;
					}

					bool bRet = false;
					if (frame != null &&
						frame.LayoutManager != null &&
						frame.LayoutManager.HclNormalLayout != null &&
						frame.LayoutManager.HclNormalLayout.SheetTabView != null)
					{
						if (frame.LayoutManager.HclNormalLayout.IsLoaded == true)
						{
							openDocAvailableEvent.Set();
						}
						else
						{
							frame.LayoutManager.HclNormalLayout.Loaded += (s, e) => openDocAvailableEvent.Set();
						}

						// The open runs before WaitOne, so the engine call happens before the wait
						// for Loaded.
						bRet = OpenDocumentFromEngineAsync(path, opentype, openattr, arg, frame);
					}
					else
					{
						openDocAvailableEvent.Set();
					}
					// If the SheetTabView guard above failed, the event is already set; otherwise
					// this waits on Loaded.
					openDocAvailableEvent.WaitOne();
					return bRet;
				}
			}

			// ---------------------------------------------------------------
			// open 할 Frame이 새로 생성해야하는 경우. 
			var newFrame = HclApp.Instance.CreateFrame();

			bool bRet2 = false;

			if (newFrame != null)
			{
				newFrame.NewDocument(false);
				// When bit 0x1000 is clear, the new window copies the maximized state of the
				// source frame and is shown. When it is set, the window is shown minimized without
				// activation and then given the source frame's window state.
				if ((openattr & 0x1000u) == 0)
				{
					// 현재 최대화 되있는지 보고 Normalize 지정
					if (frame != null && frame.FrameWindow.GetWindowState() == WindowState.Maximized)
						newFrame.FrameWindow.Maximize();
					else
						newFrame.FrameWindow.Normalize();
					newFrame.ShowFrame(true); // WPF ShowAt이 지원안됨요
				}
				else
				{
					WindowState eCurrentFrameState = frame.FrameWindow.WindowState;
					newFrame.FrameWindow.WindowState = WindowState.Minimized;
					newFrame.FrameWindow.Show();
					newFrame.ShowFrame(false);
					newFrame.FrameWindow.WindowState = eCurrentFrameState;
				}


				if (newFrame != null &&
					newFrame.LayoutManager != null &&
					newFrame.LayoutManager.HclNormalLayout != null &&
					newFrame.LayoutManager.HclNormalLayout.SheetTabView != null)
				{
					if (newFrame.LayoutManager.HclNormalLayout.IsLoaded == true)
					{
						openDocAvailableEvent.Set();
					}
					else
					{
						newFrame.LayoutManager.HclNormalLayout.Loaded += (s, e) => openDocAvailableEvent.Set();
					}

					// Always passes opentype 0, whatever the caller asked for.
					bRet2 = OpenDocumentFromEngineAsync(path, 0u, openattr, arg, newFrame);
				}

				// On failure the blank document is marked invalid before its frame is closed, and
				// the event is set so that WaitOne returns.
				if (bRet2 == false)
				{
					newFrame.DocProxy.SetValid(false);
					newFrame.CloseFrame(); // 생성했던 새 창 닫기..
					openDocAvailableEvent.Set();
				}
				openDocAvailableEvent.WaitOne();
			}

			return bRet2;
		}
		private static bool OpenDocumentFromEngineAsync(string path, uint opentype,
			uint openattr, string arg, HclFrame frame)
		{
			// Invoking an empty action at Input priority first runs the pending dispatcher work of
			// higher priority, such as Loaded and rendering. This lets the window appear before
			// the synchronous engine open, for unloaded views and for drops.
			if (frame.FrameWindow.IsViewLoaded == false || arg == HclFileManager.FILEARG_KEY_DROPFILE)
			{
				// 메시지 큐를 돌려서 화면이 표시되게 한다.
				frame.FrameWindow.Dispatcher.Invoke(DispatcherPriority.Input,
						new System.Action(() => { }));
			}

			bool bRet = false;
			// Caption, layout, tab scroll and activation are refreshed only after a successful
			// open; on failure the frame is left as it was.
			if (frame.FrameProxy.OpenDocument(path, opentype, openattr, arg))
			{
				frame.UpdateCaption();
				frame.UpdateLayout(-1);
				frame.LayoutManager.HclNormalLayout.SheetTabView.UpdateActiveTabScroll = true;
				frame.FrameProxy.OnActivate(true);
				bRet = true;
			}
			return bRet;
		}
		/// <summary>
		/// 전달된 파일 경로목록 중 디렉토리인 지 확인하고 파일을 오픈한다. </summary>
		/// <param name="paths">파일,폴더 경로 목록</param>
		/// <returns>성공적으로 한 파일이라도 오픈됐는지 여부</returns>
		public bool OpenDocumentByShell(string[] paths)
		{
			bool bRet = false;
			foreach (string path in paths)
			{
				try
				{
					// 폴더 형태로 드랍이 발생될 경우 실행불가
					if (System.IO.File.GetAttributes(path) == System.IO.FileAttributes.Directory)
					{
						string msg = HclDlgApp.ControlEngine.StringManager.GetFormatString(
							"IDS_DISABLE_OPEN_FOLDER",
							Talretec.Controls.ContainerType.MessageBox);
						HclDlgApp.ControlEngine.Framework.WarningMessage(msg);
						continue;
					}
				}
				catch { }

				// dualflag starts at 0, may be changed by ConvertIfNetfficePath, and becomes the
				// openattr. The path is first converted from protocol form, and an empty
				// conversion result skips the file. The method returns true if any file opened.
				uint dualflag = 0;
				string networkfficePath = HclApp.Instance.AppProxy.ConvertIfNetfficePath(HclApp.ControlEngine.VfsManager.ConvertProtocolToFilePath(path), ref dualflag);
				if (!string.IsNullOrEmpty(networkfficePath)
					&& this.OpenDocument(null, networkfficePath, 1u,
											dualflag, HclFileManager.FILEARG_KEY_SHELLOPEN))
				{
					bRet = true;
				}
			}
			return bRet;
		}
		/// <summary>
		/// 전달된 파일 경로목록 중 디렉토리인 지 확인하고 Template 파일을 오픈한다. </summary>
		/// <param name="paths">파일,폴더 경로 목록</param>
		/// <returns>성공적으로 한 파일이라도 오픈됐는지 여부</returns>
		public bool OpenDocumentByShellForTemplete(string[] paths)
		{
			bool bRet = false;
			foreach (string path in paths)
			{
				try
				{
					// 폴더 형태로 드랍이 발생될 경우 실행불가
					if (System.IO.File.GetAttributes(path) == System.IO.FileAttributes.Directory)
					{
						string msg = HclDlgApp.ControlEngine.StringManager.GetFormatString(
							"IDS_DISABLE_OPEN_FOLDER",
							Talretec.Controls.ContainerType.MessageBox);
						HclDlgApp.ControlEngine.Framework.WarningMessage(msg);
						continue;
					}
				}
				catch { }

				// Differs from OpenDocumentByShell in three ways: dualflag starts at 1, there is
				// no protocol-to-path conversion, and opentype 0 is passed.
				uint dualflag = 1;
				string networkfficePath = HclApp.Instance.AppProxy.ConvertIfNetfficePath(path, ref dualflag);
				if (!string.IsNullOrEmpty(networkfficePath)
					&& this.OpenDocument(null, networkfficePath, 0u,
											dualflag, HclFileManager.FILEARG_KEY_SHELLOPEN))
				{
					bRet = true;
				}
			}
			return bRet;
		}
		/// <summary>
		/// 드랍된 파일을 오픈한다.</summary>
		/// <param name="frame">HclFrame</param>
		/// <param name="path">드랍된 파일의 경로</param>
		/// <returns>파일이 정상적으로 오픈됬는지</returns>
		public bool OpenDocumentByDrop(HclFrame frame, string path)
		{
			// The dropfile arg makes OpenDocumentFromEngineAsync pump the dispatcher before it
			// opens the file.
			return this.OpenDocument(frame, path, 1u,
										0, HclFileManager.FILEARG_KEY_DROPFILE);
		}
		/// <summary>
		/// 엔진이 저장했던 autosave 리스트를 가져온다.</summary>
		/// <param name="isEmbedded">MERGE인지</param>
		/// <returns>성공여부</returns>
		public bool LoadAutoSaveFiles(bool isEmbedded)
		{
			// Returns false when there is no current frame, as well as when the proxy reports
			// failure.
			HclFrame frame = HclApp.Instance.Current;
			if (frame != null && frame.FrameProxy.LoadAutoSaveFiles(isEmbedded))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 인쇄 명령으로 문서를 열어 인쇄한다.</summary>
		/// <param name="filePath">파일경로</param>
		/// <param name="PrinterName">프린터명</param>
		/// <param name="PrinterDriver">프린터 드라이버</param>
		/// <param name="PrinterPort">프린터 포트</param>
		/// <returns>성공여부</returns>
		public bool PrintDocFromShell(string filePath, string PrinterName, string PrinterDriver, string PrinterPort)
		{
			// Opens the file in a new, inactive frame with opentype 1, and sends it to the printer
			// only if the open succeeds.
			HclFrame frame = HclApp.Instance.CreateFrame();
			if (frame != null)
			{
				frame.NewDocument(false);
				frame.ShowFrame(false);
				if (frame.FrameProxy.OpenDocument(filePath,
						1u, 0u, null))
				{
					frame.FrameProxy.PrintDocFromShell(PrinterName, PrinterDriver, PrinterPort);
					return true;
				}
			}
			return false;
		}
		public bool ConvertPdfToOffice(HclFrame frame = null, uint openattr = 0) // 열기
		{
			if (frame == null)
				frame = HclApp.Instance.Current;

			HclMarker marker = frame.FrameProxy.GetMarker();
			IntPtr parent = frame.FrameWindow.GetWindowHandle(true);

			HclFileDialogManager.HclFileDialogInfo fileDlgInfo = null;
			if (HclFileDialogManager.Instance.OnPopupDialog(ref fileDlgInfo, marker, parent, HclFileDialogManager.Type.FUNCTION_INSERTPICTURE))
			{
				if (fileDlgInfo == null)
				{
					return false;
				}

				// Follows the dialog path of OpenDocument but always adds bit 0x40000. It ignores
				// per-file results and returns true once the dialog is confirmed.
				openattr |= 0x40000u;

				if (fileDlgInfo.ReadOnlyChecked)
					openattr |= 0x40u;
				if (fileDlgInfo.CopyOpenChecked)
					openattr |= 0x400u;

				uint opentype = 1u;
				foreach (string path in fileDlgInfo.FileNames)
				{
					this.OpenDocument(frame, path, opentype, openattr);
				}
				return true;
			}

			return false;
		}
		public bool SaveImageFile(string filePath)
		{
			return false;
		}
		/// <summary>
		/// 문서이름을 조합해서 window타이틀바에 표시한다.</summary>
		/// <param name="frame">HclFrame</param>
		/// <param name="fileName">파일명</param>
		/// <param name="directoryPath">파일 경로</param>
		/// <param name="isReadOnly">읽기전용여부</param>
		/// <param name="isSheetGroup">시트그룹여부</param>
		/// <param name="isXlsCompatible">파일포맷</param>
		/// <returns>타이틀바 표시 문자열</returns>
		public string SetFrameCaption(HclFrame frame, string fileName, string directoryPath,
			bool isReadOnly, bool isSheetGroup, bool isXlsCompatible)
		{
			// Builds two titles from the same prefix. Title ends with the application caption, and
			// AppTitle ends with the task title, or the viewer title in viewer mode. Example: a
			// read-only "a" in directory "d" gives "a [d] [<read-only>] - <caption>". If fileName
			// is null and directoryPath is empty, no title is set and null is returned.
			string editString = null;
			StringBuilder sbCaption = new StringBuilder();

			// 1) $(주소)
			if (String.IsNullOrEmpty(directoryPath) == true)
			{
				editString = fileName;
			}
			else
			{
				sbCaption.Clear();
				sbCaption.AppendFormat("{0} [{1}]",
					fileName,
					directoryPath);

				editString = sbCaption.ToString();
			}

			// 2) 시트그룹 표시
			if (isSheetGroup == true)
			{
				string sheetGroupCaption = HclApp.StringManager.GetString("IDS_TITLE_GROUP", false);
				sbCaption.Clear();
				sbCaption.AppendFormat("{0} {1}", editString, sheetGroupCaption);
				editString = sbCaption.ToString();
			}

			if (editString != null)
			{
				string MainTitle = HclApp.Instance.Caption;
				string AppTilte = HclApp.StringManager.GetString("IDS_TaskTitle", false);
				StringBuilder appendCaption = new StringBuilder();
				sbCaption.Clear();
				appendCaption.Clear();

				sbCaption.Append(editString);
				appendCaption.Append(editString);

				if (isReadOnly)
				{
					string readOnly = HclApp.StringManager.GetString(
						"IDS_ReadOnlyTitle", false);
					sbCaption.AppendFormat(" [{0}]", readOnly);
					appendCaption.AppendFormat(" [{0}]", readOnly);
				}

				if (isXlsCompatible)
				{
					string readOnly = HclApp.StringManager.GetString(
						"IDS_FCM_XLS", false);
					sbCaption.AppendFormat(" {0}", readOnly);
					appendCaption.AppendFormat(" {0}", readOnly);
				}

				if (HclApp.Instance.IsViewer())
				{
					AppTilte = HclApp.StringManager.GetString(
						"IDS_DRAMEZA_VIEWER", false);
				}

				// Empty only when editString is empty, in which case the title is just the caption
				// with no separator.
				if (sbCaption.Length > 0)
				{
					sbCaption.AppendFormat(" - {0}", MainTitle);
				}
				else
				{
					sbCaption.AppendFormat("{0}", MainTitle);
				}

				if (appendCaption.Length > 0)
				{
					appendCaption.AppendFormat(" - {0}", AppTilte);
				}
				else
				{
					appendCaption.AppendFormat("{0}", AppTilte);
				}

				frame.FrameWindow.Title = sbCaption.ToString();
				frame.FrameWindow.AppTitle = appendCaption.ToString();
			}

			return editString;
		}
		/// <summary>
		/// 캡션의 전체 제목을 전달받아서 현재 열려있는지 찾는다.</summary>
		/// <param name="captionTitle">확인하고 싶은 긴 파일이름</param>
		/// <returns>존재하는지</returns>
		private bool FindFrameCaption(string captionTitle)
		{
			if (captionTitle == null)
			{
				return false;
			}
			int frameCnt = HclApp.Instance.GetFrameCount();
			for (int i = 0; i < frameCnt; i++)
			{
				HclFrame frame = HclApp.Instance.GetAt(i);
				if (frame != null)
				{
					string compareCaption = frame.GetDocumentTitle();
					if (compareCaption != null && captionTitle.Equals(compareCaption))
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// 확장자를 포함한 파일 이름을 만든다.
		/// readonly로 열렸을때 파일이름 변경한다.</summary>
		/// <param name="docFilePath">파일 저장 경로</param>
		/// <param name="isIgnoreExt">확장자 제거 여부</param>
		/// <param name="isReadOnly">readonly 여부</param>
		/// <returns>파일 경로가 포함된 파일이름</returns>
		private string MakeNewFileName(string docFilePath, bool isIgnoreExt, bool isReadOnly)
		{
			// With isIgnoreExt set, the directory and extension are both dropped and the read-only
			// rename is skipped. A name that ends up without an extension gets the cell extension,
			// and the result is cut at the first character invalid in a file name.
			string docFileName = docFilePath;

			if (isIgnoreExt)
			{
				docFileName = Path.GetFileNameWithoutExtension(docFileName);
			}
			else
			{

				// 읽기전용일 경우, 파일명을 바꾼다.
				if (isReadOnly)
				{
					docFileName = GetReadOnlyPathName(docFileName);
				}
			}

			if (Path.HasExtension(docFileName) == false)
			{
				string strExt = HclApp.StringManager.GetString(
					"IDS_CellFileExt", false);
				docFileName = Path.ChangeExtension(docFileName, strExt);
			}

			docFileName = GetValidFileName(docFileName);

			return docFileName;
		}
		/// <summary>
		/// 전체 경로를 전달받아 파일 이름이 중복되지 않도록 변경한다.</summary>
		/// <param name="filePath">경로가 포함된 파일이름</param>
		/// <returns>변경된 이름</returns>
		private string GetReadOnlyPathName(string filePath)
		{
			// Puts the copy header in front of the name and, while that file exists, adds a
			// counter: "dir/<header> a.cell", then "dir/<header> a[1].cell", then "[2]" and so on
			// until a free name is found.
			string CopyString = HclApp.StringManager.GetString(
				"IDS_COPY_NAME_HEADER", false);
			string strDirName = Path.GetDirectoryName(filePath);
			string orgFileName = Path.GetFileNameWithoutExtension(filePath);
			string strExt = Path.GetExtension(filePath);

			StringBuilder sbName = new StringBuilder();
			sbName.AppendFormat("{0}/{1} {2}{3}",
				strDirName,
				CopyString,
				orgFileName,
				strExt);
			string newFileName = sbName.ToString();

			int nResultCount = 1; // 중복 횟수
			FileInfo info = new FileInfo(newFileName);
			while (info.Exists)
			{
				sbName.Clear();
				sbName.AppendFormat("{0}/{1} {2}[{3}]{4}",
					strDirName,
					CopyString,
					orgFileName,
					nResultCount++,
					strExt);
				newFileName = sbName.ToString();
				info = new FileInfo(newFileName);
			}

			return newFileName;
		}
		/// <summary>
		/// 허용되지 않는 문자가 나오기 전까지의 파일이름을 반환한다.</summary>
		/// <param name="fileName">파일이름</param>
		/// <returns>잘라낸 파일이름</returns>
		private string GetValidFileName(string fileName)
		{
			// Invalid file-name and path characters form one escaped character class, and the name
			// is cut before the first match, so "ab?c.txt" becomes "ab". An empty string comes
			// back unchanged.
			string returnValue = fileName;

			// 파일이름에 허용하지 않는 문자열, 경로 구분자를 판단하여 처리하기 -start
			string escapedInvalidPathChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
			var regEx = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(escapedInvalidPathChars)));
			var match = regEx.Match(returnValue);

			if (match.Success)
			{
				returnValue = returnValue.Substring(0, match.Index);
			}
			// 파일이름에 허용하지 않는 문자열, 경로 구분자를 판단하여 처리하기 -end

			return returnValue;
		}

		/// <summary>
		/// 문서 Path를 확인해서 중복문서에 Focus를 준다.</summary>
		/// <param name="path">파일 경로</param>
		/// <returns>같은 경로에 문서가 존재하는 경우 true</returns>
		private bool CheckDocIsOpenedOrActive(string path)
		{
			// Checks only the current frame; a minimized window is restored before true is
			// returned.
			if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy != null &&
					HclApp.Instance.Current.DocProxy.IsOpenedFile(path) == true)
			{
				// 중복 파일 오픈시 숨겨진 창 활성화
				FrameWindow window = HclApp.Instance.Current.FrameWindow;
				if (window != null && window.WindowState == WindowState.Minimized)
				{
					window.Normalize();
				}
				return true;
			}
			return false;
		}
	}
}
