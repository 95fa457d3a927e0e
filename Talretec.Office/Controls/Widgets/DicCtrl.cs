using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Controls.Native;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// The result view of the dictionary search (IDC_DICCTRL_SearchResult): shows an entry of
    /// the dictionary manager, whose enable and check states (DicCtrlViewStyle bits) choose the
    /// kinds of content shown.
    /// </summary>
    public class DicCtrl : Widget
    {
        private DicCtrlImpl impl;
        private bool disposed;

        public DicCtrl(Engine engine)
            : base(engine)
        {
        }

        public static DicCtrl Create(Engine engine)
        {
            DicCtrl dicCtrl = new DicCtrl(engine);
            dicCtrl.Init();
            return dicCtrl;
        }

        #region Properties

        /// <summary>
        /// The dictionary manager of the process that searches and renders the entries.
        /// </summary>
        public DicManagerProxy DicManager
        {
            get { return DicManagerProxy.GetInstance(); }
        }

        /// <summary>
        /// The text the user selected in the entry.
        /// </summary>
        public TextSelection Selection
        {
            get { return GetImpl().Selection; }
        }

        #endregion

        #region Events

        /// <summary>
        /// The user asked for the context menu (right click or menu key); the view itself is the
        /// first of the ViewEventArgs' AddedDatas.
        /// </summary>
        public event EventHandler ExecuteContextMenu;

        #endregion

        #region Methods

        /// <summary>
        /// Fills the combo with the titles of the dictionaries the manager holds (the file names
        /// of their paths, the dictionary index as each item's tag) and selects the first.
        /// </summary>
        public void InitDicListCombo(Combo combo)
        {
            if (combo == null)
            {
                return;
            }

            combo.RemoveAll();
            DicManagerProxy manager = this.DicManager;
            int count = manager.GetValidDicDataCount();
            for (int i = 0; i < count; i++)
            {
                string path = manager.GetDicPath(i);
                if (string.IsNullOrEmpty(path))
                {
                    continue;
                }
                combo.AddItem(new Data(Path.GetFileNameWithoutExtension(path), null, i));
            }

            if (combo.ItemsCount > 0)
            {
                combo.SelectedIndex = 0;
            }
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.disposed) return;
            if (disposing)
            {
                if (this.impl != null)
                {
                    this.impl.ContextMenuOpening -= impl_ContextMenuOpening;
                }
                this.ExecuteContextMenu = null;
            }
            base.Dispose(disposing);
            this.disposed = true;
        }

        #endregion

        #region Private

        private void impl_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (this.ExecuteContextMenu == null)
            {
                return;
            }

            // The app's menu replaces the text box's own copy menu.
            e.Handled = true;
            ViewEventArgs args = new ViewEventArgs();
            args.AddedDatas.Add(this);
            this.ExecuteContextMenu(this, args);
        }

        private DicCtrlImpl GetImpl()
        {
            if (this.impl == null)
            {
                this.impl = new DicCtrlImpl();
                this.impl.ContextMenuOpening += impl_ContextMenuOpening;
            }
            return this.impl;
        }

        #endregion
    }
}
