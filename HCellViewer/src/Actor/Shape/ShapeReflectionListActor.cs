/*
 * Reflection selector that, after the inherited run, updates the current frame window's workspace
 * manager while a macro is recorded. Selected indexes 4, 9 and 14 set UnsupportedType to true,
 * every other index sets it to false, and ReflectionZoneModified is then set in every case.
 */
namespace Hcl.Actor.Shape
{
    using Hcl;
    using HclAppModule;
    using BriraTor;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Views;

    /// <summary>
    /// 도형 효과 반사 실렉터
    /// </summary>
    internal class ShapeReflectionListActor : HclSelectEditableActor
    {
        public ShapeReflectionListActor()
        {
            ParameterType = ParameterType.ShapeReflectionList;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            bool res = base.OnRun(args);
            if (DocProxy.IsMacroRecord())
            {
                ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
                // Without a select-editable sender, the base result is returned and no macro flags
                // change.
                if (selectEditable == null)
                    return res;

                FrameWindow currentFrameWindow = HclDlgApp.FrameManager.CurrentFrame;
                if (currentFrameWindow != null)
                {
                    // Example: index 9 sets UnsupportedType true, index 8 sets it false; the flag
                    // is overwritten on each pick, so it reflects only the latest one.
                    switch (selectEditable.SelectedIndex)
                    {
                        case 4:     // 전체 반환
                            currentFrameWindow.WorkspaceManager.UnsupportedType = true;
                            break;

                        case 9:     // 근접 반환
                            currentFrameWindow.WorkspaceManager.UnsupportedType = true;
                            break;

                        case 14:     // 끝점 반환
                            currentFrameWindow.WorkspaceManager.UnsupportedType = true;
                            break;

                        default:    // 그 외에는 지원
                            currentFrameWindow.WorkspaceManager.UnsupportedType = false;
                            break;
                    }

                    // Set after the switch, so it is raised for supported and unsupported picks
                    // alike.
                    currentFrameWindow.WorkspaceManager.ReflectionZoneModified = true;
                }
            }
            return res;
        }
    }
}
