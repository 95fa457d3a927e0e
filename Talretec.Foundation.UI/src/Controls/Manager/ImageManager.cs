using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Resources;
using System.Text;

using Talretec.Util;

namespace Talretec.Controls.Manager
{
	/// <summary>
	/// ImageManager Class
	/// </summary>
	public sealed class ImageManager : IDisposable
	{
		static StringBuilder targetSB;
		static StringBuilder cultureSB;

		/// <summary>
		/// Default struct equality compares all three fields, so two keys are equal when actionId,
		/// groupIndex and index all match.
		/// </summary>
		private struct OwnerDrawKey
		{
			private int actionId;
			private int groupIndex;
			private int index;

			public OwnerDrawKey(int actionId, int groupIndex, int index)
			{
				this.actionId = actionId;
				this.groupIndex = groupIndex;
				this.index = index;
			}

		}

		private bool disposed;
		private Dictionary<String, Image> cachedImages;

		private ImagePathMap defaultImagePathMap;
		private ImagePathMap helpImagePathMap;
		private ImagePathMap skinImagePathMap;

		private Dictionary<OwnerDrawKey, List<Data>> ownerDrawMap;

		private OwnerDrawImageEffectThumbnailManager ownerDrawImageEffectThumbnail;

		#region Properties

		/// <summary>
		/// Cache of the effect thumbnails an owner-drawn effect list has drawn once.
		/// </summary>
		public OwnerDrawImageEffectThumbnailManager OwnerDrawImageEffectThumbnail
		{
			get
			{
				if (ownerDrawImageEffectThumbnail == null)
				{
					ownerDrawImageEffectThumbnail = new OwnerDrawImageEffectThumbnailManager();
				}
				return ownerDrawImageEffectThumbnail;
			}
		}

		public Engine Engine { get; private set; }

		private ImagePathMap DefaultImagePathMap
		{
			get
			{
				if (defaultImagePathMap == null)
				{
					defaultImagePathMap = new ImagePathMap(ImageCategory.Default, this.Engine.PathManager);
				}
				return defaultImagePathMap;
			}
		}

		private ImagePathMap HelpImagePathMap
		{
			get
			{
				if (helpImagePathMap == null)
				{
					helpImagePathMap = new ImagePathMap(ImageCategory.Help, this.Engine.PathManager);
				}
				return helpImagePathMap;
			}
		}

		private ImagePathMap SkinImagePathMap
		{
			get
			{
				if (skinImagePathMap == null)
				{
					skinImagePathMap = new ImagePathMap(ImageCategory.Skin, this.Engine.PathManager);
				}
				return skinImagePathMap;
			}
		}

		private Dictionary<OwnerDrawKey, List<Data>> OwnerDrawMap
		{
			get
			{
				if (ownerDrawMap == null)
				{
					ownerDrawMap = new Dictionary<OwnerDrawKey, List<Data>>();
				}
				return ownerDrawMap;
			}
		}

		#endregion

		#region Constructor

		static ImageManager()
		{
			targetSB = new StringBuilder();
			cultureSB = new StringBuilder();
		}

		public ImageManager(Engine engine)
		{
			this.Engine = engine;
			cachedImages = new Dictionary<string, Image>();
		}

		/// <summary>
		/// Discards cached images without disposing them and drops the path maps, so they are
		/// rebuilt on the next lookup with the current PathManager settings.
		/// </summary>
		public void Init()
		{
			if (this.cachedImages == null)
			{
				this.cachedImages = new Dictionary<string, Image>();
			}
			else
			{
				this.cachedImages.Clear();
			}

			if (defaultImagePathMap != null)
			{
				defaultImagePathMap.Dispose();
				defaultImagePathMap = null;
			}

			if (helpImagePathMap != null)
			{
				helpImagePathMap.Dispose();
				helpImagePathMap = null;
			}

			if (skinImagePathMap != null)
			{
				skinImagePathMap.Dispose();
				skinImagePathMap = null;
			}

			if (ownerDrawMap != null)
			{
				ownerDrawMap.Clear();
			}
		}

		#endregion Constructor

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			if (disposed) return;

			if (disposing)
			{
				// This will free resource used cache of larger sized images.
				if ((this.cachedImages != null)
					&& (this.cachedImages.Count > 0))
				{
					// Copied to a list before disposing, so the dictionary is not enumerated while
					// images are disposed.
					List<Image> disposingImages = this.cachedImages.Values.ToList();
					
					foreach (var img in disposingImages)
					{
						if (img != null)
						{
							img.Dispose();
						}
					}

					this.cachedImages.Clear();
					this.cachedImages = null;
				}

				if (defaultImagePathMap != null)
				{
					defaultImagePathMap.Dispose();
					defaultImagePathMap = null;
				}

				if (helpImagePathMap != null)
				{
					helpImagePathMap.Dispose();
					helpImagePathMap = null;
				}

				if (skinImagePathMap != null)
				{
					skinImagePathMap.Dispose();
					skinImagePathMap = null;
				}

				if (ownerDrawMap != null)
				{
					ownerDrawMap.Clear();
					ownerDrawMap = null;
				}

				if (ownerDrawImageEffectThumbnail != null)
				{
					ownerDrawImageEffectThumbnail.Dispose();
					ownerDrawImageEffectThumbnail = null;
				}
			}

			disposed = true;
		}

		#endregion Dispose

		#region Public Methods

		/// <summary>
		/// Does not behave exactly according to its name.
		/// Internally caches image store, and
		/// returns reference of stored image whenever it is requested.
		/// 
		/// 이미지 팩토리는 강제로 close할 때만 제거된다.
		/// </summary>
		/// <param name="filename">Path of image file</param>
		/// <returns>Recent image which has latest creationTime</returns>
		public Image GetImage(String fileName, ImageCategory category = ImageCategory.Default)
		{
			if (String.IsNullOrEmpty(fileName)) return null;

			Image img = null;

			// A miss is cached as null too, so a file that appears later is not found until Init
			// or RemoveCachedImage clears the entry.
			if (!cachedImages.TryGetValue(fileName, out img))
			{
				string fullPath = GetFullPath(fileName, category);

				if (fullPath != null)
				{
					img = new Image(Engine, fullPath);
				}

				if (img != null)
				{
					img.Key = fileName;
				}

				// Keyed by file name only, not category; the first category asked for a name fixes
				// the image for all later calls.
				cachedImages.Add(fileName, img);
			}

			return img;
		}


		/// <summary>
		/// Does not behave exactly according to its name.
		/// Internally caches image store, and
		/// returns reference of stored image whenever it is requested.
		/// 
		/// 이미지 팩토리는 강제로 close할 때만 제거된다.
		/// </summary>
		/// <param name="pathName">FullPath of image file</param>
		/// <returns>Recent image which has latest creationTime</returns>
		public Image GetFullPathImage(string pathName)
		{
			if (String.IsNullOrEmpty(pathName)) return null;

			Image img = null;

			if (!cachedImages.TryGetValue(pathName, out img))
			{
				if (File.Exists(pathName))
				{
					img = new Image(Engine, pathName);
				}

				if (img != null)
				{
					img.Key = pathName;
				}

				cachedImages.Add(pathName, img);
			}

			return img;
		}

		/// <summary>
		/// Like GetFullPathImage, for an image given by URI (e.g. an add-in's icon).
		/// </summary>
		public Image GetUriImage(Uri uri)
		{
			if (uri == null) return null;

			string key = uri.AbsoluteUri;
			Image img = null;

			if (!cachedImages.TryGetValue(key, out img))
			{
				img = new Image(Engine, key);
				img.Key = key;
				cachedImages.Add(key, img);
			}

			return img;
		}

		/// <summary>
		/// 이미지를 캐쉬 리스트에서 제거.
		/// TVImagePOC. *.* 제거할 때만 사용.
		/// 다른 곳에서는 웬만하면 사용 하지 말것!
		/// </summary>
		/// <param name="filePath"></param>
		public void RemoveCachedImage(string filePath)
		{
			if (String.IsNullOrEmpty(filePath)) return;

			Image img = null;
			if (cachedImages.TryGetValue(filePath, out img))
			{
				cachedImages.Remove(filePath);
			}
		}
		
		public string GetFullPath(String fileName, ImageCategory category = ImageCategory.Default)
		{
			ImagePathMap imagePathMap = null;

			if (category == ImageCategory.Default)
			{
				imagePathMap = this.DefaultImagePathMap;
			}
			else if (category == ImageCategory.Skin)
			{
				imagePathMap = this.SkinImagePathMap;
			}
			else
			{
				// Any category other than Default or Skin uses the Help map.
				imagePathMap = this.HelpImagePathMap;
			}

			return imagePathMap.GetFullPath(fileName);
		}

		#endregion

		#region OwnerDraw

		public void AddOwnerDraw(int actionId, int groupIndex, int index, Data data)
		{
			OwnerDrawKey key = new OwnerDrawKey(actionId, groupIndex, index);
			List<Data> collection = null;

			if (OwnerDrawMap.TryGetValue(key, out collection))
			{
				// The same Data added twice under one key is kept once.
				if (collection.Contains(data) == false)
				{
					collection.Add(data);
				}
			}
			else
			{
				collection = new List<Data>();
				collection.Add(data);
				OwnerDrawMap.Add(key, collection);
			}
		}

		/// <summary>
		/// ApplyExtendedList 과정에서 이미지가 없는 데이터는 공용 OwnerDrawing이 설정 되도록 한다. ( 최초 참조하는 ProgID로 설정됨 )
		/// ActionId와 Index가 매칭되는 Data의 이미지(Key 설정)를 최초 참조하는 ProgID.ActionId에 설정된 Image객체로 설정한다.
		/// </summary>
		public void ResetOwnerDraw(int actionId, int groupIndex, int index, Data data, OwnerDrawingInfo info, int imageWidth, int imageHeight, RoutedEventHandler handler)
		{
			if (data == null) return;
			
			OwnerDrawKey key = new OwnerDrawKey(actionId, groupIndex, index);
			List<Data> collection = null;

			if (OwnerDrawMap.TryGetValue(key, out collection))
			{
				foreach (Data item in collection)
				{
					// Every Data under the key except the given one gets an empty image of the
					// given size; its RequestSource handler is expected to fill it in. Each image
					// gets its own copy of the info, whose Data is that item.
					if (!Object.ReferenceEquals(item,data))
					{
						item.Image = Image.CreateNullImage(Engine, imageWidth, imageHeight);
						info.Data = item;
						item.Image.Tag = info.Copy();
						item.Image.RequestSource += handler;
					}
				}
			}
		}
		#endregion
	}
}
