using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Talretec.Office.Controls.Widgets
{
    /// <summary>
    /// An editable combo that searches its items while the user types: the first item whose
    /// caption starts with the typed text is proposed, and Enter commits the typed text.
    /// </summary>
    public class IncSearchCombo : Combo, ITalretecIncSearchCombo
    {
        public IncSearchCombo(Engine engine, DataSource dataSource = null)
            : base(engine, dataSource)
        {
            this.IsSearchStyle = true;
        }

        public static new IncSearchCombo Create(Engine engine)
        {
            IncSearchCombo combo = new IncSearchCombo(engine);
            combo.Init();
            return combo;
        }

        #region Events

        /// <summary>
        /// The combo (its edit box included) got the keyboard focus.
        /// </summary>
        public event KeyboardFocusChangedEventHandler GotKeyboardFocus
        {
            add { GetComboImpl().GotKeyboardFocus += value; }
            remove { GetComboImpl().GotKeyboardFocus -= value; }
        }

        #endregion

        #region Items

        public void InsertItem(int index, Data data)
        {
            Insert(index, data);
        }

        /// <summary>
        /// Keeps an object with the item at the index, read back by GetItemData; ignored out of
        /// range.
        /// </summary>
        public void SetItemData(int index, object data)
        {
            Data item = GetItemAt(index);
            if (item != null)
            {
                item.Tag = data;
            }
        }

        ITalretecData ITalretecIncSearchCombo.GetSelectedItem()
        {
            return GetSelectedItem();
        }

        void ITalretecIncSearchCombo.AddItem(ITalretecData item)
        {
            AddItem(item as Data);
        }

        void ITalretecIncSearchCombo.InsertItem(int index, ITalretecData item)
        {
            InsertItem(index, item as Data);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Types into the combo in the language of the culture: the language is kept on the
        /// combo for the next focus and switched at once when the combo has the focus.
        /// </summary>
        public void SetInputLanguage(CultureInfo culture)
        {
            if (culture == null)
            {
                return;
            }

            FrameworkElement impl = GetComboImpl();
            InputLanguageManager.SetInputLanguage(impl, culture);
            if (impl.IsKeyboardFocusWithin && InputLanguageManager.Current != null)
            {
                InputLanguageManager.Current.CurrentInputLanguage = culture;
            }
        }

        /// <summary>
        /// The combo box itself, also when a subclass wraps it in a larger native element.
        /// </summary>
        protected FrameworkElement GetComboImpl()
        {
            return base.GetNativeImpl();
        }

        #endregion
    }
}
