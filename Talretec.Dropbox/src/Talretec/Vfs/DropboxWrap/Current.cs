/*
 * Keeps a current Dropbox folder and a cached list of its entries, calling the shared
 * DropboxMain.dropboxClient synchronously by waiting on each async task. SetCurrentPath resolves a
 * path through Util.ConvertDropboxPath and sets currentPathItem. Refresh empties the cache and
 * sets needUpdateItems, so the next GetItemCount, GetItemAt or GetItemFromPath refills it through
 * UpdateItems. CreateFolder, Delete, Rename and UpdateItem patch the cached list directly instead
 * of listing again. Exceptions from the client are caught and turn into null or false results.
 */
using System.Collections;
using System.Runtime.InteropServices;
using System;
using Dropbox.Api;
using Dropbox.Api.Files;
using Dropbox.Api.Users;

namespace Talretec.Vfs.DropboxWrap
{
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecDropboxCurrent))]
	internal class Current : ITalretecDropboxCurrent
	{
		/// <summary>
		/// Set only by SetCurrentPath; while it is null, UpdateItems returns without listing
		/// anything.
		/// </summary>
		private DropboxItem currentPathItem;
		/// <summary>
		/// DropboxItem entries for the current folder, read only after UpdateItems has run.
		/// </summary>
		private ArrayList items = new ArrayList();
		/// <summary>
		/// The root is served by this fixed item, so no metadata request is made for "/".
		/// </summary>
		private DropboxRootItem rootPathItem = new DropboxRootItem();
		/// <summary>
		/// True makes the next read accessor list the folder from the server again.
		/// </summary>
		private bool needUpdateItems = true;

		public Current()
		{
			// Starts at the root with recursive false, so it never falls back to a parent folder.
			SetCurrentPath("/", false);
		}

		#region ITalretecDropboxCurrent Members
		public ITalretecDropboxItem SetCurrentPath(string path) 
		{
			// Public calls may fall back once to the parent folder when the path names a file.
			return SetCurrentPath(path, true);
		}

		/// <summary>
		/// Returns the new current item, or null when the path converts to null or empty, no client
		/// exists, the lookup fails, or the path is a file and no fallback is allowed.
		/// </summary>
		[ComVisible(false)]
		private ITalretecDropboxItem SetCurrentPath(string path, bool recursive) 
		{
			string toPath = Util.ConvertDropboxPath(path);
            Metadata folder = null;

			if (toPath == null || toPath == "" || DropboxMain.dropboxClient == null)
			{
				return null;
			}

			// Re-selecting the same path returns early without Refresh, so the cached listing is
			// kept.
			if (currentPathItem != null && toPath == currentPathItem.GetPath())
			{
				return currentPathItem;
			}

			if (toPath == "/")
			{
				currentPathItem = rootPathItem;
				Refresh();
				return currentPathItem;
			}


            try 
            {
                var task = DropboxMain.dropboxClient.Files.GetMetadataAsync(toPath);

                // Wait blocks the caller; any exception, such as a path that does not exist, is
                // caught and leaves folder null.
                task.Wait();
                folder = task.Result; 
            } catch (Exception e) 
            {
            }

            if (folder != null) 
			{
                if (folder.AsFolder != null)
                {
                    currentPathItem = new DropboxItem(folder);
					Refresh();
					return currentPathItem;
				}

				// For "/docs/a.txt", which is a file, index is 5, so "/docs" is tried once with
				// recursive false and cannot climb further.
				if (recursive == true)
				{
					int index = path.LastIndexOf("/");
					if (index >= 0 && index < path.Length) {
                        string folderPath = path.Substring(0, index);
						return SetCurrentPath(folderPath, false);
					}
				}
			}

			return null;
		}


		public string GetCurrentPath() 
		{
			// Requires currentPathItem to be set.
			return currentPathItem.GetPath();
		}

		public void Refresh() 
		{
			// The list is cleared at once, but the server is not called until the next read.
			needUpdateItems = true;
			items.Clear();
		}

		public int GetItemCount() 
		{
			// Only the first read after a Refresh contacts the server; later reads use the cache.
			UpdateItems();
			return items.Count;
		}

		public ITalretecDropboxItem GetItemAt(int index) 
		{
			UpdateItems();
			// An index out of range gives null instead of throwing.
			if (index < 0 || items.Count <= index)
			{
				return null;
			}
			return items[index] as ITalretecDropboxItem;
		}

		public ITalretecDropboxItem GetItemFromPath(string path) 
		{
			UpdateItems();

			// Matches by ordinal string equality against each item's display path.
			string filter = Util.ConvertDropboxPath(path);

			for (int i=0; i<items.Count; i++)
			{
				DropboxItem item = items[i] as DropboxItem;
				if (item.GetPath() == filter)
				{
					return item;
				}
			}
			return null;
		}

		public bool CreateFolder(string path)
		{
			if (string.IsNullOrEmpty(path) || DropboxMain.dropboxClient == null) {
				return false;
			}
			string createPath = Util.ConvertDropboxPath(path);

			Metadata newFolder = null;

            try
            {
                var task = DropboxMain.dropboxClient.Files.CreateFolderAsync(createPath);

                task.Wait();
                if (task.Result != null)
                {
                    newFolder = task.Result;
                }
            }
            catch (System.Exception)
            {
                newFolder = null;
            }

            // Success requires the returned display path to equal the converted request string
            // exactly.
            if (newFolder != null && newFolder.PathDisplay.Equals(createPath))
			{
				// The new folder is added to the cache, so no new listing is needed.
				items.Add(new DropboxItem(newFolder));
				return true;
			}
			return false;
		}

		public bool Delete(string deleteName)
		{
			if (string.IsNullOrEmpty(deleteName) || DropboxMain.dropboxClient == null) {
				return false;
			}

			string deletePath = Util.ConvertDropboxPath(deleteName);

			Metadata metadata = null;

            try
            {
                var task = DropboxMain.dropboxClient.Files.DeleteAsync(deletePath);

                task.Wait();
                if (task.Result != null)
                {
                    metadata = task.Result;
                }
            }
            catch (System.Exception)
            {
                metadata = null;
            }

            // Returns true once the server answers, whether or not the path was in the cache.
            if (metadata != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    DropboxItem item = items[i] as DropboxItem;
                    if (item.GetPath().Equals(deletePath))
                    {
                        items.Remove(item);
                        break;
                    }
                }
                return true;
            }
            return false;
		}

		public bool Rename(string oldName, string newName)
		{
			if (string.IsNullOrEmpty(oldName) || string.IsNullOrEmpty(newName)) {
				return false;
			}

			if (DropboxMain.dropboxClient == null) {
				return false;
			}

			string oldPath = Util.ConvertDropboxPath(oldName);
			string newPath = Util.ConvertDropboxPath(newName);

			Metadata metadata = null;

            try
            {
                var task = DropboxMain.dropboxClient.Files.MoveAsync(oldPath, newPath);

                task.Wait();
                if (task.Result != null)
                {
                    metadata = task.Result;
                }
            }
            catch (System.Exception)
            {
                metadata = null;
            }

            // The old entry is removed and the new one is appended, so a renamed item moves to the
            // end of the list.
            if (metadata != null && metadata.PathDisplay.Equals(newPath))
			{
				for (int i = 0; i < items.Count; i++)
				{
					DropboxItem item = items[i] as DropboxItem;
					if (item.GetPath().Equals(oldPath))
                    {
						items.Remove(item);
						break;
					}
				}

				items.Add(new DropboxItem(metadata));
				return true;
			}
			return false;
		}
		#endregion

		#region Private
		private void UpdateItems() 
		{
			// When there is no current folder or no client, needUpdateItems stays true and a later
			// call tries again.
			if (needUpdateItems == false || currentPathItem == null || DropboxMain.dropboxClient == null)
			{
				return;
			}

			items.Clear();
			string path = currentPathItem.GetPath();
			// The Dropbox API names the root with an empty string rather than "/".
			if (path == "/")
			{
                path = "";
			}

            ListFolderResult result = null;

            try
            {
                var task = DropboxMain.dropboxClient.Files.ListFolderAsync(path, false, false, false, false);

                task.Wait();
                result = task.Result;
            }
            catch (Exception)
            {
            }

            // A failed listing leaves the cache empty.
            if (result != null)
            {
                foreach (var data in result.Entries)
                {
                    items.Add(new DropboxItem(data));
                }
            }
            // The flag is cleared even after a failure, so the empty list stays until the next
            // Refresh.
            needUpdateItems = false;
		}

		public void UpdateItem(string path)
		{
            string convPath = Util.ConvertDropboxPath(path);
			// Only direct children of the current folder are added. For current "/docs",
			// "/docs/a.txt" gives "a.txt" and is kept, while "/docs/sub/b" gives "sub/b" and is
			// rejected.
			if (convPath.Length <= currentPathItem.GetPath().Length)
			{
				return;
			}

			string itemname = convPath.Substring(currentPathItem.GetPath().Length + 1);

			if (itemname.IndexOf("/") >= 0)
			{
				return;
			}

            Metadata folder = null;

            try
            {
                var task = DropboxMain.dropboxClient.Files.GetMetadataAsync(convPath);

                task.Wait();
                folder = task.Result;
            }
            catch (Exception)
            {
                // A failed lookup leaves the cache unchanged.
                return;
            }

            // The fetched entry is appended without a new listing.
            if (folder != null)
            {
                DropboxItem item = new DropboxItem(folder);
                items.Add(item);
            }
		}

		#endregion
	}
}
