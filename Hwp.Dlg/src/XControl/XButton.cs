/*
 * A button that plays a frame animation while the mouse is over it. SetAnimationImage stores the
 * frame source and count and hooks MouseEnter and MouseLeave on the native element. Entering
 * starts a 100 ms dispatcher timer that replaces Image with successive frames. Leaving, or running
 * out of frames, stops the timer and restores the image saved when playback started. Dispose
 * unhooks both handlers and stops a running timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace Hwp.XControl
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using Talretec.Controls.Views;

    public sealed class XButton : Button
    {
        #region Field
        public bool OwnerDraw = false;
        /// <summary>
        /// This is the image captured at the start of playback, which StopAnimation puts back.
        /// </summary>
        private Image m_OrgImage = null;
        private DataSource m_AniSource = null;
        private int m_AniFrameIndex = 0;
        /// <summary>
        /// This is the upper bound for m_AniFrameIndex, so frames 0 to count minus one are shown.
        /// </summary>
        private int m_AniFrameCount = 0;
        /// <summary>
        /// PlayAnimation creates this lazily and StopAnimation sets it back to null, so each
        /// playback after a stop gets a fresh timer.
        /// </summary>
        private DispatcherTimer m_Timer = null;
        #endregion

        #region Constructor

        private XButton(Engine engine) : base(engine) { }

        public static XButton Create(Engine engine)
        {
            XButton view = new XButton(engine);
            view.Init();
            return view;
        }

        protected override void Init()
        {
            base.Init();
        }
        #endregion

        #region Public Function
        /// <summary>
        /// Removing handlers with new delegate instances works because delegate removal matches by
        /// target and method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            UIElement elem = (UIElement)GetImpl();
            elem.MouseEnter -= new MouseEventHandler(OnMouseEnter);
            elem.MouseLeave -= new MouseEventHandler(OnMouseLeave);
            
            if (null != m_Timer)
            {
                m_Timer.Stop();
                m_Timer = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Calling this enables hover playback. Until then m_AniSource is null and both mouse
        /// handlers return at once.
        /// </summary>
        public void SetAnimationImage (DataSource source, int frameCount)
        {
            UIElement elem = (UIElement)GetImpl();
            elem.MouseEnter += new MouseEventHandler(OnMouseEnter);
            elem.MouseLeave += new MouseEventHandler(OnMouseLeave);
            
            m_AniSource = source;
            m_AniFrameCount = frameCount;
        }

        public void OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (null == m_AniSource)
                return;
            PlayAnimation();
        }

        public void OnMouseLeave(object sender, MouseEventArgs e)
        {
            if (null == m_AniSource)
                return;
            StopAnimation();
        }
        #endregion

        #region Private Function
        private void OnTimer(object sender, EventArgs e)
        {
            Image image = null;
            // Frames are fetched until the index reaches m_AniFrameCount or the source returns
            // null. With a count of 5, ticks show frames 0 to 4 at about 100 ms intervals, and the
            // sixth tick stops playback and restores the saved image.
            if (m_AniFrameIndex < m_AniFrameCount)
                image = m_AniSource.GetImage(m_AniFrameIndex++);
            
            if (null == image)
            {
                StopAnimation();
                return;
            }
            
            Image = image;
        }

        private void PlayAnimation()
        {
            // ApplicationIdle priority lets ticks wait behind other dispatcher work, so 100 ms is
            // only the shortest spacing between ticks.
            if (m_Timer == null)
                m_Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(100), DispatcherPriority.ApplicationIdle, new EventHandler(OnTimer), Application.Current.Dispatcher);

            // Stopping first, then resetting the frame index, restarts playback from frame 0 if
            // the pointer re-enters while frames are still running.
            m_Timer.Stop();
            m_OrgImage = Image;
            m_AniFrameIndex = 0;
            m_Timer.Start();
        }

        private void StopAnimation()
        {
            if (null != m_Timer)
            {
                m_Timer.Stop();
                m_Timer = null;
            }
            // The saved image is restored even if no frame was shown, so a brief hover leaves the
            // button's picture unchanged.
            Image = m_OrgImage;
        }
        #endregion
    }
}
