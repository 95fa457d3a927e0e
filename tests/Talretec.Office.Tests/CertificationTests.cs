using Talretec.Office.Util;
using Talretec.Util;
using Xunit;

namespace Talretec.Office.Tests
{
    public class CertificationTests
    {
        /// <summary>
        /// The office site the apps register (TalretecFinderControlEngine.Init): without a valid
        /// certification of the product the app runs as the viewer.
        /// </summary>
        [Fact]
        public void UncertifiedProductRunsAsTheViewer()
        {
            ProductCertification.Instance.SetSite(new OfficeProductCertificationSite(null));
            try
            {
                Assert.True(ProductCertification.Instance.IsViewerRunning());
            }
            finally
            {
                ProductCertification.Instance.SetSite(null);
            }
        }
    }
}
