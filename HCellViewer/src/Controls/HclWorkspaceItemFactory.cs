using System;
using System.Windows;

using Talretec.Controls;
using Talretec.Frame.Loader;
using Talretec.Controls.Views;

using Hcl.Dlg;
using Hcl.Workspace;
using Hcl.Controls;

using Talretec.Office.Dlg;

namespace Hcl.Controls
{
    /// <summary>
    /// Hcell Workspace Item을 생성하는 팩토리 클래스
    /// </summary>
    public class HclWorkspaceItemFactory : Talretec.Frame.Loader.IWorkspaceItemFactory
    {
        /// <summary>
        /// Hcell에서 Command Type과 Workspace  Item이 맵핑되어 있는 것.
        /// 따라서 시작프레임에서 Workspace item을 생성 할 경우 해당 Command Type을
        /// 인자로 호추하여 Workspace Item을 생성.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Talretec.Controls.Views.WorkspaceItem Create(string id)
        {
            // Each call returns a new instance, so two calls with the same id give two separate
            // items.
            WorkspaceItem oItem = null;

            switch (id)
            {
                case "IDC_ObjectProperty":      // 서식
                    {
                        oItem = new ObjectPropertyWS();
                        break;
                    }
                case "IDC_WS_Action":           // 매크로 화면 Action Tab화면
                    {
                        oItem = new ActionWS();
                        break;
                    }
                case "IDC_PivotWorkspace":      // 피벗테이블 Workspace화면
                    {
                        oItem = new PivotTableWS();
                        break;
                    }
                case "IDC_ChatBot":             // 챗봇
                    {
                        // The assistant and the default item are the only ones given the control
                        // engine at construction.
                        oItem = new AssistantWS(HclApp.ControlEngine);
                        break;
                    }
                case "IDC_UserCatalog":    // 작업창
                    {
                        oItem = new UserCatalogWS();
                        break;
                    }
                case "IDC_TRANSLATE":           // 번역기
                    {
                        // The translator is the only item that needs Init before it is returned.
                        // Callers receive it already initialised.
                        oItem = new TranslateWS();
                        TranslateWS translate = oItem as TranslateWS;
                        if (translate != null)
                        {
                            translate.Init();
                        }
                        break;
                    }
                // An unknown, null or empty id never throws. It returns a plain WorkspaceItem
                // bound to the control engine, so callers always get a non-null item.
                default:
                    oItem = new WorkspaceItem(HclApp.ControlEngine);
                    break;
            }

            return oItem;
        }
    }
}
