/*
 * Fixed item for the Dropbox root that holds no metadata and returns constants, including "/" as
 * its path and the bare web prefix as its URL. Both constructors ignore any metadata, so Current
 * can use it without a server call.
 */
using System.Runtime.InteropServices;
using Dropbox.Api.Files;

namespace Talretec.Vfs.DropboxWrap
{
	[ComVisible(false)]
	internal class DropboxRootItem : DropboxItem
	{
		public DropboxRootItem()
			: base()
		{
		}

		public DropboxRootItem(Metadata metadata)
			: base()
		{
		}

		#region ITalretecDropboxItem Members

		public override string GetName()
		{
			return "";
		}

		public override string GetPath()
		{
			return "/";
		}

		public override string GetURL()
		{
			return Define.ROOT_URL;
		}

		public override bool IsFile()
		{
			return false;
		}

		public override long GetSize()
		{
			return 0;
		}

		public override string GetLastModifiedTime()
		{
			return "";
		}

		#endregion
	}
}
