/*
 * Wraps one native equation app, created in the constructor, and forwards each editor action
 * (script, font, zoom, caret and macro calls) to EqNatives with that pointer. The host hands its
 * data set in with InitInstance and takes the result back with OnUpdateSet, and ExitInstance ends
 * the engine side. The managed frame site is wrapped in an EqFrameSiteProxy and kept in m_Site so
 * the engine can call back into the editor. Strings the engine returns are copied and freed by
 * TakeString, and strings going in are pinned for the length of each call.
 */
using System;
using System.Windows.Media;
using BrineVo;
using Talretec.Util;

namespace EqAppModule
{
    /// <summary>
    /// The EqApp proxy for IDisposable: the editor's single way into the native equation engine.
    /// </summary>
    public class EqAppProxy : IDisposable
    {
        /// <summary>
        /// The EqApp pointer
        /// </summary>
        unsafe CEqApp* m_Native;
        /// <summary>
        /// The EqFrameSite proxy handed to the engine
        /// </summary>
        EqFrameSiteProxy m_Site;

        /// <summary>
        /// Default constructor
        /// </summary>
        public unsafe EqAppProxy()
        {
            this.m_Site = null;
            // The native app is created here, before any data set or frame site is attached.
            this.m_Native = EqNatives.EqApp_Create();
        }

        #region IDisposable Members
        /// <summary>
        /// Releases the native app; a second call finds nothing left to release.
        /// </summary>
        protected unsafe virtual void Dispose(bool disposing)
        {
            // Only the Dispose path drops the managed site, and the finalizer path leaves other
            // managed objects alone.
            if (disposing)
                m_Site = null;

            if (m_Native != null)
            {
                // Deleting the app and clearing the pointer happen on both paths, so the native
                // object is freed even when Dispose is never called.
                EqNatives.EqApp_Delete(m_Native);
                m_Native = null;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~EqAppProxy()
        {
            this.Dispose(false);
        }
        #endregion

        #region Instance
        /// <summary>
        /// Hands the host's data set to the engine; false when the set carries no native set.
        /// </summary>
        public unsafe bool InitInstance(CEqDataSet managedSet)
        {
            // A null set returns false without reaching the engine; otherwise the result is the
            // engine's.
            if (managedSet == null)
                return false;
            return EqNatives.EqApp_InitInstance(m_Native, (EqEngineSet*)managedSet.GetNative());
        }

        public unsafe void ExitInstance()
        {
            // The engine exits first and the site proxy is dropped afterwards, so the site stays
            // referenced until the engine call has returned.
            EqNatives.EqApp_ExitInstance(m_Native);
            m_Site = null;
        }

        /// <summary>
        /// Writes the editor's result back into the host's data set.
        /// </summary>
        public unsafe void OnUpdateSet(CEqDataSet managedSet)
        {
            // A null set is ignored and nothing is written.
            if (managedSet == null)
                return;
            EqNatives.EqApp_UpdateSet(m_Native, (EqEngineSet*)managedSet.GetNative());
        }

        public unsafe void CopyInitDataSet()
        {
            EqNatives.EqApp_CopyInitDataSet(m_Native);
        }

        public unsafe bool IsModified()
        {
            return EqNatives.EqApp_IsModified(m_Native);
        }

        public unsafe bool GetResult()
        {
            return EqNatives.EqApp_GetResult(m_Native);
        }

        public unsafe bool OnClose()
        {
            return EqNatives.EqApp_OnClose(m_Native);
        }
        #endregion

        #region Frame and view
        public unsafe void SetFrameSiteCli(IEqFrameSiteCli site)
        {
            m_Site = new EqFrameSiteProxy(site);
            // The new proxy replaces any earlier one in m_Site, which keeps it referenced from
            // this object after the call returns.
            EqNatives.EqApp_SetFrameSite(m_Native, m_Site);
        }

        public unsafe bool CreateFrame(IntPtr frameHandle)
        {
            return EqNatives.EqApp_CreateFrame(m_Native, frameHandle);
        }

        public unsafe bool CreateView()
        {
            return EqNatives.EqApp_CreateView(m_Native);
        }

        public unsafe IntPtr GetViewHandle()
        {
            return EqNatives.EqApp_GetViewHandle(m_Native);
        }

        public unsafe void SetFocusMainView()
        {
            EqNatives.EqApp_SetFocusMainView(m_Native);
        }

        public unsafe bool SendCommandMessage(int actionId)
        {
            return EqNatives.EqApp_SendCommand(m_Native, actionId);
        }
        #endregion

        #region Script
        public unsafe string GetScript()
        {
            // TakeString turns a null engine result into an empty string, so this never returns
            // null.
            return TakeString(EqNatives.EqApp_GetScript(m_Native));
        }

        /// <summary>
        /// The text typed into the script combo goes into the equation.
        /// </summary>
        public unsafe bool OnSelScriptCombo(string script)
        {
            // A null script returns false; otherwise true is returned whatever the engine does
            // with the text.
            if (script == null)
                return false;
            // fixed pins the string so the engine gets a stable pointer to its null-terminated
            // characters for the length of the call.
            fixed (char* text = script)
                EqNatives.EqApp_InsertScript(m_Native, (ushort*)text);
            return true;
        }

        public void OnSelMacroList(string script)
        {
            // The bool result of the script insert is dropped.
            OnSelScriptCombo(script);
        }

        public unsafe void EnableAutoComplete(bool enable)
        {
            EqNatives.EqApp_EnableAutoComplete(m_Native, enable);
        }
        #endregion

        #region Font
        public unsafe string GetFontName()
        {
            return TakeString(EqNatives.EqApp_GetFontName(m_Native));
        }

        public unsafe bool SetFontName(string name)
        {
            // A null name returns false; otherwise the engine's answer is returned.
            if (name == null)
                return false;
            fixed (char* text = name)
                return EqNatives.EqApp_SetFontName(m_Native, (ushort*)text);
        }

        public bool OnSelFontCombo(string name)
        {
            return SetFontName(name);
        }

        public unsafe int GetFontSize()
        {
            return EqNatives.EqApp_GetFontSize(m_Native);
        }

        /// <summary>
        /// False when the engine refuses the size.
        /// </summary>
        public unsafe bool OnSelFontSizeCombo(int size)
        {
            return EqNatives.EqApp_SetFontSize(m_Native, size);
        }

        /// <summary>
        /// The engine keeps the colour as a COLORREF (0x00BBGGRR).
        /// </summary>
        public unsafe Color GetFontColor()
        {
            uint colorRef = EqNatives.EqApp_GetFontColor(m_Native);
            return ColorUtil.ConvertFromUInt32ToColor(colorRef);
        }

        public unsafe void OnTextColorChanged(Color color)
        {
            EqNatives.EqApp_SetFontColor(m_Native, ColorUtil.ConvertFromColorToUInt32(color));
        }

        public unsafe int OnLineModeButton()
        {
            // This only reads the engine's current line mode and changes nothing.
            return EqNatives.EqApp_GetLineMode(m_Native);
        }
        #endregion

        #region Zoom, caret and divider
        public unsafe int GetZoomComboIndex()
        {
            return EqNatives.EqApp_GetZoomComboIndex(m_Native);
        }

        public unsafe bool OnSelZoomRatioCombo(int index)
        {
            return EqNatives.EqApp_SetZoomComboIndex(m_Native, index);
        }

        public unsafe int GetScriptEditZoomRatio()
        {
            return EqNatives.EqApp_GetScriptZoomRatio(m_Native);
        }

        public unsafe void SetScriptZoomRatio(int ratio)
        {
            EqNatives.EqApp_SetScriptZoomRatio(m_Native, ratio);
        }

        public unsafe int GetCaretPos()
        {
            return EqNatives.EqApp_GetCaretPos(m_Native);
        }

        public unsafe void SetCaretPos(int pos)
        {
            EqNatives.EqApp_SetCaretPos(m_Native, pos);
        }

        public unsafe int GetDividerPosRatio()
        {
            return EqNatives.EqApp_GetDividerPosRatio(m_Native);
        }

        public unsafe void SetDividerPosRatio(int ratio)
        {
            EqNatives.EqApp_SetDividerPosRatio(m_Native, ratio);
        }
        #endregion

        #region Macros and images
        public unsafe void ResetMacroItems()
        {
            EqNatives.EqApp_ResetMacroItems(m_Native);
        }

        public unsafe void AddMacroItem(string name, string script)
        {
            // Pinning a null string gives a null pointer, so a null name or script reaches the
            // engine as a null pointer.
            fixed (char* nameText = name)
            fixed (char* scriptText = script)
                EqNatives.EqApp_AddMacroItem(m_Native, (ushort*)nameText, (ushort*)scriptText);
        }

        public unsafe void AddCommandIconImage(string name, string path)
        {
            fixed (char* nameText = name)
            fixed (char* pathText = path)
                EqNatives.EqApp_AddCommandIconImage(m_Native, (ushort*)nameText, (ushort*)pathText);
        }

        /// <summary>
        /// A bitmap handle of the script drawn at the given size, or zero.
        /// </summary>
        public unsafe IntPtr GetDrawItem(string script, int width, int height)
        {
            // A null script is passed on to the engine as a null pointer.
            fixed (char* text = script)
                return EqNatives.EqApp_GetDrawItem(m_Native, (ushort*)text, width, height);
        }
        #endregion

        /// <summary>
        /// Copies a string the engine allocated and frees the engine's copy.
        /// </summary>
        static unsafe string TakeString(ushort* text)
        {
            // The copy is taken before the engine's buffer is freed, because freeing first would
            // leave new string reading released memory. A null pointer gives an empty string and
            // is still passed to EqApp_FreeString.
            string result = (text == null) ? "" : new string((char*)text);
            EqNatives.EqApp_FreeString(text);
            return result;
        }
    }
}
