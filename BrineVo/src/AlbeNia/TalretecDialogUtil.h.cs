using System;
using System.Windows.Interop;

namespace AlbeNia
{
    /// <summary>
    /// 아이템 선택 이벤트
    /// </summary>
    public class ItemSelectedEventArgs : System.EventArgs
    {
        private uint ctrlID;
        private uint itemID;

        public uint CtrlID
        {
            get { return ctrlID; }
        }

        public uint ItemID
        {
            get { return itemID; }
        }

        public ItemSelectedEventArgs(uint ctrlID, uint itemID)
        {
            this.ctrlID = ctrlID;
            this.itemID = itemID;
        }
    }

    /// <summary>
    /// Type changed event
    /// </summary>  
    public class TypeChangedEventArgs : System.EventArgs
    {
        private uint index;

        public uint Index
        {
            get { return index; }
        }

        public TypeChangedEventArgs(uint index)
        {
            this.index = index;
        }
    }

    /// <summary>
    /// Check changed event 
    /// </summary>
    public class CheckChangedEventArgs : System.EventArgs
    {
        private uint ctrlID;
        private bool check;

        public uint CtrlID
        {
            get { return ctrlID; }
        }

        public bool Checked
        {
            get { return check; }
        }

        public CheckChangedEventArgs(uint ctrlID, bool @checked)
        {
            this.ctrlID = ctrlID;
            this.check = @checked;
        }
    }

    /// <summary>
    /// Control button clicked event
    /// </summary>
    public class ButtonClickEventArgs : System.EventArgs
    {
        private uint ctrlID;

        public uint CtrlID
        {
            get { return ctrlID; }
        }

        public ButtonClickEventArgs(uint ctrlID)
        {
            this.ctrlID = ctrlID;
        }
    }

    /// <summary>
    /// File Ok Click event
    /// </summary>
    public class FileOkClickEventArgs : System.EventArgs
    {
        private bool isOk;

        public bool IsOk
        {
            get { return isOk; }
            set { isOk = value; }
        }

        public FileOkClickEventArgs(bool isOk)
        {
            this.isOk = isOk;
        }

    }

    /// <summary>
    /// Collection of callback arguments for file selection changes
    /// </summary>
    public class FileSelectionChangeEventArgs : System.EventArgs
    {
        private string filepath;

        public string FilePath
        {
            get { return filepath; }
        }

        public FileSelectionChangeEventArgs(string filepath)
        {
            this.filepath = filepath;
        }
    }

    /// <summary>
    /// Explorer style file dialog.
    /// </summary>
    public partial class ExplorerStyleFileDlg : IDisposable
    {
        /// <summary>
        /// The finalizer does only the native teardown in DestroyNative, because managed handlers and the
        /// GCHandle must not be touched from the finalizer.
        /// </summary>
        ~ExplorerStyleFileDlg() { Dispose(false); }

        /// <summary>
        /// The GCHandle is freed first, then every subscriber is removed one by one, and DestroyNative runs
        /// last. Keep DestroyNative last because the handle and handlers are released before the native
        /// teardown.
        /// </summary>
        private void DisposeManaged()
        {
            handle.Free();
            if (m_ItemSelectedHandler != null)
            {
                // GetInvocationList returns a snapshot, so removing handlers inside the loop does
                // not disturb the iteration.
                foreach (Delegate item in m_ItemSelectedHandler.GetInvocationList())
                    m_ItemSelectedHandler -= (ItemSelectedHandler)item;
            }
            if (m_TypeChangedHandler != null)
            {
                foreach (Delegate item in m_TypeChangedHandler.GetInvocationList())
                    m_TypeChangedHandler -= (TypeChangedHandler)item;
            }
            if (m_CheckChangedHandler != null)
            {
                foreach (Delegate item in m_CheckChangedHandler.GetInvocationList())
                    m_CheckChangedHandler -= (CheckChangedHandler)item;
            }
            if (m_ButtonClickHandler != null)
            {
                foreach (Delegate item in m_ButtonClickHandler.GetInvocationList())
                    m_ButtonClickHandler -= (ButtonClickHandler)item;
            }
            if (m_FileOkClickHandler != null)
            {
                foreach (Delegate item in m_FileOkClickHandler.GetInvocationList())
                    m_FileOkClickHandler -= (FileOkClickHandler)item;
            }
            if (m_FileSelectionChangeHandler != null)
            {
                foreach (Delegate item in m_FileSelectionChangeHandler.GetInvocationList())
                    m_FileSelectionChangeHandler -= (FileSelectionChangeHandler)item;
            }
            DestroyNative();
        }

        /// <summary>
        /// DialogType
        /// </summary>
        public enum DIALOG_TYPE
        {
            openFileDlg = 0,
            filePickerDlg = 1,
            folderPickerDlg = 2,
            saveFileDlg = 3
        }

        /// <summary>
        /// Control State
        /// </summary>
        public enum CTRL_STATE
        {
            CTRL_INACTIVE = 0,
            CTRL_ENABLED = 1,
            CTRL_VISIBLE = 2,
            /// <summary>
            /// Equals CTRL_ENABLED | CTRL_VISIBLE (1 | 2). Values are cast straight to the native
            /// CONTROLSTATE, so the numbers must keep matching it.
            /// </summary>
            CTRL_ENABLEDVISIBLE = 3
        }

        /// <summary>
        /// Matches the dialog result value for the OK button.
        /// </summary>
        public const int ID_OK = 1;
        public enum PropertyHandlerType
        {
            Prop_Title = 0
        }

        /// <summary>
        /// Show the dialog.
        /// </summary>
        /// <param name="hWnd"> The Window handler</param>
        /// <param name="showTryAgain">The button of try again</param>
        /// <returns>State in success or fail.</returns>
        public virtual unsafe bool ShowDialog(IntPtr hWnd, bool showTryAgain)
        {
            HWND__* owner = (HWND__*)hWnd.ToPointer();
            bool result;
            try
            {
                ComponentDispatcher.PushModal();
                result = Module1.clj(nativePointer, owner, showTryAgain) >= 0;
            }
            finally
            {
                ComponentDispatcher.PopModal();
            }
            return result;
        }

        /// <summary>
        /// Show the dialog.
        /// </summary>
        /// <param name="hWnd"> The Window handler</param>
        /// <returns>State in success or fail.</returns>
        public virtual bool ShowDialog(IntPtr hWnd)
        {
            return ShowDialog(hWnd, false);
        }

        /// <summary>
        /// Allows multiple item to be selected.
        /// </summary>
        /// <param name="isMultiSelect">Multi selection state.</param>
        /// <returns>A control state.</returns>
        public unsafe int SetAllowMultiSelect(bool isMultiSelect)
        {
            // The flag value 512 is passed together with the requested state. The native result is
            // returned unchanged.
            return Module1.clo(nativePointer, 512u, isMultiSelect);
        }
        /// <summary>
        /// Get a path name by index.
        /// </summary>
        /// <param name="index">A selected path index</param>
        /// <returns>A path name string.</returns>
        public unsafe String GetPathName(int index = 0)
        {
            return MarshalUtil.ToNetString(Module1.cld(nativePointer, index));
        }


        /// <summary>
        /// Get a selected path count.
        /// </summary>
        /// <returns>A path count.</returns>
        public unsafe int GetPathCount()
        {
            return Module1.clf(nativePointer);
        }

        /// <summary>
        /// Get a path of folder.
        /// </summary>
        /// <returns>A folder path.</returns>
        public unsafe String GetFolder()
        {
            // Returns null when the native call yields no folder. cky is called again to fetch the
            // value it converts.
            if (Module1.cky(nativePointer) == null)
                return null;
            return MarshalUtil.ToNetString(Module1.cky(nativePointer));
        }
        /// <summary>
        /// Show the recent folder.
        /// </summary>
        /// <param name="isMRU">Appoint showing a recent folder.</param>
        public unsafe void SetMRUFolder(bool isMRU)
        {
            Module1.cla(nativePointer, isMRU);
        }

        /// <summary>
        /// Get the index of filter combobox.
        /// </summary>
        /// <returns>Index of filter combobox</returns>
        public unsafe int GetFilterIndex()
        {
            return Module1.cku(nativePointer);
        }

        /// <summary>
        /// Set the index of filter combobox.
        /// </summary>
        /// <param name="index">index of filter combobox</param>
        /// <returns>
        /// S_OK: success, else a error code
        /// </returns>
        public unsafe int SetFilterIndex(int index)
        {
            return Module1.ckt(nativePointer, index);
        }

        public event ItemSelectedHandler ItemSelected
        {
            add
            {
                m_ItemSelectedHandler += value;
            }
            remove
            {
                m_ItemSelectedHandler -= value;
            }
        }

        public event TypeChangedHandler TypeChanged
        {
            add
            {
                m_TypeChangedHandler += value;
            }
            remove
            {
                m_TypeChangedHandler -= value;
            }
        }

        public event CheckChangedHandler CheckChanged
        {
            add
            {
                m_CheckChangedHandler += value;
            }
            remove
            {
                m_CheckChangedHandler -= value;
            }
        }
        public event ButtonClickHandler ButtonClick
        {
            add
            {
                m_ButtonClickHandler += value;
            }
            remove
            {
                m_ButtonClickHandler -= value;
            }
        }
        public event FileOkClickHandler FileOkClick
        {
            add
            {
                m_FileOkClickHandler += value;
            }
            remove
            {
                m_FileOkClickHandler -= value;
            }
        }

        public event FileSelectionChangeHandler FileSelectionChange
        {
            add
            {
                m_FileSelectionChangeHandler += value;
            }
            remove
            {
                m_FileSelectionChangeHandler -= value;
            }
        }
        /// <summary>
        /// Each Fire method checks for subscribers first. With none it does nothing and creates no
        /// event arguments.
        /// </summary>
        public void FireItemSelected(Object sender, uint ctrlID, uint itemID)
        {
            if (m_ItemSelectedHandler != null)
                m_ItemSelectedHandler(sender, new ItemSelectedEventArgs(ctrlID, itemID));
        }

        public void FireTypeChanged(Object sender, uint index)
        {
            if (m_TypeChangedHandler != null)
                m_TypeChangedHandler(sender, new TypeChangedEventArgs(index));
        }
        public void FireCheckChanged(Object sender, uint ctrlID, bool @checked)
        {
            if (m_CheckChangedHandler != null)
                m_CheckChangedHandler(sender, new CheckChangedEventArgs(ctrlID, @checked));
        }

        public void FireButtonClick(Object sender, uint ctrlID)
        {
            if (m_ButtonClickHandler != null)
                m_ButtonClickHandler(sender, new ButtonClickEventArgs(ctrlID));
        }
        /// <summary>
        /// Always returns 0 whether or not any handler ran.
        /// </summary>
        public int FireFileSelectionChange(Object sender, String filepath)
        {
            if (m_FileSelectionChangeHandler != null)
                m_FileSelectionChangeHandler(sender, new FileSelectionChangeEventArgs(filepath));

            return 0;
        }

        /// <summary>
        /// Adds a combo box to the Common Item Dialog's File Open dialog box, 
        /// or to the Favorite Link Settings dialog box.
        /// </summary>
        /// <param name="ctrlID">The control ID.</param>
        /// <returns>A control State, success or fail..</returns>
        public unsafe int AddComboBox(uint ctrlID)
        {
            return Module1.cme(nativePointer, ctrlID);
        }

        /// <summary>
        /// Adds a set of radio buttons to the Common Item Dialog's File Open dialog box, 
        /// or to the Favorite Link Settings dialog box.
        /// </summary>
        /// <param name="ctrlID">The control ID.</param>
        /// <returns>A success or fail.</returns>
        public unsafe int AddRadioButtonList(uint ctrlID)
        {
            return Module1.cly(nativePointer, ctrlID);
        }

        public unsafe int AddSeparator(uint ctrlID)
        {
            return Module1.clx(nativePointer, ctrlID);
        }
        /// <summary>
        /// Makes a control item prominent for the Common Item Dialog's File Open dialog box, 
        /// or for the Favorite Link Settings dialog box.
        /// </summary>
        /// <param name="ctrlID">A control Id</param>
        /// <returns>A success or fail.</returns>
        public unsafe int MakeProminent(uint ctrlID)
        {
            return Module1.clv(nativePointer, ctrlID);
        }

        /// <summary>
        /// Visually groups controls that were added after a call to the CreateVisualGroup method, 
        /// for the Common Item Dialog's File Open dialog box.
        /// </summary>
        /// <returns>A success or fail.</returns>
        public unsafe int EndVisualGroup()
        {
            return Module1.clt(nativePointer);
        }

        /// <summary>
        /// Specifies the state of a dialog box item.
        /// </summary>
        /// <param name="ctrlID">A Control Id</param>
        /// <param name="itemID">A specified item</param>
        /// <param name="state">A state of the items.</param>
        /// <returns>A success or fail.</returns>
        public unsafe int SetControlItemState(uint ctrlID, uint itemID, CTRL_STATE state)
        {
            // CTRL_STATE is cast straight to CONTROLSTATE, so each enum value must equal the
            // native one.
            return Module1.cls(nativePointer, ctrlID, itemID, (CONTROLSTATE)state);
        }

        /// <summary>
        /// Sets the state of a control.
        /// </summary>
        /// <param name="ctrlID">a ID of control</param>
        /// <param name="state">a state of the control</param>
        /// <returns>A success or fail.</returns>
        public unsafe int SetControlState(uint ctrlID, ExplorerStyleFileDlg.CTRL_STATE state)
        {
            return Module1.clr(nativePointer, ctrlID, (CONTROLSTATE)state);
        }
        /// <summary>
        /// Sets the state of a check button.
        /// </summary>
        /// <param name="ctrlID">A Control Id</param>
        /// <param name="isChecked">The check state</param>
        /// <returns>A success or fail.</returns>
        public unsafe int SetCheckButtonState(uint ctrlID, bool isChecked)
        {
            return Module1.clq(nativePointer, ctrlID, isChecked);
        }
        /// <summary>
        /// Sets the selected control item for the Common Item Dialog's File Open dialog box, 
        /// or for the Favorite Link Settings dialog box.
        /// </summary>
        /// <param name="ctrlID">A Control Id</param>
        /// <param name="itemID">A specified item</param>
        /// <returns>A success or fail.</returns>
        public unsafe int SetSelectedControlItem(uint ctrlID, uint itemID)
        {
            return Module1.clm(nativePointer, ctrlID, itemID);
        }

        /// <returns> A success or fail.</returns>
        public unsafe int EnableOpenDropDown()
        {
            return Module1.cli(nativePointer);
        }
        /// <summary>
        /// Returns whether ReadOnly is the default open mode.
        /// </summary>
        /// <returns>else false, true</returns>
        public unsafe bool GetReadOnlyPref()
        {
            return Module1.clh(nativePointer);
        }

        /// <summary>
        /// Returns whether Open as Copy is the default open mode.
        /// </summary>
        /// <returns>else false, true</returns>
        public unsafe bool GetOpenAsCopyPref()
        {
            return Module1.clg(nativePointer);
        }

        /// <summary>
        /// Managed cleanup, including handler removal and freeing the GCHandle, happens only on
        /// explicit Dispose. Both paths reach DestroyNative.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;
            disposed = true;
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                DestroyNative();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the GCHandle in DisposeManaged. It is not freed on the finalizer path.
        /// </summary>
        private System.Runtime.InteropServices.GCHandle handle;
        private bool disposed;
        private unsafe CExplorerStyleFileDlg* nativePointer;
        private unsafe StringSiteProxy* m_stringSite;
        private unsafe ItemSelectedListener* itemSelectedListener;
        private unsafe TypeChangedListener* typeChangedListener;
        private unsafe CheckChangedListener* checkChangedListener;
        private unsafe ButtonClickListener* buttonClickListener;
        private unsafe FileOkClickListener* fileOkClickListener;
        private unsafe FileSelectionChangeListener* fileSelectionChangeListener;

        private ItemSelectedHandler m_ItemSelectedHandler;
        private TypeChangedHandler m_TypeChangedHandler;
        private CheckChangedHandler m_CheckChangedHandler;
        private ButtonClickHandler m_ButtonClickHandler;
        private FileOkClickHandler m_FileOkClickHandler;
        private FileSelectionChangeHandler m_FileSelectionChangeHandler;
    }
}
