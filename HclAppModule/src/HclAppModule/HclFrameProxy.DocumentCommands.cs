using System;
using System.Runtime.InteropServices;

namespace HclAppModule
{
    /// <summary>
    /// The frame's document commands (new, open, save, close, print), its view panes and idle
    /// processing; each asks the native frame and answers a neutral value when there is none.
    /// </summary>
    public partial class HclFrameProxy
    {
        /// <summary>Opens the file into the frame's workbook (openType: the format, openAttr: 0x40 read-only).</summary>
        unsafe public bool OpenDocument(string path, uint openType, uint openAttr, string arg)
        {
            if (m_Native == null || path == null)
                return false;
            fixed (char* p = path)
            fixed (char* a = arg)
            {
                return m_Native->OpenDocument((ushort*)p, openType, openAttr, (ushort*)a) != 0;
            }
        }

        /// <summary>Saves the workbook to the path (the current path when null) in the file type (HclFileType).</summary>
        unsafe public bool SaveDocument(string path, int fileType, uint saveAttr)
        {
            if (m_Native == null)
                return false;
            fixed (char* p = path)
            {
                return m_Native->SaveDocument((ushort*)p, fileType, saveAttr) != 0;
            }
        }

        /// <summary>Starts a new workbook in the frame; returns 0 when it was made.</summary>
        unsafe public int NewDocument(int fromOtherInstance)
        {
            return m_Native != null ? m_Native->NewDocument(fromOtherInstance) : -1;
        }

        unsafe public bool CloseDocument()
        {
            return m_Native != null && m_Native->CloseDocument() != 0;
        }

        /// <summary>Prints the open workbook on the printer named on the command line.</summary>
        unsafe public void PrintDocFromShell(string printerName, string printerDriver, string printerPort)
        {
            if (m_Native == null)
                return;
            fixed (char* n = printerName)
            fixed (char* d = printerDriver)
            fixed (char* p = printerPort)
            {
                m_Native->PrintDocFromShell((ushort*)n, (ushort*)d, (ushort*)p);
            }
        }

        /// <summary>Runs the action the engine handles itself; result tells whether it ran.</summary>
        unsafe public void OnCommandAction(int actionId, ref bool result)
        {
            if (m_Native == null)
                return;
            bool done = result;
            m_Native->OnCommandAction(actionId, &done);
            result = done;
        }

        /// <summary>Runs the verb (open, edit...) of the selected embedded object.</summary>
        unsafe public bool DoVerbOleClient(int index)
        {
            return m_Native != null && m_Native->DoVerbOleClient(index);
        }

        unsafe public void SetFocusMainView()
        {
            if (m_Native != null)
                m_Native->SetFocusMainView();
        }

        unsafe public bool IsActiveViewFocused()
        {
            return m_Native != null && m_Native->IsActiveViewFocused();
        }

        /// <summary>Whether the view panes have to be laid out again (after a split or a freeze changed).</summary>
        unsafe public bool IsNeedRelocationView()
        {
            return m_Native != null && m_Native->IsNeedRelocationView();
        }

        /// <summary>The split of the sheet view: 0 none, 1 horizontal, 2 vertical, 3 both.</summary>
        unsafe public int GetSplitStatus()
        {
            return m_Native != null ? m_Native->GetSplitStatus() : 0;
        }

        unsafe public SheetTabItem.ViewPos GetActiveViewPane()
        {
            return m_Native != null ? (SheetTabItem.ViewPos)m_Native->GetActiveViewPane() : SheetTabItem.ViewPos.LeftTop;
        }

        unsafe public void OnIdle()
        {
            if (m_Native != null)
                m_Native->OnIdle();
        }
    }
}
