/*
 * Wraps a PopupButtonImpl that is created only when first needed, forwarding each property to it
 * and re-raising its events with this button as sender. GetImpl is the single entry point: any
 * property access, UpdateLayoutPosition or GetNativeImpl creates the impl and subscribes the three
 * relay handlers at that moment. Dispose reverses this by clearing outside subscribers, unhooking
 * the relays, disposing the impl and dropping it. Find always returns null and Update does
 * nothing, so this view exposes no children and ignores update flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Talretec.Foundation.Interface;
using Talretec.Controls.Widgets;
using Talretec.Controls.Native;

namespace Talretec.Controls.Views
{
	public class PopupButton : View, IDisposable
	{
		#region Event
		/// <summary>
		/// Raised when the impl's BorderPreviewMouseUp fires; the impl's event args are passed
		/// through unchanged.
		/// </summary>
		public event EventHandler Commanding;
		public event EventHandler Opened;
		public event EventHandler Closed;
		#endregion

		#region Properites
		public bool IsOpen { get { return GetImpl().IsOpen; } set { GetImpl().IsOpen = value; } }
		public double VerticalOffset { get { return GetImpl().VerticalOffset; } set { GetImpl().VerticalOffset = value; } }
		public double HorizontalOffset { get { return GetImpl().HorizontalOffset; } set { GetImpl().HorizontalOffset = value; } }
		public UIElement PlacementTarget { get { return GetImpl().PlacementTarget; } set { GetImpl().PlacementTarget = value; } }
		public Rect PlacementRectangle { get { return GetImpl().PlacementRectangle; } set { GetImpl().PlacementRectangle = value; } }
		public PlacementMode Placement { get { return GetImpl().Placement; } set { GetImpl().Placement = value; } }
		/// <summary>
		/// The setter stores a plain string, and the getter turns whatever the impl's ToolTip holds
		/// back into text.
		/// </summary>
		public string ToolTip { get { return GetImpl().ToolTip.ToString(); } set { GetImpl().ToolTip = value; } }
		public Talretec.Controls.Image Image { get { return GetImpl().Image; } set { GetImpl().Image = value; } }
		public bool StaysOpen { get { return GetImpl().StaysOpen; } set { GetImpl().StaysOpen = value; } }

		/// <summary>
		/// Width and Height map to the impl's border size, not to the impl element's own Width and
		/// Height.
		/// </summary>
		public double Width { get { return GetImpl().BorderWidth; } set { GetImpl().BorderWidth = value; } }
		public double Height { get { return GetImpl().BorderHeight; } set { GetImpl().BorderHeight = value; } }
		public bool IsAutoPosition { get { return GetImpl().IsAutoPosition; } set { GetImpl().IsAutoPosition = value; } }
		#endregion

		#region Variable
		/// <summary>
		/// Null until the first GetImpl call, and null again after Dispose.
		/// </summary>
		PopupButtonImpl impl = null;
		private bool disposedValue;
		#endregion

		#region Dispose
		/// <summary>
		/// Returns at once on repeat calls. The relay handlers are removed before impl.Dispose, so
		/// nothing the impl raises from then on reaches this button's subscribers.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposedValue) return;

			if (disposing)
			{
				UnregisterEvent();
				if (impl != null)
				{
					impl.Closed -= Impl_Closed;
					impl.Opened -= Impl_Opened;
					impl.BorderPreviewMouseUp -= Impl_ImagePreviewMouseUp;
					impl.Dispose();

					impl = null;
				}
			}
			base.Dispose(disposing);
			// The flag is set only after base.Dispose returns.
			disposedValue = true;
		}

		void UnregisterEvent()
		{
			Commanding = null;
			Closed = null;
			Opened = null;
		}
		#endregion

		#region Object Instance
		public PopupButton(Engine engine) : base(engine)
		{
		}
		private void Impl_ImagePreviewMouseUp(object sender, EventArgs e)
		{
			Commanding?.Invoke(this, e);
		}
		private void Impl_Closed(object sender, EventArgs e)
		{
			Closed?.Invoke(this, e);
		}
		private void Impl_Opened(object sender, EventArgs e)
		{
			Opened?.Invoke(this, e);
		}

		/// <summary>
		/// Lazily creates the impl and wires BorderPreviewMouseUp, Opened and Closed to the relays
		/// in the same step, so each impl instance is subscribed exactly once.
		/// </summary>
		private PopupButtonImpl GetImpl()
		{
			if (impl == null)
			{
				impl = new PopupButtonImpl(Engine);
				impl.BorderPreviewMouseUp += Impl_ImagePreviewMouseUp;
				impl.Opened += Impl_Opened;
				impl.Closed += Impl_Closed;
			}
			return impl;
		}

		#endregion

		#region Method

		public override ITalretecView Find(string id, bool descendant)
		{
			return null;
		}
		public override void Update(int flag)
		{
			
		}

		public void UpdateLayoutPosition()
		{
			GetImpl().UpdateLayoutPosition();
		}
		#endregion

		#region Overrides
		/// <summary>
		/// The framework hosts the impl itself, so calling this also creates it.
		/// </summary>
		public override FrameworkElement GetNativeImpl()
		{
			return GetImpl();
		}
		#endregion
	}
}
