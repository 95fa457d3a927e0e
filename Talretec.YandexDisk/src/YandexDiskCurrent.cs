namespace Talretec.YandexDisk
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Net;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;
	
	/// <summary>
	/// This class keeps the current folder and a lazily filled, paged cache of its children, and
	/// runs folder, delete and rename calls against the disk's REST API with the token's OAuth
	/// header.
	/// </summary>
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecYandexDiskCurrent))]
	class YandexDiskCurrent : ITalretecYandexDiskCurrent
	{
		private ArrayList items = new ArrayList();

		private YandexDiskItem currentItem = null;

		private YandexDiskItem rootItem = null;
		
		private Token token = null;

		/// <summary>
		/// When true, the next read of the children calls the service again; Refresh sets it, and
		/// UpdateItems clears it.
		/// </summary>
		private bool needUpdateItems = true;

		/// <summary>
		///  Initializes a new instance of the <see cref="YandexDiskCurrent" /> class.
		/// </summary>
		public YandexDiskCurrent(Token token)
		{
			// Create root item
			this.rootItem = new YandexDiskItem();

			this.currentItem = rootItem;

			this.token = token;
		}

		/// <summary>
		///  Sets self to the item with specified url.
		/// </summary>
		/// <param name="url">
		///  URL to item.
		/// </param>
		/// <returns>
		///  Current
		/// </returns>
		public ITalretecYandexDiskItem SetCurrentPath(string url)
		{
			if (!Util.IsYandexUrl(url))
			{
				return null;
			}

			var path = Util.ConvertYandiskPath(url);
			if (String.IsNullOrEmpty(path))
			{
				return null;
			}

			// Asking for the path that is already current returns the same item without a request
			// and keeps its cached children.
			if (currentItem != null && currentItem.GetPath().CompareTo(path) == 0)
			{
				return currentItem;
			}

			if (path.CompareTo(@"/") == 0)
			{
				// The root item is built once in the constructor and reused, so moving to the root
				// only drops the cached children of the folder being left.
				if (currentItem != rootItem)
				{
					Refresh();
				}

				currentItem = rootItem;

				return currentItem;
			}

			// A child found in the cached listing becomes current without a metadata request;
			// Refresh then clears the old folder's children so they are reloaded for the new
			// folder.
			if (items.Count != 0)
			{
				foreach (YandexDiskItem item in items)
				{
					if (item.GetPath().CompareTo(path) == 0)
					{
						currentItem = item;
						Refresh();

						return currentItem;
					}
				}
			}

			var pars = new UrlParameters();
			pars.Add("path", path);
			// A limit of 0 asks only for the resource's own metadata, without listing its
			// children.
			pars.Add("limit", "0");

			var http = (HttpWebRequest)WebRequest.Create(String.Format("https://cloud-api.yandex.net/v1/disk/resources/?{0}", pars.GetUrlParametrs()));
			http.ProtocolVersion = HttpVersion.Version11;
			http.Method = "GET";
			http.ContentType = "application/x-www-form-urlencoded";
			http.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
			http.Headers.Add(String.Format("Authorization: OAuth {0}", token.AccessToken));

			JObject obj = null;
			try
			{
				using (var streamReader = new StreamReader(http.GetResponse().GetResponseStream()))
				{
					obj = (JObject)JsonConvert.DeserializeObject(streamReader.ReadToEnd());
				}
			}
			catch (WebException)
			{
			}
			// If the request fails, the current item stays unchanged and is returned, so callers
			// cannot tell a failure from a move just by the result being non-null.
			if (obj != null)
			{
				currentItem = new YandexDiskItem(obj);
				Refresh();
			}

			return currentItem;
		}

		/// <summary>
		///  Gets URL to the current item. This method doesn't support an indication
		///  on a subdirectory.
		/// </summary>
		/// <returns>
		///  URL to the current item.
		/// </returns>
		public string GetCurrentPath()
		{
			return currentItem.GetPath();
		}

		/// <summary>
		///  Reports are on an indication to the current path.
		/// </summary>
		/// <param name="url">
		///  URL to item.
		/// </param>
		/// <returns>
		///  Returns true if url indicates the current path, and else - false.
		/// </returns>
		public bool IsCurrnetPath(string url)
		{
			if (currentItem == null || String.IsNullOrEmpty(url))
			{
				return false;
			}

			String path = url;
			// A single trailing slash is dropped before the comparison with the current item's
			// URL, so "…/a/" and "…/a" match each other.
			if (url.LastIndexOf(@"/") == url.Length - 1)
			{
				path = url.Remove(url.Length - 1);
			}

			if (currentItem.GetURL().CompareTo(path) != 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		///  Gets the current item.
		/// </summary>
		/// <returns>
		///  The current item.
		/// </returns>
		public ITalretecYandexDiskItem GetCurrentItem()
		{
			return currentItem;
		}

		/// <summary>
		///  Refreshes the information about current and subdirectoring items.
		/// </summary>
		public void Refresh()
		{
			needUpdateItems = true;
			items.Clear();
		}

		/// <summary>
		///  Gets number of the subdirectoring items.
		/// </summary>
		/// <returns>
		///  Number of the subdirectoring items.
		/// </returns>
		public int GetItemCount()
		{
			this.UpdateItems();
			return items.Count;
		}

		/// <summary>
		///  Gets the subdirectoring item with specified index.
		/// </summary>
		/// <param name="index">
		///  The item's index.
		/// </param>
		/// <returns>
		///  Subdirecting item.
		/// </returns>
		public ITalretecYandexDiskItem GetItemAt(int index)
		{
			if (currentItem == null)
			{
				return null;
			}

			this.UpdateItems();

			if ((0 <= index) && (index < items.Count))
			{
				return (items[index] as ITalretecYandexDiskItem);
			}

			return null;
		}

		/// <summary>
		///  Gets the item with specified path.
		/// </summary>
		/// <param name="url">
		///  The url of item.
		/// </param>
		/// <returns>
		///  The item with specified path.
		/// </returns>
		public ITalretecYandexDiskItem GetItemFromPath(string url)
		{
			if (String.IsNullOrEmpty(url) || currentItem == null)
			{
				return null;
			}

			var path = Util.ConvertYandiskPath(url);

			if (path.CompareTo(currentItem.GetPath()) == 0)
			{
				return currentItem;
			}

			this.UpdateItems();

			foreach (YandexDiskItem item in items)
			{
				// This comparison ignores case, while the check on the current item above is
				// case-sensitive.
				if (item.GetPath().Equals(path, StringComparison.CurrentCultureIgnoreCase))
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		///  Creates new folder with specified name.
		///  The new item will be placed in subup directory.
		/// </summary>
		/// <param name="newFolderUrl">
		///  The new path to folder.
		/// </param>
		/// <returns>
		///  true - success, else - failed.
		/// </returns>
		public bool CreateFolder(string newFolderUrl)
		{
			if (String.IsNullOrEmpty(newFolderUrl))
			{
				return false;
			}

			var par = new UrlParameters();
			par.Add("path", Util.ConvertYandiskPath(newFolderUrl));
			var url = String.Format("https://cloud-api.yandex.net/v1/disk/resources?{0}", par.GetUrlParametrs());

			var http = Util.CreateHttpWebRequest("PUT", url, token);
			dynamic obj = null;
			if (http != null)
			{
				try
				{
					using (var streamReader = new StreamReader(http.GetResponse().GetResponseStream()))
					{
						obj = JsonConvert.DeserializeObject(streamReader.ReadToEnd());
					}
				}
				catch (WebException)
				{
					return false;
				}
			}

			// Any JSON body counts as success; its contents are not inspected.
			if (obj != null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		///  Deletes an item.
		/// </summary>
		/// <param name="url">
		///  The url of item.
		/// </param>
		public bool Delete(string url)
		{
			if (String.IsNullOrEmpty(url))
			{
				return false;
			}

			var par = new UrlParameters();
			par.Add("path", Util.ConvertYandiskPath(url));
			var urlpath = String.Format("https://cloud-api.yandex.net/v1/disk/resources?{0}", par.GetUrlParametrs());

			var http = Util.CreateHttpWebRequest("DELETE", urlpath, token);
			// The status stays 0 when no request could be built, which falls through to a false
			// result.
			var statusCode = (HttpStatusCode)0;
			if (http != null)
			{
				try
				{
					using (var response = (HttpWebResponse)http.GetResponse())
					{
						statusCode = response.StatusCode;
					}
				}
				catch (WebException)
				{
					return false;
				}
			}

			// Only 200 and 204 count as success; any other status that does not throw returns
			// false.
			switch (statusCode)
			{
				case HttpStatusCode.OK:
				case HttpStatusCode.NoContent:
					return true;
			}

			return false;
		}

		/// <summary>
		///  Renames the item :)
		/// </summary>
		/// <param name="url">
		///  URL to item
		/// </param>
		/// <param name="newName">
		///  New name of item.
		/// </param>
		public bool Rename(string url, string newName)
		{
			if (String.IsNullOrEmpty(url) || String.IsNullOrEmpty(newName))
			{
				return false;
			}

			var par = new UrlParameters();

			var oldPath = Util.ConvertYandiskPath(url);
			int pos = oldPath.LastIndexOf(@"/");
			// The new name replaces everything after the last '/', so the item stays in the same
			// parent folder. For example, "/docs/a.txt" with "b.txt" becomes "/docs/b.txt".
			string newPath = String.Format("{0}{1}", oldPath.Substring(0, pos + 1), newName);

			par.Add("from", oldPath);
			par.Add("path", newPath);

			var urlpath = String.Format("https://cloud-api.yandex.net/v1/disk/resources/move?{0}", par.GetUrlParametrs());
			var http = Util.CreateHttpWebRequest("POST", urlpath, token);
			dynamic obj = null;
			if (http != null)
			{
				try
				{
					using (var streamReader = new StreamReader(http.GetResponse().GetResponseStream()))
					{
						obj = JsonConvert.DeserializeObject(streamReader.ReadToEnd());
					}
				}
				catch (WebException)
				{
					return false;
				}
			}

			if (obj != null)
			{
				// The listing is reloaded at once so the renamed entry appears under its new path.
				needUpdateItems = true;
				this.UpdateItems();
				return true;
			}
			
			return false;
		}

		/// <summary>
		///  Updates self information.
		/// </summary>
		private void UpdateItems()
		{
			// Listing is skipped while the cache is fresh or no access token is set; in that case
			// the previous contents of items are kept.
			if (!needUpdateItems || currentItem == null || String.IsNullOrEmpty(token.AccessToken))
			{
				return;
			}

			items.Clear();

			UrlParameters pars = new UrlParameters();
			var offset = 0;
			var limit = 20;
			bool repeat = true;
			pars.Add("path", currentItem.GetPath());
			pars.Add("limit", limit.ToString());
			while (repeat)
			{
				repeat = false;
				// Re-adding "offset" on each pass is relied on to replace the previous value, so
				// that each page request carries only the current offset.
				pars.Add("offset", offset.ToString());
				string url = String.Format("https://cloud-api.yandex.net/v1/disk/resources/?{0}", pars.GetUrlParametrs());
				
				var http = Util.CreateHttpWebRequest("GET", url, token);
				if (http == null)
				{
					break;
				}

				dynamic obj = null;
				try
				{
					using (var streamReader = new StreamReader(http.GetResponse().GetResponseStream()))
					{
						obj = JsonConvert.DeserializeObject(streamReader.ReadToEnd());
					}
				}
				catch (WebException)
				{
				}
				
				if (obj != null)
				{
					if (obj._embedded != null && obj._embedded.items != null)
					{
						int itemsCount = obj._embedded.items.Count;
						for (var id = 0; id < itemsCount; id++)
						{
							JObject jobj = obj._embedded.items[id];
							items.Add(new YandexDiskItem(jobj));
						}
						
						// A full page of 20 means more may follow, so the next request starts
						// after the items gathered so far; a short or empty page ends the loop.
						// With 45 children the offsets are 0, 20 and 40, and the last page returns
						// 5.
						if (itemsCount == limit)
						{
							repeat = true;
							offset = items.Count;
						}
					}
				}
			}
			// The cache is marked fresh even after a failed request or a missing "_embedded"
			// block, so callers see a partial or empty list until Refresh is called.
			needUpdateItems = false;
		}
	}
}
