/*
 * Wraps a TourPopupImpl popup whose content object is a PopupBorderImpl holding the title,
 * description, button caption and button command. The content object is made in the constructor.
 * The popup itself is built lazily around that content on the first GetImpl call, which IsOpen,
 * GetNativeImpl and SetPlacementTarget all go through. Text can be given at construction or later
 * through SetTourPopup, which writes to the same content object.
 */
using System.Windows;
using Talretec.Controls.Native;
using Talretec.Foundation.Interface;

namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// TourPopup
    /// </summary>
    public sealed class TourPopup : Widget
    {
        #region Fields
        /// <summary>
        /// Every constructor creates this before the popup exists, so the popup can be built around
        /// it.
        /// </summary>
        PopupBorderImpl popupBorderimpl = null;
        private TourPopupImpl impl = null;
        bool disposed = false;
        #endregion

        #region Properties
        public bool IsOpen
        {
            // Reading or setting IsOpen creates the popup if it does not exist yet.
            get { return this.GetImpl().IsOpen; }
            set { this.GetImpl().IsOpen = value; }
        }
        #endregion

        #region Constructors
        public TourPopup(Engine engine)
            : base(engine)
        {      
            this.popupBorderimpl = new PopupBorderImpl(this.Engine);            
        }

        /// <summary>
        /// TourPopup에 표시될 글씨는 반드시 생성자 파라미터를 사용해 주세요.
        /// </summary>
        public TourPopup(Engine engine, string title, string desc, string buttonCaption = null, string buttonCommand = null)
            : this(engine)
        {
            if (popupBorderimpl == null)
            {
                popupBorderimpl = new PopupBorderImpl(this.Engine);
            }

            // Text is written onto the content object that the chained constructor created. The
            // optional caption and command default to null.
            this.popupBorderimpl.Title = title;
            this.popupBorderimpl.Desc = desc;
            this.popupBorderimpl.ButtonCaption = buttonCaption;
            this.popupBorderimpl.ButtonCommand = buttonCommand;            
        }
        #endregion

        #region Overrides
        /// <summary>
        /// ~ 소멸자는 Dispose 로 전경됨
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                if (this.impl != null)
                {
                    // The popup is disposed before the content object it was built around.
                    this.impl.Dispose();
                    this.impl = null;
                }

                if (this.popupBorderimpl != null)
                {
                    this.popupBorderimpl.Dispose();
                    this.popupBorderimpl = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// 특정 위치에 위치한 ITalretecView를 반환합니다.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            // TourPopup의 하위에 view가 없으므로 null을 반환합니다.
            return null;
        }

        /// <summary>
        /// core control 객체를 반환합니다. UIElement 이어야 합니다.
        /// </summary>
        public override FrameworkElement GetNativeImpl()
        {
            return this.GetImpl();
        }
        #endregion

        #region Methods
        /// <summary>
        /// 실제 생성되는 UI를 반환
        /// </summary>
        public TourPopupImpl GetImpl()
        {
            if (this.impl == null)
            {
                // The popup is built once, around whatever content object exists at that moment,
                // and later calls return the same instance.
                this.impl = new TourPopupImpl(this.popupBorderimpl);
            }

            return this.impl;
        }

        /// <summary>
        /// Popup 타이틀, 설명 텍스트, 버튼명, 버튼 명령어 등을 설정한다.
        /// </summary>
        public void SetTourPopup(string title, string desc, string buttonCaption = null, string buttonCommand = null)
        {
            if (popupBorderimpl == null)
            {
                popupBorderimpl = new PopupBorderImpl(Engine);
            }

            // Writes to the content object the popup wraps, so it can be called before or after
            // the popup is created.
            this.popupBorderimpl.Title = title;
            this.popupBorderimpl.Desc = desc;
            this.popupBorderimpl.ButtonCaption = buttonCaption;
            this.popupBorderimpl.ButtonCommand = buttonCommand;
        }

        /// <summary>
        /// TourPopup의 PlacementTarget을 설정 합니다.
        /// </summary>
        public void SetPlacementTarget(FrameworkElement control)
        {
            // A null target is ignored, so the previous target stays.
            if (control == null) return;

            this.GetImpl().PlacementTarget = control;           
        }
        #endregion
    }
}
