namespace Hcl.Actor.Office
{
    /// <summary>
    /// Fills the selection with a clip art picked in the clip art dialog, through the command's
    /// engine action. A command that names no dialog of its own uses the shared one.
    /// </summary>
    class FillInsertClipartDlgActor : HclDlgActor
    {
        protected override bool OnInit(HclCommand command)
        {
            if (command != null && string.IsNullOrEmpty(command.DlgName))
            {
                command.DlgName = "InsertClipartDlg";
            }
            return base.OnInit(command);
        }
    }
}
