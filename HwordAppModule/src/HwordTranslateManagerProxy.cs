/*
 * Carries translation items from native code into managed objects and gives the translation panel
 * a manager object to call. TranslateData copies an item's id, its story type and two native
 * UTF-16 strings into managed fields. HwordTranslateManagerProxy keeps the frame it was given. Its
 * queries return fixed values: zero, false, an empty list, an empty string, or an array holding
 * one null entry. Its action methods change no state, so repeated calls always give the same
 * answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BrineVo;

namespace HwordAppModule
{
    /// <summary>
    /// One translation item: the item id and story type as passed in, plus the original and
    /// translated text.
    /// </summary>
    public class TranslateData
    {
        public int itemId;
        public int storyType;
        public string strText;
        public string strTranslatedText;

        /// <summary>
        /// Each pointer is read as a zero-terminated UTF-16 string; it can be treated as char*
        /// because both are 16-bit units. The text is copied into a new managed string, so the
        /// native buffers are not referenced afterwards.
        /// </summary>
        public unsafe TranslateData(int nItemID, int nStoryType, UInt16* oriText, UInt16* transText)
        {
            itemId = nItemID;
            storyType = nStoryType;
            strText = new string((char*)oriText);
            strTranslatedText = new string((char*)transText);
        }
    }

    /// <summary>
    /// Keeps the frame it was given; Dispose releases nothing.
    /// </summary>
    public class HwordTranslateManagerProxy : IDisposable
    {
        private HwordFrameProxy m_Frame;

        public HwordTranslateManagerProxy(HwordFrameProxy frame)
        {
            m_Frame = frame;
        }

        protected virtual void Dispose(bool disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        public void OnTranslateLanguageStart()
        {

        }

        public string[] GetDocumentLanguage()
        {
            // A one-element array whose element is null, so callers get Length 1 rather than an
            // empty array.
            string[] reval = new string[1];              

            return reval;
        }

        /// <summary>
        /// Like GetDocumentLanguage, this gives one null entry whatever currentLanguage is.
        /// </summary>
        public string[] GetTranslateLanguage(int currentLanguage)
        {
            string[] reval = new string[1];

            return reval;
        }

        public void SetDocumentLanguageCode(int currentLanguage)
        {
            
        }

        public void SetTranslateLanguageCode(int currentLanguage)
        {
            
        }

        public void UpdateTranslateRemainAmount()
        {
            
        }

        /// <summary>
        /// The amount queries, GetTranslateState and GetLastError all return 0.
        /// </summary>
        public int GetTranslateTotalAmount()
        {
            return 0;
        }

        public int GetTranslateRemainAmount()
        {
            return 0;
        }

        public int GetTranslateChargedAmount()
        {
            return 0;
        }

        public int GetTranslateState()
        {
            return 0;
        }

        public int GetLastError()
        {
            return 0;
        }

        /// <summary>
        /// message comes back unchanged.
        /// </summary>
        public void GetTranslateResource(ref string message)
        {
            
        }

        public double GetProgressValue()
        {
            return 0;
        }

        public void OnReserveAction(int action)
        {
            
        }

        public void OnTranslateAction()
        {
            
        }
        public void OnTranslateStart()
        {
            
        }

        public void OnTranslateStop()
        {
            
        }

        public void OnTranslateReset()
        {
            
        }

        /// <summary>
        /// Returns false whatever service and showErrorMessage are, and no message is shown.
        /// </summary>
        public bool IsServiceInfoFlags(int service, bool showErrorMessage)
        {
            bool reval = false;

            return reval;
        }

        /// <summary>
        /// Returns an empty string, not null.
        /// </summary>
        public string GetUserAccount()
        {
            string reval = "";

            return reval;
        }

        public void OnAccountSetting()
        {
            
        }

        public void OnRefreshTranslationCapacity()
        {
            
        }

        public void OnExpertTranslation()
        {
            
        }

        public void OnPayNowTranslation()
        {
           
        }

        public void OnTranslateHelp()
        {
            
        }

        public void OnTranslateShowTooltip(bool show)
        {
           
        }
        
        /// <summary>
        /// Returns false and leaves list as it was passed, neither cleared nor filled.
        /// </summary>
        public bool GetTranslateList(int nStoryType, int startIndex, ref List<TranslateData> list)
        {
            return false;
        }

        public int GetTranslateListCount(int nStoryType )
        {
            return 0;
        }

        public void SelectTranslationItem(int nStoryType, int nItemID)
        {
           
        }

        public bool IsValidData(int nStoryType)
        {
            return false;
        }

        public void SetValidData(int nStoryType, bool vaild)
        {
           
        }

        public void SetApplyDefaultFormat(bool setApplyDefaultFormat)
        {
            
        }
        
        public void OnApplyOverwrite(int nStoryType, int nItemID)
        {

        }

        public void OnApplyPreText(int nStoryType, int nItemID)
        {
           
        }

        public void OnApplyPostText(int nStoryType, int nItemID)
        {
            
        }

        public void OnApplyPreParagraph(int nStoryType, int nItemID)
        {
            
        }

        public void OnApplyPostParagraph(int nStoryType, int nItemID)
        {
            
        }

        public void OnApplyCopy(int nStoryType, int nItemID)
        {
            
        }

        public void OnApplyAsComment(int nStoryType, int nItemID)
        {
            
        }

        public void OnAllApplyOverwrite()
        {
            
        }

        public void OnAllApplyPreParagraph()
        {
            
        }

        public void OnAllApplyPostParagraph()
        {
            
        }

        public void OnAllApplyAsComment()
        {
            
        }

        public bool IsOnlyHaveMainTextTranslationItems()
        {
            return false;
        }

        public bool CanTranslation(int nType)
        {
            return false;
        }

        /// <summary>
        /// A new empty list on each call, so a caller may change it without affecting later
        /// results.
        /// </summary>
        public ArrayList GetInvaildTranslateItems(int nStoryType)
        {
            return new ArrayList();
        }

        public bool IsPreviousHistory()
        {
            return false;
        }
        public void OnPreviousHistory()
        {
            
        }

        /// <summary>
        /// Returns a null pointer, so anything using it must check for null before dereferencing.
        /// </summary>
        private unsafe CHwordTranslateManager* GetNative()
        {
            CHwordTranslateManager* reval = null;
            
            return reval;
        }
    }
}
