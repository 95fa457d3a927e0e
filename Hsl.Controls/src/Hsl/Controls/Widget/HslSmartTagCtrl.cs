/*
 * A content control that owns an HslSmartTagModel, kept in the ViewModel dependency property so
 * templates can bind to it. Callers can push paste state into the model or clear its images. The
 * static constructor makes the type look up a style keyed on itself. Dispose disposes the model
 * and clears the property afterwards. CleanImage checks for null but SetData does not, so SetData
 * must not be called after Dispose.
 */
using System;

using System.Windows;
using System.Windows.Controls;

namespace Hsl.Controls.Widget
{
    public class HslSmartTagCtrl : ContentControl, IDisposable
    {

        #region
        /// <summary>
        /// ViewModel of template
        /// </summary>
        public HslSmartTagModel ViewModel
        {
            get { return (HslSmartTagModel)GetValue(ViewModelProperty); }
            set { SetValue(ViewModelProperty, value); }
        }


        /// <summary>
        /// Dependency property of ViewModel.
        /// </summary>
        public static readonly DependencyProperty ViewModelProperty =
            DependencyProperty.Register("ViewModel", typeof(HslSmartTagModel), typeof(HslSmartTagCtrl), new PropertyMetadata(null));
        #endregion

        static HslSmartTagCtrl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(HslSmartTagCtrl), new FrameworkPropertyMetadata(typeof(HslSmartTagCtrl)));
        }

        public HslSmartTagCtrl()
        {
            this.ViewModel = new HslSmartTagModel();
        }



        public void Dispose()
        {
            Dispose(true);
        }


        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                // Disposing the model releases its three images; clearing the property after that
                // leaves no binding pointing at a disposed model.
                this.ViewModel.Dispose();
                this.ViewModel = null;
            }

            disposed = true;
        }


        /// <summary>
        /// Refresh data of SmartTag 
        /// </summary>
        /// <param name="pasteOption">smarttagPaste Option</param>
        /// <param name="isContainText">if has Text</param>
        public void SetData(int pasteOption, bool isContainText)
        {
            // Each assignment raises PropertyChanged on the model, even when the value is
            // unchanged, so bound template parts refresh.
            this.ViewModel.PasteOption = pasteOption;
            this.ViewModel.IsContainText = isContainText;
        }

        /// <summary>
        /// 清除SmartTag的图片
        /// </summary>
        public void CleanImage()
        {
            // The model is null after Dispose, so a later call does nothing.
            if (this.ViewModel != null)
            {
                this.ViewModel.CleanImage();
            }
        }
    }
}
