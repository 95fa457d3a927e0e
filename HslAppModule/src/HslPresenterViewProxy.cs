/*
 * Forwards scroll, zoom and transition queries to native note and main views, with defaults when a
 * view pointer is null: false for the yes/no queries and 100 for zoom. It owns a native
 * scroll-site object, which every dispose path destroys and frees. Dispose(true) also drops the
 * presenter proxy, after which the native presenter, marker and show-manager accessors return
 * null.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;


namespace HslAppModule
{
	unsafe public class HslPresenterViewProxy: System.IDisposable
	{
		private CHslPresentatorMainView *m_ShowView = null;
		private CHslNewPresentatorNoteView *m_NoteView = null;
		private int m_ViewStyle;
        private HslPresenterProxy m_Presenter = null;
		private HslViewScrollSiteProxy *m_NativeViewScrollSite;

		void DisposeManaged()
		{
			m_Presenter = null;
			DisposeNative();
		}
		unsafe void DisposeNative()
		{
			if (m_NativeViewScrollSite != null)
			{
				// Destroy runs before the memory goes back to the native heap, and the field is
				// cleared afterwards so a second Dispose finds null and frees nothing twice.
				HslViewScrollSiteProxy *destructee = m_NativeViewScrollSite;
				if (destructee != null)
				{
					destructee->Destroy();
					NativeHeap.Delete(destructee);
				}
				m_NativeViewScrollSite = null;
			}
		}
		public bool IsSupportScroll(int bar)
		{
			CHslNewPresentatorNoteView *noteView = m_NoteView;
			if (noteView != null)
				return noteView->SupportScroll((byte)bar) != 0;
			return false;
		}

		public void OnScroll(int bar, int commandType, int pos)
		{
			CHslNewPresentatorNoteView *noteView = m_NoteView;
			if (noteView != null)
			{
				uint wParam;
				// The command type is cut to one byte and packed into the low 16 bits. For bar 0
				// it fills the low byte with 0xFF above it, and for any other bar it fills the
				// high byte with 0xFF below. For example, commandType 5 gives 0xFF05 for bar 0 and
				// 0x05FF otherwise.
				if (bar == 0)
					wParam = ((byte)commandType) | (0xff00u);
				else
					wParam = (ushort)((((byte)commandType) << 8)) | (0xffu);
				noteView->OnScroll((uint)wParam, (uint)pos, 1);
			}
		}

		public bool IsTransitionDelay()
		{
			CHslPresentatorMainView *mainView = m_ShowView;
			if (mainView != null)
				return mainView->IsTransitionDelay() != 0;
			return false;
		}
		public int GetZoomValue()
		{
			CHslNewPresentatorNoteView *noteView = m_NoteView;
			if (noteView != null)
				return ((int)noteView->GetZoomValue());
			return 100;
		}
		public CHslFramePresentator* GetNativePresenter()
        {
            HslPresenterProxy presenter = m_Presenter;
            if (presenter != null)
            {
                return presenter.GetNativePresenter();
            }
            return null;
        }
		public unsafe IHslMarker* GetNativeMarker()
		{
			HslPresenterProxy presenterProxy = m_Presenter;
			if (presenterProxy != null)
			{
				CHslFramePresentator* presenter = presenterProxy.GetNativePresenter();
				if (presenter != null)
					return presenter->GetMarker();
			}
			return null;
		}
		public unsafe IHslFrameShowManager* GetNativeFrameShowManager()
		{
			HslPresenterProxy presenterProxy = m_Presenter;
			if (presenterProxy != null)
			{
				CHslFramePresentator* presenter = presenterProxy.GetNativePresenter();
				if (presenter != null)
					return presenter->GetShowManager();
			}
			return null;
		}
		#region HandleProcessCorruptedStateExceptions	
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both branches free the native scroll site. Only the disposing branch touches the
			// managed presenter reference.
			if (disposing)
			{
				m_Presenter = null;
				DisposeNative();
			}
			else
			{
				DisposeNative();
			}
		}
		#endregion
		#region IDisposable Members

		public void Dispose()
		{

			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
}
