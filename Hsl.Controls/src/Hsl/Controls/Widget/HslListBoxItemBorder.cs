using System;
using System.Windows;
using System.Windows.Controls;
using Hsl.Controls.Util;
using Hsl.Controls.ViewModel;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// HslListBox의 ItemContainer의 베이스가되는 Border
    /// </summary>
    public class HslListBoxItemBorder : Border, IDisposable
    {
        #region 멤버 변수 선언 ========================================
        /// <summary>
        /// 해제됨
        /// </summary>
        private bool disposed;
        #endregion

        /// <summary>
        /// 생성자
        /// </summary>
        public HslListBoxItemBorder()
            : base()
        {
            // The tooltip handler is attached for the item's whole life; only Dispose removes it.
            RegisterEvent();
        }

        #region 해제 함수 정의 ==============================================

        /// <summary>
        /// Border와 관련된 자원을 해제한다.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Border와 관련된 자원을 해제한다. 상속한 경우를 위해 virtual로 한다.
        /// </summary>
        /// <param name="disposing">해제될 여부</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call is ignored.
            if (disposed)
                return;

            if (disposing)
            {
                // Event 등록 해제.
                UnregisterEvent();
            }

            // 해제됨.
            disposed = true;
        }
        #endregion
        /// <summary>
        /// ToolTip을 생성할 때
        /// </summary>
        protected void HslListBoxItemBorder_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // Only thumbnail view items get a tooltip caption; other data contexts are left alone.
            HslThumbnailViewCtrlItem item = this.DataContext as HslThumbnailViewCtrlItem;

            if (null == item)
                return;

            // The caption is fetched once and cached on the item; later openings reuse it.
            if (string.IsNullOrEmpty(item.Caption) == true)
            {
                // Searches up the visual tree for the owning view control, which supplies the
                // tooltip text by page GUID.
                HslThumbnailViewCtrl ctrl = HslSearchControl.GetParent(this, typeof(HslThumbnailViewCtrl), true) as HslThumbnailViewCtrl;

                if (null != ctrl)
                    item.Caption = ctrl.GetThumbnailTooltip(item.PageGUID);
            }
        }

        #region Event 및 Function Delegate 핸들러 및 메소드 정의

        /// <summary>
        /// Event를 등록한다
        /// </summary>
        private void RegisterEvent()
        {
            this.ToolTipOpening += HslListBoxItemBorder_ToolTipOpening;
        }

        /// <summary>
        /// Event 등록을 해제한다 
        /// </summary>
        private void UnregisterEvent()
        {
            this.ToolTipOpening -= HslListBoxItemBorder_ToolTipOpening;
        }
        #endregion
    }
}
