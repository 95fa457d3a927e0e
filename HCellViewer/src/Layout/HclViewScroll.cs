/*
 * Adapts a sheet tab view to the single-view scroll site interface: one view position is fixed at
 * construction, and every call is forwarded to the sheet tab view together with that position.
 * Dispose drops the sheet tab view, so the forwarding methods must be called before disposal.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Talretec.Controls.Views;
using HclAppModule;
using BrineVo;

namespace Hcl.Layout
{
    public class HclViewScroll : IHclViewScrollSiteCli, IDisposable
    {
        #region private data

        private bool disposed = false;

        #endregion

        #region public property

        private HclSheetTabView SheetTabView
        {
            get;
            set;
        }

        private DocumentTabItem.ViewPos ViewPos
        {
            get;
            set;
        }

        #endregion

        #region public method
        public HclViewScroll(HclSheetTabView sheetTabView, DocumentTabItem.ViewPos viewPos)
        {
            this.SheetTabView = sheetTabView;
            this.ViewPos = viewPos;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.SheetTabView = null;
                }
                disposed = true;
            }
        }
        #endregion

        #region Implements IHclViewScrollSiteCli

        /// <summary>
        /// The bar index and ScrollInfo pass through unchanged, and the result is whatever the
        /// sheet tab view returns for this position.
        /// </summary>
        public bool GetScrollInfo(int bar, ScrollInfo scInfo)
        {
            return this.SheetTabView.GetScrollInfo(this.ViewPos, bar, scInfo);
        }

        public void SetScrollInfo(int bar, ScrollInfo scInfo)
        {
            this.SheetTabView.SetScrollInfo(this.ViewPos, bar, scInfo);
        }

        /// <summary>
        /// The tooltip carries no view position, so it goes to the sheet tab view as a whole.
        /// </summary>
        public void SetScrollTooltip(string tooltip)
        {
            this.SheetTabView.SetScrollTooltip(tooltip);
        }

        #endregion
    }
}
