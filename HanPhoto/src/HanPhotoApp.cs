/*
 * Runs one photo-editing dialog at a time over a shared singleton. InitInstance builds the frame
 * engine and configures it. Run loads the image through the lazily built engine site, builds the
 * frame and shows it modally. DestroyPhoto disposes everything and clears the singleton. Run,
 * Framework and RecentManager all dereference FrameEngine, so InitInstance must come first. The
 * static appName and applyFlag are shared with the close handler, which decides whether the edited
 * image is committed and then stores the view mode.
 */
namespace HanPhoto
{
	using Talretec.Controls;
	using Talretec.Controls.Manager;
	using Talretec.Controls.Views;
	using Talretec.Controls.Widgets;

	sealed class HanPhotoApp
	{
		/// <summary>
		/// Assigned only by CreateFrame, so it stays null until Run has loaded an image
		/// successfully.
		/// </summary>
		private FrameWindow frame = null;

		private static string appName;

		private static HanPhotoApp s_Instance = null;
		/// <summary>
		/// Built on first access without locking. ExitInstance sets s_Instance to null, so the next
		/// access builds a new, uninitialised app.
		/// </summary>
		public static HanPhotoApp Instance
		{
			get
			{
				if (s_Instance == null)
				{
					s_Instance = new HanPhotoApp();
				}
				return s_Instance;
			}
		}

		public HanPhotoApp()
		{
		}

		Talretec.Frame.FrameEngine frameEngine;
		public Talretec.Frame.FrameEngine FrameEngine
		{
			get { return frameEngine; }
			private set { frameEngine = value; }
		}

		/// <summary>
		/// Reaches through the singleton's engine, so it throws until InitInstance has run.
		/// </summary>
		public static Talretec.Controls.Framework Framework
		{
			get
			{
				return HanPhotoApp.Instance.FrameEngine.ControlEngine.Framework;
			}
		}

		public FrameWindow HanPhotoFrame
		{
			get { return frame; }
		}

		private HanPhotoAppModule.HanPhotoEngineSite photoEngineSite = null;

		HanPhotoAppProperty appProperty;
		private HanPhotoAppProperty AppProperty
		{
			get { return appProperty; }
			set { appProperty = value; }
		}

		public static string AppName
		{
			get { return appName; }
		}

		/// <summary>
		/// Creates the property object and the site together on first use. ExitInstance disposes
		/// and nulls both, so the next access after exit builds new ones.
		/// </summary>
		public HanPhotoAppModule.HanPhotoEngineSite PhotoEngineSite
		{
			get
			{
				if (photoEngineSite == null)
				{
					AppProperty = new HanPhotoAppProperty();
					photoEngineSite = new HanPhotoAppModule.HanPhotoEngineSite(AppProperty);
				}
				return photoEngineSite;
			}
		}

		public HanPhotoRecentManager RecentManager
		{
			get { return HanPhotoApp.Instance.FrameEngine.ControlEngine.RecentManager as HanPhotoRecentManager; }
		}

		/// <summary>
		/// A null or empty path returns false before any state changes. The result comes from the
		/// engine's error code, not from SetImage. For example, answering 7 at the close prompt
		/// sets error 1, so Run returns false.
		/// </summary>
		public bool Run(string pathName, string ownerAppName, System.Windows.Window owner)
		{
			if (string.IsNullOrEmpty(pathName)) { return false; }
			appName = ownerAppName;
			bool isSetImage = PhotoEngineSite.SetImage(pathName);
			if (isSetImage)
			{
				CreateFrame();
				HanPhotoFrame.Owner = owner;
				Talretec.Controls.CoordinateUtil.MoveToCenter(HanPhotoFrame.GetNativeImpl() as Talretec.Controls.Native.FrameWindowImpl);
				// Blocks until the frame closes, so the error check below sees what frame_Closing
				// decided.
				HanPhotoFrame.ShowDialog();
			}

			if (PhotoEngineSite.GetPhotoError() != 0) { return false; }
			return true;
		}
		
		public int GetPhotoError()
		{
			return PhotoEngineSite.GetPhotoError();
		}

		public bool InitInstance(string cultureName)
		{
			FrameEngine = new Talretec.Frame.FrameEngine(true);

			InitFrameEngine(cultureName);

			return true;
		}

		void InitFrameEngine(string cultureName)
		{
			// The custom loaders are registered after Init, so the ruler and preview nodes resolve
			// when CreateFrame later loads the UI.
			FrameEngine.ControlEngine.RecentManager = new HanPhotoRecentManager();
			FrameEngine.ControlEngine.ActorManager.ActorFactory = new Actor.HanPhotoActorFactory();
			FrameEngine.ControlEngine.UpdaterManager.UpdaterFactory = new Updater.HanPhotoUpdaterFactory();
			FrameEngine.Init("hoffice", "110", "HPhoto", null, null, cultureName, null);
			FrameEngine.UxXmlLoader.Register(Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget, "PreviewWidget",
				new Loader.PreviewWidgetLoader(FrameEngine));
			FrameEngine.UxXmlLoader.Register( Talretec.Frame.Loader.UxXmlLoader.NodeType.Widget,  "HanPhotoRuler",
				new Loader.HanPhotoRulerLoader(FrameEngine));
		}

		public void DestroyPhoto()
		{
			ExitInstance();
		}
		
		/// <summary>
		/// Clearing s_Instance makes the next Instance call start from scratch.
		/// </summary>
		void ExitInstance()
		{
			// applyFlag is also cleared here, so a pending apply does not carry over into the next
			// session.
			if (AppProperty != null)
			{
				AppProperty.Dispose();
				AppProperty = null;
			}
			if (photoEngineSite != null)
			{
				photoEngineSite.Dispose();
				photoEngineSite = null;
			}
			if(applyFlag)
			{
				applyFlag = false;
			}
			FrameEngine.Exit();

			appName = null;
			s_Instance = null;
		}

		void CreateFrame()
		{
			// The close, load and key handlers are wired before the view is assigned.
			frame = FrameEngine.FrameManager.CreateFrame(null, false, true, true);
			frame.Loaded += new Talretec.Controls.Views.FrameEventHandler(frame_Loaded);
			frame.Closing += new System.ComponentModel.CancelEventHandler(frame_Closing);
			frame.KeyDown += new System.Windows.Input.KeyEventHandler(frame_KeyDown);

			frame.View = new View.HanPhotoMainView();
			frame.WorkspaceManager.IsSingle = true;

			StatusBar statusBar = HanPhotoApp.Instance.HanPhotoFrame.StatusBarPanel.Find("IDC_DefaultStatusBar", true) as StatusBar;
			statusBar.LoadChildren();
			// The saved view mode is restored before file info is read and before the adjustment
			// workspace is toggled open.
			InitFrameInfo();
			PhotoEngineSite.GetFileInfo();
			// ShowWorkSpaceItem toggles, so the workspace opens here only if it does not start in
			// the Show state.
			ShowWorkSpaceItem("IDC_AdjustmentWorkspace");
		}

		void frame_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			System.Windows.Input.KeyEventArgs args = e;
			args.Handled = frame.ProcessShortCut(e, Talretec.Controls.ShortCutMode.Tooltip, true) == true;
		}

		void frame_Loaded(object sender, System.EventArgs e)
		{
		}

		void frame_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With applyFlag set, the image is committed without a prompt. Otherwise the user is
			// prompted only when the apply-button signal is set. Result 6 commits, 7 records error
			// 1, and any other result cancels the close and skips saving the view mode.
			bool flag = PhotoEngineSite.GetApplyButtonSignal();

			if (applyFlag)
			{
				PhotoEngineSite.SetFinalImage();
			}
			else
			{
				if(flag)
				{
					// The format string receives AppName in both of its slots.
					string confirmSaveString = string.Format(HanPhotoApp.Instance.FrameEngine.ControlEngine.StringManager.GetFormatString("IDS_ConfirmSave", ContainerType.None), AppName, AppName);
					int nRet = Framework.WarningMessage(confirmSaveString, "", 3);
					if (nRet == 6)
					{
						PhotoEngineSite.SetFinalImage();
					}
					else if (nRet == 7)
					{
						PhotoEngineSite.SetPhotoError(1);
					}
					else
					{
						e.Cancel = true;
						return;
					}
				}
			}

			SaveFrameInfo();
		}

		/// <summary>
		/// A missing id does nothing. Show becomes Collapse, and any other status becomes Show.
		/// </summary>
		public void ShowWorkSpaceItem(string workspaceId)
		{
			Talretec.Controls.Views.WorkspaceItem workspaceItem = HanPhotoApp.Instance.HanPhotoFrame.WorkspaceManager.Find(workspaceId, false) as Talretec.Controls.Views.WorkspaceItem;
			if (workspaceItem != null) 
			{
				if (workspaceItem.VisibilityStatus == Talretec.Foundation.Interface.AttrType.Visibility.Show) 
				{
					workspaceItem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Collapse;
				} 
				else 
				{
					workspaceItem.VisibilityStatus = Talretec.Foundation.Interface.AttrType.Visibility.Show;
				}
			}
		}

		void InitFrameInfo()
		{
			int value = 0;
			// The engine view mode is changed only when the stored mode reads as 0, 1 or 2.
			if(RecentManager.GetViewMode(ref value))
			{
				HanPhotoApp.Instance.PhotoEngineSite.SetViewMode(value);
			}
		}

		void SaveFrameInfo()
		{
			// Reached only when the close goes ahead.
			RecentManager.AddViewMode();
		}
		/// <summary>
		/// Set true, the close handler commits the image without asking. ExitInstance resets it.
		/// </summary>
		internal static bool applyFlag = false;
	}
}
