/*
 * Answers thumbnail-view queries through a native show-navigator pointer and a presenter proxy.
 * Page count and current index read through the navigator and fall back to 0 and -1 when its
 * pointer is null. The marker and show-manager accessors walk from the presenter proxy to its
 * native presenter and then to the sub-object, returning null at the first missing link. Disposal
 * drops the presenter reference, after which those accessors return null. The virtual page getters
 * return fixed defaults (-1, empty string, false) that subclasses can override.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;


namespace HslAppModule
{
	unsafe public partial class HslPresenterThumbnailViewProxy: IHslUpdateThumbnailSiteCli, IDisposable
	{
		private Show.CHslShowNavigator* m_pNaviagtor = null;
		private int m_ViewStyle;
        private HslPresenterProxy m_Presenter = null;
		public HslPresenterThumbnailViewProxy(HslPresenterProxy presenter, int viewStyle)
        {
            m_pNaviagtor = null;
            m_ViewStyle = viewStyle;
			m_Presenter = presenter;
        }
		void DisposeManaged()
		{
			m_Presenter = null;
		}

		void DisposeNative()
		{}

		public virtual int GetMasterPageIndex(string pageGuid)
		{
			return -1;
		}

		public virtual string GetAutoTransitionTime(int pageIndex)
		{
			return "";
		}

		public virtual string GetThumbnailImagePath(int pageIndex)
		{
			return "";
		}

		public virtual bool IsPreserveMaster(int pageIndex)
		{
			return false;
		}
		
		public unsafe void Destroy()
		{
		}

		public unsafe int GetPageCount()
		{
			// The field is copied to a local so the null check and the native call use the same
			// pointer value.
			Show.CHslShowNavigator* showNaviagtor = m_pNaviagtor;
			if (showNaviagtor == null)
				return 0;
			return ((int)showNaviagtor->GetPageCount());
		}

		public unsafe int GetCurrentPageIndex()
		{
			Show.CHslShowNavigator* showNaviagtor = m_pNaviagtor;
			if (showNaviagtor == null)
				return -1;
			return ((int)showNaviagtor->GetCurrentPageIndex());
		}
		private unsafe CHslFramePresentator* GetNativePresenter()
        {
            HslPresenterProxy presenter = m_Presenter;
            if (presenter != null)
            {
                return presenter.GetNativePresenter();
            }
            return null;
        }
		/// <summary>
		/// Returns null both when the presenter proxy is gone and when it has no native presenter,
		/// so callers need only one null check.
		/// </summary>
		private unsafe IHslMarker* GetNativeMarker()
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
		private unsafe IHslFrameShowManager* GetNativeFrameShowManager()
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
			// Only the managed presenter reference is released; the navigator pointer is left as
			// it is, because this class does not free it.
			if (disposing)
			{
				m_Presenter = null;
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
