/*
 * Keeps the list of managed frames of one frame type and serves as the UI site the native
 * application calls to create frames and to enable or disable all windows. One instance per frame
 * type is built on first access. Building it also registers widget event handlers on the app's
 * frame manager, so the app's frame engine must already be reachable. The current frame is found
 * by matching the app frame manager's current window against this list, and a frame joins the list
 * before it is created.
 */
using System.Collections.Generic;
using System.Text;
using Hwp.Dlg;
using System.Windows;
using Talretec.Controls;
using HwpEngineWrapper;

namespace Hwp
{
    using Talretec.Controls.Views;
    using Talretec.Controls;
    using Talretec.Controls.Manager;
    using HwpAppModule;

    public class HwpBaseFrameManager<T> : HwpAppModule.IHwpFrameManagerUISiteCli where T : HwpFrame, new()
    {
        List<T> frames;

        /// <summary>
        /// Since this is a static field of a generic class, each closed type such as
        /// HwpBaseFrameManager&lt;HwpViewerFrame&gt; holds its own instance.
        /// </summary>
        static HwpBaseFrameManager<T> s_Instance = null;

        public static HwpBaseFrameManager<T> Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new HwpBaseFrameManager<T>();
                    s_Instance.Init();
                }
                return s_Instance;
            }
        }

        protected HwpBaseFrameManager()
		{
		}

        private void Init()
        {
            frames = new List<T>();

            RegisterEvent();
        }

        public T Current
        {
            get
            {
                // Returns null when there is no frame manager, no current window, or the current
                // window belongs to no frame in this list.
                if (HwpApp.FrameManager == null || HwpApp.FrameManager.CurrentFrame == null)
                    return default(T);

                return Get(HwpApp.FrameManager.CurrentFrame);
            }
            set
            {	    
                HwpApp.FrameManager.Activate(value.FrameWindow.Id);
			}
        }

        public int Count
        {
            get
            {
                return frames.Count;
            }
        }

        public T CreateFrame(bool isShow = true, bool isLoadBatang = true)
        {
            // The outgoing current frame saves its state first; the new frame then gets doc info,
            // toolbar and status bar.
            if (Current != null)
                Current.SaveState();
            
            return CreateFrame(HwpDef.FrameModeFlag.SHOW_DOC_INFO | HwpDef.FrameModeFlag.SHOW_TOOLBAR | HwpDef.FrameModeFlag.SHOW_STATUSBAR, isShow, isLoadBatang);
        }

        public T CreateFrame(HwpDef.FrameModeFlag mode, bool isShow = true, bool isLoadBatang = true)
        {
            // LastError is reset to OK on every call, even when the limit check then fails.
            HwpApp.LastError = HwpDef.FrameErrorType.OK;

            // The limit counts windows in the app frame manager, not this list. At 30 or more, an
            // error box is shown, native error 13 is set and null is returned, which
            // ProcessShellCommand and OnCreateFrame treat as failure.
            if (HwpApp.FrameManager.GetCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwpApp.ControlEngine, HwpApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW", false), string.Empty, Talretec.Controls.MessageBox.ButtonStyle.Ok,
                    Talretec.Controls.MessageBox.IconStyle.Error);
                HwpApp.Instance.SetLastError(13);
                return null;
            }

            T frame = new T();
            if (frame != null)
            {
                // Added before Create, so Get and Current can already find the frame while Create
                // runs.
                Add(frame);

                frame.Create(mode, isShow, isLoadBatang, false);
            }

            return frame;
        }

        /// <summary>
        /// Only drops the frame from the list; unlike DeleteAll, it does not dispose the frame.
        /// </summary>
        public void RemoveFrame(T frame)
        {
            frames.Remove(frame);
        }

        /// <summary>
        /// Each handler is bound by widget id and event name, and several shape and style widgets
        /// share a single handler.
        /// </summary>
        public void RegisterEvent()
        {
            // StyleCombo
            HwpApp.FrameManager.RegisterEventHandler("IDC_StyleCombo", "DropDownOpened", HwpFrameWidgetEventHandlers.DropDownOpened);
            HwpApp.FrameManager.RegisterEventHandler("IDC_FontNameCombo", "DropDownOpened", HwpFrameWidgetEventHandlers.fontNameCombo_DropDownOpened);

			// 클립보드
			HwpApp.FrameManager.RegisterEventHandler("IDC_Clipboard", "Initialized", HwpFrameWidgetEventHandlers.clipboard_Initialized);
			HwpApp.FrameManager.RegisterEventHandler("IDC_Clipboard", "Uninitialized", HwpFrameWidgetEventHandlers.clipboard_Uninitialized);

			// Shape List
			HwpApp.FrameManager.RegisterEventHandler("IDC_InsertShapeToolBoxGallery", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.InsertShapeList_ExecuteContextMenu);
            HwpApp.FrameManager.RegisterEventHandler("IDC_HwpShape", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.InsertShapeList_ExecuteContextMenu);
            HwpApp.FrameManager.RegisterEventHandler("IDC_HwpLineShape", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.InsertShapeList_ExecuteContextMenu);

			// Style List
			HwpApp.FrameManager.RegisterEventHandler("IDC_StyleList", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.FormatStyleList_ExecuteContextMenu);
            HwpApp.FrameManager.RegisterEventHandler("IDC_FormatStyle", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.FormatStyleList_ExecuteContextMenu);
            HwpApp.FrameManager.RegisterEventHandler("IDC_FormatStyleToolBoxGallery", "ExecuteContextMenu", HwpFrameWidgetEventHandlers.FormatStyleList_ExecuteContextMenu);
        }

        public T GetAt(int index)
        {
            return frames[index];
        }

        public void UpdateFrames(int updateFlags)
        {
            foreach (T frame in frames)
            {
                frame.Update(updateFlags);
            }
        }

        // 만일 문서 로딩 중이라면 Idle을 하지 않도록 한다.
        public void OnIdle()
        {
            foreach (T frame in frames)
            {
                if (!frame.IsDocumentLoading())
                    frame.OnIdle();
            }
        }

        public void DeleteAll()
        {
            int count = frames.Count;
            for (int i = 0; i < count; i++)
            {
                T frame = GetAt(i);
                frame.Dispose();
            }

            frames.Clear();
        }

        /// <summary>
        /// Linear search that compares each frame's window with ==; returns null when no frame owns
        /// the window.
        /// </summary>
        public T Get(FrameWindow frameWindow)
        {
            foreach (T frame in frames)
            {
                if (frame.FrameWindow == frameWindow)
                {
                    return frame;
                }
            }

            return null;
        }

        void Add(T frame)
        {
            frames.Add(frame);
        }

        #region IHwpFrameManagerUISiteCli Members

        public void OnExit()
        {
        }

        public HwpAppModule.HwpFrameProxy OnCreateFrame()
        {
            // Builds a shown frame with the default mode. A null frame, such as one refused by the
            // window limit, is reported back to the native side as null.
            T frame = this.CreateFrame();

            if (frame != null)
            {
                return frame.FrameProxy;
            }

            return null;
        }

        public void OnEnableAllWindows(bool enable)
        {
			// Disabling pushes a dispatcher modal, which makes HwpApp's idle and message-filter
			// handlers return early until a matching enable pops it.
			if (enable)
			{
				System.Windows.Interop.ComponentDispatcher.PopModal();
			}
			else
			{
				System.Windows.Interop.ComponentDispatcher.PushModal();
			}
		}
        #endregion
    }
}
