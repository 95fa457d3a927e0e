namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The choices of the zoom dialogs, stored as a number under ZoomDlg.ItemId.ZoomType of the
    /// dialog set: fixed percentages, a value typed by the user, and the fit modes.
    /// </summary>
    public enum ZoomType
    {
        Zoom200 = 0,
        Zoom150 = 1,
        Zoom100 = 2,
        Zoom75 = 3,
        Zoom50 = 4,
        ZoomUser = 5,
        ZoomFitWidth = 6,
        ZoomFitPage = 7,
        ZoomFitText = 8,
        ZoomMultiPage = 9
    }
}
