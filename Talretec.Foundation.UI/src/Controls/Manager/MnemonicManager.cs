using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls.Native;
using Talretec.Controls.Views;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Access key mode of a container: while enabled, the keys of the container's items are
    /// shown and a typed key runs its item. An item that opens a container of its own (a menu
    /// tab, a panel) moves the mode into it.
    /// </summary>
    public class MnemonicManager : IDisposable
    {
        private bool isEnabled;
        private IMnemonicContainer current;
        private bool disposed;

        public MnemonicManager(Engine engine, IMnemonicContainer container, FrameworkElement impl)
        {
            this.Engine = engine;
            this.Container = container;
            this.Impl = impl;
        }

        protected Engine Engine { get; private set; }

        protected IMnemonicContainer Container { get; private set; }

        protected FrameworkElement Impl { get; private set; }

        public event BoolEventHandler IsEnableChanged;

        /// <summary>
        /// True while the mode is inside a container opened by an item.
        /// </summary>
        public bool IsNavigatingSubContainer
        {
            get { return this.current != null && this.current != this.Container; }
        }

        public bool IsEnabled
        {
            get { return this.isEnabled; }
            set
            {
                if (this.isEnabled == value)
                    return;

                if (value)
                {
                    this.isEnabled = true;
                    Show(this.Container);
                }
                else
                {
                    Hide();
                    this.isEnabled = false;
                }

                if (this.IsEnableChanged != null)
                    this.IsEnableChanged(this, value);
            }
        }

        /// <summary>
        /// Runs the item of the typed key; true when the key belonged to an item.
        /// </summary>
        public virtual bool ProcessMnemonicKey(Key key, KeyEventArgs e)
        {
            if (!this.isEnabled || this.current == null)
                return false;

            if (key == Key.Escape)
            {
                if (IsNavigatingSubContainer)
                    Show(this.Container);
                else
                    this.IsEnabled = false;
                return true;
            }

            string mnemonic = ToMnemonicChar(key);
            if (mnemonic == null)
                return false;

            List<View> found = this.current.GetMnemonicItems(false).Find(mnemonic);
            if (found.Count == 0)
                return false;

            View view = found[0];
            if (!view.IsEnabled)
                return true;

            this.Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.Mnemonic);
            IMnemonicContainer next = view.DoMnemonic();
            if (next != null && next != this.current)
                Show(next);
            else
                this.IsEnabled = false;

            return true;
        }

        /// <summary>
        /// The key text an access key is written with ("A", "1"); null for keys that are none.
        /// </summary>
        public static string ToMnemonicChar(Key key)
        {
            if (key >= Key.A && key <= Key.Z)
                return ((char)('A' + (key - Key.A))).ToString();
            if (key >= Key.D0 && key <= Key.D9)
                return ((char)('0' + (key - Key.D0))).ToString();
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return ((char)('0' + (key - Key.NumPad0))).ToString();
            return null;
        }

        private void Show(IMnemonicContainer container)
        {
            Hide();
            this.current = container;
            foreach (View view in container.GetMnemonicItems(true))
                view.ShowMnemonic();
        }

        private void Hide()
        {
            if (this.current == null)
                return;

            foreach (View view in this.current.GetMnemonicItems(false))
                view.HideMnemonic();
            this.current = null;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.current = null;
                this.IsEnableChanged = null;
                this.Container = null;
                this.Impl = null;
                this.Engine = null;
            }
            this.disposed = true;
        }
    }
}
