/*
 * A single shared instance holds an optional site and forwards the viewer-running query to it.
 * Callers attach the site with SetSite; with no site attached, or once Dispose clears it, the
 * query answers false.
 */
using System;

namespace Talretec.Util
{
    public class ProductCertification : IDisposable
    {
        public static ProductCertification Instance { get; private set; }

        static ProductCertification()
        {
            // The static constructor creates the one instance before first use, and the private
            // constructor stops other code from creating more.
            Instance = new ProductCertification();
        }
        private ProductCertification() { }

        private IProductCertificationSite site;

        #region IDisposable 
        bool disposed;
        public void Dispose()
        {
            this.Dispose(true);
        }

        void Dispose(bool disposing)
        {
            // Repeated Dispose calls return here, so the site is cleared at most once.
            if (this.disposed) return;
            if (disposing)
            {
                this.site = null;
            }
            this.disposed = true;
        }
        #endregion

        public void SetSite(IProductCertificationSite site)
        {
            // Replaces any earlier site; passing null makes IsViewerRunning report false.
            this.site = site;
        }
        
        public bool IsViewerRunning()
        {
            if (this.site == null) return false;
            return this.site.IsViewerRunning();
        }
    }

    /// <summary>
    /// 프로덕트 인증 서비스에 대한 Interface
    /// </summary>
    public interface IProductCertificationSite
    {
        /// <summary>
        /// 뷰어의 구동여부를 반환합니다.
        /// </summary>
        /// <returns>true: 구동중, false: 구동 안함</returns>
        bool IsViewerRunning();
    }

}
