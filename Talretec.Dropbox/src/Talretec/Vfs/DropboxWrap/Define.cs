/*
 * Holds the web address prefix that item URLs are built from.
 */
namespace Talretec.Vfs.DropboxWrap
{
	class Define
	{
		public const string ROOT_URL = "https://www.dropbox.com/home";
	}
}
