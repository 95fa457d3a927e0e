namespace HclAppModule
{
    /// <summary>
    /// The managed view of the action history, told when the history changes.
    /// </summary>
    public interface IHclActionHistorySiteCli
    {
        void Update(ActionHistoryUpdateInfo pInfo);
    }
}
