/*
 * Wraps a HanPhotoRulerImpl in a Talretec Widget so the engine can host it. GetNativeImpl hands
 * the native element to the engine, and ruler setup and the rotating state pass through to it. The
 * impl is created on first access by any member that needs it and is kept for the widget's
 * lifetime.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System.Windows;

namespace HanPhoto.Control
{
    public class HanPhotoRuler : Widget
    {
        //member variable
        private HanPhotoRulerImpl m_Impl = null;
        private Boolean m_isEventLock;

        //property
        public override bool IsEventLock
        {
            get => m_isEventLock;
            set => m_isEventLock = value;
        }

        public bool IsRotating
        {
            get
            {
                return GetImpl().IsRotating;
            }
        }

        public HanPhotoRuler(Engine engine)
            : base(engine)
        {
        }

        /// <summary>
        /// The ruler has no child views, so lookup by id always returns null.
        /// </summary>
        public override ITalretecView Find(string id, bool descendant)
        {
            return null;
        }

        /// <summary>
        /// Skips the base update whenever the widget is not shown, so hidden rulers do no update
        /// work.
        /// </summary>
        public override void Update(int flag)
        {
            if (Visibility != AttrType.Visibility.Show)
                return;

            base.Update(flag);
        }

        public override FrameworkElement GetNativeImpl()
        {
            return GetImpl();
        }

        public void SetRulerProperty()
        {
            GetImpl().SetRulerProperty();
        }

        public void InitRuler()
        {
            GetImpl().InitRuler();
        }

        /// <summary>
        /// Lazily creates the impl once; every later call returns the same instance, so state such
        /// as IsRotating survives between calls.
        /// </summary>
        private HanPhotoRulerImpl GetImpl()
        {
            if (m_Impl == null)
            {
                m_Impl = new HanPhotoRulerImpl();
            }
            return m_Impl;
        }
    }
}
