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

        public void Dispose()
        {
            if (this.disposed)
                return;
            this.disposed = true;
            this.Source = null;
        }
    }
}
