using System;
using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.InternalInterface;
using Talretec.Foundation.Interface;
using Talretec.Controls.Manager;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// CustomControl을 붙일 수 있는 요소 
    /// </summary>
    public sealed class CustomControlHost : Widget, ITalretecCustomControlHost
    {
        /// <summary>
        /// The ContentControl is created on the first GetNativeImpl call. GetImpl goes through it,
        /// so Attach and Detach work before anything else asks for the element.
        /// </summary>
        private ContentControl impl = null;
        private bool disposed = false;

        private CustomControlHost(Engine engine)
          : base(engine)
        {
        }

        /// <summary>
        /// Widget을 생성 할때는 반드시 Create 함수를 이용해야 합니다.
        /// </summary>
        public static CustomControlHost Create(Engine engine)
        {
            CustomControlHost newObject = new CustomControlHost(engine);
            newObject.Init();

            return newObject;
        }

        /// <summary>
        /// ~ 소멸자는 Dispose 로 전경됨
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // The ContentControl is disposed only if it implements IDisposable. The attached
                // Content is never disposed here.
                if (impl != null && impl is IDisposable)
                    (impl as IDisposable).Dispose();

                impl = null;
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 특정 위치에 위치한 ITalretecView를 반환합니다.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            if (this.Id == id)
                return this;

            return null;
        }

        /// <summary>
        /// core control 객체를 반환합니다. UIElement 이어야 합니다.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            if (this.impl == null)
                this.impl = new ContentControl();
            return this.impl;
        }

        public override IMnemonicContainer DoMnemonic()
        {
            // The mnemonic focuses the host control before base handling runs.
            if (this.GetImpl() != null)
                this.GetImpl().Focus();

            return base.DoMnemonic();
        }

        /// <summary>
        /// 현재 Host에 컨트롤을 붙입니다.
        /// </summary>
        public void Attach(FrameworkElement control)
        {
            // Null is ignored, so use Detach to clear the host.
            if (control == null)
                return;

            this.GetImpl().Content = control;
            // The host takes the attached control's alignment, so it is laid out as that control
            // asks.
            this.GetImpl().HorizontalAlignment = control.HorizontalAlignment;
            this.GetImpl().VerticalAlignment = control.VerticalAlignment;
        }

        /// <summary>
        /// 현재 Host에 붙어 있는 컨트롤을 떼어냅니다.
        /// </summary>
        public void Detach()
        {
            // The removed control is not disposed.
            this.GetImpl().Content = null;
        }

        /// <summary>
        /// 내부 ContentControl을 반환합니다.
        /// </summary>
        private ContentControl GetImpl()
        {
            return this.GetNativeImpl() as ContentControl;
        }
    }
}
