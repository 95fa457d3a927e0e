using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Hsl.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Talretec.Controls.Native;
using System.Windows;
using Hsl.Controls.ViewModel;
using HslAppModule;

namespace Hsl.View
{
	/// <summary>
	/// Delay Loading 기능 가진 클래스.
	/// </summary>
	/// <remarks>
	/// 썸네일 아이템들이 역참조가 가능하고 UI 스레드에서 처리하기 때문에 cross thread를
	/// 피할 수 있다. 사실 이러한 이유로 AsyncOperation(BackgroundWorker)로 처리하려고 했어
	/// 나 이것의 DoWork(); 이벤트에서 생성시 발생되는 이벤터로 처리하려니 UI스레드에서 처
	/// 리되지 않았다. 따라서 UI컨트롤에서 BeginInvoke 메소드로 처리시 백그라운드 우선순위로
	/// UI스레드 에서 처리되도록 시도하였으나 처리된다.
	/// 이 방식도 실형을 위한 unit test 케이스에서만 정상동작  하지 UnitTest 프로젝트의 UI 스
	/// 레드는 비동기 메소드가 UI 스레드에서 처리된 보장이 없다.
	/// 사유: Rendering 이벤트로 처리시 timer에 의한 동기 때문에 우선 순위가 낮아지는 반면 
	/// background 우선순위는 달리 처리되었다.
	/// </remarks>
	public class HslUpdateThumbnail : IDisposable
	{
		/// <summary>
		/// 사이트 interface
		/// </summary>
		private IHslUpdateThumbnailSiteCli Site
		{
			get;
			set;
		}
		/// <summary>
		/// 썸네일 페이지 타입
		/// </summary>
		public ThumbnailPageType PageType
		{
			get;
			set;
		}
		/// <summary>
		/// 시작 페이지,번호
		/// </summary>
		public int StartPageIndex
		{
			get;
			set;
		}
		/// <summary>
		/// 즉시,지연 처리 여부
		/// </summary>
		public bool IsDirect
		{
			get;
			set;
		}
		/// <summary>
		/// 아이템 업데이트 site interface
		/// </summary>
		public IHslUpdateThumbnail UpdateThumbnailSite
		{
			get;
			set;
		}
		/// <summary>
		/// Update delegate 핸들러 진행중인지 상태
		/// </summary>
		public bool IsStart
		{
			get;
			set;
		}

		/// <summary>
		/// 업데이트 대기 리스트
		/// </summary>
		private Object m_ThisLock = new Object();
		private List<HslThumbnailItemBase> m_UpdateItems = new List<HslThumbnailItemBase>();
		/// <summary>
		/// The constructor already queues one UpdateDelegate. With an empty list it only resets
		/// IsStart to false.
		/// </summary>
		public HslUpdateThumbnail(
							Dispatcher dispatcher, IHslUpdateThumbnailSiteCli site)
			: this(dispatcher, site, ThumbnailPageType.SlidePage)
		{
		}
		public HslUpdateThumbnail(
							Dispatcher dispatcher, IHslUpdateThumbnailSiteCli site, ThumbnailPageType pageType)
		{
			m_Dispatch = dispatcher;
			Site = site;
			PageType = pageType;
			IsStart = false;
			StartPageIndex = 1;
			IsDirect = false;
			UpdateThumbnailSite = null;
			// Starts the pump at Background priority so thumbnail work runs after input and
			// rendering.
			m_Dispatch.BeginInvoke( DispatcherPriority.Background
										, new UpdateItemHandler(UpdateDelegate));
		}

		#region IDisposable Members

		private Dispatcher m_Dispatch;
		public enum ThumbnailPageType
		{
			SlidePage,
			SlideMasterLayout,
			SlideSorter
		}
		private delegate void UpdateItemHandler();
		
		private bool disposed = false;

		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(Boolean disposing) 
		{
			if (disposed)
				return;

			if (disposing)
			{
				m_Dispatch = null;
				Site = null;
				m_UpdateItems.Clear();
				m_UpdateItems = null;
				UpdateThumbnailSite = null;
			}
			disposed = true;
		}

		#endregion
		/// <summary>
		/// 화면에 보이는 아이템만 추가하여 업데이트 한다.
		/// </summary>
		/// <param name="visibleItems">화면에 보이는 아이템 리스트</param>
		public void AddItems(List<HslThumbnailItemBase> visibleItems)
		{
			// The visible list replaces the pending list, so items that scrolled out of view are
			// dropped. The passed list object itself becomes the queue, and the caller must not
			// change it afterwards.
			lock (m_ThisLock)
			{
				if (visibleItems != null)
				{
					m_UpdateItems.Clear();
					m_UpdateItems = visibleItems;
				}
			}
			// IsStart is never set to true in this class, so each call queues another
			// UpdateDelegate. Several pumps may then run at once, each taking one item per
			// callback.
			if (!IsStart)
			{
				m_Dispatch.BeginInvoke( DispatcherPriority.Background
										, new UpdateItemHandler(UpdateDelegate));
			}
		}
		/// <summary>
		/// 아이템 추가
		/// </summary>
		/// <param name="item"></param>
		public void AddItem(HslThumbnailItemBase item)
		{
			if (item == null)
			{
				return;
			}
			lock (m_ThisLock)
			{
				// Duplicates are matched by PageGUID, so a second request for a page already
				// waiting keeps its original position.
				HslThumbnailItemBase searchItem =
					m_UpdateItems.Find(x => x.PageGUID == item.PageGUID);
				if (searchItem == null)
				{//업데이트 리스트에 없는 경우만
					m_UpdateItems.Add(item);
				}
			}
			if (!IsStart)
			{
				m_Dispatch.BeginInvoke( DispatcherPriority.Background
										, new UpdateItemHandler(UpdateDelegate));
			}
		}
		/// <summary>
		/// 최우선 아이템 추가
		/// </summary>
		/// <param name="item">최우선에 있는 아이템</param>
		public void InsertItem(HslThumbnailItemBase item)
		{
			if (item == null)
			{
				return;
			}
			lock (m_ThisLock)
			{
				HslThumbnailItemBase searchItem =
							m_UpdateItems.Find(x => x.PageGUID == item.PageGUID);
				// The existing entry is moved to the front instead of being added twice, so the
				// page is refreshed next and only once.
				if (searchItem != null)
				{//같은 의 아이템이면 리스트에서 제거후
					m_UpdateItems.Remove(searchItem);
				}	//리스트 앞에 추가
				m_UpdateItems.Insert(0, item);
			}
			if (!IsStart)
			{
				m_Dispatch.BeginInvoke( DispatcherPriority.Background
										, new UpdateItemHandler(UpdateDelegate));
			}
		}
		/// <summary>
		/// 즉시 아이템 업데이트
		/// </summary>
		/// <param name="item">업데이트할 아이템</param>
		public void UpdateDirect(HslThumbnailItemBase item)
		{
			if (item == null)
			{
				return;
			}
			lock (m_ThisLock)
			{
				UpdateItem(item);
			}
		}
		/// <summary>
		/// 페이지 이미지 생성
		/// </summary>
		/// <param name="pageIndex">이미지를 생성할 페이지 번호</param>
		/// <param name="isForce"></param>
		/// <returns>갱신된 페이지 이미지</returns>
		public BitmapSource GetPageImage(int pageIndex, bool isForce = true)
		{
			// In direct mode the image is requested at the item's own size. A zero or negative
			// size, or no item site, falls back to the default thumbnail size.
			IntPtr pageImage = IntPtr.Zero;
			if (IsDirect)
			{
				Size size = new Size(0, 0);
				if (this.UpdateThumbnailSite != null)
				{
					size = UpdateThumbnailSite.GetItemSize(pageIndex);
				}
				if (size.Width <= 0 || size.Height <= 0)
				{
					pageImage = Site.GetThumbnailImage(pageIndex);
				}
				else
				{
					pageImage = Site.GetThumbnailImage(pageIndex, size);
				}
			}
			else
			{
				pageImage = Site.GetThumbnailImage(pageIndex);
			}

			if (pageImage == IntPtr.Zero)
			{
				return null;
			}
			// The HBITMAP is copied into a BitmapSource and then deleted here, so this method owns
			// the handle returned by the site. Freeze lets the image be used from other threads.
			BitmapSource retBmpSrc = Imaging.CreateBitmapSourceFromHBitmap(
											pageImage,
											IntPtr.Zero,
											Int32Rect.Empty,
											BitmapSizeOptions.FromEmptyOptions());
			NativeMethods.DeleteObject(pageImage);
			retBmpSrc.Freeze();
			return retBmpSrc;
		}
		/// <summary>
		/// 캐싱된 페이지 이미지 생성
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public BitmapSource GetPageCacheImage(int pageIndex)
		{
			IntPtr pageImage = Site.GetCacheThumbnailImage(pageIndex);
			if (pageImage == IntPtr.Zero)
			{
				return null;
			}
			BitmapSource retBmpSrc = Imaging.CreateBitmapSourceFromHBitmap(
											pageImage,
											IntPtr.Zero,
											Int32Rect.Empty,
											BitmapSizeOptions.FromEmptyOptions());
			NativeMethods.DeleteObject(pageImage);
			retBmpSrc.Freeze();
			return retBmpSrc;
		}
		/// <summary>
		/// 데이터 업데이트(정보가 변경된 경우)
		/// </summary>
		/// <param name="item">업데이트할 아이템</param>
		/// <returns>정보가 갱신되였는지 여부</returns>
		public Boolean UpdateData(HslThumbnailViewCtrlItem item)
		{
			if (item != null)
			{
				// An index of -1 means the page no longer exists; the item is left untouched and
				// false is returned.
				int index = Site.GetPageIndex(item.PageGUID);
				if (index != -1)
				{
					// Page numbers shown to the user start at StartPageIndex, e.g. index 0 with
					// the default 1 shows as page 1.
					item.PageNumber = StartPageIndex + index;
					// Delay-loaded pages are not read yet, so neutral defaults are shown instead
					// of querying their state.
					if (Site.IsDelayLoad(index))
					{
						item.IsAnimation = false;
						item.IsHide = false;
						item.Caption = "";
						item.IsEdited = false;
					}
					else
					{
						item.IsAnimation = Site.IsAnimationTransition(index);
						item.IsHide = Site.IsHideSlide(index);
						item.Caption = Site.GetThumbnailTooltip(index);
						item.IsEdited = Site.IsEditedSlide(index);
					}

					if (PageType == ThumbnailPageType.SlideSorter)
					{//Slide 뷰 모드때는 IsHide가 바로 처리됨
						if (Site.IsDelayLoad(index))
						{
							item.IsTransitionTime = false;
							item.TransitionTime = "";
						}
						else
						{
							String autoTransitionTime = Site.GetAutoTransitionTime(index);
							if (String.IsNullOrEmpty(autoTransitionTime))
							{
								item.IsTransitionTime = false;
								item.TransitionTime = "";
							}
							else
							{
								item.IsTransitionTime = true;
								item.TransitionTime = autoTransitionTime;
							}
						}
					}

					return true;
				}
			}
			return false;
		}
		public Boolean UpdateData(HslThumbnailTreeItem item)
		{
			if (item != null)
			{
				int index = Site.GetPageIndex(item.PageGUID);
				if (index != -1)
				{
					// Layouts carry no page number; only master items get one, based on their
					// master index rather than the page index.
					if (!item.IsLayout)
					{
						int masterIndex = Site.GetMasterPageIndex(item.PageGUID);
						item.PageNumber = StartPageIndex + masterIndex;
					}
					if (Site.IsDelayLoad(index))
					{
						item.IsAnimation = false;
						item.Caption = "";
						item.IsPreserve = false;
						item.IsEdited = false;
					}
					else
					{
						item.IsAnimation = Site.IsAnimationTransition(index);
						item.IsPreserve = Site.IsPreserveMaster(index);
						item.IsEdited = Site.IsEditedSlide(index);
					}
					return true;
				}
			}
			return false;
		}
		private void UpdateDelegate()
		{
			// After Dispose the list is null, so a callback still queued on the dispatcher exits
			// here.
			if (m_UpdateItems == null)
			{
				return;
			}
			if (m_UpdateItems.Count > 0)
			{
				lock (m_ThisLock)
				{
					HslThumbnailItemBase item = m_UpdateItems[0];
					m_UpdateItems.RemoveAt(0);

					// A failed update goes back to the end of the queue only while the page still
					// exists. Deleted pages are dropped so the pump cannot loop on them forever.
					if (!UpdateItem(item))
					{
						if (item != null && item.PageGUID != null 
							&& Site.GetPageIndex(item.PageGUID) != -1)
						{//Eidting중이거나 보더모드중의 경우만 갱신안됨. 대기리스트 마지막에 다시 추가
							m_UpdateItems.Add(item);
						}
					}
				}
				// Queues the next step even after a requeue. A page that keeps failing is
				// therefore retried once per Background pass until IsAvailableUpdate allows it.
				m_Dispatch.BeginInvoke(DispatcherPriority.Background, new UpdateItemHandler(UpdateDelegate));
			}
			else
			{
				IsStart = false;
			}
		}
		private Boolean UpdateItem(HslThumbnailItemBase item)
		{
			bool isSuccess = false;
			if (item != null && item.PageGUID != null)
			{
				int pageIndex = Site.GetPageIndex(item.PageGUID);
				// Clean items count as success without any work.
				if (item.IsDirty)
				{
					// Returns false while the site refuses updates or the page is gone, and the
					// caller uses that to decide whether to requeue.
					if (pageIndex != -1 && Site.IsAvailableUpdate())
					{
						item.IsAnimation = Site.IsAnimationTransition(pageIndex);
						item.IsEdited = Site.IsEditedSlide(pageIndex);
						HslThumbnailViewCtrlItem pageItem = item as HslThumbnailViewCtrlItem;
						if (pageItem != null)
						{
							pageItem.IsHide = Site.IsHideSlide(pageIndex);
							if (PageType == ThumbnailPageType.SlideSorter)
							{
								String autoTransitionTime = Site.GetAutoTransitionTime(pageIndex);
								if (String.IsNullOrEmpty(autoTransitionTime))
								{
									pageItem.IsTransitionTime = false;
								}
								else
								{
									pageItem.IsTransitionTime = true;
									pageItem.TransitionTime = autoTransitionTime;
								}
							}
						}
						HslThumbnailTreeItem treeItem = item as HslThumbnailTreeItem;
						if (treeItem != null)
						{
							treeItem.IsPreserve = Site.IsPreserveMaster(pageIndex);
							if (treeItem.IsLayout)
							{
								item.Caption = Site.GetThumbnailTooltip(pageIndex);
							}
							else
							{
								item.Caption = "";
							}
						}
						else
						{
							//HslThumbnailTreeItem item에 툴팁 표시가 되지 않도록 
							item.Caption = Site.GetThumbnailTooltip(pageIndex);
						}

						// The old front image becomes the back image before the new one is set.
						// IsDirty is cleared only when an image was produced, yet the update still
						// counts as success, so the item is not requeued.
						BitmapSource addon = GetPageImage(pageIndex);
						if (addon != null)
						{
							item.PageImageBack = item.PageImageFront;
							item.PageImageFront = addon;
							item.IsDirty = false;
						}
						isSuccess = true;
					}
				}
				else
				{
					isSuccess = true;
				}
			}
			return isSuccess;
		}
	}
}
