namespace Talretec.Foundation.UI.Addin
{
    using System;

    /// <summary>
    /// Addin 개발자
    /// </summary>
    public class AddinAuthor : IDisposable
    {
        /// <summary>
        /// 소멸 여부
        /// </summary>
        private bool disposed;

        #region Constructors...............................................................
        /// <summary>
        /// 개발자 생성자
        /// </summary>
        /// <param name="name">이름</param>
        /// <param name="url">URL</param>
        /// <param name="mailTo">메일 받을 사람</param>
        public AddinAuthor(string name, string url, string mailTo)
        {
            // The three values are fixed after construction, and only Dispose changes them.
            this.Name = name;
            this.Url = url;
            this.MailTo = mailTo;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// 현재 인스턴스가 사용 중인 모든 리소스를 소멸시키고 관리되지 않는 리소스를 해제합니다.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
        }
        #endregion

        #region Properties.................................................................

        /// <summary>
        /// 개발자 이름
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// URL
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// 메일 받을 사람
        /// </summary>
        public string MailTo { get; private set; }
        #endregion

        #region Privates...................................................................
        /// <summary>
        /// Dispose 공통 함수
        /// </summary>
        /// <param name="disposing">managed resource 해제를 위한 파라미터</param>
        private void Dispose(bool disposing)
        {
            // The flag makes Dispose run once, and later calls return here.
            if (this.disposed)
            {
                return;
            }

            // After Dispose, Name, Url and MailTo read as null, so anyone still holding the author
            // must expect nulls.
            if (disposing)
            {
                // free managed code
                this.Name = null;
                this.Url = null;
                this.MailTo = null;
            }

            this.disposed = true;
        }
        #endregion
    }
}
