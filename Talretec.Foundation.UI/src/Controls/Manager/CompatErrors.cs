/*
 * Draws a red frame over a widget's native element and attaches a red tooltip carrying a message.
 * The constructor builds the tooltip and hooks its IsEnabledChanged event. OnRender paints the
 * frame only while Element is set and the widget's VisibleCompatToolTip flag is on. Dispose
 * unhooks that event and drops the widget and tooltip references, so OnRender draws nothing
 * afterwards.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Talretec.Controls.Widgets;
using System.Windows.Controls.Primitives;
using Talretec.Controls.Native;

namespace Talretec.Controls.Manager
{
	public class CompatErrors : Adorner, IDisposable
	{
		private ToolTip toolTip;
		private bool disposed;

		#region Property's
		private Widget Element
		{
			get;
			set;
		}

		private CompatStyle CompatStyle
		{
			get;
			set;
		}
		#endregion

		#region Construcor
		public CompatErrors(Widget widget, string msg, CompatStyle compatStyle)
			:base(widget.GetNativeImpl())
		{
			this.Element = widget;
			this.CompatStyle = compatStyle;
			this.toolTip = new ToolTip();
			this.toolTip.Background = Brushes.Red;
			this.toolTip.Foreground = Brushes.White;
			this.toolTip.BorderBrush = Brushes.Black;
			this.toolTip.Content = msg;
			this.toolTip.PlacementTarget = this.Element.GetNativeImpl();
			this.toolTip.Placement = PlacementMode.Top;
			this.toolTip.IsEnabledChanged += toolTip_IsEnabledChanged;
			this.ToolTip = toolTip;
			// The show duration is in milliseconds, so the tooltip stays up for 15 seconds.
			ToolTipService.SetShowDuration(this, 15000);
		}
		#endregion

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed)
				return;

			if (disposing)
			{
				// Free any other managed objects here.
				UnregisterEvent();
				Element = null;
				toolTip = null;
			}

			disposed = true;
		}

		private void UnregisterEvent()
		{
			if (Element != null)
			{
				this.toolTip.IsEnabledChanged -= toolTip_IsEnabledChanged;
			}
		}

		#endregion

		#region Override OnRender
		protected override void OnRender(DrawingContext drawingContext)
		{
			if (Element != null && Element.VisibleCompatToolTip)
			{
				double width = this.ActualWidth;
				double height = this.ActualHeight;

				// WPF centres a pen's stroke on the rectangle edge, so the rectangle starts at
				// (1,1) and shrinks by the pen width. That keeps the 2-pixel stroke inside the
				// adorner: a 100x30 adorner gives a 98x28 rectangle whose stroke spans 0 to 100.
				// Sizes below 2 are left unchanged.
				if (2d <= width)
					width -= 2d;

				if (2d <= height)
					height -= 2d;

				drawingContext.DrawRectangle(
					null, new Pen(Brushes.IndianRed, 2d),
					new Rect(1d, 1d, width, height));
			}
		}
		#endregion

		#region Event Handler
		void toolTip_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// The state tested is the widget's IsEnabled, not the tooltip's, even though this
			// handler runs on the tooltip's event.
			if (this.Element.IsEnabled == false)
			{
				if (this.ToolTip != null && (this.ToolTip as ToolTip).IsOpen)
				{
					(this.ToolTip as ToolTip).IsOpen = false;
				}
			}
		}
		#endregion
	}
}
