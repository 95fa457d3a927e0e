using System;
using System.Windows.Media;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 이미지 구현. 해제하면 그림을 놓는다.
    /// </summary>
    public class ImageImpl : System.Windows.Controls.Image, IDisposable
    {
        private bool disposed = false;
        private Talretec.Controls.Image image;

        /// <summary>
        /// The framework image shown; setting it shows its bitmap.
        /// </summary>
        public Talretec.Controls.Image Image
        {
            get { return this.image; }
            set
            {
                this.image = value;
                this.Source = (value != null) ? value.Source : null;
            }
        }

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.Source = null;
        }
    }
}
