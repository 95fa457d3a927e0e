/*
 * Shadow selector that, after the inherited run, turns a pick into a shadow style name and a
 * numeric shadow type for macro recording. The group widget id chooses both the style name and the
 * table: outer picks 0 to 8 map to 21 to 29, inner picks 0 to 8 map to 30 to 38, and perspective
 * picks 0 to 4 map to 39, 40, 42, 43 and 41. Both values go onto the current frame window's
 * workspace manager, and the type goes to DocProxy.RecordSetShadowTypeMacro.
 */
namespace Hcl.Actor.Shape
{
    using System;

    using Hcl;
    using HclAppModule;
    using BriraTor;
    using Talretec.Foundation.Interface;
    using Talretec.Controls.Views;

    /// <summary>
    /// 도형 효과 그림자 실렉터
    /// </summary>
    internal class ShapeShadowListActor : HclSelectEditableActor
    {
        public ShapeShadowListActor()
        {
            ParameterType = ParameterType.ShapeShadowList;
        }

        protected override bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // The inherited run happens first, and its result is returned at the end unless the
            // sender check below fails.
            bool res = base.OnRun(args);
            if (DocProxy.IsMacroRecord())
            {
                ITalretecSelectEditable selectEditable = args.Sender as ITalretecSelectEditable;
                // While recording, a sender that is not select-editable returns false in place of
                // the base result.
                if (selectEditable == null)
                    return false;

                // Defaults kept when no branch or case matches, so an unknown id or out-of-range
                // index records type -1, the same value the no-shadow button records.
                int shadowType = -1;
                string shadowStyleName = "";
                if (selectEditable.Id.Equals("IDC_OuterShadow"))
                {
                    shadowStyleName = "msoShadowStyleOuterShadow";
                    // Outer shadow: the type is 21 plus the selected index, so index 3 gives 24.
                    switch (selectEditable.SelectedIndex)
                    {
                        case 0:
                            shadowType = 21;
                            break;
                        case 1:
                            shadowType = 22;
                            break;
                        case 2:
                            shadowType = 23;
                            break;
                        case 3:
                            shadowType = 24;
                            break;
                        case 4:
                            shadowType = 25;
                            break;
                        case 5:
                            shadowType = 26;
                            break;
                        case 6:
                            shadowType = 27;
                            break;
                        case 7:
                            shadowType = 28;
                            break;
                        case 8:
                            shadowType = 29;
                            break;
                        default:
                            break;
                    }
                }
                else if (selectEditable.Id.Equals("IDC_InnerShadow"))
                {
                    shadowStyleName = "msoShadowStyleInnerShadow";
                    // Inner shadow: the type is 30 plus the selected index, so index 8 gives 38.
                    switch (selectEditable.SelectedIndex)
                    {
                        case 0:
                            shadowType = 30;
                            break;
                        case 1:
                            shadowType = 31;
                            break;
                        case 2:
                            shadowType = 32;
                            break;
                        case 3:
                            shadowType = 33;
                            break;
                        case 4:
                            shadowType = 34;
                            break;
                        case 5:
                            shadowType = 35;
                            break;
                        case 6:
                            shadowType = 36;
                            break;
                        case 7:
                            shadowType = 37;
                            break;
                        case 8:
                            shadowType = 38;
                            break;
                        default:
                            break;
                    }
                }
                else if (selectEditable.Id.Equals("IDC_PerspectiveShadow"))
                {
                    // Perspective picks reuse the outer style name; their types span 39 to 43 but
                    // are not in index order.
                    shadowStyleName = "msoShadowStyleOuterShadow";
                    switch (selectEditable.SelectedIndex)
                    {
                        case 0:
                            shadowType = 39;
                            break;
                        case 1:
                            shadowType = 40;
                            break;
                        // Index 2 gives 42 and index 4 gives 41, so 41 comes after 43 in list
                        // order.
                        case 2:
                            shadowType = 42;
                            break;
                        case 3:
                            shadowType = 43;
                            break;
                        case 4:
                            shadowType = 41;
                            break;
                        default:
                            break;
                    }
                }
                
                // Style name and type are stored only when a current frame window exists; the
                // macro call below runs either way.
                FrameWindow currentFrameWindow = HclDlgApp.FrameManager.CurrentFrame;
                if (currentFrameWindow != null)
                {
                    currentFrameWindow.WorkspaceManager.ShadowStyleName = shadowStyleName;
                    currentFrameWindow.WorkspaceManager.ShadowType = shadowType;
                }
                // Records the computed type, which is -1 when no case matched.
                DocProxy.RecordSetShadowTypeMacro(shadowType);
            }
            
            return res;
        }

        /// <summary>
        /// Maps IDC_OuterShadow, IDC_InnerShadow and IDC_PerspectiveShadow to groups 0, 1 and 2,
        /// the same ids that pick the type tables in OnRun; null or anything else gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            if (id == null)
                return -1;

            if (id.Equals("IDC_OuterShadow"))
                return 0;

            if (id.Equals("IDC_InnerShadow"))
                return 1;

            if (id.Equals("IDC_PerspectiveShadow"))
                return 2;

            return -1;
        }
    }
}
