/*
 * Drives the dash style list. Its selection is the UI helper's dash index, and its enabled state
 * depends on whether a 3D chart is selected. A missing frame or helper gives a disabled list and
 * index -1.
 */
using System.Diagnostics.Contracts;
using System.IO;
using System.Windows;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation.UI;
using HclAppModule;

namespace Hcl.Updater.Shape
{
	/// <summary>
	/// 실선 종류 리스트 업데이터
	/// </summary>
	class DashStyleListUpdater : HclSelectEditableUpdater
	{
        #region ..Overridable Implementation
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
                return false;

            // 3D 차트에서는 점선, 굵기만 활성화, 다른 기능 비활성화 (resource permit으로 관리하면 리본, 키보드 단축키로 컨트롤 불가)
            if(uiHelper.Is3DChart())
            {
                // For a 3D chart the helper's pen flag alone decides, and the base rule is
                // skipped.
                return uiHelper.Is3DChartPenEnable();
            }

            // Outside 3D charts the base updater's rule applies unchanged.
            return base.OnIsEnabled();
        }

		protected override int OnGetSelectedIndex(string id)
		{
			HclFrame frame = HclApp.Instance.Current;
			if (frame == null)
				return -1;

			UIHelper uiHelper = frame.GetUIHelper();
			if (uiHelper == null)
				return -1;

			// The list id is ignored; every dash list gets the same helper index.
			return uiHelper.GetDashStyleIndex();
		}
        #endregion
    }
}
