namespace Talretec.YandexDisk
{
	using System;
	using System.Runtime.InteropServices;

	using Newtonsoft.Json.Linq;

	/// <summary>
	/// A file or folder of the disk, read from the resource JSON the REST API returns ("name",
	/// "path" as "disk:/a/b", "type", "size", "modified"); the parameterless form is the root.
	/// </summary>
	[ComVisible(false)]
	[ComSourceInterfaces(typeof(ITalretecYandexDiskItem))]
	class YandexDiskItem : ITalretecYandexDiskItem
	{
		private string name = "";
		private string path = Define.RootPath;
		private bool isFile = false;
		private long size = 0;
		private string lastModified = "";

		public YandexDiskItem()
		{
		}

		public YandexDiskItem(JObject obj)
		{
			name = (string)obj["name"];
			path = (string)obj["path"];
			if (path.StartsWith("disk:"))
			{
				path = path.Substring("disk:".Length);
			}
			isFile = (string)obj["type"] == "file";
			size = (long?)obj["size"] ?? 0;
			DateTime? modified = (DateTime?)obj["modified"];
			if (modified != null)
			{
				lastModified = string.Format("{0:r}", modified.Value.ToUniversalTime());
			}
		}

		public string GetName()
		{
			return name;
		}

		public string GetPath()
		{
			return path;
		}

		public string GetURL()
		{
			if (path.CompareTo(Define.RootPath) == 0)
			{
				return Define.RootURL;
			}
			return Define.RootURL + path;
		}

		public bool IsFile()
		{
			return isFile;
		}

		public long GetSize()
		{
			return size;
		}

		public string GetLastModifiedTime()
		{
			return lastModified;
		}
	}
}
