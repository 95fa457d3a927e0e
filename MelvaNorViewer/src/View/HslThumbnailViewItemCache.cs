/*
 * Pairs a page GUID with the thumbnail item built for it, so the item can be found by GUID.
 * Disposing the entry also disposes the item.
 */
using Hsl.Controls;
using Hsl.Controls.ViewModel;
using System;

namespace Hsl.View
{
	internal class HslThumbnailViewItemCache : IDisposable
	{
		/// <summary>
		/// 캐쉬에 저장되는 최대 아이템수
		/// </summary>
		public static int MaxCacheItemCount = 50;

		#region IDisposable Members

		private bool disposed = false;

		public String PageGUID
		{
			get;
			set;
		}

		public HslThumbnailItemBase Item
		{
			get;
			set;
		}

		public HslThumbnailViewItemCache(String pageGUID, HslThumbnailItemBase item)
		{
			PageGUID = pageGUID;
			Item = item;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(Boolean disposing)
		{
			// A second Dispose call returns here, so the item is disposed only once.
			if (disposed) return;

			if (disposing)
			{
				if (Item != null)
				{
					Item.Dispose();
					Item = null;
				}
			}

			disposed = true;
		}

		#endregion
	}
}
