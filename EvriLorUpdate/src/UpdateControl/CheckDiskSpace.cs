/*
 * Estimates how much free space an update needs on each drive and checks that against what the
 * drives report. AddTarget passes a product or package item to ResearchItem. ResearchItem finds a
 * per-drive record through GetDisk and adds the item's share to that record's RequirementSize. The
 * records build up in m_disk across calls, so IsOK only covers targets added before it runs.
 * IsDefaultSizeSpaceExist is separate: it checks one path's drive against a fixed threshold.
 */
using System;
using System.IO;
using System.Collections;
using System.Management;
using EvriLor.Update.UpdateControl.Filter;

namespace EvriLor.Update.UpdateControl
{
	class CheckDiskSpace
	{
		/// <summary>
		/// Holds one DriveInformation per distinct drive letter, created on first use by GetDisk.
		/// Requirements keep adding up for as long as this object lives.
		/// </summary>
		private ArrayList m_disk = new ArrayList();
		
		/// <summary>
		/// Fails on the first drive whose free space is at or below its summed requirement, so
		/// equal values count as too little. If no targets were added, it returns true.
		/// </summary>
		public Boolean IsOK()
		{
			foreach(DriveInformation info in m_disk)
			{
				DriveInfo drive = new DriveInfo(info.DriveName);

				if(drive == null)
				{
					return false;
				}

				if(drive.TotalFreeSpace <= info.RequirementSize)
				{
					return false;
				}
			}
			return true;
		}

		#region < Add Check Target Method >
		public void AddTarget(IPrdocutItemBase productItem)
		{
			if(productItem == null)
				return;

			if(productItem != null)
			{
				ResearchItem(productItem);
			}
		}

		public void AddTarget(IExternalPackageItemBase pakcageItem)
		{
			if(pakcageItem == null)
				return;

			if(pakcageItem != null)
			{
				ResearchItem(pakcageItem);
			}
		}

		#endregion
		
		#region < Research Item >
		private void ResearchItem(IPrdocutItemBase item)
		{
			// Items marked for removal add no requirement.
			if(item.IsRemoveMark())
				return;
			
			Int64 freeSize = 0; 
			DriveInformation downloadDisk = GetDisk(Util.Path.GetDownloadTempPath());

			// Example: a 100-byte download gives a freeSize of 150, so the download drive gets 250
			// here. Another 150 then goes either to the download drive (400 in total) or to the
			// install drive below.
			freeSize = (Int64)(item.GetDownloadSize() * 1.5);

			// calcul download disk requirement belong to Default Size //
			downloadDisk.RequirementSize += item.GetDownloadSize() + freeSize; 

			string installPath = item.GetInstalledPath();

			// A new item that is not yet installed has no install location, so its extra share
			// stays on the download drive. The same happens when the install path is empty.
			if(item.IsNewReleae() && !item.IsInstalled())
			{
				downloadDisk.RequirementSize += freeSize;
			}
			else if(installPath != string.Empty)
			{
				// Only a non-empty path gets here, since IsEqualDrive never matches an empty path.
				DriveInformation installDisk = GetDisk(installPath);
				installDisk.RequirementSize += freeSize;
			}
			else
			{
				downloadDisk.RequirementSize += freeSize;
			}
		}

		/// <summary>
		/// Follows the same rules as the product overload, but without the removal-mark check.
		/// </summary>
		private void ResearchItem(IExternalPackageItemBase item)
		{
			Int64 freeSize = 0; 
			DriveInformation downloadDisk = GetDisk(Util.Path.GetDownloadTempPath());

			freeSize = (Int64)(item.GetDownloadSize() * 1.5);

			// calcul download disk requirement belong to Default Size //
			downloadDisk.RequirementSize += item.GetDownloadSize() + freeSize; 

			string installPath = item.GetInstalledPath();

			if(item.IsNewReleae() && !item.IsInstalled())
			{
				downloadDisk.RequirementSize += freeSize;
			}
			else if(installPath != string.Empty)
			{
				DriveInformation installDisk = GetDisk(installPath);
				installDisk.RequirementSize += freeSize;
			}
			else
			{
				downloadDisk.RequirementSize += freeSize;
			}
		}
		#endregion

		#region < GetDisk >

		/// <summary>
		/// Matches on the first character only and ignores case, so "c:\a" and "C:\b" share one
		/// record. A drive not seen before gets a new record with a requirement of zero.
		/// </summary>
		private DriveInformation GetDisk(string path)
		{
			foreach(DriveInformation disk in m_disk)
			{
				if(disk.IsEqualDrive(path))
					return disk;
			}
			DriveInformation info = new DriveInformation(path);
			m_disk.Add(info);
			return info;
		}
		#endregion

		private class DriveInformation
		{
			private string m_drive;
			public long RequirementSize;
			
			public string DriveName
			{
				get	{return m_drive;}
			}

			public DriveInformation(string drive)
			{
				// Keeps only the first character, e.g. "D:\Games" becomes "D", which DriveInfo
				// accepts as a drive letter.
				if(1 < drive.Length)
				{
					drive = drive.Remove(1);
				}
				m_drive = drive;
			}

			public bool IsEqualDrive(string path)
			{
				if(path == string.Empty)
				{
					return false;
				}
				if(1 < path.Length)
				{
					path = path.Remove(1);
				}
				if(m_drive.ToLower() != path.ToLower())
				{
					return false;
				}
				return true;
			}
		}

        public bool IsDefaultSizeSpaceExist( string path )
        {
            // GetDisk also adds this path's drive to m_disk, with a requirement of zero, if it was
            // not there yet.
            DriveInfo drive = new DriveInfo( GetDisk( path ).DriveName );
            if ( drive == null )
            {
                UpdateLog.WriteLog( true, "DEBUG: IsDefaultSizeSpaceExist, driveInfo == null", UpdateServerResult.OK );
                return false;
            }
            if ( drive.TotalFreeSpace <= 1572864000 )        // 1024*1024*1.5*1000, total 1.5G default size //
            {
                UpdateLog.WriteLog( true, "DEBUG: IsDefaultSizeSpaceExist, driveInfo.TotalFreeSpace <= 1572864000", UpdateServerResult.OK );
                return false;
            }
            UpdateLog.WriteLog( true, "DEBUG: IsDefaultSizeSpaceExist, driveInfo.TotalFreeSpace = " + drive.TotalFreeSpace.ToString(), UpdateServerResult.OK );
            return true;

        }
	}
}
