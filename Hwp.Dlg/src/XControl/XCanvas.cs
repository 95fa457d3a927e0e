/*
 * An owner-drawn surface whose picture is rendered on the native dialog side. UpdateSource sends
 * the current pixel size, scale and any animation progress to XControlImpl's CreateContentBitmap
 * and shows the returned bitmap. The mouse handlers forward button and move events with their
 * coordinates through the same Invoke. Two animation modes share one dispatcher timer. With
 * LikeButton set, hovering steps through frames of AnimationSource and leaving restores Image.
 * Otherwise PlayAnimation drives AnimationFrameRatio from 0 toward 100 over a duration and asks
 * ParentDialog to update the control on each tick.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace Hwp.XControl
{
    using Talretec.Controls;
    using Talretec.Controls.Native;
    using Talretec.Controls.Widgets;
    using BriraTor;

    public sealed class XCanvas : OwnerDrawWidget
	{
		public global::XControl.XControlDialogImpl XControlImpl { get; set; }

		#region Field
		/// <summary>
		/// Backing field for Image; the property setter manages its reference count.
		/// </summary>
		private Image image = null;
		/// <summary>
		/// Selects the hover-frame mode in OnMouseEnter, OnMouseLeave, PlayAnimation, StopAnimation
		/// and OnTimer, instead of the timed-progress mode.
		/// </summary>
		public bool LikeButton = false;
		private DispatcherTimer m_Timer = null;
		public DataSource AnimationSource = null;
		public int AnimationTotalFrame = 0;
        /// <summary>
        /// Timer interval in milliseconds, passed as elapse when hovering starts playback.
        /// </summary>
        public int AnimationFrameElapse = 0;
		public Dialog ParentDialog = null;

		public int AnimationDuration = 0;
		/// <summary>
		/// Percent of the timed animation elapsed, or -1 when none is running. UpdateSource sends
		/// slots 3 to 5 only when this is not -1.
		/// </summary>
		public int AnimationFrameRatio = -1;
		public int AnimationParam1 = 0;
		public int AnimationParam2 = 0;
		/// <summary>
		/// Next hover frame to show; it is reset to 0 by each PlayAnimation in LikeButton mode.
		/// </summary>
		private int AnimationCurrentFrame = -1;
		/// <summary>
		/// Environment.TickCount at the moment timed playback began, used as the base for each
		/// OnTimer progress calculation.
		/// </summary>
		private int AnimationStartTick = 0;
		#endregion

		#region Constructor
		private XCanvas(Engine engine) : base(engine) { }

		public static XCanvas Create(Engine engine)
		{
			XCanvas view = new XCanvas(engine);
			view.Init();
			return view;
		}

		protected override void Init()
		{
			base.Init();			
		}

		/// <summary>
		/// Detaches the SizeChanged handler that XCanvasLoader attached and releases Image through
		/// its setter. It also disposes AnimationSource, so the canvas owns that source once it is
		/// assigned.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			OwnerDrawWidgetImpl impl = GetNativeImpl() as OwnerDrawWidgetImpl;
			impl.SizeChanged -= new SizeChangedEventHandler(OnSizeChanged);
			Image = null;
			if (m_Timer != null)
			{
				m_Timer.Stop();
				m_Timer = null;
			}
			if (AnimationSource != null)
			{
				AnimationSource.Dispose();
				AnimationSource = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Properties
		public Image Image
		{
			get { return image; }
			// Assigning the same instance does nothing. Otherwise the old image is disposed and
			// the new one gets a RefCount increment.
			set
			{
				if (image != value)
				{
					if (null != image)
						image.Dispose();
					image = value;
					if (null != image)
						image.RefCount++;
				}
			}
		}
		#endregion

		#region Public Function
		/// <summary>
		/// Coordinates are truncated to int, and a null result set is passed because no reply is
		/// read.
		/// </summary>
		public void OnMouseEvent(string message, Point point)
		{
			TalretecParameterSet parameter = new TalretecParameterSet(1);
			parameter.SetInt(1, (int)ParameterDataType.Integer32, (int)point.X);
			parameter.SetInt(2, (int)ParameterDataType.Integer32, (int)point.Y);
			XControlImpl.Invoke(this.Id, message, parameter, null);
			parameter.Dispose();
		}

		public void OnMouseEnter(object sender, MouseEventArgs e)
		{
			if (false == LikeButton)
				return;
			PlayAnimation(0, 0, 0, AnimationFrameElapse);
		}
		
		public void OnMouseLeave(object sender, MouseEventArgs e)
		{
			if (false == LikeButton)
				return;
			
			StopAnimation();
		}
		
		public void OnMouseLButtonDown(object sender, MouseEventArgs e)
		{
			// The position is taken relative to the native element, so coordinates are local to
			// the canvas.
			Point ptMouse = e.GetPosition((IInputElement)GetNativeImpl());
			OnMouseEvent("EventMouseLButtonDown", ptMouse);
		}

		public void OnMouseLButtonUp(object sender, MouseEventArgs e)
		{
			Point ptMouse = e.GetPosition((IInputElement)GetNativeImpl());
			OnMouseEvent("EventMouseLButtonUp", ptMouse);
		}

		public void OnMouseRButtonDown(object sender, MouseEventArgs e)
		{
			Point ptMouse = e.GetPosition((IInputElement)GetNativeImpl());
			OnMouseEvent("EventMouseRButtonDown", ptMouse);
		}

		public void OnMouseRButtonUp(object sender, MouseEventArgs e)
		{
			Point ptMouse = e.GetPosition((IInputElement)GetNativeImpl());
			OnMouseEvent("EventMouseRButtonUp", ptMouse);
		}

		public void OnMouseMove(object sender, MouseEventArgs e)
		{
			Point ptMouse = e.GetPosition((IInputElement)GetNativeImpl());
			OnMouseEvent("EventMouseMove", ptMouse);
		}
		
		public void OnSizeChanged(object sender, SizeChangedEventArgs e)
		{
			UpdateSource();
		}

		public void UpdateSource()
		{
			// A zero width or height skips the native call entirely and keeps the current Source.
			if (0 == ActualWidth || 0 == ActualHeight)
				return;
			
			TalretecParameterSet parameter = new TalretecParameterSet(1);
			TalretecParameterSet result = new TalretecParameterSet(2);
			Size pixelSize = new Size(ActualWidth, ActualHeight);
			// The DIP size is converted to device pixels before being sent as slots 1 and 2.
			Point pelSizeInPixel = CoordinateUtil.DipPointToPixelPoint((Point)pixelSize);
			int nPixelWidth = (int)pelSizeInPixel.X;
			int nPixelHeight = (int)pelSizeInPixel.Y;
			
			parameter.SetInt(1, (int)ParameterDataType.Integer32, nPixelWidth);
			parameter.SetInt(2, (int)ParameterDataType.Integer32, nPixelHeight);
			// Slots 3 to 5 carry the progress percent and the two parameters given to
			// PlayAnimation. They are left out when no timed playback runs.
			if (AnimationFrameRatio != -1)
			{
				parameter.SetInt(3, (int)ParameterDataType.Integer32, AnimationFrameRatio);
				parameter.SetInt(4, (int)ParameterDataType.Integer32, AnimationParam1);
				parameter.SetInt(5, (int)ParameterDataType.Integer32, AnimationParam2);
			}
	

			// Converting the point (1,1) gives the pixel size of one DIP. It is sent multiplied by
			// 100 as an integer, so a factor of 1.25 arrives as 125.
			Point pointPixelDlu = CoordinateUtil.DipPointToPixelPoint(new Point(1, 1));
            parameter.SetInt(6, (int)ParameterDataType.Integer32, (int)(pointPixelDlu.X * 100));
            parameter.SetInt(7, (int)ParameterDataType.Integer32, (int)(pointPixelDlu.Y * 100));

			// A null XControlImpl, a failed call or a zero bitmap handle each leave Source as it
			// was.
			if (null != XControlImpl && XControlImpl.Invoke(this.Id, "CreateContentBitmap", parameter, result))
			{
				IntPtr pBitmap = (IntPtr)result.GetInt(1);
				if (pBitmap != IntPtr.Zero)
				{
					Source = Utility.CreateBitmapSourceFromHBitmap(pBitmap);
				}
			}
			parameter.Dispose(); parameter = null;
			result.Dispose(); result = null;
		}

		/// <summary>
		/// elapse takes effect only when no timer exists yet; an existing timer keeps the interval
		/// it was created with.
		/// </summary>
		public void PlayAnimation(int duration, int param1, int param2, int elapse)
		{
			if (m_Timer == null)
				m_Timer = new DispatcherTimer(TimeSpan.FromMilliseconds(elapse), DispatcherPriority.ApplicationIdle, new EventHandler(OnTimer), Application.Current.Dispatcher);

			m_Timer.Stop();

			if (LikeButton)
			{
				AnimationCurrentFrame = 0;
				m_Timer.Start();
			}
			else
			{
                // Timed playback needs ParentDialog. Without it the call returns after only
                // stopping the timer.
                if (null == ParentDialog)
                    return;
				AnimationDuration = duration;
				AnimationParam1 = param1;
				AnimationParam2 = param2;
				// A zero duration means no animation. The ratio is cleared and the control is
				// updated once with the new parameters.
				if (duration == 0)
				{
					AnimationFrameRatio = -1;
					ParentDialog.UpdateControl(Id);
				}
				else
				{
					AnimationFrameRatio = 0;
					AnimationStartTick = Environment.TickCount;
					m_Timer.Start();
				}
			}
		}
		#endregion

		#region Private Function
		/// <summary>
		/// Nulling the timer means the next PlayAnimation creates a new one using its elapse value.
		/// </summary>
		private void StopAnimation()
		{
			if (null != m_Timer)
			{
				m_Timer.Stop();
				m_Timer = null;
			}
			// In hover mode the static picture comes back from Image, while timed mode leaves
			// Source as it was last drawn.
			if (LikeButton)
			{
				if (null != Image)
				    Source = Image.Source as BitmapSource;
			}
		}

		private void OnTimer(object sender, EventArgs e)
		{
			if (LikeButton == true)
			{
				// Frames 0 to AnimationTotalFrame minus one are shown, one per tick, and the
				// following tick stops playback and restores Image.
				if (AnimationCurrentFrame >= AnimationTotalFrame) //마지막 이미지일 경우
				{
					StopAnimation();
					return;
				}
				Source = AnimationSource.GetImage(AnimationCurrentFrame++).Source as BitmapSource;
			}
			else
			{
				// Subtracting TickCount values as int gives the elapsed time even across the
				// counter's wraparound. Example: with duration 1000, a tickDiff of 250 gives ratio
				// 25, and a tickDiff of 1000 or more stops the timer and returns the ratio to -1.
				int tickDiff = Environment.TickCount - AnimationStartTick;
				if (tickDiff >= AnimationDuration)
				{
					// The timer is stopped but kept, unlike in StopAnimation, so a later
					// PlayAnimation reuses it.
					m_Timer.Stop();
					AnimationFrameRatio = -1;
				}
				else
					AnimationFrameRatio = (int)((float)tickDiff / AnimationDuration * 100);
				// The dialog is updated on every tick including the final one, so the last update
				// sees the ratio at -1.
				ParentDialog.UpdateControl(Id);
			}
		}
		#endregion
	}
}
