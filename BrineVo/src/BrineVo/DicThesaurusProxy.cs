/*
 * Wraps a native thesaurus dictionary object behind a shared instance and keeps two managed lists
 * beside it: thesaurus entries as key/value string pairs, and search keywords. The constructor
 * creates the native object. Init then reads whether the dictionary is open and whether the
 * speller is loaded, and Finish uses those two flags to decide which native release calls to make.
 * Display options go straight to the native object as integer flags. List lengths come from
 * separate counters rather than from the lists themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TalretecOfficeUtil;

namespace BrineVo
{
    public partial class DicThesaurusProxy : IDisposable
    {
        /// <summary>
        /// Created by the first GetInstance call and returned by every later call.
        /// </summary>
        static DicThesaurusProxy s_Instance;
        unsafe DicHanThesaurus* m_NativePointer;
        string m_Keyword;
        readonly List<KeyValuePair<string, string>> m_ThesaurusList;
        readonly List<string> m_SearchList;
        /// <summary>
        /// These counters are what the two Len methods return. The Add and Clear methods here leave
        /// them untouched, so they can differ from the lists' Count.
        /// </summary>
        uint dicListSize;
        uint searchListSize;
        int m_IsDicOpen;
        int m_IsLoadTalretecSpeller;

        public unsafe DicThesaurusProxy()
        {
            m_ThesaurusList = new List<KeyValuePair<string, string>>();
            m_SearchList = new List<string>();
            m_NativePointer = DicHanThesaurus.Create();
            dicListSize = 0;
            searchListSize = 0;
            // Starts at 1, so Finish calls DicClose even if Init never ran. The speller flag
            // starts at 0, so ReleaseSpeller runs only after Init reports the speller loaded.
            m_IsDicOpen = 1;
            m_IsLoadTalretecSpeller = 0;
        }

        public unsafe void Init()
        {
            // Overwrites both constructor defaults with the native state; calling this before
            // Finish makes the release calls match what the native side reports.
            m_IsDicOpen = m_NativePointer->IsDicOpen();
            m_IsLoadTalretecSpeller = m_NativePointer->IsLoadTalretecSpeller();
        }
        /// <summary>
        /// Releases the dictionary first and then the speller, each only when its flag is nonzero.
        /// The flags are not reset, so a second call repeats both releases.
        /// </summary>
        public unsafe void Finish()
        {
            if (m_IsDicOpen != 0)
            {
                m_NativePointer->DicClose();
            }
            if (m_IsLoadTalretecSpeller != 0)
            {
                m_NativePointer->ReleaseSpeller();
            }
        }
        public int GetThesaurusListLen()
        {
            return (int)dicListSize;
        }
        public void ClearThesaurusList()
        {
            m_ThesaurusList.Clear();
        }
        public KeyValuePair<string, string> GetThesaurusList(int index)
        {
            // An index that is negative or at least Count yields a pair whose key and value are
            // both null instead of throwing. With 3 entries, index 3 returns (null, null).
            if (m_ThesaurusList.Count > index && index >= 0)
            {
                return m_ThesaurusList[index];
            }

            return new KeyValuePair<string, string>(null, null);
        }


        public int GetSearchListLen()
        {
            return (int)searchListSize;
        }
        public void ClearSearchList()
        {
            m_SearchList.Clear();
        }
        public void AddSearchKeyWord(string searchKeyword)
        {
            m_SearchList.Add(searchKeyword);
        }
        public string GetSearchList(int index)
        {
            // Returns null when the list is empty or the index is negative.
            if (m_SearchList.Count != 0 && index >= 0)
            {
                return m_SearchList[index];
            }
            return null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowMode()
        {
            // Only a native value of exactly 1 reads as true; 0, 2 or -1 all read as false. The
            // other Get methods use the same rule, and the Set methods write 1 for true and 0 for
            // false.
            return m_NativePointer->GetBShowMode() == 1;
        }
        public unsafe void SetBShowMode([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowMode(1);
            }
            else
            {
                m_NativePointer->SetBShowMode(0);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowRegTitle()
        {
            return m_NativePointer->GetBShowRegTitle() == 1;
        }
        public unsafe void SetBShowRegTitle([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowRegTitle(1);
            }
            else
            {
                m_NativePointer->SetBShowRegTitle(0);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowEqualWord()
        {
            return m_NativePointer->GetBShowEqualWord() == 1;
        }
        public unsafe void SetBShowEqualWord([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowEqualWord(1);
            }
            else
            {
                m_NativePointer->SetBShowEqualWord(0);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowConferWord()
        {
            return m_NativePointer->GetBShowConferWord() == 1;
        }
        public unsafe void SetBShowConferWord([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowConferWord(1);
            }
            else
            {
                m_NativePointer->SetBShowConferWord(0);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowLSWord()
        {
            return m_NativePointer->GetBShowLSWord() == 1;
        }
        public unsafe void SetBShowLSWord([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowLSWord(1);
            }
            else
            {
                m_NativePointer->SetBShowLSWord(0);
            }
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowEtcWord()
        {
            return m_NativePointer->GetBShowEtcWord() == 1;
        }
        public unsafe void SetBShowEtcWord([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowEtcWord(1);
            }
            else
            {
                m_NativePointer->SetBShowEtcWord(0);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetBShowNotEqualWord()
        {
            return m_NativePointer->GetBShowNotEqualWord() == 1;
        }
        public unsafe void SetBShowNotEqualWord([MarshalAs(UnmanagedType.U1)] bool bNewValue)
        {
            if (bNewValue == true)
            {
                m_NativePointer->SetBShowNotEqualWord(1);
            }
            else
            {
                m_NativePointer->SetBShowNotEqualWord(0);
            }
        }

        public static DicThesaurusProxy GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new DicThesaurusProxy();
            }
            return s_Instance;
        }
        
        /// <summary>
        /// Calls NativeDispose whether disposing is true or false.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            NativeDispose();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
