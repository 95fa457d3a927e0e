using Hcl.Dialog;
using Talretec.Controls;
using BriraTor;

namespace Hcl.Actor.Edit
{
    /// <summary>
    /// 엑셀 "복수 시트 선택" 기능
    /// </summary>
    internal class SelectSheetDlgActor : HclDlgActor
    {
        /// <summary>
        /// Overrides only to call the base run.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            return base.OnRun(args);
        }
    }
}
