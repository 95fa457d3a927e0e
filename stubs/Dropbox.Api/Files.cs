// Stand-in for the Dropbox API client library (Dropbox.Api): the file routes and metadata types that
// Talretec.Dropbox uses, working on the local folder that stands for the cloud, for an issued access
// token only (see DropboxClient).
// A Dropbox path is "/a/b" ("" or "/" is the root); metadata names the path as it was asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Dropbox.Api.Files
{
	public abstract class Metadata
	{
		public string Name { get; internal set; }
		public string PathDisplay { get; internal set; }
		public bool IsFile { get { return this is FileMetadata; } }
		public FileMetadata AsFile { get { return this as FileMetadata; } }
		public FolderMetadata AsFolder { get { return this as FolderMetadata; } }
	}

	public class FileMetadata : Metadata
	{
		public ulong Size { get; internal set; }
		public DateTime ServerModified { get; internal set; }
	}

	public class FolderMetadata : Metadata
	{
	}

	public class ListFolderResult
	{
		public IList<Metadata> Entries { get; internal set; }
	}

	public class WriteMode
	{
		public sealed class Add : WriteMode
		{
			public static readonly Add Instance = new Add();
		}

		public sealed class Overwrite : WriteMode
		{
			public static readonly Overwrite Instance = new Overwrite();
		}
	}

	public class FilesUserRoutes
	{
		private readonly string root;
		private readonly string accessToken;

		internal FilesUserRoutes(string root, string accessToken)
		{
			this.root = root;
			this.accessToken = accessToken;
		}

		public Task<Metadata> GetMetadataAsync(string path)
		{
			return Run(() => Describe(path));
		}

		public Task<ListFolderResult> ListFolderAsync(string path, bool recursive, bool includeMediaInfo, bool includeDeleted, bool includeHasExplicitSharedMembers)
		{
			return Run(() =>
			{
				string local = Local(path);
				if (!Directory.Exists(local))
					throw new ApiException("path/not_found/");
				List<Metadata> entries = new List<Metadata>();
				string parent = path.TrimEnd('/');
				// The recursive and other flags are ignored: only the folder's direct children are
				// listed, all in one result, whereas Dropbox with recursive true also lists
				// everything beneath the folder.
				foreach (string entry in Directory.GetFileSystemEntries(local))
					entries.Add(Describe(parent + "/" + Path.GetFileName(entry)));
				return new ListFolderResult { Entries = entries };
			});
		}

		public Task<FolderMetadata> CreateFolderAsync(string path)
		{
			return Run(() =>
			{
				string local = Local(path);
				if (File.Exists(local) || Directory.Exists(local))
					throw new ApiException("path/conflict/folder/");
				Directory.CreateDirectory(local);
				return (FolderMetadata)Describe(path);
			});
		}

		public Task<Metadata> DeleteAsync(string path)
		{
			return Run(() =>
			{
				Metadata metadata = Describe(path);
				if (metadata.IsFile)
					File.Delete(Local(path));
				else
					Directory.Delete(Local(path), true);
				return metadata;
			});
		}

		public Task<Metadata> MoveAsync(string fromPath, string toPath)
		{
			return Run(() =>
			{
				Metadata metadata = Describe(fromPath);
				string to = Local(toPath);
				if (File.Exists(to) || Directory.Exists(to))
					throw new ApiException("to/conflict/");
				if (metadata.IsFile)
					File.Move(Local(fromPath), to);
				else
					Directory.Move(Local(fromPath), to);
				return Describe(toPath);
			});
		}

		public Task<FileMetadata> UploadAsync(string path, WriteMode mode = null, Stream body = null)
		{
			return Run(() =>
			{
				string local = Local(path);
				if (!(mode is WriteMode.Overwrite) && File.Exists(local))
					throw new ApiException("path/conflict/file/");
				// If the parent folder is missing, File.Create throws DirectoryNotFoundException,
				// not ApiException, whereas Dropbox itself creates the missing folders of an
				// upload's path.
				using (FileStream file = File.Create(local))
					body.CopyTo(file);
				return (FileMetadata)Describe(path);
			});
		}

		public Task<IDownloadResponse<FileMetadata>> DownloadAsync(string path)
		{
			return Run(() =>
			{
				FileMetadata metadata = Describe(path) as FileMetadata;
				if (metadata == null)
					throw new ApiException("path/not_file/");
				return (IDownloadResponse<FileMetadata>)new DownloadResponse(Local(path));
			});
		}

		// Each call runs as the service answers it: a token it did not issue is refused first.
		private Task<T> Run<T>(Func<T> call)
		{
			return Task.Run(() =>
			{
				AuthException.Check(accessToken);
				return call();
			});
		}

		private string Local(string path)
		{
			return Path.Combine(root, (path ?? "").Trim('/').Replace('/', Path.DirectorySeparatorChar));
		}

		private Metadata Describe(string path)
		{
			string local = Local(path);
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (File.Exists(local))
			{
				FileInfo info = new FileInfo(local);
				return new FileMetadata { Name = name, PathDisplay = path, Size = (ulong)info.Length, ServerModified = info.LastWriteTimeUtc };
			}
			if (Directory.Exists(local) && path.Trim('/').Length > 0)
				return new FolderMetadata { Name = name, PathDisplay = path };
			throw new ApiException("path/not_found/");
		}

		private sealed class DownloadResponse : IDownloadResponse<FileMetadata>
		{
			private readonly string local;

			public DownloadResponse(string local)
			{
				this.local = local;
			}

			public Task<Stream> GetContentAsStreamAsync()
			{
				return Task.FromResult<Stream>(File.OpenRead(local));
			}

			public void Dispose()
			{
				// the content stream is closed by its reader
			}
		}
	}
}
