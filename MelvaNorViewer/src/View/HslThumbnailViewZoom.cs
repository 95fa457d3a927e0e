/*
 * Keeps the zoom factor for a thumbnail view and answers zoom queries for it. Zoom starts at 1.0.
 * GetFitZoom always returns 1.0. Zoom sizes are computed by the owning view.
 */
using Hsl.Controls;
using HslAppModule;
using System.Windows;

namespace Hsl.View
{
	/// <summary>
	/// 줌관리 클래스
	/// </summary>
	class HslThumbnailViewZoom : IHslViewZoomSiteCli
	{
		internal float Zoom
		{
			get;
			set;
		}

		private Size m_DefaultThumbnailSize = new Size();
		internal Size DefaultThumbnailSize
		{
			get
			{
				return m_DefaultThumbnailSize;
			}
			set
			{
				// Only a real change of size calls ResetZoom; setting the same size again leaves
				// Zoom as it is.
				if (m_DefaultThumbnailSize != value)
				{
					m_DefaultThumbnailSize = value;
					ResetZoom();
				}
			}
		}
		private HslThumbnailView View
		{
			get;
			set;
		}

		public HslThumbnailViewZoom(HslThumbnailView view)
		{
			View = view;
			Zoom = 1.0f;
		}

		public float GetZoom()
		{
			return Zoom;
		}

		public float GetFitZoom()
		{
			return 1.0f;
		}

		public void SetRatioZoom(float zoom)
		{
			Zoom = zoom;
		}

		public void ResetZoom()
		{
			if (View == null)
			{
				return;
			}
			// Zoom is set to 0 only while the view has no width yet; otherwise it keeps its value.
			if (View.View.ActualWidth == 0.0)
			{
				Zoom = 0.0f;
			}
		}

		public Size GetZoomSize(float zoom)
		{
			if (View == null)
			{
				return new Size(0.0, 0.0);
			}
			return View.GetZoomSize(zoom);
		}
	}
}
