using BrineVo;
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// The product certification site of an office app (Talretec.Util.ProductCertification): the
    /// app runs as the viewer unless the certification of the native utility accepts the product.
    /// </summary>
    public class OfficeProductCertificationSite : Talretec.Util.IProductCertificationSite
    {
        public OfficeProductCertificationSite(Engine engine)
        {
            Engine = engine;
        }

        protected Engine Engine { get; private set; }

        /// <summary>
        /// True for the viewer build, and for a product whose certification is not valid (failed,
        /// trial or expired: only the viewing functions run then).
        /// </summary>
        public bool IsViewerRunning()
        {
            if (Talretec.Util.ViewerUtil.IsViewerRunning())
            {
                return true;
            }

            using (TalretecCertificationProxy certification = new TalretecCertificationProxy())
            {
                TalretecCertificationProxy.CertifyProductType type = certification.CheckProductID(false);
                return type != TalretecCertificationProxy.CertifyProductType.CERTIFI_PRODUCT_VALID &&
                    type != TalretecCertificationProxy.CertifyProductType.CERTIFI_PRODUCT_NETFFICE_VALID;
            }
        }
    }
}
