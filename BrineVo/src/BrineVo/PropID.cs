namespace BrineVo
{
    /// <summary>
    /// Ids of application properties that the dialogs share through the app property store.
    /// </summary>
    public enum PropID
    {
        /// <summary>
        /// The function picked in the function list or the formula bar, for the function dialog.
        /// </summary>
        LastFuncName = 128
    }
}
