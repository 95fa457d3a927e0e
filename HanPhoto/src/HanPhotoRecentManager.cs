/*
 * Stores the view mode as one XML element under the FrameInfos group. Reading and writing both
 * accept only 0 to 2.
 */
namespace HanPhoto
{
	using Talretec.Controls.Manager;

	/// <summary>
	/// Persists the last view mode in the app's section of the recent-settings store, the one
	/// RecentManager.Save writes.
	/// </summary>
	public class HanPhotoRecentManager : RecentManager
	{
		/// <summary>
		/// The section key passed to every IniManager call here.
		/// </summary>
		public static string appName = "HPhoto";

		/// <summary>
		/// Reads only the first element. On any failure the value is left unchanged: no element, a
		/// null element, or text that is not an integer.
		/// </summary>
		bool GetInteger(string groupName, string elementName, string attributeName, ref int value)
		{
			int count = IniManager.GetElementCount(appName, groupName, elementName, false);
			int result = 0;
			bool success = false;

			if (count > 0)
			{
				string xml = IniManager.GetElement(appName, groupName, elementName, 0, false);
				if (xml != null)
				{
					string data = XmlToData(xml, attributeName);
					if (int.TryParse(data, out result))
					{
						success = true;
					}
				}
			}

			if (success)
			{
				value = result;
			}

			return success;
		}

		void AddItem(string groupName, string elementName, string attributeName, string value)
		{
			// Clearing before adding stops entries from piling up across sessions.
			IniManager.Clear(appName, groupName, elementName, false);
			IniManager.AddData(appName, groupName, DataToXml(elementName, attributeName, value), false);
		}

		public bool GetViewMode(ref int value)
		{
			string groupName = "FrameInfos";
			string elementName = "ViewMode";
			string attrName = "Value";
			bool isSuccess = false;

			// A stored 5 is written into value but the method returns false, so callers must check
			// the result.
			if (GetInteger(groupName, elementName, attrName, ref value))
			{
				// Only the view modes 0, 1 and 2 are accepted.
				if ((value >= 0) && (value < 3))
				{
					isSuccess = true;
				}
			}
			return isSuccess;
		}
		
		public void AddViewMode()
		{
			int viewModeValue = HanPhotoApp.Instance.PhotoEngineSite.GetBeforeViewMode();
			// An out-of-range mode is skipped, which leaves the previously stored mode in place.
			if ((viewModeValue >= 0) && (viewModeValue < 3))
			{
				AddItem("FrameInfos", "ViewMode", "Value", viewModeValue.ToString());
			}
		}
	}
}
