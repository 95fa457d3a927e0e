using AlbeNia;

namespace Hcl.FileDialog
{
    /// <summary>
    /// The dialog that picks a picture file (insert or change a picture); the caller sets its
    /// title and the image filter.
    /// </summary>
    public sealed class HclImageFileOpenDialog : ExplorerStyleFileDlg
    {
        public HclImageFileOpenDialog(DIALOG_TYPE dialogType, IStringSiteCli stringSite)
            : base(dialogType, stringSite)
        {
        }
    }
}
