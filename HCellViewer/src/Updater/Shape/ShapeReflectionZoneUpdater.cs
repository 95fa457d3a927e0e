/*
 * Records a zone's reflection settings into the macro while the document is recording, and hides
 * the zone when a chart form is selected. The first update stores the zone and subscribes to its
 * visibility changes. Recording runs on an update with flag -1 or on a visibility change, and only
 * while ReflectionZoneModified is set; the flag is cleared after each recording. Dispose
 * unsubscribes.
 */
using System;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 반사 Zone의 내부 컨트롤 업데이터
	/// </summary>
	class ShapeReflectionZoneUpdater : HclUpdater, IDisposable
	{
		/// <summary>
		/// Captured once on the first update; every later recording reads the spins from this zone.
		/// </summary>
		private Zone m_zone = null;

		protected override void OnUpdate(Widget widget, int flag)
		{
			if (m_zone == null)
			{
				m_zone = widget as Zone;
				m_zone.GetNativeImpl().IsVisibleChanged += ShapeReflectionZoneUpdater_IsVisibleChanged;
			}

			if (flag == -1)
			{
				if (HclApp.Instance.Current.DocProxy.IsMacroRecord())
				{
					RecordReflectionEffectMacro(m_zone);
				}
			}

			base.OnUpdate(widget, flag);
		}

		private void RecordReflectionEffectMacro(Widget widget)
		{
			if (widget == null)
				return;

			FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
			if (frame == null)
				return;

			// Nothing is recorded unless the zone was modified since the last recording.
			if (!frame.WorkspaceManager.ReflectionZoneModified)
				return;

			// When the workspace marks UnsupportedType, recording is skipped and the modified flag
			// stays set.
			if (frame.WorkspaceManager.UnsupportedType)
				return;

			Spin alphaSpin = widget.Find("IDC_ReflectionAlphaSpin", true) as Spin;
			Spin sizeSpin = widget.Find("IDC_ReflectionSizeSpin", true) as Spin;
			Spin distanceSpin = widget.Find("IDC_ReflectionDistanceSpin", true) as Spin;
			Spin blurSpin = widget.Find("IDC_ReflectionBlurSpin", true) as Spin;

			// Unlike the glow and shadow zones, alpha is passed as the spin number cast to int and
			// is not scaled by 0.01.
			int alpha = (int)alphaSpin.Value;
			int size = (int)sizeSpin.Value;
			// Distance and blur keep their fractional part.
			double distance = distanceSpin.Value;
			double blur = blurSpin.Value;

			HclApp.Instance.Current.DocProxy.RecordSetReflectionMacro(false, alpha, size, distance, blur);

			// Cleared only after a successful recording, so the next trigger records nothing until
			// the zone is modified again.
			frame.WorkspaceManager.ReflectionZoneModified = false;
		}

		private void ShapeReflectionZoneUpdater_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// Guards against a missing current frame before checking macro recording.
			if (HclApp.Instance.Current != null && HclApp.Instance.Current.DocProxy.IsMacroRecord())
			{
				RecordReflectionEffectMacro(m_zone);
			}
		}

		public void Dispose()
		{
			if (m_zone != null)
				m_zone.GetNativeImpl().IsVisibleChanged -= ShapeReflectionZoneUpdater_IsVisibleChanged;

			m_zone = null;
		}

        /// <summary>
        /// Hides the zone whenever the helper reports a selected chart form other than -1, and
        /// shows it otherwise; with no frame or helper, visibility is left as it was.
        /// </summary>
        protected override void OnVisible(Widget widget)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return;

            if (uiHelper.GetSelectedChartForm() != -1)
                widget.Visibility = AttrType.Visibility.Hide;
            else
                widget.Visibility = AttrType.Visibility.Show;
        }
	}
}
