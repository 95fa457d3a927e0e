/*
 * Records a zone's shadow settings into the macro while the document is recording. The first
 * update stores the zone and subscribes to its visibility changes. Recording runs on an update
 * with flag -1 or on a visibility change, and only while the workspace's ShadowZoneModified flag
 * is set; the flag is cleared after each recording. Before recording, some shadow types are
 * remapped in the workspace, and the angle and distance are turned into x and y offsets. Dispose
 * unsubscribes.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclEngineWrapper;

namespace Hcl.Updater.Shape
{
    using Math = System.Math;
	/// <summary>
	/// 그림자 리스트 업데이터
	/// </summary>
	class ShapeShadowZoneUpdater : HclUpdater, IDisposable
	{
		/// <summary>
		/// Captured once on the first update; later recordings read the spins from this zone.
		/// </summary>
		private Zone m_zone = null;

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (m_zone == null)
			{
				m_zone = widget as Zone;
				m_zone.GetNativeImpl().IsVisibleChanged += ShapeShadowZoneUpdater_IsVisibleChanged;
			}

			if (flag == -1)
			{
				if (HclApp.Instance.Current.DocProxy.IsMacroRecord())
				{
					RecordShadowEffectMacro(m_zone);
				}
			}

			base.OnUpdate(widget, flag);
		}

		private void RecordShadowEffectMacro(Widget widget)
		{
			if (widget == null)
				return;

			FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
			if (frame == null)
				return;

			// Nothing is recorded unless the zone was modified since the last recording.
			if (!frame.WorkspaceManager.ShadowZoneModified)
				return;

			// Rewrites ShadowType in the workspace before recording: 30 to 38 become 25, 39 and 42
			// become 29, 40 and 43 become 27, and 41 becomes 28. Other values are kept, and the
			// rewritten value stays in the workspace after recording.
			switch (frame.WorkspaceManager.ShadowType)
			{
				case 30:
				case 31:
				case 32:
				case 33:
				case 34:
				case 35:
				case 36:
				case 37:
				case 38:
					frame.WorkspaceManager.ShadowType = 25;
					break;
				case 39:
					frame.WorkspaceManager.ShadowType = 29;
					break;
				case 40:
					frame.WorkspaceManager.ShadowType = 27;
					break;
				case 41:
					frame.WorkspaceManager.ShadowType = 28;
					break;
				case 42:
					frame.WorkspaceManager.ShadowType = 29;
					break;
				case 43:
					frame.WorkspaceManager.ShadowType = 27;
					break;
			}

			ColorButton colorButton = widget.Find("IDC_ShadowColorButton", true) as ColorButton;
			Spin colorAlphaSpin = widget.Find("IDC_ShadowAlphaSpin", true) as Spin;
			Spin blurSpin = widget.Find("IDC_ShadowBlurSpin", true) as Spin;
			Spin distanceSpin = widget.Find("IDC_ShadowDistanceSpin", true) as Spin;
			Spin angleSpin = widget.Find("IDC_ShadowAngleSpin", true) as Spin;
			Spin radiusSpin = widget.Find("IDC_ShadowSizeSpin", true) as Spin;

			// Read after the remapping above, so the macro receives the rewritten type.
			int shadowType = frame.WorkspaceManager.ShadowType;
			string shadowStyleName = frame.WorkspaceManager.ShadowStyleName;
			int color_red = colorButton.ColorInfo.ArgbValue.R;
			int color_green = colorButton.ColorInfo.ArgbValue.G;
			int color_blue = colorButton.ColorInfo.ArgbValue.B;
			// The spin holds a percentage; 60 becomes 0.6.
			double color_alpha = colorAlphaSpin.Value * 0.01;
			double blur = blurSpin.Value;
			double distance = distanceSpin.Value;
			// Converts a distance and an angle in degrees into offsets. Distance 10 at 90 degrees
			// gives offsetX of about 0 and offsetY 10; at 0 degrees it gives offsetX 10 and
			// offsetY 0.
			double offsetX = distance * Math.Cos(angleSpin.Value * Math.PI / 180);
			double offsetY = distance * Math.Sin(angleSpin.Value * Math.PI / 180);
			// The cast truncates the size spin, so 4.9 gives 4.
			int radius = (int)radiusSpin.Value;

			HclApp.Instance.Current.DocProxy.RecordSetShadowEffectMacro(shadowType, shadowStyleName, blur, offsetX, offsetY, color_red, color_green, color_blue, color_alpha, radius);

			// Clearing the flag keeps an update and a visibility change from recording the same
			// settings twice.
			frame.WorkspaceManager.ShadowZoneModified = false;
		}

		private void ShapeShadowZoneUpdater_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// Guards against a missing current frame before checking macro recording.
			if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsMacroRecord())
			{
				RecordShadowEffectMacro(m_zone);
			}
		}

		public void Dispose()
		{
			// Detaching the handler stops the zone from calling back into this updater after
			// disposal.
			if (m_zone != null)
				m_zone.GetNativeImpl().IsVisibleChanged -= ShapeShadowZoneUpdater_IsVisibleChanged;

			m_zone = null;
		}
	}
}
