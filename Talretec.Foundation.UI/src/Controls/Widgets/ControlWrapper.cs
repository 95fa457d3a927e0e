using System.Windows;
using System.Windows.Controls;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// FrameworkElement을 ITalretecWidget으로 변환시켜주는 wrapper 객체입니다.
    /// </summary>
    public sealed class ControlWrapper : Widget
    {
        /// <summary>
        /// The caller supplies the element and may pass null, in which case GetNativeImpl returns
        /// null.
        /// </summary>
        private FrameworkElement impl = null;
        private bool disposed = false;

        private ControlWrapper(Engine engine, FrameworkElement control)
          : base(engine)
        {
            impl = control;
        }

        /// <summary>
        /// Widget을 생성 할때는 반드시 Create 함수를 이용해야 합니다.
        /// </summary>
        public static ControlWrapper Create(Engine engine, FrameworkElement control)
        {
            ControlWrapper newObject = new ControlWrapper(engine, control);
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

            if (disposing && impl != null)
            {
                // Dispose only drops the reference and never disposes the wrapped element.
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
            if (id == this.Id)
                return this;

            return null;
        }

        /// <summary>
        /// Widget이 업데이트되어야 할때 발생
        /// </summary>
        public override void Update(int flag)
        {
        }
        /// <summary>
        /// core control 객체를 반환합니다. UIElement 이어야 합니다.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }

        private FrameworkElement GetImpl()
        {
            return impl;
        }

        /// <summary>
        /// Wrapped controls take no part in mnemonic handling.
        /// </summary>
        public override bool IsSupportMnemonic
        {
            get
            {
                return false;
            }
        }
    }
}
