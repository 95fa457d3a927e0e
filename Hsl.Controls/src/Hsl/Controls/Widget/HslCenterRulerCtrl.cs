/*
 * A button that displays and binds to an HslCenterRulerViewModel, and passes its left-button
 * presses on through a plain event. The view model is built from the engine held by
 * HslControlEngineSite.Instance and is used as both Content and DataContext, so the template can
 * show it and bind to it. The static constructor points the default style key at this type, so a
 * style keyed on the type supplies its look. Dispose clears the data context before disposing the
 * view model, and a flag makes every call after the first do nothing.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Hsl.Controls.ViewModel;
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
	public class HslCenterRulerCtrl : Button, IDisposable
    {
        #region - event -
        /// <summary>
        /// Raised after the base handler on each left-button press, with this control as sender; it
        /// is a plain CLR event, so only direct subscribers see it.
        /// </summary>
        public event MouseButtonEventHandler MouseLeftButtonDownEventHandler;
        #endregion

        #region - property -

        private HslCenterRulerViewModel viewModel;
        public HslCenterRulerViewModel ViewModel
        {
            get { return this.viewModel; }
        }

        #endregion - property -
        static HslCenterRulerCtrl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslCenterRulerCtrl), new FrameworkPropertyMetadata(typeof(HslCenterRulerCtrl)));
        }

        #region - constructors -
        public HslCenterRulerCtrl()
        {
            // One view model per instance, created from the engine on
            // HslControlEngineSite.Instance, so that site must hold an engine before any instance
            // is constructed.
            this.viewModel = new HslCenterRulerViewModel(HslControlEngineSite.Instance.Engine);
            // Content and DataContext share one object, so the template can render it and bind to
            // its members at the same time.
            this.Content = this.viewModel;
            this.DataContext = this.viewModel;
        }
        #endregion - constructors -

        #region - disposable -

        #region - IDisposable Members
        /// <summary>
        /// to dispose it
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// whether the control is disposed.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// dispose the unmanaged resources in the object.
        /// </summary>
        /// <param name="disposing">whether to dispose the managed resources.</param>
        private void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // Clearing DataContext first lets bindings drop the view model before it is
                // disposed.
                this.DataContext = null;

                if (this.viewModel != null)
                {
                    this.viewModel.Dispose();
                }
            }

            this.disposed = true;
        }

        #endregion

        #endregion - disposable -

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // The delegate is null when nobody has subscribed, so the call is guarded.
            if (MouseLeftButtonDownEventHandler != null)
            {
                MouseLeftButtonDownEventHandler(this, e);
            }

        }
    }
}
