using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Hword
{
    using Talretec.Controls;
    using HwordAppModule;
    using HwordDefine;

    /// <summary>
    /// HwordFrame 관리
    /// </summary>
    public class HwordBaseFrameManager<BaseFrameDerivedClass> where BaseFrameDerivedClass : HwordFrame, new()
    {
        /// <summary>
        /// The theme the engine draws a frame's document with: the "MS2016" UX takes the modern one.
        /// </summary>
        public enum FrameTheme
        {
            THEME_DEFAULT = 0,
            THEME_MODERNUX1 = 1,
        }

        #region var
        /// <summary>
        /// One manager exists per frame type, since each closed generic type gets its own static
        /// field.
        /// </summary>
        private static HwordBaseFrameManager<BaseFrameDerivedClass> s_Instance;
        private List<BaseFrameDerivedClass> Frames { get; set; }

        // ActiveFrame is setting with activate event.
        private BaseFrameDerivedClass activeFrame = null;
        #endregion

        #region Access functions
        /// <summary>
        /// 활성화된 Frame을 반환한다. 활성화된 Frame이 없으면 첫 번째 Frame을 반환한다.
        /// 대부분 HwordViewerFrame이 대상이 된다.
        /// </summary>
        public BaseFrameDerivedClass ActiveFrame
        {
            get
            {
                // The last activated frame wins; before any activation, the oldest frame in the
                // list stands in.
                if (activeFrame != null)
                {
                    return activeFrame;
                }
                else if (Frames.Count > 0)
                {
                    return Frames[0];
                }
                // Returns null only when no frame is open, so callers that chain members on the
                // result must have at least one frame.
                return null;
            }
            set
            {
                // This means 'frame is activated'
                // activated하게됨
                activeFrame = value;
                // Moving the activated frame to the end keeps the list in activation order, so the
                // last element is the most recently active frame. A frame not in the list is not
                // added here.
                if (Frames.Remove(value) == true)
                {
                    Frames.Add(value);
                }
            }
        }        

        /// <summary>
        /// 하나의 프로세스에서 여러 Frame을 다루기 위해 별도의 static instance가 필요하다.
        /// </summary>
        public static HwordBaseFrameManager<BaseFrameDerivedClass> Instance
        {
            get
            {
                if (HwordBaseFrameManager<BaseFrameDerivedClass>.s_Instance == null)
                {
                    HwordBaseFrameManager<BaseFrameDerivedClass>.s_Instance = new HwordBaseFrameManager<BaseFrameDerivedClass>();
                }
                return HwordBaseFrameManager<BaseFrameDerivedClass>.s_Instance;
            }
        } 
        #endregion

        #region function
        /// <summary>
        /// Frame 관리자 생성자
        /// </summary>
        public HwordBaseFrameManager()
        {
            Frames = new List<BaseFrameDerivedClass>();
            // Subscribes for the lifetime of the process; the manager is never unsubscribed.
            HwordApp.FrameManager.SkinChanged += FrameManager_SkinChanged;
        }

        private void FrameManager_SkinChanged(object sender, EventArgs e)
        {
            // Image paths depend on the skin name, so the map is rebuilt before any view redraws
            // with the new theme.
            HwordApp.Framework.InitImageMap();
            HwordApp.Instance.AppProxy.OnChangeSkin();
            foreach (BaseFrameDerivedClass frame in Frames)
            {
                frame.FrameView.OnSkinChange();
                // This runs once per frame in the loop, so the active viewer frame's proxy is
                // notified as many times as there are frames.
                HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.OnSkinChange();
            }
        }

        /// <summary>
        /// 매개변수의 FrameProxy와 FrameProxy가 같은 Frame을 반환
        /// </summary>
        public BaseFrameDerivedClass GetFrame(HwordFrameProxy frameProxy)
        {
            // HwordBaseFrameManager의 Frames (private member)에 대해 접근하는 public 함수
            foreach (BaseFrameDerivedClass frame in this.Frames)
            {
                // The first frame whose proxy matches the given proxy is returned.
                if (frame.FrameProxy == frameProxy)
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// HwordFrame의 FrameHandle과 매개변수의 frameHandle이 같은 것을 찾아서 반환
        /// </summary>
        public BaseFrameDerivedClass GetFrame(IntPtr frameHandle)
        {
            foreach (var frame in this.Frames)
            {
                // Matches on the native window handle; the first frame with that handle is
                // returned.
                if (frame.GetWindowHandle() == frameHandle)
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// 매개변수의 Framewindow와 일치하는 Frame(HwordFrame)을 반환
        /// </summary>
        /// <param name="frameWindow"></param>
        /// <returns></returns>
        public BaseFrameDerivedClass GetFrame(FrameWindow frameWindow)
        {
            foreach (var frame in this.Frames)
            {
                if (frame.FrameWindow == frameWindow)
                {
                    return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// 가지고있는 hwordFrame 개수 반환(열린 모든 창)
        /// </summary>
        public int GetFrameCount()
        {
            return Frames.Count;
        }

        /// <summary>
        /// 매개변수의 HwordDocProxy와 일치하는 문서를 보고있는 HwordFrame의 개수를 반환
        /// </summary>
        public int GetFrameCount(HwordDocProxy document)
        {
            // Counts the windows showing one document, e.g. two windows on the same file give 2.
            int frameCount = 0;
            foreach (var frame in this.Frames)
            {
                if (frame.Document == document)
                {
                    frameCount++;
                }
            }
            return frameCount;
        }

        /// <summary>
        /// 매개변수의 문서를 보는 창 중에서 매개변수의 윈도우가 위치한 순서(1부터) 반환
        /// </summary>
        public int GetFrameIndex(FrameWindow frameWindow, HwordDocProxy document)
        {
            // The index is 1-based among the windows showing the same document. Example: frames
            // A(doc1), B(doc2), C(doc1), with the window of C asked for, gives 2. If the window is
            // not found, the result is the total count for that document.
            int retIndex = 0;
            foreach (var frame in this.Frames)
            {
                // 해당 문서(document)를 띄우고 있는 창이면 retIndex 증가
                if (frame.Document == document)
                {
                    retIndex++;
                    // 즉 전체창 중에서도 해당 문서를 띄운 창 중에서 해당 윈도우의 위치를 반환
                    if (frame.FrameWindow == frameWindow)
                    {
                        break;
                    }
                }
            }
            return retIndex;
        }

        /// <summary>
        /// 매개변수의 문서를 표시하는 Frame의 타이틀 바 문서 이름을 업데이트한다.
        /// </summary>
        public void UpdateCaptionTitle(HwordDocProxy document = null)
        {
            // 전체창(HwordFrame 개수)만큼 순회
            foreach (var frame in this.Frames)
            {
                // document가 없으면 모든 창을 업데이트
                if (document == null)
                {
                    frame.UpdateCaptionTitle();
                }
                // document가 있다면 HwordFrame의 document와 매개변수의 document가 같은지 확인 후 
                else if (frame.Document == document)
                {
                    // 타이틀 바 문서 이름 업데이트
                    frame.UpdateCaptionTitle();
                }
            }
        }

        /// <summary>
        /// 매개변수의 FrameWindow로 Frame(HwordFrame)을 검색하여 닫는다.
        /// </summary>
        /// <param name="frameWindow"></param>
        public void CloseFrame(FrameWindow frameWindow)
        {
            // 매개변수의 frameWindow로 Frame을 찾아서
            BaseFrameDerivedClass frame = GetFrame(frameWindow);
            // 찾지 못하면 현재 활성화된 frame을 사용
            if (frame == null)
            {
                // With no match, the last activated frame is closed instead; if none was ever
                // activated this is null and the next line throws.
                frame = activeFrame;
            }
            // close
            frame.FrameWindow.Close();
            // 그 결과 close가 true라면 
            if (frame.FrameClosed == true)
            {
                // 닫힌 frame을 remove
                Frames.Remove(frame);
                // 남은 Frame이 있다면
                if (Frames.Count > 0)
                {
                    // 마지막 Frame을 활성 Frame으로 설정
                    ActiveFrame = Frames[Frames.Count - 1];
                }
                // Frames 안에 들어있는 개수가 0인 경우 null로 초기화
                else
                {
                    // Setting null clears the active frame, and the getter then falls back to the
                    // list.
                    ActiveFrame = null;
                }
                frame = null;
            }
        }

        /// <summary>
        /// 매개변수의 FrameWindow로 Frame(HwordFrame)을 검색하여 해당 Frame을 삭제한다.
        /// </summary>
        public void RemoveFrame(FrameWindow frameWindow)
        {
            // 매개변수의 winodw값을 지닌 HwordFrame을 찾아서
            BaseFrameDerivedClass frame = null;
            // Unlike CloseFrame, this does not close the window; it only drops the frame from
            // tracking and refreshes titles, since window indices in titles may shift.
            frame = GetFrame(frameWindow);
            // 찾은 값이 있으면
            if (frame != null)
            {
                // 찾아온 값 remove
                Frames.Remove(frame);
                // When the list becomes empty, activeFrame keeps pointing at the removed frame.
                if (Frames.Count > 0) 
                {
                    // 남은 Frame이 있다면 Frames의 마지막 값을 ActiveFrame 값으로 넣어줌
                    ActiveFrame = Frames[Frames.Count - 1];
                }

                // 타이틀 바 문서 이름 업데이트
                UpdateCaptionTitle();
            }
            
        }

        /// <summary>
        /// Frame(HwordFrame)을 생성합니다.
        /// </summary>
        public BaseFrameDerivedClass CreateFrame()
        {
            if (activeFrame != null)
            {
                // Saves the current frame's layout state so the new frame can load it as its
                // initial size and position.
                activeFrame.SaveState();
            }
            BaseFrameDerivedClass frame = CreateFrame(HwordDefine.FrameModeFlag.Normal);

            if (frame != null && frame != activeFrame)
            {
                frame.LoadState();
            }
            return frame;
        }
        /// <summary>
        /// Create Frame(HwordFrame) showing the given document.
        /// </summary>
        public BaseFrameDerivedClass CreateFrame(HwordDocProxy doc)
        {
            HwordApp.LastError = FrameErrorType.FrameError_NoError;
            // At most 30 frames may be open; past that, the user is told and LastError records why
            // null is returned.
            if (HwordBaseFrameManager<BaseFrameDerivedClass>.Instance.GetFrameCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, HwordApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW"), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                HwordApp.LastError = FrameErrorType.FrameError_TooManyWindow;
                return null;
            }

            // Create a new frame.
            BaseFrameDerivedClass frame = new BaseFrameDerivedClass();
            // The frame is added before Create so that lookups made during creation can find it.
            Add(frame);

            frame.Create(HwordDefine.FrameModeFlag.Normal);
            // State is loaded before the document is set, so the document lays out in the restored
            // window.
            frame.LoadState();
            frame.SetDocument(doc, doc.GetFilePath());
            frame.ShowFrame(true);
            frame.FrameWindow.UpdateLayout();
            frame.UpdateRullerInfo();

            // This assumes a viewer frame is active; with none, ActiveFrame is null and this
            // throws.
            HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.FrameProxy.UpdateAllWindow();

            return frame;
        }
        /// <summary>
        /// Create Frame(HwordFrame), and initialize window size and position as last values.
        /// </summary>
        public BaseFrameDerivedClass CreateFrame(HwordDefine.FrameModeFlag mode)
        {
            HwordApp.LastError = FrameErrorType.FrameError_NoError;
            if (HwordBaseFrameManager<BaseFrameDerivedClass>.Instance.GetFrameCount() >= 30)
            {
                Talretec.Controls.MessageBox.Show(HwordApp.ControlEngine, HwordApp.StringManager.GetString("IDS_TALRETEC_BASE_ERROR_TOOMANY_WINDOW"), "", Talretec.Controls.MessageBox.ButtonStyle.Ok, MessageBox.IconStyle.Error);
                HwordApp.LastError = FrameErrorType.FrameError_TooManyWindow;
                return null;
            }

            // Create a new frame.
            BaseFrameDerivedClass frame = new BaseFrameDerivedClass();
            Add(frame);
            frame.Create(mode);
            frame.LoadState();
            // ViewerOpen always opens a blank document. OLE, control-hosted, no-launcher and
            // file-open modes skip showing the window here and leave that to their own callers.
            if (mode == FrameModeFlag.ViewerOpen)
            {
                frame.OpenNewDocument(false);
                frame.ShowFrame(true);
            }
            else if (mode != HwordDefine.FrameModeFlag.OleView && mode != HwordDefine.FrameModeFlag.OleServerView && mode != HwordDefine.FrameModeFlag.NormalNoRuncher && mode != HwordDefine.FrameModeFlag.HwordCtrl && mode != HwordDefine.FrameModeFlag.FileOpen)
            {
                // When the launcher is suppressed, a blank document opens at once instead of an
                // empty frame.
                if (HwordApp.RecentManager.GetLauncherDontShowAgain(HwordApp.PathManager.AppName) == true)
                {
                    frame.OpenNewDocument(false);
                }
                frame.ShowFrame(true);
            }

            return frame;
        }
        /// <summary>
        /// Close all frame.
        /// </summary>
        public void CloseAllFrame()
        {
            // The count is taken once, so at most that many frames are closed. Stopping at the
            // first refusal leaves the rest open.
            int count = GetFrameCount();

            for (int i = 0; i < count; i++)
            {
                // Closing normally goes through the active frame, since each close re-activates
                // the last remaining frame.
                BaseFrameDerivedClass frame = HwordBaseFrameManager<BaseFrameDerivedClass>.Instance.ActiveFrame;

                if (frame == null)
                {
                    frame = GetAt(count - i - 1);
                }

                if (frame.CloseFrame() == false) break;
            }
        }
        /// <summary>
        /// Close All Document.
        /// </summary>
        public void CloseAllDocument()
        {
            int count = GetFrameCount();

            for (int i = 0; i < count; i++)
            {
                BaseFrameDerivedClass frame = HwordBaseFrameManager<BaseFrameDerivedClass>.Instance.ActiveFrame;

                if (frame == null)
                {
                    frame = GetAt(count - i - 1);
                }

                if (frame.CloseDocument() == false) break;
            }
        }

        public BaseFrameDerivedClass GetAt(int index)
        {
            // A negative index is not checked and throws.
            if (index >= this.Frames.Count) return null;
            return this.Frames[index];
        }

        private void Add(BaseFrameDerivedClass frame)
        {
            this.Frames.Add(frame);
        }
        public BaseFrameDerivedClass GetNextFrame(FrameWindow frameWindow)
        {
            // Returns the frame after the given window in activation order, or null when the
            // window is last or not found.
            for (int i = 0; i < this.Frames.Count; i++)
            {
                if (Frames[i].FrameWindow == frameWindow)
                {
                    if (this.Frames.Count > (i + 1))
                    {
                        return this.Frames[i + 1];
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return null;
        }

        public BaseFrameDerivedClass GetPreFrame(FrameWindow frameWindow)
        {
            // Returns the frame before the given window, or null when it is first or not found.
            for (int i = 0; i < this.Frames.Count; i++)
            {
                if (Frames[i].FrameWindow == frameWindow)
                {
                    if ((i - 1) >= 0)
                    {
                        return this.Frames[i - 1];
                    }
                    else
                    {
                        break;
                    }
                }
            }
            return null;
        }
        #endregion
    }
}
