/*
 * RecentFileData holds one recent-document entry, raising PropertyChanged when PathName or IsFixed
 * is set and holding a reference-counted overlay image. RecentFileListInfos holds the entry list
 * together with a MaxCount that defaults to 8. Nothing in these types trims Items to MaxCount or
 * checks entries for duplicates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Talretec.Util;

namespace Talretec.Controls.Manager
{
	public sealed class RecentFileData : INotifyPropertyChanged, IDisposable
	{
		public string AppName { get; set; }
		private string pathName;
		public string PathName
		{
			get { return this.pathName; }
			set
			{
				this.pathName = value;

				// Notifies even when the value is unchanged; AppName and the other auto-properties
				// raise no notification.
				this.NotifyPropertyChanged("PathName");
			}
		}
		public bool IsNetffice { get; set; }
		private bool isFixed;
		public bool IsFixed
		{
			get { return this.isFixed; }
			set
			{
				this.isFixed = value;

				this.NotifyPropertyChanged("IsFixed");
			}
		}
		
		/// <summary>
		/// 	<para>팩스 등으로 최근 문서 목록에 추가하지 않기 위한 Mnemonic</para>
		/// 	<para>optional 속성</para>
		/// 	<para>기본 값은 null</para>
		/// </summary>
		public string Mnemonic { get; set; }

		/// <summary>
		/// 읽기 전용으로 열었던 문서인지 여부 (다시 열 때도 읽기 전용으로 연다).
		/// </summary>
		public bool IsReadOnly { get; set; }

		public int LastPageIndex { get; set; }
		public string LastWorkingTime { get; set; }
		public string LastModifiedTime { get; set; }

		private Image overlayImage;
	  /// <summary>
	  /// 파일에 overlay할 이미지
	  /// </summary>
		public Image OverlayImage
		{
			get { return this.overlayImage; }
			set
			{
				// Assigning the same image again does nothing. Otherwise the old image is disposed
				// and the new one's RefCount goes up by one, so each image held here adds one
				// reference and gives it back on replacement or Dispose.
				if (!ReferenceEquals(this.overlayImage, value))
				{
					if (this.overlayImage != null)
						this.overlayImage.Dispose();
					this.overlayImage = value;
					if (this.overlayImage != null)
						this.overlayImage.RefCount++;
				}
			}
		}
		public RecentFileData()
		{
		}
		public RecentFileData(string appName, string pathName, bool isFixed)
		{
			this.AppName = appName;
			this.PathName = pathName;
			this.IsFixed = isFixed;
		}
		/// <summary>
		/// IsFixed is set to false explicitly, which also raises PropertyChanged for IsFixed.
		/// </summary>
		public RecentFileData(string appName, string pathName, int lastPageIndex, string lastWorkingTime, string lastModifiedTime)
		{
			this.AppName = appName;
			this.PathName = pathName;
			this.LastPageIndex = lastPageIndex;
			this.LastWorkingTime = lastWorkingTime;
			this.LastModifiedTime = lastModifiedTime;
			this.IsFixed = false;
		}
		/// <summary>
		/// pathName is cleared through the field, so no PathName notification fires, while setting
		/// OverlayImage to null disposes the current image through its setter.
		/// </summary>
		public void Dispose()
		{
			if (this.AppName != null)
				this.AppName = null;
			if (this.pathName != null)
				this.pathName = null;
			this.OverlayImage = null;
		}
		public event PropertyChangedEventHandler PropertyChanged;
		private void NotifyPropertyChanged(string name)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
	}
	public sealed class RecentFileListInfos
	{
		public List<RecentFileData> Items
		{
			get { return this.items; }
			set { this.items = value; }
		}
		private List<RecentFileData> items = new List<RecentFileData>();

		public int MaxCount
		{
			get { return this.maxCount; }
			set { this.maxCount = value; }
		}
		/// <summary>
		/// Default limit of 8 entries; the setter accepts any value.
		/// </summary>
		private int maxCount = 8;
	}
}
