/*
 * Keeps a visibility flag for each of eight status bar items, all visible by default. The flags
 * are overwritten from the recent manager at creation and saved back on every change and on
 * Dispose. Dirty marks a change; nothing here clears it.
 */
using Talretec.Controls.Native;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;

namespace Hword
{
	public class HwordStatusbarManager
	{
		private Dictionary<string, bool> statusbarInfos;
		public HwordStatusbarManager()
		{
			statusbarInfos = new Dictionary<string, bool>();
			statusbarInfos.Add("PageInfo", true);
			statusbarInfos.Add("WordInfo", true);
			statusbarInfos.Add("Over", true);
			statusbarInfos.Add("Capslock", true);
			statusbarInfos.Add("TrackChange", true);
			statusbarInfos.Add("ViewMode", true);
			statusbarInfos.Add("ZoomSlider", true);
			statusbarInfos.Add("ZoomInfo", true);
			LoadInfo();
			Dirty = true;
		}
		public bool Dirty { get; set; }
		public void Dispose()
		{
			SaveInfo();
		}

		public bool GetVisible(string id)
		{
			bool result = true;
			// TryGetValue sets result to false when the id is missing, so an unknown id reads as
			// hidden despite the true start value.
			statusbarInfos.TryGetValue(id, out result);
			return result;
		}

		public void SetVisible(string id, bool visible)
		{
			// Unknown ids are ignored, so no new items can be added.
			if ( statusbarInfos.ContainsKey(id))
			{
				statusbarInfos.Remove(id);
				statusbarInfos.Add(id, visible);
				SaveInfo();
				Dirty = true;
			}
		}
		
		#region 상태 Load & Save
		///<summary> 상태 정보를 저장한다.</summary>
		private void SaveInfo()
		{
			Hword.HwordApp.RecentManager.SaveStatusbarInfos(statusbarInfos);
		}

		///<summary>상태 정보를 불러온다.</summary>
		private void LoadInfo()
		{
			Hword.HwordApp.RecentManager.LoadStatusbarInfos(statusbarInfos);
		}
		#endregion
	}
}
