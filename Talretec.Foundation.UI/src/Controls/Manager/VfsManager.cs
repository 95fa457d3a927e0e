/*
 * Turns remote-protocol URLs into local files and manages their lock, upload and cleanup through a
 * lazily created protocol manager built from Engine.PathManager settings.
 * ConvertProtocolToFilePath connects, locks, downloads into VfsUtils.VfsTempPath and turns on
 * automatic upload; if any step fails it returns the original URL unchanged. UploadFile,
 * UnLockFile and CloseFile act only on paths VfsUtils recognises as remote files. Dispose releases
 * the protocol manager.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using Talretec.Service.HOSI;
using Talretec.Util;

namespace Talretec.Controls.Manager
{
	public sealed class VfsManager : IDisposable
	{
		private IProtocolManager protocolManager;
		bool disposedValue;

		public Engine Engine { get; private set; }

		public IProtocolManager ProtocolManager
		{
			get
			{
				if (protocolManager == null)
				{
					// The protocol manager is created on first access from Engine.PathManager, so
					// Engine must be set by then. After Dispose clears it, the next access creates
					// a new one.
					protocolManager = new HosiManager(Engine.PathManager.AppName, Engine.PathManager.VersionName, Engine.PathManager.CultureName, Engine.PathManager.HosiServerUrl);
				}
				return protocolManager;
			}
		}

		private void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing && protocolManager != null)
				{
					((IDisposable)protocolManager).Dispose();
					protocolManager = null;
				}
				disposedValue = true;
			}
		}

		public void Dispose()
		{
			this.Dispose(disposing: true);
		}

		public VfsManager(Engine engine)
		{
			Engine = engine;
		}

		public bool IsEnabled()
		{
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				return false;
			}

			return true;
		}

		public string ConvertProtocolToFilePath(string url)
		{
			var fileId = ConnectProtocol(url);

			if (!string.IsNullOrEmpty(fileId))
			{
				if (OpenFile(fileId))
				{
					return ProtocolManager.GetFilePath(fileId);
				}
			}
			// When no file id comes back, or locking or downloading fails, the input is returned
			// as is, so a plain local path passes through untouched.
			return url;
		}

		private string ConnectProtocol(string url)
		{
			var fileId = string.Empty;
			
			// Network availability is checked first, and IsHosiProtocol returning -1 means the URL
			// does not match.
			if(IsEnabled() && VfsUtils.IsHosiProtocol(url) != -1 && ProtocolManager != null)
				ProtocolManager.ConnectProtocol(url, ref fileId);
			
			return fileId;
		}

		private bool OpenFile(string fileId)
		{
			// The file must be locked before it is downloaded. Automatic upload is set only after
			// the local copy exists.
			if (ProtocolManager.LockFile(fileId))
			{
				if (ProtocolManager.GetDownloadFile(fileId, VfsUtils.VfsTempPath))
				{
					var localFilePath = ProtocolManager.GetFilePath(fileId);
					//자동 저장 설정
					ProtocolManager.AutoPutFile(localFilePath);

					return true;
				}
			}
			return false;
		}

		public void UploadFile(string filePath)
		{
			if (!VfsUtils.IsVfsFile(filePath))
			{
				return;
			}

			var fileName = Path.GetFileName(filePath);
			// The upload is sent from a copy in a sibling directory named by appending
			// VfsUtils.CopyDirectory, and that copy is deleted only when the upload succeeds.
			var copyPath = Path.GetDirectoryName(filePath) + VfsUtils.CopyDirectory;

			VfsUtils.CopyFile(Path.GetDirectoryName(filePath), copyPath, fileName);

			var putFilePath = Path.Combine(copyPath, fileName);
			{
				if (ProtocolManager.UploadFile(filePath, putFilePath))
				{
					VfsUtils.DeleteFile(putFilePath);
				}
			}
		}

		public void LockFile(string fileId)
		{
			if (string.IsNullOrEmpty(fileId))
				return;

			ProtocolManager.LockFile(fileId);
		}

		public void UnLockFile(string filePath)
		{
			if (!VfsUtils.IsVfsFile(filePath))
			{
				return;
			}

			ProtocolManager.UnLockFile(filePath);
		}

		public void CloseFile(string filePath)
		{
			if (!VfsUtils.IsVfsFile(filePath))
			{
				return;
			}

			// The file is unlocked first, then removed on the protocol side, and last the local
			// file is deleted.
			ProtocolManager.UnLockFile(filePath);
			ProtocolManager.DeleteFile(filePath);
			VfsUtils.DeleteFile(filePath);
		}

		private string GetVersion()
		{
			if (Engine != null && Engine.PathManager != null)
			{
				return Engine.PathManager.ExeVersionName;
			}

			// This fixed version is returned when Engine or its PathManager is missing.
			return "0.0.0.0";
		}

		private string GetCultureName()
		{
			if (Engine != null && Engine.PathManager != null)
			{
				return Engine.PathManager.CultureName;
			}

			return "ko-KR";
		}
		
	}
}
