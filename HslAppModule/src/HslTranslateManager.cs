/*
 * TranslateData copies native zero-terminated UTF-16 strings into managed strings when it is
 * built, so it keeps no native pointers. HslTranslateManager tracks a login flag and a
 * session-check cancel flag for its frame, both false at start. HslShowMarker and HslSoundList
 * wrap native pointers they do not free; disposal only clears them. HslRehearsalManagerProxy owns
 * its record-show site and frees it on disposal, while the rehearsal manager pointer is only
 * cleared.
 */
using System;
using System.Runtime;
using System.Runtime.ExceptionServices;
using AlbeNia;

namespace HslAppModule
{
	public class TranslateData
	{
        public int itemID;
        public int paraIndex;
        public string shapeName;
        public string originText;
        public string translatedText;
        public int start;
        public int end;
        public int row;
        public int col;
        public bool isModify;
        /// <summary>
        /// The ushort pointers are read as char, which is also 16 bits wide. Each must point at a
        /// zero-terminated buffer.
        /// </summary>
        unsafe public TranslateData(int nItemID, ushort* nShapeName, int nParaIndex, ushort* nOriginText, ushort* nTranslatedText, int nStart, int nEnd, int nRow, int nCol, bool modify)
        {
            itemID = nItemID;
            // The characters up to the first zero are copied into a new managed string, so the
            // native buffer can be freed once the constructor returns.
            shapeName = new string((char*)nShapeName);
            paraIndex = nParaIndex;
            originText = new string((char*)nOriginText);
            translatedText = new string((char*)nTranslatedText);
            start = nStart;
            end = nEnd;
            row = nRow;
            col = nCol;
            isModify = modify;
        }
	}

	public partial class HslTranslateManager : IDisposable
	{
		private HslFrameProxy m_FrameProxy;
        /// <summary>
        /// Both flags are plain fields with no locking; each setter simply overwrites the value.
        /// </summary>
        private bool m_Login = false;
		private bool m_CancelSessionCheck = false;
		public HslTranslateManager(HslFrameProxy frame)
        {
            m_FrameProxy = frame;
			m_Login = false;
			m_CancelSessionCheck = false;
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
		public void SetLogin(bool login)
		{
			m_Login = login;
		}

        public bool GetLogin()
        {
            return m_Login;
        }

		public bool IsCancelSessionCheck()
		{
			return m_CancelSessionCheck;
		}

		public void SetCancelSessionCheck(bool cancelSessionCheck)
		{
			m_CancelSessionCheck = cancelSessionCheck;
		}
	}
	
		unsafe public partial class HslShowMarker : System.IDisposable
		{
			/// <summary>
			/// The marker pointer is borrowed; both dispose modes only null it.
			/// </summary>
			private Show.IHslShowMarker* m_Native = null;
			public  HslShowMarker(Show.IHslShowMarker* native)
			{
				m_Native = native;
			}

		#region HandleProcessCorruptedStateExceptions	

			[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					if(m_Native != null)
						m_Native = null;
				}
				else
				{
					if(m_Native != null)
						m_Native = null;
				}
			}
			#endregion
			#region IDisposable Members

			public void Dispose()
			{

				Dispose(true);
				GC.SuppressFinalize(this);
			}
			#endregion
			/// <summary>
			/// Returns null after Dispose, because both dispose branches clear the field.
			/// </summary>
			public unsafe Show.IHslShowMarker* GetNativeMarker()
			{
				return m_Native;
			}
		}

    unsafe public class HslSoundList : System.IDisposable
    {
        private CHslUserSoundList* m_UserSoundList = null;
        public unsafe HslSoundList( CHslUserSoundList* userSoundList )
        {
            m_UserSoundList = userSoundList;
        }

        #region HandleProcessCorruptedStateExceptions
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose( bool disposing )
        {
            if ( disposing )
            {
                m_UserSoundList = null;
            }
            else
            {
                m_UserSoundList = null;
            }
        }
        #endregion


        #region IDisposable Members

        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public unsafe int GetUserSoundCount()
        {
            CHslUserSoundList* UserSoundList = m_UserSoundList;
            if ( UserSoundList == null )
            return -1;
            return (int)UserSoundList->GetUserSoundCount();
        }

        public unsafe bool IsChangedUserSoundList()
        {
            CHslUserSoundList* UserSoundList = m_UserSoundList;
            if ( UserSoundList == null )
            return false;
            return UserSoundList->IsChangedUserSoundList(  );
        }

        public unsafe void SetChangedUserSoundList(bool isChanged)
        {
            CHslUserSoundList* UserSoundList = m_UserSoundList;
            if ( UserSoundList != null )
                UserSoundList->SetChangedUserSoundList( isChanged );
        }

        public unsafe int GetSoundListCount()
        {
            // The count comes from the global holder's item vector, not from m_UserSoundList. It
            // is the same for every instance, works after Dispose, and expects the holder and Get
            // to return non-null pointers.
            CUSSHolder* ussholder = CUSSHolder.GetInstance();
            CUSS *pCUSS = ussholder->Get();
            NativeVector* vector = &pCUSS->m_VectorWSItem;
            return (int)( vector->Size());
        }

        private unsafe CHslUserSoundList* GetUserSoundList()
        {
             return m_UserSoundList;
        }
	}



		unsafe public partial class HslRehearsalManagerProxy : System.IDisposable
		{
			private IHslRehearsalManager* m_Native = null;
			/// <summary>
			/// The site starts null, and this class frees it only during disposal.
			/// </summary>
			private HslRecordShowSiteProxy* m_Site = null;
			public  HslRehearsalManagerProxy(IHslRehearsalManager* native)
			{
				m_Native = native;
				m_Site = null;
			}

		#region HandleProcessCorruptedStateExceptions	

			private void DisposeManaged()
			{
				DisposeNative();
			}

			/// <summary>
			/// Both dispose modes reach this method, Dispose(true) through DisposeManaged. The site
			/// is destroyed, deleted from the native heap and cleared, so a repeated call skips it.
			/// </summary>
			private unsafe void DisposeNative()
			{
				if (m_Site != null)
				{
					HslRecordShowSiteProxy *destructee = m_Site;
					if (destructee != null)
					{
						destructee->Destroy();
						NativeHeap.Delete(destructee);
					}
					m_Site = null;
				}
				if(m_Native != null)
					m_Native = null;
			}
			private unsafe IHslRehearsalManager* GetNative()
			{
				return m_Native;
			}
			#endregion
			#region IDisposable Members

			[HandleProcessCorruptedStateExceptions]
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
				{
					DisposeManaged();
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
