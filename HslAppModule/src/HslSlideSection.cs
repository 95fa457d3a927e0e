/*
 * Declares three types. HslTextBulletManager holds no state. HslSlideSection records a section's
 * GUID, title, start and end indices and expand flag, set only by its constructor.
 * HslThemeManagerProxy forwards theme queries to a native theme manager, casting the managed
 * ThemeType to the native enum and indices to uint. On disposal it frees that manager only when
 * m_IsCreate is set; otherwise it just forgets the pointer.
 */
using System;
using System.Runtime.ExceptionServices;
using AlbeNia;


namespace HslAppModule
{
	public class HslTextBulletManager
	{
		public HslTextBulletManager()
		{
		}
	}
	public class HslSlideSection : IDisposable
	{
		string  m_Guid, m_Title;
		/// <summary>
		/// Indices are stored exactly as passed, with no check that start is not after end.
		/// </summary>
		int m_StartIndex, m_EndIndex;
		bool    m_IsExpand;
		public HslSlideSection(string guid, string title, int startIndex, int endIndex, bool isExpand)
		{
			m_Guid = guid;
			m_Title = title;
			m_StartIndex = startIndex;
			m_EndIndex = endIndex;
			m_IsExpand = isExpand;
		}

		#region HandleProcessCorruptedStateExceptions	

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
		}
		#endregion
		#region IDisposable Members

		public void Dispose()
		{

			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
		public string GetGuid()
        {
			return m_Guid;
		}
		public string GetTitle()
        {
			return m_Title;
		}
		
		public int GetStartIndex()
        {
			return m_StartIndex;
		}
		public int GetEndIndex()
        {
			return m_EndIndex;
		}
		
		public bool IsExpand()
        {
			return m_IsExpand;
		}
	}

			unsafe public partial class HslThemeManagerProxy : System.IDisposable
			{
			private CHslThemeManager *m_Native = null;
			/// <summary>
			/// Ownership flag: when true, disposal calls Destroy on the native manager and deletes
			/// it; when false, the pointer is only cleared.
			/// </summary>
			bool m_IsCreate;
			private void DisposeManaged()
			{
				DisposeNative();
			}				
			private unsafe void DisposeNative()
			{
				CHslThemeManager * native = m_Native;
				if (native != null)
				{
					if (m_IsCreate)
					{
						CHslThemeManager *destructee = native;
						if (destructee != null)
						{
							destructee->Destroy();
							NativeHeap.Delete(destructee);
						}
					}
					// The pointer is cleared whether or not it was freed, so a repeated Dispose
					// finds null and does nothing.
					m_Native = null;
				}
			}
			public unsafe int GetDefaultThemeIndex()
			{
				return ((int)m_Native->GetDefaultThemeIndex());
			}
			public unsafe void OnFlagLoadTheme(ThemeType type)
			{
				m_Native->OnFlagLoadTheme((CHslThemeManager.ThemeType)(type));
			}
			public unsafe int GetThemeCount(ThemeType type)
			{
				return ((int)m_Native->GetThemeCount((CHslThemeManager.ThemeType)(type)));
			}
			public unsafe string GetThemeName(ThemeType type,int index)
			{
				// The index is cast to uint, so a negative value becomes a large one. For example,
				// -1 becomes 4294967295.
				return MarshalUtil.ToNetString(m_Native->GetThemeName((CHslThemeManager.ThemeType)(type), (uint)index));
			}
			public unsafe string GetThemePath(ThemeType type,int index)
			{
				return MarshalUtil.ToNetString(m_Native->GetThemePath((CHslThemeManager.ThemeType)(type), (uint)index));
			}
			private unsafe CHslThemeManager* GetNative()
			{
				return m_Native;
			}
			private CHslThemeManager.ThemeType GetType(ThemeType type)
			{
				return (CHslThemeManager.ThemeType)(type);
			}

			#region IDisposable Members

			[HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					DisposeNative();
				}
				else
				{
					DisposeNative();
				}
			}


			public void Dispose()
			{

				Dispose(true);
				GC.SuppressFinalize(this);
			}
			#endregion
		}

}
