/*
 * Wraps one Dropbox metadata entry and reports its name, display path, URL, size and modification
 * time from it. The methods are virtual so DropboxRootItem can answer for "/" without metadata.
 * The parameterless constructor leaves metadata null, so the base methods need the Metadata
 * constructor.
 */
using System.Runtime.InteropServices;
using Dropbox.Api.Files;

namespace Talretec.Vfs.DropboxWrap
{
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecDropboxItem))]

	internal class DropboxItem : ITalretecDropboxItem
	{
		private Metadata metadata;
		private string lastModified;

		public DropboxItem()
		{
		}
		public DropboxItem(Metadata metadata)
		{
			this.metadata = metadata;
		}

		#region ITalretecDropboxItem Members
		public virtual string GetName()
		{
			return metadata.Name;
		}
		public virtual string GetPath()
		{
			return metadata.PathDisplay;
		}
		public virtual string GetURL()
		{
			// For display path "/docs/a.txt", the URL is ROOT_URL followed by "/docs/a.txt".
			return Define.ROOT_URL + metadata.PathDisplay;
		}
		public virtual bool IsFile()
		{
			return metadata.IsFile;
		}
		public virtual long GetSize()
		{
			if (metadata.IsFile)
			{
				return (long)(metadata.AsFile.Size);
			}
			return 0;
		}
		public virtual string GetLastModifiedTime()
		{
			// Formatted once with the RFC 1123 "r" pattern and kept; folders return null.
			if (metadata.IsFile && string.IsNullOrEmpty(lastModified))
			{
                FileMetadata file = metadata.AsFile;
				lastModified = string.Format("{0:r}", file.ServerModified);
			}
			return lastModified;
		}
		#endregion
	}
}
