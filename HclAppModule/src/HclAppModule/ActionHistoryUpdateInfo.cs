namespace HclAppModule
{
    /// <summary>
    /// What changed in the action history: flag holds the HNXLACTHIS_UPDATE_* bits (added,
    /// deleted, button state, all) and added the id of the action just recorded.
    /// </summary>
    public class ActionHistoryUpdateInfo
    {
        public uint flag;
        public int added;
    }
}
