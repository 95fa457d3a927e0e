using HclAppModule;
using Talretec.Controls.Manager;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using BriraTor;

namespace Hcl.Actor.Chart
{
    class ChartAnalyzeLineBaseActor : HclParamActor
    {

        /// <summary>
        /// 오차 막대 추가 시, 또는 추세선 추가 시 차트가 단일 계열이 아닌 경우는 사용자에게 어떤 계열에 추가할 것 인지 물어봐야 한다.
        /// 이때 보여지는 다이얼로그가 계열 선택 다이얼로그 이다.
        /// </summary>
        protected bool ShowSelectSeriesDlg(TalretecParameterSet set, bool isTrendline)
        {
            // The dialog is built with isTrendline so the same series-selection dialog serves both
            // trendlines and error bars.
            AddTrendlineDlg dlg = new AddTrendlineDlg(HclApp.ControlEngine, 16421, isTrendline);
            dlg.Set = set;
            bool? dlgResult = dlg.ShowDialog();
            if (dlgResult == true) //확인 버튼 누른 경우
            {
                // Item 0 exists only when a series was picked; confirming without one still
                // returns true and leaves the caller's set unchanged.
                if (dlg.Set.ItemExist(0)) //시리즈 선택 후 확인 한 경우에 대한 파라메터를 설정한다.
                {
                    int ds = dlg.Set.GetInt(0);
                    // The chosen series index is copied into the caller's set under 28673, the
                    // same slot the single-series path sets to 0.
                    set.SetUInt(28673, 9, ds);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 추세선 또는 오차 막대를 추가한 경우 개체의 서식 지정 창에서 해당 객체로 전환한다.
        /// </summary>
        protected void ShowWorkspace(bool isTrendline)
        {
            FrameWindow frame = HclDlgApp.FrameManager.CurrentFrame;
            if (frame != null)
            {
                WorkspaceManager manager = frame.WorkspaceManager;
            }

            if (frame == null)
            {
                return;
            }

            // frame is known to be non-null here.
            WorkspaceItem workspaceitem = frame.WorkspaceManager.Find("IDC_ObjectProperty", false) as WorkspaceItem;
            if (workspaceitem != null)
            {
                workspaceitem.VisibilityStatus = AttrType.Visibility.Show;
            }

            if (workspaceitem == null)
            {
                return;
            }

            // workspaceitem is known to be non-null here.
            ITalretecView view = workspaceitem.Find("IDC_ShapeProperty", true);
            Tab tab = null;
            if (view is Tab)
            {
                tab = view as Tab;
            }

            if (tab is null)
            {
                return;
            }

            string id = isTrendline ? "IDC_Trendline" : "IDC_ErrorBar";
            // The search starts at child 6, so tabs before that index are never selected even if
            // their id matches.
            for (int i = 6; i < tab.Children.Count; i++)
            {
                if (tab.Children[i].Id == id)
                {
                    // The first child whose id matches wins; if none matches, the current tab
                    // stays selected.
                    tab.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
