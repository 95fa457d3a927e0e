/*
 * Records a zone's glow settings into the macro while the document is recording. The first update
 * stores the zone and subscribes to its visibility changes. Recording then happens on an update
 * with flag -1 or on any visibility change, and Dispose unsubscribes. The workspace's
 * GlowEffectZoneModified flag gates each recording and is cleared afterwards.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 네온 Zone의 내부 컨트롤 업데이터
	/// </summary>
	class ShapeGlowZoneUpdater : HclUpdater, IDisposable
	{
		/// <summary>
		/// Set on the first update and reused afterwards, so later updates act on this zone rather
		/// than on the widget passed in.
		/// </summary>
		private Zone m_zone = null;

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (m_zone == null)
			{
				m_zone = widget as Zone;
				m_zone.GetNativeImpl().IsVisibleChanged += ShapeGlowZoneUpdater_IsVisibleChanged;
			}

			if (flag == -1)
			{
				if (HclApp.Instance.Current.DocProxy.IsMacroRecord())
				{
					RecordSetGlowEffectMacro(m_zone);
				}
			}

			base.OnUpdate(widget, flag);
		}

		private void RecordSetGlowEffectMacro(Widget widget)
		{
			if (widget == null)
				return;

			// The modified flag is read from the dialog frame manager's current frame, while
			// recording goes through HclApp.Instance.Current.
			FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
			if (frame == null)
				return;

			if (!frame.WorkspaceManager.GlowEffectZoneModified)
				return;

			ColorButton colorButton = widget.Find("IDC_GlowColorButton", true) as ColorButton;
			Spin transparencySpin = widget.Find("IDC_GlowAlphaSpin", true) as Spin;
			Spin sizeSpin = widget.Find("IDC_GlowSizeSpin", true) as Spin;

			int color_red = colorButton.ColorInfo.ArgbValue.R;
			int color_green = colorButton.ColorInfo.ArgbValue.G;
			int color_blue = colorButton.ColorInfo.ArgbValue.B;
			// The spin holds a percentage; 40 becomes 0.4.
			double transparency = transparencySpin.Value * 0.01;
			// The cast truncates, so 5.7 gives 5.
			int size = (int)sizeSpin.Value;

			HclApp.Instance.Current.DocProxy.RecordSetGlowEffectMacro(false, color_red, color_green, color_blue, transparency, size);

			// Clearing the flag keeps an update and a visibility change from recording the same
			// settings twice.
			frame.WorkspaceManager.GlowEffectZoneModified = false;
		}

		private void ShapeGlowZoneUpdater_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsMacroRecord())
			{
				RecordSetGlowEffectMacro(m_zone);
			}
		}

		public void Dispose()
		{
			// Detaching the handler stops the zone from calling back into this updater after
			// disposal.
			if (m_zone != null)
				m_zone.GetNativeImpl().IsVisibleChanged -= ShapeGlowZoneUpdater_IsVisibleChanged;

			m_zone = null;
		}
	}
}
