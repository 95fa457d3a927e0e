/*
 * Keeps a native list of named, saved parameter-set presets for a dialog and shows it in a combo
 * box whose first entry is a fixed default item. Init binds the combo and the add button. The
 * native list is set up lazily, the first time the combo drops down or the add button is used, and
 * is finished on dispose. Every native request goes through CreateArgsSet, which tags it with this
 * object's GUID. Because of the default entry, combo position i maps to native index i-1. Choosing
 * a preset hands its parameter set to the dialog, and after the add dialog closes the list is
 * rebuilt and the earlier selection is restored by id.
 */
using BriraTor;
using System;
using System.Windows;
using Hwp.XControl;

namespace Hwp.Dlg
{
    public sealed class DialogSetting : DialogObject
    {
        /// <summary>
        /// Identifies this object's list on the native side; it is sent as item 1 of every request
        /// through GuidString.
        /// </summary>
        private Guid Guid;
        /// <summary>
        /// Set once the native list has been initialised. It guards InitNativeObject so Init runs
        /// once, and it lets FiniNativeObject send Fini only after an Init.
        /// </summary>
        private bool IsInitNativeObject;
        /// <summary>
        /// Holds the default entry at index 0, followed by one entry per native preset; it is
        /// assigned only when Init succeeds.
        /// </summary>
        private Talretec.Controls.Widgets.Combo m_Combo;

        public DialogSetting( Dialog dialog, Guid guid )
            : base( dialog )
        {
            Guid = guid;
        }

        /// <summary>
        /// Returns false and wires no handlers unless both the combo and the button are found. On
        /// success the combo holds only the default entry, because the native list is not loaded
        /// yet.
        /// </summary>
        public bool Init()
        {
            Talretec.Controls.Widgets.Combo combo = Dialog.Find( "DialogSettingComboID", true ) as Talretec.Controls.Widgets.Combo;
            Talretec.Controls.Widgets.Button btn = Dialog.Find( "DialogSettingButtonID", true ) as Talretec.Controls.Widgets.Button;
            
            if( combo == null && btn == null ) return false;
            if( combo == null || btn == null ) return false;

            combo.Add( new Talretec.Controls.Data( Dialog.Engine.StringManager.GetString( "IDS_DIALOG_SETTING_DEFAULT", false ) ) );
            combo.Commanding += new EventHandler( OnSettingChanged );
            combo.DropDownOpened += new EventHandler( OnSettingListPopuped );
            btn.Commanding += new EventHandler( OnAddSetting );
            m_Combo = combo;

            return true;
        }

        protected override void Dispose( bool disposing )
        {
            FiniNativeObject();
        }

        private void OnSettingChanged( object sender, EventArgs e )
        {
            // Combo index 0 is the default entry, so subtracting one gives the native index.
            // Selecting the default gives -1, and nothing is sent to the dialog.
            int index = m_Combo.SelectedIndex - 1;
            if (index >= 0)
            {
                TalretecParameterSet set = GetSet(index);
                if (set != null)
                    Dialog.OnDialogSettingChanged(set);
            }
        }

        private void OnSettingListPopuped( object sender, EventArgs e )
        {
            InitNativeObject();
        }

        private void OnAddSetting( object sender, EventArgs e )
        {
            // UpdateData(true) pulls the dialog's current values into its set; if that fails, the
            // add dialog is not opened.
            if( false == Dialog.UpdateData( true ) ) return;

            InitNativeObject();
            // Remembers the selected preset's id rather than its index, because the child dialog
            // can add, delete or move presets and shift indexes. Example: with combo item 3
            // selected, the id comes from GetId(2); with the default selected, id is -1.
            int id = (m_Combo.SelectedIndex > 0) ? GetId(m_Combo.SelectedIndex-1) : -1;

            DialogSettingDlg2 dlg = new DialogSettingDlg2( Dialog.Engine );
            dlg.DialogSetting = this;
            dlg.Set = Dialog.Set;
            dlg.ShowDialog();
            dlg.Set = null;
            dlg.Dispose();

            // Rebuilds the combo and reselects the remembered preset at its current native index
            // plus one for the default entry; with no earlier preset selected, the default is
            // chosen.
            UpdateList( id >= 0 ? GetIndex( id ) + 1 : 0 );
        }

        /// <summary>
        /// The name travels as item 2, and the native int result is returned unchanged.
        /// </summary>
        public int Find( string name )
        {
            TalretecParameterSet argsSet = CreateArgsSet( null );
            argsSet.SetString( 2, name );
            return ((NativeInvoker)Dialog.Native).Invoke_int( "DialogSetting::Find", argsSet, null );
        }

        /// <summary>
        /// The name goes in item 2 and the preset's parameter set in item 3.
        /// </summary>
        public void Add( string name, TalretecParameterSet set )
        {
            TalretecParameterSet argsSet = CreateArgsSet( null );
            argsSet.SetString( 2, name );
            argsSet.SetItemSet( 3, set );
            Dialog.Native.Invoke( "DialogSetting::Add", argsSet, null );
        }

        /// <summary>
        /// Delete, MoveUp and MoveDown send the native index as item 2 and do not refresh the
        /// combo; OnAddSetting rebuilds it after the add dialog closes.
        /// </summary>
        public void Delete( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            Dialog.Native.Invoke( "DialogSetting::Delete", argsSet, null );
        }

        public void MoveUp( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            Dialog.Native.Invoke( "DialogSetting::MoveUp", argsSet, null );
        }

        public void MoveDown( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            Dialog.Native.Invoke( "DialogSetting::MoveDown", argsSet, null );
        }

        public int GetCount()
        {
            TalretecParameterSet argsSet = CreateArgsSet( null );
            return ((NativeInvoker)Dialog.Native).Invoke_int( "DialogSetting::GetCount", argsSet, null );
        }
        
        public int GetId( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            return ((NativeInvoker)Dialog.Native).Invoke_int( "DialogSetting::GetId", argsSet, null );
        }

        /// <summary>
        /// Maps a preset id back to its current native index; OnAddSetting uses this to restore the
        /// selection after the list changes.
        /// </summary>
        public int GetIndex( int id )
        {
            TalretecParameterSet argsSet = CreateArgsSet( id );
            return ((NativeInvoker)Dialog.Native).Invoke_int( "DialogSetting::GetIndex", argsSet, null );
        }

        public string GetName( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            return ((NativeInvoker)Dialog.Native).Invoke_string( "DialogSetting::GetName", argsSet, null );
        }

        /// <summary>
        /// Builds item 2 by hand with the same type argument CreateArgsSet uses, then adds the new
        /// name as item 3.
        /// </summary>
        public void SetName( int index, string name )
        {
            TalretecParameterSet argsSet = CreateArgsSet( null );
            argsSet.SetInt( 2, 5, index );
            argsSet.SetString( 3, name );
            Dialog.Native.Invoke( "DialogSetting::SetName", argsSet, null );
        }

        /// <summary>
        /// Returns the preset from item 1 of the reply. The result is null when the call fails or
        /// the reply has no item 1.
        /// </summary>
        public TalretecParameterSet GetSet( int index )
        {
            TalretecParameterSet argsSet = CreateArgsSet( index );
            TalretecParameterSet retsSet = Dialog.CreateManagedParameterSet( 2 );
            return true == Dialog.Native.Invoke( "DialogSetting::GetSet", argsSet, retsSet )
                                          && retsSet.ItemExist( 1 )
                                          ? retsSet.GetItemSet( 1 ) : null;
        }

        /// <summary>
        /// Refills the combo from the native list. A selection at or past the entry count falls
        /// back to 0, and a negative one is clamped to 0. Example: with 2 presets the combo has 3
        /// entries, so 3 selects the default and 2 selects the second preset.
        /// </summary>
        private void UpdateList( int selectedIndex )
        {
            m_Combo.Clear();
            m_Combo.Add( new Talretec.Controls.Data( Dialog.Engine.StringManager.GetString( "IDS_DIALOG_SETTING_DEFAULT",false ) ) );

            int count = GetCount();
            for( int i = 0; i < count; i++ )
                m_Combo.Add( new Talretec.Controls.Data( GetName( i) ) );

            if( selectedIndex < m_Combo.Count )
                m_Combo.SelectedIndex = Math.Max( 0, selectedIndex );
            else
                m_Combo.SelectedIndex = 0;
        }

        private void InitNativeObject()
        {
            if( false == IsInitNativeObject )
            {
                // The native list is keyed by the dialog set's id, so Dialog.Set must be available
                // when the combo first opens or the add button is first used.
                TalretecParameterSet argsSet = CreateArgsSet( Dialog.Set.GetSetID() );
                Dialog.Native.Invoke( "DialogSetting::Init", argsSet, null );
                UpdateList( 0 );
                IsInitNativeObject = true;
            }
        }

        private void FiniNativeObject()
        {
            if( IsInitNativeObject )
            {
                TalretecParameterSet argsSet = CreateArgsSet( null );
                Dialog.Native.Invoke( "DialogSetting::Fini", argsSet, null );
            }
        }

        private string GuidString
        {
            // Wraps the GUID's default hyphenated text in braces and upper-cases the whole string.
            get { return ( "{" + Guid.ToString() + "}" ).ToUpper(); }
        }

        private TalretecParameterSet CreateArgsSet( int? arg2 = null )
        {
            // Item 1 always holds the GUID string; item 2 holds the int argument and is added only
            // when arg2 has a value.
            TalretecParameterSet set = Dialog.CreateManagedParameterSet( 1 );
            set.SetString( 1, GuidString );
            if( arg2 != null ) set.SetInt( 2, 5, Convert.ToInt32(arg2) );
            return set;
        }
    }
}
